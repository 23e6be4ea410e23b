/*
 * Spawns bananas at a spacing that depends on height: each frame the gap comes from a curve of the
 * monkey's height times HeightMultiplier. Once the spawner child has risen that far above the last
 * spawn, it spawns one banana, or a bunch with chance chanceOfBunch.
 */
using UnityEngine;

public class BananaController : MonoBehaviour {
	
	public AnimationCurve BananaDistanceByHeight;
	public float HeightMultiplier;
	
	BananaSpawner bananaSpawner;
	MonkeyController monkeyController;
	float distanceBetweenBananas;
	public float chanceOfBunch = 0.20f;
	
	/// <summary>
	/// Starts below zero, so the first banana appears when the spawner passes -3 plus the current
	/// gap.
	/// </summary>
	float lastBananaPosition = -3f;
	
	void Start() {
		bananaSpawner = GetComponentInChildren<BananaSpawner>();
		monkeyController = MonkeyController.Instance;
	}
	
	void Update() {
		distanceBetweenBananas = BananaDistanceByHeight.Evaluate(monkeyController.CurrentHeight * HeightMultiplier);
		
		if (bananaSpawner.transform.position.y > lastBananaPosition + distanceBetweenBananas) {
			//Summon a Banana
			bananaSpawner.SpawnBanana(Random.value < chanceOfBunch);
			lastBananaPosition = bananaSpawner.transform.position.y;
		}	
	}
}
