/*
 * Destroys its whole game object whenever something calls OnComplete.
 */
using UnityEngine;

public class BananaSpark : MonoBehaviour {

	public void OnComplete() {
		Destroy(this.gameObject);
	}
}
