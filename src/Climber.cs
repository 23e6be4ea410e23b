/*
 * Moves its object vertically by Velocity units per second each frame, so negative values move it
 * down.
 */
using UnityEngine;

public class Climber : MonoBehaviour {
	float velocity = 0.5f;
	
	public float Velocity {
		get { return velocity; }
		set { velocity = value; }
	}
	
	void Update() {
		transform.Translate(0, velocity * Time.deltaTime, 0);	
	}
}
