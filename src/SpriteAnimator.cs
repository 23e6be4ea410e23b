/*
 * On enable, cycles through Sprites: every Delay seconds it hides the current sprite and shows the
 * next, wrapping after the last. The loop stops once the component is disabled.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimator : MonoBehaviour {

	public GameObject[] Sprites;	
	public float Delay;
	
	void OnEnable() {
		StartCoroutine(AnimateSprites());
	}

	IEnumerator AnimateSprites() {
		int spriteIndex = 0;
		
		while(this.enabled) {
			
			// The first pass hides index 0 and shows index 1; with a single sprite, it hides and
			// reshows the same one.
			Sprites[spriteIndex].SetActive(false);
			
			//next sprite
			spriteIndex++;
			if (spriteIndex == Sprites.Length) {
				//reset back to first
				spriteIndex = 0;
			}
			
			Sprites[spriteIndex].SetActive(true);
			
			yield return new WaitForSeconds(Delay);
		}
	}
}
