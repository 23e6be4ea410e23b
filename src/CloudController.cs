/*
 * Places one cloud prefab at each height in CloudIntervalHeights at start, then counts how many of
 * those heights the monkey has passed. Each frame it compares the monkey's height only with the
 * next unpassed height. Passing it advances currentInterval, and a new maximum is saved as a best
 * score and shown in the UI.
 */
using UnityEngine;

public class CloudController : SingletonMonoBehaviour<CloudController> {

	public float[] CloudIntervalHeights;
	public int numberOfCloudsToCreate;
	public int CloudLevel {
		get { return highestInterval; }
	}
	
	int currentInterval;
	int highestInterval;
	
	public GameObject CloudPrefab;
	
	bool createdCurrentClouds = false;
	
	MonkeyController monkeyController;
	
	// Use this for initialization
	void Start () {
		monkeyController = MonkeyController.Instance;
		
		UIController.Instance.SetCloudLevels(0);
		
		//initialize clouds
		for (int i = 0; i < CloudIntervalHeights.Length; i++) {		
			GameObject newCloud = Instantiate(CloudPrefab) as GameObject;
			newCloud.transform.position = new Vector3(0,CloudIntervalHeights[i],0);
			newCloud.transform.rotation = Quaternion.identity;
			newCloud.transform.parent = transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Once the last height is passed, nothing more is tracked.
		if (currentInterval >= CloudIntervalHeights.Length) {
			return;
		}		
		
		// Heights are checked in array order, so a large early height holds back the later ones
		// until it is passed.
		if (monkeyController.CurrentHeight > CloudIntervalHeights[currentInterval]) {
			//runs once if going up
			currentInterval++;	
			// currentInterval only increases here, so each pass reports a new level: passing
			// heights 0 and then 1 reports levels 1 and 2.
			if( currentInterval > highestInterval ){
				highestInterval = currentInterval;
				LocalBestScore.TrySetCloudLevels(highestInterval);				
				UIController.Instance.SetCloudLevels(highestInterval);
			}
			
		}	

	}
}
