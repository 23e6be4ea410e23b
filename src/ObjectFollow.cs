using UnityEngine;

public class ObjectFollow : MonoBehaviour {
	
	public Transform Target;	
	
	float yOffset;
	
	void Start () {
		
		// Keeps the starting vertical gap to the target; x and z stay fixed.
		yOffset = transform.position.y - Target.position.y;
		
	}
	
	void FixedUpdate () {
		transform.position = new Vector3(transform.position.x,Target.position.y + yOffset,transform.position.z);
	}
	
	//can get jittery based on when the target moves, but it's not in the right place,
	//LateUpdate ensures the object is in the right place after the target moves.
	void LateUpdate(){
		transform.position = new Vector3(transform.position.x,Target.position.y + yOffset,transform.position.z);
	}
	
}
