/*
 * Spawns objects at intervals set by the monkey's height while it is not falling. Each spawn picks
 * a weighted prefab and one of two mirrored spawn points.
 */
using UnityEngine;
using Prime31;

public class StuffController : SingletonMonoBehaviour<StuffController>
{
	public Transform [] StuffSpawnPoints;
	public WeightedOption [] StuffPrefabs;
	public float HeightDivisor = 10f;
	public AnimationCurve StuffRateByHeight;
	
	//A random variation on the spawn timing
	public float Variation;
	public float maxTorque = 2f;
	
	
	//Accessors 
	private float currentRate;
	private float lastSpawnTime;
	private float currentVariation;
	
	//Componenets	
	private MonkeyController monkeyController;		
	
	void Start ()
	{
		monkeyController = MonkeyController.Instance;
	}
	
	void Update ()
	{
		currentRate = StuffRateByHeight.Evaluate(monkeyController.CurrentHeight / HeightDivisor);
		
		if( !monkeyController.Falling && 
			Time.time - lastSpawnTime > currentRate * ( 1 - currentVariation))
		{
			Debug.Log("Spawn new thing");
			SpawnSomething();
			lastSpawnTime = Time.time;
			currentVariation = Random.Range(-Variation, Variation);
		}
	}
	
	private void SpawnSomething()
	{
		GameObject thingPrefab = RandomUtility.Choose(StuffPrefabs,monkeyController.CurrentHeight);
		
		GameObject spawnedThing = Instantiate(thingPrefab) as GameObject;
		Stuff stuff = spawnedThing.GetComponent<Stuff>();
		if(Random.value > 0.5f)
		{
			// Needs at least two spawn points; the offset is added on the first side and
			// subtracted on the second to mirror it.
			spawnedThing.transform.position = StuffSpawnPoints[0].position + stuff.SpawnOffset;	
		}
		else
		{
			spawnedThing.transform.position = StuffSpawnPoints[1].position - stuff.SpawnOffset;			
		}
		spawnedThing.rigidbody.AddTorque(new Vector3(0,0,Random.Range(-maxTorque, maxTorque)));
	}
}
