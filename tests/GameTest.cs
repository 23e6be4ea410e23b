using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's levels on the engine stand-in, from cleared PlayerPrefs and a set seed,
/// and hears the log.
/// </summary>
public abstract class GameTest
{
	protected static readonly List<string> log = new List<string>();

	static GameTest() {
		Host.Logged += log.Add;
		Levels.Register();
	}

	protected static void Play(int level) {
		log.Clear();
		PlayerPrefs.DeleteAll();
		Random.seed = 7;
		Host.Play(level);
	}

	protected static T Find<T>() where T : Component { return (T)Object.FindObjectOfType(typeof(T)); }
	protected static T[] FindAll<T>() where T : Component { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	protected static MonkeyController Monkey { get { return Find<MonkeyController>(); } }

	/// <summary>The text of the active label of that name; null when none is active.</summary>
	protected static string Label(string name) {
		GameObject label = GameObject.Find(name);
		return label ? label.GetComponent<UILabel>().text : null;
	}

	protected static bool Logged(string line) { return log.Contains(line); }

	protected static void RunUntil(System.Func<bool> done, float limit = 60) {
		for (float t = 0; !done(); t += 0.1f) {
			Assert.True(t < limit, "not reached in " + limit + " s of game time");
			Host.Run(0.1f);
		}
	}

	/// <summary>Level 1 with nothing falling, so that only the test hits the monkey.</summary>
	protected static void Climb() {
		Play(1);
		Host.Run(Host.FrameTime);
		Find<StuffController>().enabled = false;
	}
}
