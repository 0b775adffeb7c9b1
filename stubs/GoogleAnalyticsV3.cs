// Stand-in for the Google Analytics v3 plug-in, not the service: it keeps and prints what it is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public readonly List<string> sent = new List<string>();

	public void LogScreen(string title) { Send("screen " + title); }
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) { Send("event " + eventCategory + "/" + eventAction + "/" + eventLabel + " " + value); }

	void Send(string hit)
	{
		sent.Add(hit);
		Debug.Log("GA " + hit);
	}
}
