/*
 * Runs the climb. Each physics step it eases climbing speed toward a curve of bananas eaten; while
 * falling, it reads speed from a curve of time since the fall began. It passes the result to the
 * Climber, which moves the monkey. Clicks and the space key flip the monkey between sides.
 * Messages drive state: OnMonkeyHit starts a fall that scatters bananas and cuts speed, OnLeafHit
 * ends the fall, and OnBananaCollected counts bananas and grows a leaf every BananasBeforeLeaf.
 * Falling to GroundHeight ends the game once, with the end screen four seconds later.
 */
using UnityEngine;

public class MonkeyController : SingletonMonoBehaviour<MonkeyController> {
		
	#region References
	
	public GameObject BananaSparkPrefab;
	public GameObject BananaPrefab;
	public AnimationCurve VelocityIncreaseCurvePerBanana;
	public AnimationCurve FallVelocityByTime;
	public AudioClip BananaConsumedClip;
	public AudioClip LeafGrowsClip;
	
	Flipper flipper;
	Climber climber;	
	AudioSource audioSource;
	Monkey monkey;
	StalkController stalkController;
	MusicController musicController;
	
	#endregion
	
	public int BananasToCreateOnHit = 50;
	public float BananaMultiplier = .1f;
	public int BananasBeforeLeaf = 25;
	public int BananasInBunch = 5;
	
	public float GroundHeight = -1.68f;
	public float AnimationMultiplier = 0.2f;
	
	bool dead = false;
	
	int hitsRemaining = 0;		
	
	bool falling = false;
	public bool Falling {
		get { return falling; }
	}
	
	float currentFallVelocity = 0f;
	float startFallTime;
	
	int bananasCollected = 0;
	/// <summary>
	/// Drives climbing speed. Unlike bananasCollected, it is cut by 10% on each fall.
	/// </summary>
	int bananaSpeed = 0;
	/// <summary>
	/// Running threshold for the next leaf, raised by BananasBeforeLeaf each time a leaf grows.
	/// </summary>
	int bananasBeforeNextLeaf = 0;
	int leavesCollected = 0;
	
	float velocity;
	
	/// <summary>
	/// Height is the Climber's y position, and setting it moves the Climber directly.
	/// </summary>
	public float CurrentHeight {
		get { return climber.transform.position.y; }
		set { 
			Vector3 temp = climber.transform.position;
			temp.y = value;
			climber.transform.position = temp;
		}
	}
	
	public int BananasCollected {
		get { return bananasCollected; }
	}
	
	public float Velocity {
		get { return velocity; }
	}
	
	// Use this for initialization
	void Start () {
		
		stalkController = StalkController.Instance;
		musicController = MusicController.Instance;
		
		flipper = transform.GetComponentInChildren<Flipper>();
		climber = transform.GetComponentInChildren<Climber>();
		monkey = transform.GetComponentInChildren<Monkey>();
		// Uses the Climber's AudioSource through the legacy audio shortcut.
		audioSource = climber.audio;
		
		bananasBeforeNextLeaf = BananasBeforeLeaf;
		
		UIController.Instance.SetBananas(0);
		
		Initialize();
	}
	
	void Initialize() {
		
		musicController.PlayIntroToClimbing();
	}
	
	void Update() {
		if( Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space) ){
			flipper.SwitchSides();
		}
	}
	
	void FixedUpdate() {
		if (!falling) {
			// With 20 bananas and BananaMultiplier 0.1, the curve is read at 2. Lerping 5% of the
			// gap per step smooths the change instead of jumping.
			float desiredVelocity = VelocityIncreaseCurvePerBanana.Evaluate(bananaSpeed * BananaMultiplier);
			velocity = Mathf.Lerp(velocity,desiredVelocity, 0.05f);
			
			// The animation speeds up with the climb: velocity 5 with multiplier 0.2 gives speed
			// 2.
			monkey.SetAnimationSpeed(1.0f + (velocity * AnimationMultiplier));
			
		} else {
			// Taken directly from the curve, with no smoothing.
			velocity = FallVelocityByTime.Evaluate(Time.time - startFallTime);
		}
		
		// After landing, this clamps the monkey to the ground on every step; the dead flag makes
		// ProcessGameOver run only once.
		if (falling && CurrentHeight <= GroundHeight) {
			if (!dead)
				ProcessGameOver();
			
			velocity = 0;
			
			CurrentHeight = GroundHeight;			
			monkey.HitGround();
		}
		
		// The Climber applies this as vertical speed in its next Update.
		climber.Velocity = velocity;	
	}
	
	void ProcessGameOver() {
		musicController.PlayDeadMusic();
		
		Camera.main.GetComponent<Shaker>().Shake(new Vector3(0.8f,0.8f,0),0.6f);
		
		// The end screen waits four seconds. dead is set right after this, so later steps skip
		// this method.
		Invoke ("ShowEndScreen", 4f);
		dead = true;
		
		this.LogGAGameEndEvent ();
		
		Score bestScore = LocalBestScore.GetBestScore();
		// TrySetBananas has already stored the count during play, so a new record equals the
		// stored best; hence the test is >= rather than >.
		if (bestScore != null && this.bananasCollected >= bestScore.Bananas) {
			Debug.Log ("New Best Score");
			GA.API.Design.NewEvent("GameOver_NewBestScore", bananasCollected);
		}
		
	}
	
	private void LogGAGameEndEvent()
	{
		GA.API.Design.NewEvent("GameOver_CloudLevel", CloudController.Instance.CloudLevel);
		GA.API.Design.NewEvent("GameOver_BananasCollected", bananasCollected);
		GA.API.Design.NewEvent("GameOver_TimePlayed", Time.timeSinceLevelLoad);
		GA.API.Design.NewEvent("GameOver_LeavesCollected", leavesCollected);
	}
	
	void ShowEndScreen() {
		
		MiniclipAPI miniclipAPI = FindObjectOfType(typeof(MiniclipAPI)) as MiniclipAPI;
		// A run with no bananas submits no high score.
		if(miniclipAPI != null && bananasCollected > 0) {
			miniclipAPI.SaveHighscore(bananasCollected);
		}
		
		UIController.Instance.ShowEndScreen();
	}
	
	void OnMonkeyHit () {
		if (!falling) {
			
			// hitsRemaining starts at 0, so the first hit makes it -1 and starts a fall. Hits
			// while already falling are ignored.
			hitsRemaining--;
			if (hitsRemaining <= 0) {
				StartFalling();

			}
		}
	}

	void OnBananaCollected (bool bunch) {
		
		// A bunch adds BananasInBunch (5 by default) instead of 1, to both the score and the
		// speed.
		bananasCollected += bunch ? BananasInBunch : 1;
		bananaSpeed += bunch ? BananasInBunch : 1;
		
		// With the default of 25, leaves grow at 25, 50, 75 and so on. A bunch that passes a
		// threshold still grows a single leaf.
		if (bananasCollected >= bananasBeforeNextLeaf) {
			//Grow leaf !
			
			Debug.Log ("Leaf Grow");
			// The leaf appears at the monkey's current height, on the side it faces.
			stalkController.GrowLeaf(CurrentHeight, flipper.CurrentSide);
			
			bananasBeforeNextLeaf += BananasBeforeLeaf;
			
			audioSource.PlayOneShot(LeafGrowsClip);
			
		} else {
			audioSource.PlayOneShot(BananaConsumedClip);
		}
		
		// Each banana eaten leaves a spark at the monkey, drawn at double scale.
		GameObject spark = Instantiate(BananaSparkPrefab, monkey.transform.position, monkey.transform.rotation) as GameObject;
		
		
		spark.transform.localScale = new Vector2(2f,2f);
		
		UIController.Instance.SetBananas(bananasCollected);
		
		// The best banana count is saved as it rises, not only at game over.
		LocalBestScore.TrySetBananas(bananasCollected);
		
	}
	
	void OnLeafHit() {
		
		// Leaf hits while climbing change nothing.
		if (falling) {
			
			Debug.Log ("Hit A leaf!!");
			
			++leavesCollected;
			
			StopFalling();
		}
	}
	
	void StartFalling() {
		monkey.Falling();
		falling = true;
		
		monkey.SetAnimationSpeed(1.0f);
		startFallTime = Time.time;
		
		musicController.PlayFallingMusic();
		
		//create bananas
		for (int i = 0; i < BananasToCreateOnHit; i++) {
			// Each scattered banana is placed within one unit of the monkey, spun randomly, pushed
			// outward and removed after three seconds.
			GameObject currentBanana = Instantiate(BananaPrefab) as GameObject;		
			currentBanana.transform.position = monkey.transform.position + Random.insideUnitSphere;
			currentBanana.rigidbody.AddTorque(new Vector3(0,0,Random.Range(-20f,20f)));
			currentBanana.rigidbody.AddExplosionForce(200,monkey.transform.position,20f);
			Destroy(currentBanana,3);
		}
		
		Camera.main.GetComponent<Shaker>().Shake();
		
		//"Penalty"
		bananaSpeed = Mathf.RoundToInt(bananaSpeed * 0.9f);
		
	}
	
	void StopFalling() {
		monkey.GrabLeaf();
		velocity = -1.0f; //gets it moving the right direciton faster
		falling = false;
		
		musicController.PlayClimbingMusic();
	}
}
