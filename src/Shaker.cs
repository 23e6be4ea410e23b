/*
 * Shakes this object's position with iTween. The form without arguments uses Amount for 0.4
 * seconds.
 */
using UnityEngine;

public class Shaker : MonoBehaviour {
	
	public Vector3 Amount = new Vector3(10f,10f,0);
	public float Duration = 0.4f;
	
	public void Shake() {
		iTween.ShakePosition(gameObject, Amount, 0.4f);
	}
	
	public void Shake(Vector3 amount, float duration) {
		iTween.ShakePosition(gameObject, amount, duration);
	}

}
