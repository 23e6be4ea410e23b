/*
 * Plays level 0 and checks the menu through labels, PlayerPrefs, the log and
 * Application.loadedLevel, with Host.Run moving game time between the steps. The mute test goes on
 * into level 1 and back to check that the setting persists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 6: the main menu.</summary>
public class MenuTests : GameTest
{
	[Fact]
	public void StartButtonShowsAfterTheDelayWhileTheTitleCycles() {
		Play(0);
		Host.Run(Host.FrameTime);
		// One frame in, the start label is still inactive. Within 0.5 s the title label's text has
		// changed, and by 4.1 s the start label shows.
		Assert.Null(Label("Lbl_Start"));
		string frame = Label("Lbl_Title");
		Host.Run(0.5f);
		Assert.NotEqual(frame, Label("Lbl_Title"));
		Host.Run(3.6f);
		Assert.Equal("Start", Label("Lbl_Start"));
	}

	[Fact]
	public void BestScorePanelShowsOnlyOnceACloudLevelIsSaved() {
		Play(0);
		Host.Run(Host.FrameTime);
		Assert.Null(GameObject.Find("Pnl_BestScore"));
		PlayerPrefs.SetInt(LocalBestScore.BananasTag, 9);
		PlayerPrefs.SetInt(LocalBestScore.CloudLayersTag, 2);
		// Host.Play, unlike GameTest.Play, keeps PlayerPrefs, so the reloaded menu reads the 9
		// bananas and 2 cloud levels set just before.
		Host.Play(0);
		Host.Run(Host.FrameTime);
		Assert.Equal("9", Label("Lbl_Bananas"));
		Assert.Equal("2", Label("Lbl_CloudLevels"));
	}

	[Fact]
	public void UserNameIsTheServiceNicknameOrBlank() {
		Play(0);
		Host.Run(Host.FrameTime);
		Assert.Equal("Player One", Label("Lbl_UserName"));
		Play(0);
		// The nickname is cleared before the first frame, so the user-details request answers with
		// no details and the label is blank.
		Find<MiniclipAPI>().Nickname = null;
		Host.Run(Host.FrameTime);
		Assert.Equal("", Label("Lbl_UserName"));
	}

	[Fact]
	public void StartGameLogsAndLoadsTheClimbOnceWhenClickedTwice() {
		Play(0);
		Host.Run(Host.FrameTime);
		// Two clicks in the same frame must still give one analytics event, one intro play and one
		// load of level 1.
		Find<MainMenuController>().OnClick_StartGame();
		Find<MainMenuController>().OnClick_StartGame();
		Host.Run(2 * Host.FrameTime);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Single(log, "GA event OnClick_StartGame");
		Assert.Single(log, "Play Intro");
	}

	[Fact]
	public void LinksOpenAndWindowsShowAndHide() {
		Play(0);
		Host.Run(Host.FrameTime);
		MainMenuController menu = Find<MainMenuController>();
		menu.OnClick_Miniclip();
		menu.OnClick_GooglePlay();
		menu.OnClick_AppleStore();
		menu.OnClick_ObdeVia();
		foreach (string url in new[] { MainMenuController.MiniClipURL, MainMenuController.GooglePlayURL, MainMenuController.AppleStoreURL, MainMenuController.ObdeViaURL })
			Assert.Contains("OpenURL " + url, log);
		// The score list is only logged, so the test checks just that a "Highscores:" line
		// appears.
		menu.OnClick_HighScores();
		Assert.Contains(log, l => l.StartsWith("Highscores:"));
		menu.OnClick_AboutWindow();
		Assert.Equal("About", Label("Lbl_About"));
		menu.OnClick_CloseAboutWindow();
		Assert.Null(Label("Lbl_About"));
	}

	[Fact]
	public void MuteFadesOutIsSavedAndIsRestoredInBothLevels() {
		Play(0);
		Host.Run(Host.FrameTime);
		MainMenuController menu = Find<MainMenuController>();
		// The fade is about half done at 0.26 s and silent by 0.56 s.
		menu.Tgl_Mute.value = true;
		Host.Run(0.26f);
		Assert.InRange(AudioListener.volume, 0.4f, 0.6f);
		Host.Run(0.3f);
		Assert.Equal(0f, AudioListener.volume);
		menu.OnClick_StartGame();
		Host.Run(Host.FrameTime);
		Assert.Equal(1, PlayerPrefs.GetInt(MainMenuController.SoundMutePrefsKey, 0));
		// The volume is set back to 1 by hand, so the 0 after Retry shows that loading level 1
		// applies the saved mute again.
		AudioListener.volume = 1;
		Find<UIController>().OnRetry();
		Host.Run(2 * Host.FrameTime);
		Assert.Equal(0f, AudioListener.volume);
		Find<UIController>().OnGotoMainMenu();
		Host.Run(2 * Host.FrameTime);
		// Back at the menu, the toggle comes up on from the saved key, and starting again keeps
		// the key at 1.
		Assert.True(Find<MainMenuController>().Tgl_Mute.value);
		Find<MainMenuController>().OnClick_StartGame();
		Host.Run(Host.FrameTime);
		Assert.Equal(1, PlayerPrefs.GetInt(MainMenuController.SoundMutePrefsKey, 0));
	}
}
