// Plain stand-in for the Flurry analytics service: events are logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlurryAndroid
{
	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		Debug.Log("Flurry: " + eventName + " " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)));
	}
}
