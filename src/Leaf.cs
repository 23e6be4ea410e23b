/*
 * When a Player-tagged collider enters while the monkey is falling, the leaf destroys itself and
 * sends OnLeafHit up the player's hierarchy.
 */
using UnityEngine;

public class Leaf : MonoBehaviour {

	void OnTriggerEnter(Collider collider) {
		if (collider.tag == "Player" && MonkeyController.Instance.Falling) {
			Destroy(gameObject);
			collider.SendMessageUpwards("OnLeafHit");
		}	
	}
}
