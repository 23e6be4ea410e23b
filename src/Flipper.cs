/*
 * Mirrors its object by setting local x scale to -1 for left or 1 for right. CurrentSide reports
 * the same choice as -1 or 1 for code that places things on that side.
 */
using UnityEngine;

public class Flipper : MonoBehaviour {
	
	bool leftSide = false;	
	
	public int CurrentSide {
		get {
			if (leftSide) {
				return -1;
			}
			return 1;
		}
	}
	
	public void SwitchSides() {
		if (leftSide) {
			SwitchToRight();
		} else {
			SwitchToLeft();
		}
	}
	
	public void SwitchToLeft() {
		if (!leftSide) {
			Vector3 temp = transform.localScale;
       	 	// Only x is replaced, so y and z scale are kept.
       	 	temp.x = -1;
        	transform.localScale = temp;
			leftSide = true;
		}
	}
	
	public void SwitchToRight() {
		if (leftSide) {
			Vector3 temp = transform.localScale;
	        temp.x = 1;
	        transform.localScale = temp;
			leftSide = false;
		}	
	}
}
