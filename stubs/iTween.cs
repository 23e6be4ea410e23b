// Stand-in for the iTween library (not it): ShakePosition moves the object by random offsets
// within ±amount each frame for that time, then puts it back.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 amount, offset;
	float end;

	public static void ShakePosition(GameObject target, Vector3 amount, float time) {
		iTween shake = target.AddComponent<iTween>();
		shake.amount = amount;
		shake.end = Time.time + time;
	}

	void Update() {
		transform.position = transform.position - offset;
		offset = new Vector3();
		if (Time.time >= end) {
			Destroy(this);
			return;
		}
		offset = new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
		transform.position = transform.position + offset;
	}
}
