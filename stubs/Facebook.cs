// Stand-in for the Facebook SDK, not the service: a local user logs in while the internet is on. It
// keeps a table of players' scores, which the host may seed with friends, records the score that
// the player posts, and answers the scores query from it, highest first, as parsed values.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FB
{
	public const string UserName = "Me";

	// The stand-in's own: the players' scores that the service holds.
	public static readonly Dictionary<string, int> Scores = new Dictionary<string, int>();

	public static bool IsLoggedIn { get; private set; }

	public static void LogIn(Action<bool> callback)
	{
		IsLoggedIn = IsLoggedIn || Application.internetReachability != NetworkReachability.NotReachable;
		Debug.Log("Facebook login: " + IsLoggedIn);
		callback(IsLoggedIn);
	}

	internal static void LogOut()
	{
		IsLoggedIn = false;
		Scores.Clear();
	}

	public static void GetScores(Action<List<KeyValuePair<string, int>>> callback)
	{
		callback(Scores.OrderByDescending(s => s.Value).ToList());
	}

	// Every player's picture is a blank texture.
	public static void GetPicture(string player, Action<Texture2D> callback) { callback(new Texture2D(50, 50)); }

	public static void PostScore(int score)
	{
		Scores[UserName] = score;
		Debug.Log("Facebook score posted: " + score);
	}

	public static void FeedShare(string message) { Debug.Log("Facebook feed: " + message); }
	public static void AppRequest(string message) { Debug.Log("Facebook app request: " + message); }
	public static void UploadPhoto(byte[] png, string caption) { Debug.Log("Facebook photo: " + caption + " (" + png.Length + " bytes)"); }
}
