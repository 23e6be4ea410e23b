/*
 * Returns the fixed string "GameOver" to callers that need an end-game event name.
 */
using UnityEngine;

public static class GA_Helper {
	
	public static string GetEndGameEventMsg() {
		return "GameOver";
	}
}
