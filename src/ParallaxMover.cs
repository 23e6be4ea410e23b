/*
 * In LateUpdate, moves the object by (1 - MoveMultiplier) of the camera's movement since the last
 * frame. Multiplier 0 follows the camera and 1 stays fixed in the world; with 0.25, a camera rise
 * of 4 moves it 3.
 */
using UnityEngine;

public class ParallaxMover : MonoBehaviour {
	public float MoveMultiplier;
	
	Transform mainCamera;
	
	Vector3 lastPos;
	Vector3 originalScale;
	Vector3 delta;
	Vector3 move;
	
	void Start () {
		mainCamera = Camera.main.transform;
		lastPos = mainCamera.position;
		originalScale = transform.localScale;
	}
	
	void FixedUpdate () {
	}
	
	void Update () {
	}
	
	void LateUpdate () {
		delta = mainCamera.position - lastPos;
		move = delta * (1 - MoveMultiplier);
		transform.position += move;
		lastPos = mainCamera.position;
	}
}
