/*
 * Builds the stalk at start by stacking StalksToAddAbove prefabs Offset apart, upward from height
 * 0; 100 stalks with Offset 1 span heights 0 to 99. It also grows leaves on request. GrowLeaf
 * removes the previous leaf, if any, before placing the new one, so only one leaf made here exists
 * at a time.
 */
using UnityEngine;

public class StalkController : SingletonMonoBehaviour<StalkController> {
	
	public GameObject StalkPrefab;
	public GameObject LeafPrefab;
	
	public float Offset = 1f;
	public int StalksToAddAbove = 100;
	
	float nextPointToAddStalks;
	
	GameObject currentLeaf;
	
	public float distanceBetweenBananas = 5f;
	public float leafOffset;
	
	public Transform[] bananaSpawnPoints;
	
	// Use this for initialization
	void Start () {
		
		nextPointToAddStalks = Offset;
		
		for (int i = 0; i < StalksToAddAbove; i++) {
			GameObject stalk = Instantiate(StalkPrefab, new Vector2(0,i*Offset), Quaternion.identity) as GameObject;
			stalk.transform.parent = transform;
		}
	}
	
	public void GrowLeaf(float height, int side) {
		if (currentLeaf != null) {
			Destroy(currentLeaf);
		}
		
		GameObject newLeaf = Instantiate(LeafPrefab) as GameObject;
		
		currentLeaf = newLeaf;
		// The leaf sits leafOffset to the given side at the given height: side -1 puts it at
		// negative x.
		currentLeaf.transform.position = new Vector3(leafOffset * side,height,0);
		currentLeaf.transform.rotation = Quaternion.identity;
		// Side 1 gives x scale -1 and side -1 gives 1, mirroring the leaf opposite to the side
		// value.
		currentLeaf.transform.localScale = new Vector3(-side,1f,1f);
	}
	
}
