/*
 * Creates a single banana or a bunch at the spawner's height, offset xOffset to one side at
 * random.
 */
using UnityEngine;

public class BananaSpawner : MonoBehaviour {
	
	public GameObject banana;
	public GameObject bananaBunch;
	
	public float xOffset = 0.2f;
	
	public void SpawnBanana(bool bunch) {		
		
		float left = Random.value;
		
		GameObject currentBanana = Instantiate(bunch ? bananaBunch : banana) as GameObject;
		currentBanana.transform.rotation = Quaternion.identity;
		
		// Coin flip: below 0.5 places it to the right with normal scale; otherwise it goes left
		// with x scale -1, mirroring it.
		if (left < 0.5f) {
			currentBanana.transform.position = new Vector2( this.transform.position.x + xOffset,this.transform.position.y);
			currentBanana.transform.localScale = new Vector2(1f,1f);
		} else {
			currentBanana.transform.position = new Vector2(this.transform.position.x - xOffset,this.transform.position.y);		
			currentBanana.transform.localScale = new Vector2(-1f,1f);
		}
		
		
	}	
}
