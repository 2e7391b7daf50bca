// Stand-in for the Flurry analytics plug-in: logs each event name and keeps the list of events logged.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryManager
{
	/// <summary>Event names in the order they were logged.</summary>
	public static readonly List<string> events = new List<string>();

	public static void logEvent(string eventName)
	{
		events.Add(eventName);
		Debug.Log("Flurry " + eventName);
	}
}
