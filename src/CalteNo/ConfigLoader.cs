/*
 * Loads configuration once per run: a local XML asset from Resources gives the app name and a
 * remote URL. A coroutine then downloads and parses the remote XML. A single persistent instance
 * is created on first access to Instance. RemoteConfig stays null until the download succeeds, so
 * callers must check it.
 */
using UnityEngine;
using System.Collections;


namespace CalteNo
{
public class ConfigLoader : MonoBehaviour
{
	private const string LocalConfigFilename = "LocalConfig";
	LocalConfig localConfig;
	public LocalConfig LocalConfig{
		get{ return localConfig;}
	}
	
	RemoteConfig remoteConfig;
	public RemoteConfig RemoteConfig{
		get{ return remoteConfig;}
	}
	
	static ConfigLoader instance;
	public static ConfigLoader Instance
	{
    get
		{
			if (instance == null)
			{
				// Creating the object with the component runs Awake at once, so loading starts on
				// first access.
				instance = new GameObject("HH_ConfigLoader", typeof(ConfigLoader)).GetComponent<ConfigLoader>();
			}
			return instance;
		}
	}
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);	
		LoadConfigs();
	}
	
	
	
	void LoadConfigs()
	{
		TextAsset localConfigFile = Resources.Load<TextAsset>(LocalConfigFilename);
		
		if(!localConfigFile)
		{
			Debug.LogError("Missing Local config file, or not in resources folder: LocalConfig");	
			return;
		}
		
		localConfig = ConfigParser.ParseLocalConfig(localConfigFile);
		
		// Only reached once the local config has parsed, which matters because the coroutine reads
		// its URL.
		StartCoroutine(LoadRemoteConfig());
	}
	
	// Load the remote one
	IEnumerator LoadRemoteConfig()
	{
		WWW www = new WWW(localConfig.remoteConfigUrl);
		yield return www;

		if(!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError("Unable to load remote config: " + www.error);
			LoadDefaultConfig();
		}
		else if(string.IsNullOrEmpty(www.text))
		{
			Debug.LogError("No text file found at: " + localConfig.remoteConfigUrl);
			LoadDefaultConfig();
		}
		else
		{
			remoteConfig = ConfigParser.ParseRemoteConfig(localConfig, www.text);
		}
	}
    
	void LoadDefaultConfig()
	{

	}

}
}
