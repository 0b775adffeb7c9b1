// Stand-in for the sign-in service behind UnityEngine.Social (achievements and leaderboard): a plain
// stand-in, not the service. A user signs in while the internet is on; reports fail while nobody is
// signed in; the service's screens print what it holds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class LocalUser
	{
		public bool authenticated { get; internal set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = Application.internetReachability != NetworkReachability.NotReachable;
			Debug.Log("Social sign-in: " + (authenticated ? "signed in" : "failed"));
			callback(authenticated);
		}
	}

	public static class Social
	{
		public static LocalUser localUser { get; internal set; } = new LocalUser();
		internal static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (localUser.authenticated)
			{
				scores[board] = score;
				Debug.Log("Social score " + board + ": " + score);
			}
			callback(localUser.authenticated);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (localUser.authenticated)
			{
				achievements[achievementID] = progress;
				Debug.Log("Social achievement " + achievementID + ": " + progress);
			}
			callback(localUser.authenticated);
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Achievements screen: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Leaderboard screen: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
		}
	}
}
