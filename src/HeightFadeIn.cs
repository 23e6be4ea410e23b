/*
 * Each frame, sets the alpha of every child SpriteRenderer from a curve of the monkey's height
 * times HeightMultiplier. For example, height 50 with 0.1 reads the curve at 5.
 */
using UnityEngine;

public class HeightFadeIn : MonoBehaviour {
	public AnimationCurve AlphaByHeight;
	public MonkeyController monkeyController;
	public float HeightMultiplier = 0.1f;
	
	void Start () {	
		// Any value set in the inspector is replaced by the singleton at start.
		monkeyController = MonkeyController.Instance;
	}
	
	void Update () {
		float alpha = AlphaByHeight.Evaluate(monkeyController.CurrentHeight * HeightMultiplier);
		
		foreach (SpriteRenderer renderer in GetComponentsInChildren<SpriteRenderer>()) {
			Color color = renderer.color;
			color.a = alpha;
			renderer.color = color;
		}
	}
}
