// Stand-in for the Flurry analytics plug-in, not the service: it keeps and prints what it is sent.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();
	public readonly List<string> events = new List<string>();

	public void onStartSession(string apiKey) { Debug.Log("Flurry session started"); }
	public void onEndSession() { Debug.Log("Flurry session ended"); }

	public void logEvent(string eventName)
	{
		events.Add(eventName);
		Debug.Log("Flurry event " + eventName);
	}
}
