/*
 * Wraps the Animator: callers set its Falling flag, fire the GrabbedLeaf, HitGround and Hit
 * triggers, and set playback speed. OnHit also passes OnMonkeyHit up the hierarchy to any ancestor
 * that handles it.
 */
using UnityEngine;

public class Monkey : MonoBehaviour {

	Animator animator;
	
	int hitsRemaining = 0;
		
	public void Falling() {	
		// Resets speed to 1 because climbing sets the animation speed above 1.
		animator.speed = 1.0f;
		animator.SetBool("Falling", true);
	}
	
	public void GrabLeaf() {
		animator.SetBool("Falling", false);
		animator.SetTrigger("GrabbedLeaf");
	}
	
	public void SetAnimationSpeed(float speed) {
		animator.speed = speed;
	}
	
	public void HitGround() {
		animator.SetTrigger("HitGround");
	}

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();		
	}
	
	void OnHit() {
		Debug.Log ("Hit!");
		animator.SetTrigger("Hit");
		SendMessageUpwards("OnMonkeyHit");
	}
}
