/*
 * Parses two assigned text assets at start without any download, then logs the app settings and
 * each media element kept after filtering.
 */
using UnityEngine;
using CalteNo;

public class ConfigLoaderTest : MonoBehaviour 
{	
	public TextAsset localConfigFile;
	public TextAsset configFile;
	
	
	
	void Start()
	{
		LocalConfig localConfig = ConfigParser.ParseLocalConfig(localConfigFile);
		Debug.Log("Local config: " + localConfig.applicationName + ", remote config at " + localConfig.remoteConfigUrl);
		
		foreach(MediaElement me in ConfigParser.ParseRemoteConfig(localConfig, configFile).mediaElements)
			Debug.Log("Media element: " + me.id + ", link " + me.link);
	}
}
