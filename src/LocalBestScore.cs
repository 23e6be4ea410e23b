/*
 * Stores the best banana count and the best cloud level in PlayerPrefs, writing each only when a
 * new value beats the stored one. GetBestScore returns null until a cloud level has been saved,
 * even if bananas have been.
 */
using UnityEngine;

public static class LocalBestScore {

	#region Constants
	public const string CloudLayersTag = "CloudLayers";
	public const string BananasTag = "Bananas";
	#endregion

	public static Score GetBestScore() {
		if (!PlayerPrefs.HasKey(CloudLayersTag)) {
			return null;
		}
		
		int bananas = PlayerPrefs.GetInt(BananasTag,0);
		int cLayers = PlayerPrefs.GetInt(CloudLayersTag,0);

		Debug.Log("Loading high score: "+bananas+" "+cLayers);
		
		return new Score(cLayers, bananas);
		
	}
	
	public static bool TrySetBananas(int bananas) {
		
		int currentBananas = PlayerPrefs.GetInt(BananasTag,0);
		
		// The test is strictly greater, so an equal count is not rewritten and returns false. A
		// missing key reads as 0, so 0 is never stored.
		if (bananas > currentBananas) {
			PlayerPrefs.SetInt(BananasTag,bananas);		
			return true;
		} else {
			return false;
		}		
	}
	
	public static bool TrySetCloudLevels(int cloudLevels) {
		
		int currentLevels = PlayerPrefs.GetInt(CloudLayersTag,0);
		
		if (cloudLevels > currentLevels) {
			PlayerPrefs.SetInt(CloudLayersTag,cloudLevels);		
			return true;
		} else {
			return false;
		}
	}
}
