/*
 * Eases the orthographic camera size toward a curve value of the monkey's absolute speed.
 */
using UnityEngine;

public class ZoomOutWithSpeed : MonoBehaviour
{
	public AnimationCurve CameraSizeBySpeed;
	
	private MonkeyController monkeyController;
	
	void Start ()
	{
		monkeyController = MonkeyController.Instance;
	}
	
	void LateUpdate ()
	{
		float targetSize = CameraSizeBySpeed.
		Evaluate(Mathf.Abs(monkeyController.Velocity));
		
		// Moves 10% of the gap per frame: size 5 with target 7 gives 5.2.
		camera.orthographicSize = 
		Mathf.Lerp(camera.orthographicSize, targetSize,0.1f);
	}

}
