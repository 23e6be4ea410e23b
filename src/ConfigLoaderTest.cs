using UnityEngine;
using CalteNo;

/// <summary>
/// Holds a local and a remote config asset set in the inspector.
/// </summary>
public class ConfigLoaderTest : MonoBehaviour 
{	
	public TextAsset localConfigFile;
	public TextAsset configFile;
	
	
	
	void Start()
	{
	}
}
