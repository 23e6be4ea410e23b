/*
 * Runs the title menu. On start it restores the mute toggle, shows the start button after
 * DelayForStartMenu seconds, shows the stored best score if there is one, and asks an API
 * component for the player's nickname. Button handlers log an analytics event, then load scene 1,
 * open a link, show high scores, or open the about panel. The mute toggle fades the global
 * AudioListener volume, and the mute state is written to PlayerPrefs when this object is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController : SingletonMonoBehaviour<MainMenuController> {
	
	public const string MiniClipURL = "http://www.miniclip.com";
	public const string ObdeViaURL = "http://www.studio.example";
	public const string GooglePlayURL = "http://www.miniclip.com/iphone/appstore.php?id=<ANDROID_APP_ID>&platform=android&src=web-game&app_name=i-eat-bananas&store_type=G";
	public const string AppleStoreURL = "http://www.miniclip.com/iphone/appstore.php?id=<IOS_APP_ID>&src=web-game&app_name=i-eat-bananas&store_type=G";
	public const string SoundMutePrefsKey = "SoundMute";
	
	public GameObject TitleScreen;
	
	public GameObject StartButton;
	
	public float DelayForStartMenu = 4f;
	bool levelLoading;
	bool audioMuted;	
	
	public UIPanel Pnl_BestScore;
	public UIPanel Pnl_About;
	
	public UIToggle Tgl_Mute;
	public UILabel Lbl_UserName;
	
	MiniclipAPI miniclipAPI;

	// Use this for initialization
	void Start () {
		SetupMiniclip();
		// Stored as 1 for muted; a missing key or any other value reads as unmuted.
		Tgl_Mute.value = PlayerPrefs.GetInt(SoundMutePrefsKey, 0) == 1;
		
		StartButton.SetActive(false);
		StartCoroutine(StartSequence());
		
		Score bestScore = LocalBestScore.GetBestScore();
		if(bestScore == null){
			NGUITools.SetActive(Pnl_BestScore.gameObject, false);
		} else {
			NGUITools.SetActive(Pnl_BestScore.gameObject, true);
			
			// Labels are matched by object name, and any other label in the panel is left
			// unchanged.
			foreach (UILabel label in Pnl_BestScore.GetComponentsInChildren<UILabel>()) {
				switch(label.name){
				case "Lbl_Bananas":
					label.text = bestScore.Bananas.ToString();
					break;
				case "Lbl_CloudLevels":
					label.text = bestScore.CloudLayers.ToString();
					break;
				}
			}
		}
	}
	
	void SetupMiniclip() {
		GameObject miniclipGameObject = GameObject.Find("MiniclipAPI");
		// The named object must exist in the scene. If it lacks the component, no nickname is
		// requested.
		miniclipAPI = miniclipGameObject.GetComponent<MiniclipAPI>();
		if(miniclipAPI != null) {
			miniclipAPI.UserDetailsReceived += OnUserDetailsReceived;
	        miniclipAPI.GetUserDetails();
	    }			
	}
	
	void OnUserDetailsReceived(object sender, com.miniclip.UserDetailsEventArgs args){
		com.miniclip.UserDetails miniclipUserDetails = args.UserDetails;
		// The name is shown only when details arrived; otherwise the label keeps its existing
		// text.
		if(miniclipUserDetails != null) { // Check if the user details are available
			Lbl_UserName.text = miniclipUserDetails.Nickname;
		}
	}
	
	IEnumerator StartSequence() {
		
		yield return new WaitForSeconds(DelayForStartMenu);
		
		StartButton.SetActive(true);
		
	}
	
	public void OnClick_StartGame() {
		// levelLoading stops repeated clicks from logging and loading again before the scene
		// changes.
		if (!levelLoading) {
			//GA Logging:
			GA.API.Design.NewEvent("OnClick_StartGame");
			
			levelLoading = true;
			Application.LoadLevel(1);
		}
	}
	
	public void OnClick_Miniclip() {
		GA.API.Design.NewEvent("OnClick_Miniclip");	
		Application.OpenURL(MiniClipURL);
	}
	
	public void OnClick_HighScores() {
		GA.API.Design.NewEvent("OnClick_Highscores");	
		miniclipAPI.ShowHighscores();
	}
	
	public void OnClick_GooglePlay() {
		GA.API.Design.NewEvent("OnClick_GooglePlay");
		Application.OpenURL(GooglePlayURL);
	}
	
	public void OnClick_AppleStore() {
		GA.API.Design.NewEvent("OnClick_AppleStore");
		Application.OpenURL(AppleStoreURL);
	}
	
	public void OnClick_ObdeVia() {
		Debug.Log ("Loading URL");
		GA.API.Design.NewEvent("OnClick_HHWeblink");
		Application.OpenURL(ObdeViaURL);
	}
	
	public void OnClick_AboutWindow() {
		GA.API.Design.NewEvent("OnClick_About");
		NGUITools.SetActive(Pnl_About.gameObject, true);
	}
	
	public void OnClick_CloseAboutWindow() {
		NGUITools.SetActive(Pnl_About.gameObject, false);
	}
	
	public void OnToggle_Audio() {
		audioMuted = Tgl_Mute.value;

		GA.API.Design.NewEvent("OnClick_ToggleAudio");

		// Target volume is 0 when muted and 1 otherwise; the fade starts from whatever volume is
		// current.
		StartCoroutine(AudioAdjust(audioMuted ? 0f : 1f));
	}
	
	public void OnDestroy() {
		// Saved only here, so the mute choice persists once this menu is torn down, for example on
		// a scene load.
		PlayerPrefs.SetInt(SoundMutePrefsKey, audioMuted ? 1 : 0);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Fades linearly over 0.5 seconds: from 1 to 0, the volume is 0.5 at 0.25 seconds. Lerp clamps
	/// t at 1, and the line after the loop sets the exact target.
	/// </summary>
	IEnumerator AudioAdjust(float newValue) {
		var oldValue = AudioListener.volume;
		var startTime = Time.time;
		var duration = 0.5f;
		
		// The do-while sets the volume at least once, including the first frame, where elapsed
		// time is 0.
		do {
			AudioListener.volume = Mathf.Lerp(oldValue, newValue, (Time.time - startTime) / duration);
			
			yield return new WaitForEndOfFrame();
		} while (Time.time - startTime < duration);
		
		AudioListener.volume = newValue;
	}
}
