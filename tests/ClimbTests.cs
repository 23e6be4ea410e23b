using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 7 to 16: the climb.</summary>
public class ClimbTests : GameTest
{
	/// <summary>
	/// "PlayOneShot BananaConsumed" does not start with "Play " followed by a space, so one-shot
	/// sounds are skipped and only music changes count. Last throws when there is none.
	/// </summary>
	static string LastMusic() { return log.Last(l => l.StartsWith("Play ")); }
	/// <summary>
	/// The log is cleared in Play, so this counts spawns since the level started.
	/// </summary>
	static int Spawns() { return log.Count(l => l == "Spawn new thing"); }

	[Fact]
	public void MonkeyClimbsFasterWithBananasAndTapOrSpaceSwitchesSides() {
		Climb();
		Host.Run(2);
		float slow = Monkey.Velocity;
		Assert.True(Monkey.CurrentHeight > 2);
		// Waits for 3 bananas and then 3 more seconds, so the velocity has had time to rise above
		// the slow reading taken at 2 s.
		RunUntil(() => Monkey.BananasCollected >= 3);
		Host.Run(3);
		Assert.True(Monkey.Velocity > slow);
		// The animator speed must be 1 plus velocity times AnimationMultiplier, to 3 decimals.
		Assert.Equal(1 + Monkey.Velocity * Monkey.AnimationMultiplier, Find<Animator>().speed, 3);
		// Press with no key stands for the tap; one switch moves the monkey to side -1, at
		// negative x.
		Host.Press();
		Assert.Equal(-1, Find<Flipper>().CurrentSide);
		Assert.True(Find<Monkey>().transform.position.x < 0);
		Host.Press(KeyCode.Space);
		Assert.True(Find<Monkey>().transform.position.x > 0);
	}

	[Fact]
	public void BananasOnTheMonkeysSideAreEatenCountedAndGrowALeaf() {
		Climb();
		// The label and the saved BananasTag must both equal the number eaten when the first leaf
		// is due.
		RunUntil(() => Monkey.BananasCollected >= Monkey.BananasBeforeLeaf);
		int eaten = Monkey.BananasCollected;
		Assert.Equal(eaten.ToString(), Label("Lbl_Bananas"));
		Assert.Equal(eaten, PlayerPrefs.GetInt(LocalBestScore.BananasTag, 0));
		Assert.Contains("PlayOneShot BananaConsumed", log);
		Assert.Contains("PlayOneShot LeafGrows", log);
		Assert.NotEmpty(FindAll<BananaSpark>());
		Assert.Equal(0.5f, Find<Leaf>().transform.position.x);
		// Bananas more than 1 unit below the monkey that are still in the scene must all be at
		// negative x. The ones on the monkey's own, positive side were eaten.
		Banana[] passed = FindAll<Banana>().Where(b => b.transform.position.y < Monkey.CurrentHeight - 1).ToArray();
		Assert.NotEmpty(passed);
		Assert.All(passed, b => Assert.True(b.transform.position.x < 0));
	}

	[Fact]
	public void FallingStuffHitsTheMonkeyStopsSpawningAndIsRemovedBelowTheGround() {
		// Play(1) rather than Climb, so that the falling stuff does the hitting.
		Play(1);
		RunUntil(() => Monkey.Falling);
		Assert.Contains("Hit!", log);
		Assert.Equal("Play Falling (loop)", LastMusic());
		// One hit drops exactly BananasToCreateOnHit banana bodies, and the iTween component on
		// the main camera shows that the camera shake has started.
		Assert.Equal(Monkey.BananasToCreateOnHit, FindAll<Rigidbody>().Count(b => b.name == "DroppedBanana"));
		Assert.NotNull(Camera.main.GetComponent<iTween>());
		int spawns = Spawns();
		// While the monkey falls, the spawn count must not grow.
		Host.Run(5);
		Assert.True(Monkey.Falling);
		Assert.Equal(spawns, Spawns());
		Host.Run(5);
		// After 5 more seconds, fewer Stuff objects remain than were spawned, and none is below y
		// -5: stuff that falls past the ground is destroyed.
		Assert.True(FindAll<Stuff>().Length < Spawns());
		Assert.All(FindAll<Stuff>(), s => Assert.True(s.transform.position.y >= -5));
	}

	[Fact]
	public void LeafCatchesTheFallingMonkey() {
		Climb();
		// Find returns null until a leaf exists; Unity's Object-to-bool conversion turns that into
		// false.
		RunUntil(() => Find<Leaf>());
		// One more second lets the monkey climb past the leaf, so that it falls onto it.
		Host.Run(1);
		Find<Monkey>().SendMessage("OnHit");
		Assert.True(Monkey.Falling);
		RunUntil(() => !Monkey.Falling, 10);
		Assert.Contains("Hit A leaf!!", log);
		Assert.Equal("Play Climbing (loop)", LastMusic());
		// One frame after the catch, the leaf is gone, and the monkey is still above the ground.
		Host.Run(Host.FrameTime);
		Assert.Null(Find<Leaf>());
		Assert.True(Monkey.CurrentHeight > Monkey.GroundHeight);
	}

	[Fact]
	public void FallToTheGroundEndsTheGameAndShowsTheScoreFourSecondsLater() {
		Climb();
		// A saved cloud level lets this run's bananas count as a best score, which is why
		// GameOver_NewBestScore is logged.
		PlayerPrefs.SetInt(LocalBestScore.CloudLayersTag, 1);
		RunUntil(() => Monkey.BananasCollected > 0);
		int eaten = Monkey.BananasCollected;
		Find<Monkey>().SendMessage("OnHit");
		RunUntil(() => Logged("Play Dead"), 10);
		Assert.Contains("GA event GameOver_BananasCollected = " + eaten, log);
		Assert.Contains("GA event GameOver_NewBestScore = " + eaten, log);
		Assert.Equal(Monkey.GroundHeight, Monkey.CurrentHeight);
		// RunUntil stops within 0.1 s of "Play Dead". The end label is still inactive 3.8 s later
		// but shows by 4.1 s. It reads "0" clouds although 1 was preset, so it shows this run, not
		// the saved best.
		Host.Run(3.8f);
		Assert.Null(Label("Lbl_EndBananas"));
		Host.Run(0.3f);
		Assert.Equal(eaten.ToString(), Label("Lbl_EndBananas"));
		Assert.Equal("0", Label("Lbl_EndCloudLevels"));
		Assert.Contains("collected " + eaten + " bananas", Find<SocialMediaUIController>().SocialMessage);
		Assert.Contains("CaptureScreenshot Screencap.png", log);
		Assert.Contains("Highscore saved: " + eaten, log);
	}

	[Fact]
	public void PassingEachCloudRaisesTheLevelUpToTheTopOneAndFallingBackKeepsIt() {
		Climb();
		// By these thresholds the first cloud level is passed just under height 10.1 and the third
		// just under 30.1. The extra frame gives the label time to update.
		RunUntil(() => Monkey.CurrentHeight > 10.1f);
		Assert.Equal("1", Label("Lbl_CloudLevels"));
		RunUntil(() => Monkey.CurrentHeight > 30.1f);
		Host.Run(Host.FrameTime);
		Assert.Equal("3", Label("Lbl_CloudLevels"));
		Assert.Equal(3, PlayerPrefs.GetInt(LocalBestScore.CloudLayersTag, 0));
		// Dropping the monkey back to height 5 must leave the level at 3.
		Monkey.CurrentHeight = 5;
		Host.Run(1);
		Assert.Equal("3", Label("Lbl_CloudLevels"));
	}

	[Fact]
	public void PauseFreezesTimeHalvesTheMusicAndShowsTheOverlay() {
		Climb();
		Host.Run(1);
		// While paused the height does not change for a whole second of game time, the music plays
		// at half volume and the overlay label shows; OnPauseButton undoes all three.
		Host.Press(KeyCode.P);
		float height = Monkey.CurrentHeight;
		Host.Run(1);
		Assert.Equal(height, Monkey.CurrentHeight);
		Assert.Equal(0.5f, Find<MusicController>().audio.volume);
		Assert.Equal("Paused", Label("Lbl_Paused"));
		Find<UIController>().OnPauseButton();
		Host.Run(1);
		Assert.True(Monkey.CurrentHeight > height);
		Assert.Equal(1f, Find<MusicController>().audio.volume);
		Assert.Null(Label("Lbl_Paused"));
	}

	[Fact]
	public void RetryRestartsTheClimbAndTheMenuThenShowsTheBest() {
		Climb();
		RunUntil(() => Monkey.CurrentHeight > 10.1f);
		Host.Press(KeyCode.P);
		int eaten = Monkey.BananasCollected;
		// Retry comes while paused. Two frames give the reload time to take effect. The bananas
		// reset, the monkey is back near the ground, and timeScale is 1 again.
		Find<UIController>().OnRetry();
		Host.Run(2 * Host.FrameTime);
		Assert.Equal("0", Label("Lbl_Bananas"));
		Assert.True(Monkey.CurrentHeight < 1);
		Assert.Equal(1f, Time.timeScale);
		Host.Press(KeyCode.P);
		// After the menu reloads, timeScale is 1 again. Its best panel shows the bananas from the
		// run and cloud level 1, saved when height 10.1 was passed.
		Find<UIController>().OnGotoMainMenu();
		Host.Run(2 * Host.FrameTime);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(eaten.ToString(), Label("Lbl_Bananas"));
		Assert.Equal("1", Label("Lbl_CloudLevels"));
	}

	[Fact]
	public void MusicGoesFromTheIntroToTheClimbingLoopAndFlickersUpHigh() {
		Climb();
		Assert.Equal("Play Intro", LastMusic());
		Host.Run(2.1f);
		Assert.Equal("Play Climbing (loop)", LastMusic());
		MusicController music = Find<MusicController>();
		AudioDistortionFilter distortion = music.GetComponent<AudioDistortionFilter>();
		// Above CrazynessHeight, 100 frames must see the distortion both on and off, with the
		// reverb always matching it and the pitch at 0.85. One frame back at height 5 turns both
		// effects off and sets the pitch to 1.
		Monkey.CurrentHeight = music.CrazynessHeight + 1;
		bool on = false, off = false;
		for (int i = 0; i < 100; i++) {
			Host.Run(Host.FrameTime);
			on |= distortion.enabled;
			off |= !distortion.enabled;
			Assert.Equal(distortion.enabled, music.GetComponent<AudioReverbFilter>().enabled);
		}
		Assert.True(on && off);
		Assert.Equal(0.85f, music.audio.pitch);
		Monkey.CurrentHeight = 5;
		Host.Run(Host.FrameTime);
		Assert.False(distortion.enabled);
		Assert.Equal(1f, music.audio.pitch);
	}

	[Fact]
	public void CameraFollowsAndZoomsOutWhileTheBackgroundFadesInAndParallaxLags() {
		Climb();
		float alpha = Find<HeightFadeIn>().GetComponentInChildren<SpriteRenderer>().color.a;
		Host.Run(5);
		Transform camera = Camera.main.transform;
		// After 5 s the camera sits 2 units above the climber and has zoomed out past size 5.5.
		// The parallax layer is at (camera y − 2) × 0.5, which is half the climber's height.
		Assert.Equal(Find<Climber>().transform.position.y + 2, camera.position.y, 3);
		Assert.True(Camera.main.orthographicSize > 5.5f);
		Assert.True(Find<HeightFadeIn>().GetComponentInChildren<SpriteRenderer>().color.a > alpha);
		Assert.Equal((camera.position.y - 2) * 0.5f, Find<ParallaxMover>().transform.position.y, 2);
	}
}
