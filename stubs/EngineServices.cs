// Stand-in for the Unity 4 engine's services, audio, animation and drawing: not Unity, only what
// src/ calls. There is no renderer, sound device or browser: what would show or sound is logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool mouse;
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// GetKeyUp is true in the very frame of the press, while in Unity it is true in the frame
		/// the key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log(message.ToString()); }
		public static void LogWarning(object message) { Host.Log("Warning: " + message); }
		public static void LogError(object message) { Host.Log("Error: " + message); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot " + filename); }
	}

	/// <summary>Kept in memory; Save writes them to PlayerPrefs.txt in the working folder, which the next run reads.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;
		static Dictionary<string, int> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return prefs;
			}
		}
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue) { int value; return Prefs.TryGetValue(key, out value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void Save() { File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value)); }
		public static void DeleteAll() { Prefs.Clear(); }
	}

	public static class Resources
	{
		/// <summary>Reads Resources/path.* beside the program; null when there is none.</summary>
		public static T Load<T>(string path) where T : Object {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
			// Only a TextAsset is produced: asking for any other type gives null, where Unity
			// loads that asset type.
			return file == null ? null : new TextAsset(File.ReadAllText(file)) as T;
		}
	}

	public class TextAsset : Object
	{
		public readonly string text;
		public TextAsset(string text) { this.text = text; }
	}

	/// <summary>Downloads at once, so a coroutine that yields it resumes the next frame.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public readonly string error;
		public readonly byte[] bytes = new byte[0];

		public WWW(string url) {
			try {
				HttpResponseMessage response = client.GetAsync(url).Result;
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
			Debug.Log("WWW " + url + ": " + (error ?? bytes.Length + " bytes"));
		}
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture texture { get { return bytes.Length == 0 ? null : new Texture { data = bytes }; } }
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public class Coroutine {}
	public class WaitForEndOfFrame {}
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Texture : Object
	{
		internal byte[] data;
	}

	public abstract class PropertyAttribute : Attribute {}

	public class AudioClip : Object
	{
		public readonly float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		public void Play() { Debug.Log("Play " + clip.name + (loop ? " (loop)" : "")); }
		public void PlayOneShot(AudioClip oneShot) { Debug.Log("PlayOneShot " + oneShot.name); }
	}

	public class AudioDistortionFilter : Behaviour {}
	public class AudioReverbFilter : Behaviour {}

	/// <summary>Keeps its speed and parameters; nothing is animated.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1;
		internal readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// Does not check enabled; Unity's Camera.main is the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return Host.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
	}
}
