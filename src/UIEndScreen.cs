/*
 * Fills the end-of-run labels and the share message each time the screen is enabled, then captures
 * one screenshot.
 */
using UnityEngine;

public class UIEndScreen : MonoBehaviour
{
	public UILabel Lbl_CloudLevels;
	public UILabel Lbl_Bananas;
	
	private bool captureScreenshot;
	
	void OnEnable ()
	{
		MonkeyController monkey = MonkeyController.Instance;
		CloudController clouds = CloudController.Instance;
		
		Lbl_Bananas.text = monkey.BananasCollected.ToString();
		Lbl_CloudLevels.text = clouds.CloudLevel.ToString();		
		
		SocialMediaUIController.Instance.SocialMessage = string.Format("Look, I made it to cloud level {0} and collected {1} bananas in I Eat Bananas!", CloudController.Instance.CloudLevel, MonkeyController.Instance.BananasCollected);
		
		captureScreenshot = true;
	}
	
	void LateUpdate ()
	{
		// The flag defers the capture to LateUpdate so it fires once per enable, after the frame's
		// updates.
		if(captureScreenshot)
		{
			Application.CaptureScreenshot("Screencap.png");
			captureScreenshot = false;
		
		}
	}

	
}
