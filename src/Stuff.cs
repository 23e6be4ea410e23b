/*
 * On its first contact with the player while tagged Stuff, it untags itself, removes its collider
 * after 0.1 seconds and sends OnHit to the player. It destroys itself once it falls below y -5.
 */
using UnityEngine;

public class Stuff : MonoBehaviour {
		
	public Vector3 SpawnOffset;
	
	void OnCollisionEnter(Collision collision) {
		
		if (collision.collider.tag == "Player" && tag == "Stuff") {
			
			Debug.Log ("Collision occured, removing collider and changing tag.");
			// Retagging stops further contacts from counting before the collider is removed.
			tag ="Untagged";
			Destroy(collider,0.1f);
			collision.gameObject.SendMessage ("OnHit");
		}	
	}
	
	void Update () {
		if (transform.position.y < -5f) {
			Destroy(gameObject);
		}
	}
}
