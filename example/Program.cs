/*
 * Drives the engine from a console. It registers the levels, starts level 0 and runs one frame so
 * Start runs. It then reads standard input until it ends, acting on each line and printing a
 * status line after it. PlayerPrefs are written only once input ends.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part: builds the levels, loads the main menu, then plays the commands read
/// from standard input, one a line: wait S, tap, press KEY, click NAME.
/// </summary>
public static class Program
{
	public static void Main() {
		Levels.Register();
		Host.Play(0);
		Host.Run(Host.FrameTime);
		Status();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// At most two words, so a click name may contain spaces.
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string argument = words.Length > 1 ? words[1] : "";
			float seconds;
			KeyCode key;
			// Rounded to whole frames: wait 1 runs 50 frames of 0.02 s. An unparsable number falls
			// through to the usage line.
			if (words[0] == "wait" && float.TryParse(argument, out seconds)) Host.Run(seconds);
			else if (words[0] == "tap") Host.Press();
			else if (words[0] == "press" && Enum.TryParse(argument, out key)) Host.Press(key);
			else if (words[0] == "click") Click(argument);
			else Console.WriteLine("commands: wait SECONDS | tap | press Space|P | click NAME");
			Status();
		}
		PlayerPrefs.Save();
	}

	/// <summary>What an NGUI click does: flips a toggle of that name, else calls that handler.</summary>
	static void Click(string name) {
		GameObject target = GameObject.Find(name);
		UIToggle toggle = target ? target.GetComponent<UIToggle>() : null;
		if (toggle) {
			toggle.value = !toggle.value;
			return;
		}
		// Only enabled behaviours on active objects count, and GetMethods lists public methods
		// only; SendMessage then calls that method on every behaviour of the first match's object.
		MonoBehaviour handler = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
			.FirstOrDefault(b => b.enabled && b.GetType().GetMethods().Any(m => m.Name == name));
		if (handler) handler.SendMessage(name);
		else Console.WriteLine("nothing active handles " + name);
	}

	static void Status() {
		string status = string.Format("[t={0:F2} level={1}]", Time.time, Application.loadedLevel);
		foreach (UILabel label in Object.FindObjectsOfType(typeof(UILabel)))
			status += " " + label.name + "=" + label.text;
		MonkeyController monkey = (MonkeyController)Object.FindObjectOfType(typeof(MonkeyController));
		// Skips the frame of a level load, when timeSinceLevelLoad is still 0.
		if (monkey && Time.timeSinceLevelLoad > 0) {
			status += string.Format(" height={0:F2} velocity={1:F2} side={2}", monkey.CurrentHeight, monkey.Velocity, monkey.GetComponentInChildren<Flipper>().CurrentSide);
			status += string.Format(" camera=(y {0:F2}, size {1:F2})", Camera.main.transform.position.y, Camera.main.orthographicSize);
			status += string.Format(" background={0:F2}", ((HeightFadeIn)Object.FindObjectOfType(typeof(HeightFadeIn))).GetComponentInChildren<SpriteRenderer>().color.a);
			status += " distortion=" + ((AudioDistortionFilter)Object.FindObjectOfType(typeof(AudioDistortionFilter))).enabled;
		}
		Console.WriteLine(status + string.Format(" volume={0:F2} timeScale={1}", AudioListener.volume, Time.timeScale));
	}
}
