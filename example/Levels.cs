/*
 * Builds the two levels in code. Register hands Host one builder per level index. Each builder
 * creates game objects, adds components and fills their public fields with the values a scene
 * would hold. Host runs a builder inside Load with loading set, so Awake and OnEnable of the new
 * objects wait until the builder returns and then see every field set here. Objects made with
 * Host.Prefab are templates kept out of the scene and only copied by Instantiate. The private
 * helpers build children, text labels and ball colliders, returning what they made or were given
 * so calls can chain.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The two scenes, built in code with the project's components and the values a scene would hold.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Must run before Host.Play, which looks the builder up by index; registering an index again
	/// replaces its builder.
	/// </summary>
	public static void Register() {
		Host.RegisterLevel(0, MainMenu);
		Host.RegisterLevel(1, Climb);
	}

	public static void MainMenu() {
		new GameObject("MiniclipAPI", typeof(MiniclipAPI)).GetComponent<MiniclipAPI>().Nickname = "Player One";
		// Tagged so that Camera.main, which searches live cameras by this tag, finds it.
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";

		GameObject title = new GameObject("TitleScreen");
		GameObject[] frames = new GameObject[3];
		// Three frame labels all named Lbl_Title; only the first starts active, so GameObject.Find
		// and Status's label scan see just that one until another is activated.
		for (int i = 0; i < frames.Length; i++) {
			frames[i] = Label(title, "Lbl_Title", "title frame " + (i + 1));
			frames[i].SetActive(i == 0);
		}
		SpriteAnimator animator = title.AddComponent<SpriteAnimator>();
		animator.Sprites = frames;
		animator.Delay = 0.5f;

		GameObject startButton = new GameObject("StartButton");
		Label(startButton, "Lbl_Start", "Start");
		GameObject best = new GameObject("Pnl_BestScore", typeof(UIPanel));
		Label(best, "Lbl_Bananas", "");
		Label(best, "Lbl_CloudLevels", "");
		GameObject about = new GameObject("Pnl_About", typeof(UIPanel));
		Label(about, "Lbl_About", "About");
		// Deactivated after its label is made, so Pnl_About and Lbl_About are skipped by Find, by
		// Status and by the wake-up at load until something activates the panel.
		about.SetActive(false);

		MainMenuController menu = new GameObject("MainMenu").AddComponent<MainMenuController>();
		menu.TitleScreen = title;
		menu.StartButton = startButton;
		menu.Pnl_BestScore = best.GetComponent<UIPanel>();
		menu.Pnl_About = about.GetComponent<UIPanel>();
		menu.Tgl_Mute = new GameObject("Tgl_Mute").AddComponent<UIToggle>();
		menu.Tgl_Mute.onChange = menu.OnToggle_Audio;
		menu.Lbl_UserName = new GameObject("Lbl_UserName").AddComponent<UILabel>();

		ConfigLoaderTest configTest = new GameObject("ConfigLoaderTest").AddComponent<ConfigLoaderTest>();
		// This Resources.Load reads a Resources/LocalConfig.* file beside the program and gives
		// null when there is none.
		configTest.localConfigFile = Resources.Load<TextAsset>("LocalConfig");
		// Unlike the local file, a missing RemoteConfig.xml makes File.ReadAllText throw, and the
		// exception leaves Host.Play with the menu half built.
		configTest.configFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "RemoteConfig.xml")));
	}

	public static void Climb() {
		// The monkey: the root moves nothing; Climber climbs, Flipper mirrors, Monkey sits on one side.
		GameObject root = new GameObject("MonkeyRoot");
		GameObject climber = Child(root, "Climber", typeof(Climber), typeof(AudioSource));
		GameObject flipper = Child(climber, "Flipper", typeof(Flipper));
		GameObject monkey = Child(flipper, "Monkey", typeof(Monkey), typeof(Animator), typeof(Rigidbody));
		monkey.tag = "Player";
		// Local x 0.5 under Flipper and Climber, both at the origin, puts the monkey at world
		// (0.5, 0, 0) when built.
		monkey.transform.localPosition = new Vector3(0.5f, 0, 0);
		monkey.rigidbody.isKinematic = true;
		// A solid ball on an object tagged Player: Banana's OnTriggerEnter eats a banana only when
		// the entering collider has that tag.
		Ball(monkey, false);
		MonkeyController monkeyController = root.AddComponent<MonkeyController>();
		monkeyController.BananaSparkPrefab = Host.Prefab("BananaSpark", typeof(BananaSpark));
		monkeyController.BananaPrefab = Host.Prefab("DroppedBanana", typeof(Rigidbody));
		monkeyController.VelocityIncreaseCurvePerBanana = new AnimationCurve(new Keyframe(0, 1.5f), new Keyframe(3, 4));
		monkeyController.FallVelocityByTime = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, -6), new Keyframe(3, -15));
		monkeyController.BananaConsumedClip = new AudioClip("BananaConsumed", 0.3f);
		monkeyController.LeafGrowsClip = new AudioClip("LeafGrows", 0.5f);
		monkeyController.BananasToCreateOnHit = 10;
		monkeyController.BananasBeforeLeaf = 5;
		monkeyController.BananasInBunch = 3;

		GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(Shaker), typeof(ZoomOutWithSpeed), typeof(ObjectFollow));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 2, -10);
		camera.GetComponent<Shaker>().Amount = new Vector3(0.3f, 0.3f, 0);
		camera.GetComponent<ZoomOutWithSpeed>().CameraSizeBySpeed = new AnimationCurve(new Keyframe(0, 5), new Keyframe(4, 8));
		// Follows the Climber, the monkey's grandparent, not the Monkey that sits 0.5 to one side
		// of it.
		camera.GetComponent<ObjectFollow>().Target = climber.transform;

		StalkController stalk = new GameObject("Stalk").AddComponent<StalkController>();
		stalk.StalkPrefab = Host.Prefab("StalkPiece");
		stalk.LeafPrefab = Host.Prefab("Leaf", typeof(Leaf));
		Ball(stalk.LeafPrefab, true);
		stalk.leafOffset = 0.5f;

		BananaController bananas = new GameObject("Bananas").AddComponent<BananaController>();
		bananas.BananaDistanceByHeight = new AnimationCurve(new Keyframe(0, 1.5f), new Keyframe(5, 1));
		bananas.HeightMultiplier = 0.1f;
		GameObject spawnerObject = Child(bananas.gameObject, "BananaSpawner", typeof(BananaSpawner), typeof(ObjectFollow));
		// Bananas stays at the origin, so local (0, 6, 0) is also the spawner's world position
		// when built; its ObjectFollow then tracks the climber too.
		spawnerObject.transform.localPosition = new Vector3(0, 6, 0);
		spawnerObject.GetComponent<ObjectFollow>().Target = climber.transform;
		BananaSpawner spawner = spawnerObject.GetComponent<BananaSpawner>();
		spawner.xOffset = 0.5f;
		spawner.banana = Ball(Host.Prefab("Banana", typeof(Banana)), true);
		spawner.bananaBunch = Ball(Host.Prefab("BananaBunch", typeof(Banana)), true);
		// Set on the template: Instantiate copies components field by field, so every bunch clone
		// comes out with Bunch true and reports OnBananaCollected with true.
		spawner.bananaBunch.GetComponent<Banana>().Bunch = true;

		StuffController stuff = new GameObject("Stuff").AddComponent<StuffController>();
		// Two points under the camera. With the camera at (0, 2, -10) and unit scale, local (0.5,
		// 8, 10) is world (0.5, 10, 0) and the other point is (-0.5, 10, 0); both move with the
		// camera.
		stuff.StuffSpawnPoints = new[] { SpawnPoint(camera, 0.5f), SpawnPoint(camera, -0.5f) };
		stuff.StuffPrefabs = new[] {
			new WeightedOption { Weight = 3, Option = Thing("Coconut"), MinHeight = -100 },
			new WeightedOption { Weight = 1, Option = Thing("FlowerPot"), MinHeight = 10 }
		};
		stuff.StuffRateByHeight = new AnimationCurve(new Keyframe(0, 4), new Keyframe(5, 2));
		stuff.Variation = 0.2f;

		CloudController clouds = new GameObject("Clouds").AddComponent<CloudController>();
		clouds.CloudIntervalHeights = new[] { 10f, 20f, 30f };
		clouds.CloudPrefab = Host.Prefab("Cloud");

		MusicController music = new GameObject("Music", typeof(AudioSource), typeof(AudioDistortionFilter), typeof(AudioReverbFilter)).AddComponent<MusicController>();
		music.GetComponent<AudioDistortionFilter>().enabled = false;
		music.GetComponent<AudioReverbFilter>().enabled = false;
		music.IntroMusic = new AudioClip("Intro", 2);
		music.ClimbingMusic = new AudioClip("Climbing", 30);
		music.FallingMusic = new AudioClip("Falling", 5);
		music.DeadMusic = new AudioClip("Dead", 4);
		music.CrazynessHeight = 25;

		UIController ui = new GameObject("UI").AddComponent<UIController>();
		// These reuse the menu labels' names without a clash, since loading level 1 first destroys
		// the menu's root objects that are not kept.
		ui.Lbl_Bananas = Label(ui.gameObject, "Lbl_Bananas", "").GetComponent<UILabel>();
		ui.Lbl_CloudLevels = Label(ui.gameObject, "Lbl_CloudLevels", "").GetComponent<UILabel>();
		GameObject endScreen = Child(ui.gameObject, "Panel_EndScreen", typeof(UIPanel), typeof(UIEndScreen));
		endScreen.GetComponent<UIEndScreen>().Lbl_Bananas = Label(endScreen, "Lbl_EndBananas", "").GetComponent<UILabel>();
		endScreen.GetComponent<UIEndScreen>().Lbl_CloudLevels = Label(endScreen, "Lbl_EndCloudLevels", "").GetComponent<UILabel>();
		// Hidden after its two labels exist, so the end screen's behaviours are not woken at load;
		// Host wakes the tree when SetActive turns it on.
		endScreen.SetActive(false);
		ui.Panel_EndScreen = endScreen.GetComponent<UIPanel>();
		ui.PauseRoot = Child(ui.gameObject, "PauseRoot");
		Label(ui.PauseRoot, "Lbl_Paused", "Paused");

		SocialMediaUIController social = new GameObject("SocialMedia").AddComponent<SocialMediaUIController>();
		social.HippoPopup = Child(social.gameObject, "HippoPopup", typeof(UITexture));
		Label(social.HippoPopup, "Lbl_Popup", "Promo");
		social.HippoPopup.SetActive(false);
		social.TwitterShare = Child(social.gameObject, "TwitterShare");

		GameObject background = new GameObject("Background", typeof(HeightFadeIn));
		background.GetComponent<HeightFadeIn>().AlphaByHeight = new AnimationCurve(new Keyframe(0, 0), new Keyframe(3, 1));
		// The sky is a child, so Status reads its alpha through GetComponentInChildren on the
		// HeightFadeIn object, which has no renderer of its own.
		Child(background, "Sky", typeof(SpriteRenderer));
		new GameObject("Parallax", typeof(ParallaxMover), typeof(SpriteRenderer)).GetComponent<ParallaxMover>().MoveMultiplier = 0.5f;

		new GameObject("MiniclipAPI", typeof(MiniclipAPI));
	}

	static GameObject Child(GameObject parent, string name, params Type[] components) {
		GameObject child = new GameObject(name);
		// Parenting keeps world position. A fresh object at the origin placed under the camera at
		// (0, 2, -10) gets local (0, -2, 10), which is why SpawnPoint overwrites localPosition
		// afterwards.
		child.transform.parent = parent.transform;
		foreach (Type type in components) child.AddComponent(type);
		return child;
	}

	static GameObject Label(GameObject parent, string name, string text) {
		GameObject label = Child(parent, name, typeof(UILabel));
		label.GetComponent<UILabel>().text = text;
		return label;
	}

	/// <summary>
	/// Adds a ball collider of radius 0.3 and returns the owner, not the collider, so calls can be
	/// chained.
	/// </summary>
	static GameObject Ball(GameObject owner, bool trigger) {
		Collider collider = owner.AddComponent<Collider>();
		collider.radius = 0.3f;
		collider.isTrigger = trigger;
		return owner;
	}

	static GameObject Thing(string name) {
		GameObject thing = Ball(Host.Prefab(name, typeof(Stuff), typeof(Rigidbody)), false);
		thing.tag = "Stuff";
		return thing;
	}

	static Transform SpawnPoint(GameObject camera, float x) {
		GameObject point = Child(camera, "StuffSpawnPoint");
		point.transform.localPosition = new Vector3(x, 8, 10);
		return point.transform;
	}
}
