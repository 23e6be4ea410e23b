/*
 * Drives the in-game HUD labels, the end panel and the pause menu. Pausing stops time through
 * timeScale, lowers the music and shows the pause root. The P key, the pause button and the Paused
 * setter all go through SetPause.
 */
using UnityEngine;
using Prime31;

public class UIController : SingletonMonoBehaviour<UIController>
{
	public UILabel Lbl_CloudLevels;
	public UILabel Lbl_Bananas;
	public UIPanel Panel_EndScreen;
	public GameObject PauseRoot; 
	
	private bool paused = false;
	private bool audioMuted = false;	
	
	public bool Paused{
		get{ return paused;}
		set{ SetPause(value);}
	}
	
	void Start ()
	{
		int muteInt = PlayerPrefs.GetInt(MainMenuController.SoundMutePrefsKey, 0);
		// A stored 1 mutes; any other value, including the default 0, gives full volume.
		AudioListener.volume = muteInt==1 ? 0 : 1; 
		NGUITools.SetActive(Panel_EndScreen.gameObject,false);
		
		NGUITools.SetActive(PauseRoot, false);
	}
	
	void Update ()
	{
		if(Input.GetKeyUp(KeyCode.P))
			SetPause(!paused);
	}
	
	
	public void SetCloudLevels(int levels)
	{
		Lbl_CloudLevels.text = levels.ToString();
	}
	
	public void SetBananas(int bananas)
	{
		Lbl_Bananas.text = bananas.ToString();
	}
	
	public void ShowEndScreen()
	{
		NGUITools.SetActive(Panel_EndScreen.gameObject, true);
		
	}
	
	
	public void OnPauseButton()
	{
		GA.API.Design.NewEvent("OnClick_Pause");
		SetPause(!paused);
	}
	
	public void OnRetry()
	{
		GA.API.Design.NewEvent("OnClick_Retry");
		// Unpause before loading because timeScale is global and would stay 0 in the next scene.
		SetPause(false);
		Application.LoadLevel(Application.loadedLevel);	
	}
	
	public void OnGotoMainMenu()
	{
		SetPause(false);
		Application.LoadLevel(0);	
	}
	
	private void SetPause(bool pause)
	{
		if(pause)
		{
			Time.timeScale = 0;
			// Halved music volume marks the paused state; unpausing restores it to 1.
			MusicController.Instance.audio.volume = 0.5f;
			NGUITools.SetActive(PauseRoot, true);
		}
		else
		{
			Time.timeScale = 1;
			MusicController.Instance.audio.volume = 1;
			NGUITools.SetActive(PauseRoot, false);			
		}
		paused = pause;
	}
	
	

}
