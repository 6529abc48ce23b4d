// Stand-in for the Flurry analytics plugin: an event is written to the log and sent nowhere.
using UnityEngine;

public static class FlurryController
{
	public static void LogEvent(string eventName, string parameterName, string parameterValue)
	{
		Debug.Log("Analytics: " + eventName + " (" + parameterName + ": " + parameterValue + ")");
	}
}
