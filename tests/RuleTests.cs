/*
 * Checks the rules the game rests on directly. Some tests need no level, and others send messages
 * or add a scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, where a job's test does not reach them.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void RandomUtilityKeepsHeightBoundsExclusiveAndNeverChoosesWeightZero() {
		GameObject below = new GameObject("below"), above = new GameObject("above"), none = new GameObject("none"), fits = new GameObject("fits");
		WeightedOption[] options = {
			new WeightedOption { Weight = 5, Option = below, MaxHeight = 10 },
			new WeightedOption { Weight = 5, Option = above, MinHeight = 10 },
			new WeightedOption { Weight = 0, Option = none },
			new WeightedOption { Weight = 1, Option = fits }
		};
		// At height 10, "below" (MaxHeight 10) and "above" (MinHeight 10) are both excluded and
		// "none" has weight 0, so all 50 draws must return "fits".
		for (int i = 0; i < 50; i++) Assert.Same(fits, RandomUtility.Choose(options, 10));
	}

	[Fact]
	public void LocalBestScoreStoresOnlyAHigherCountAndNeedsACloudLevel() {
		PlayerPrefs.DeleteAll();
		// A count is stored only when it is strictly higher, so a second 5 is refused. There is no
		// best score until a cloud level is saved.
		Assert.True(LocalBestScore.TrySetBananas(5));
		Assert.False(LocalBestScore.TrySetBananas(5));
		Assert.Null(LocalBestScore.GetBestScore());
		Assert.True(LocalBestScore.TrySetCloudLevels(1));
		Assert.False(LocalBestScore.TrySetCloudLevels(1));
		Assert.Equal(5, LocalBestScore.GetBestScore().Bananas);
	}

	[Fact]
	public void ASceneWithTwoCopiesOfASingletonKeepsTheFirst() {
		// Level 2 is the climb with a copy of the Stalk object added, so two StalkControllers
		// start. After 1 s one is left, and it is the Instance.
		Host.RegisterLevel(2, () => { Levels.Climb(); Object.Instantiate(GameObject.Find("Stalk")); });
		Play(2);
		Host.Run(1);
		Assert.Single(FindAll<StalkController>());
		Assert.Same(Find<StalkController>(), StalkController.Instance);
	}

	[Fact]
	public void MonkeyGrowsOneLeafForABigBunchAndIgnoresHitsWhileFalling() {
		Climb();
		// One bunch worth three leaves grows a single leaf. A second hit during the fall plays no
		// more falling music and drops no more bananas.
		Monkey.BananasInBunch = 3 * Monkey.BananasBeforeLeaf;
		Monkey.SendMessage("OnBananaCollected", true);
		Assert.Single(log, "Leaf Grow");
		Find<Monkey>().SendMessage("OnHit");
		Find<Monkey>().SendMessage("OnHit");
		Assert.Single(log, "Play Falling (loop)");
		Assert.Equal(Monkey.BananasToCreateOnHit, FindAll<Rigidbody>().Count(b => b.name == "DroppedBanana"));
	}
}
