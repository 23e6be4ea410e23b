using UnityEngine;

public class Banana : MonoBehaviour {
	
	// Set on the bunch prefab.
	public bool Bunch = false;

	void OnTriggerEnter(Collider collider) {
		// Only the player eats it; MonkeyController counts it.
		if (collider.tag == "Player") {
			Destroy(gameObject);
			collider.SendMessageUpwards("OnBananaCollected", Bunch);
		}	
	}
}
