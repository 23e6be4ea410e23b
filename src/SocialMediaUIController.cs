/*
 * Handles the social and promo buttons. Most buttons open a link looked up by id in the remote
 * config; they do nothing until that config has loaded, or if the id is absent. A popup shows a
 * remotely hosted image, fetched by a coroutine and applied through a callback. The tweet button
 * opens a share intent built from SocialMessage, which the end screen fills in.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using CalteNo;

public class SocialMediaUIController : SingletonMonoBehaviour<SocialMediaUIController> 
{
	private const string ScreencapFilename = "Screencap.png";	
	private const string twitterLink = "http://studio.example/";
	private const string hippoPopupId = "ObdeViaBanner";
	private const string facebookId = "FacebookLink";
	private const string twitterId = "TwitterLink";
	
	// Branding
	public GameObject HippoPopup;
	/// <summary>
	/// Set only by the texture callback, so the image is requested again if the popup reopens
	/// before the first download finishes.
	/// </summary>
	[ReadOnlyInInspector]public bool HippoPopupLoaded = false;
	
	
	public string SocialMessage;
	
	public GameObject TwitterShare;

	private string obdeViaLink;
	
	// Config loading
	ConfigLoader configLoader;
		
	
	void Start ()
	{
		configLoader = ConfigLoader.Instance;
		Destroy(TwitterShare);
	}
	
	public void OnClick_Hippo()
	{
		// Test for remote loaded config success.
		if(configLoader.RemoteConfig == null)
			return;
		
		MediaElement me = configLoader.RemoteConfig.GetMediaElement(hippoPopupId);
		if(me != null)
			Application.OpenURL(me.link);
	}
	
	
	public void OnClick_HippoPopup()
	{
		// Test for remote loaded config success.
		if(configLoader.RemoteConfig == null || configLoader.RemoteConfig.GetMediaElement(hippoPopupId) == null)
			return;
		
		DisplayHippoPopup(true);
	}
	
	public void OnClick_CloseHippoPopup()
	{
		DisplayHippoPopup(false);
	}	
	
	public void OnClick_Facebook()
	{
		// Test for remote loaded config success.
		if(configLoader.RemoteConfig == null)
			return;
		
		MediaElement me = configLoader.RemoteConfig.GetMediaElement(facebookId);
		if(me != null)
			Application.OpenURL(me.link);		
	}
	
	
	public void OnClick_Twitter() 
	{
		// Test for remote loaded config success.
		if(configLoader.RemoteConfig == null)
			return;

		MediaElement me = configLoader.RemoteConfig.GetMediaElement(twitterId);
		if(me != null)
			Application.OpenURL(me.link);	
	}
	
	public void OnClick_TwitterPost()
	{
		// The message and the link are both URL-escaped so spaces and ampersands do not break the
		// query string.
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(SocialMessage) + "&url=" + WWW.EscapeURL(twitterLink));
	}

	
	private void OnTextureLoaded_HippoPopup(Texture texture)
	{
		HippoPopup.GetComponent<UITexture>().mainTexture = texture;
		HippoPopupLoaded = true;
	}
	
	
	private void DisplayHippoPopup(bool show)
	{
		// Only runs on a closed-to-open change; callers check that the element exists first, since
		// me is used without a null check.
		if(!HippoPopup.activeSelf && show)
		{
			MediaElement me = configLoader.RemoteConfig.GetMediaElement(hippoPopupId);
			obdeViaLink = me.link;
			
			// Load the popup
			if(!HippoPopupLoaded)
				StartCoroutine(LoadTexture(me.imageUrl, OnTextureLoaded_HippoPopup));
		}
		
		HippoPopup.SetActive(show);
	}
	
	private IEnumerator LoadTexture(string url, System.Action<Texture> TextureTarget) 
	{	
	    WWW www = new WWW(url);
	    yield return www;
		
		// A failed or non-image download leaves the popup without a texture and the flag false, so
		// the next opening retries.
		if (!string.IsNullOrEmpty(www.error) || www.texture == null) 
		{
	        Debug.LogError("Popup loading error occured: " + www.bytes.Length);
	    } 
		else 
		{
	        TextureTarget(www.texture);     
	    }
	}
	
}
