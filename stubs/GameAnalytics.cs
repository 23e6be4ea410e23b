// Stand-in for the analytics SDK (not it): each design event is logged, nothing is sent.
using UnityEngine;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName) { Debug.Log("GA event " + eventName); }
			public static void NewEvent(string eventName, float eventValue) { Debug.Log("GA event " + eventName + " = " + eventValue); }
		}
	}
}
