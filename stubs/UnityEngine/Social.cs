// Stand-in for the Unity 4 engine's Social API (UnityEngine.Social, the local default platform in
// UnityEngine.SocialPlatforms, and the UnityEngine.SocialPlatforms.GameCenter namespace): a local
// player signs in without a network; scores and achievement progress are kept in memory, and the
// leaderboard and achievements UIs print what is kept.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static Local Active = new Local ();

		public static Local localUser { get { return Active.localUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback) { Active.ReportScore (score, board, callback); }

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) { Active.ReportProgress (achievementID, progress, callback); }

		public static void ShowLeaderboardUI () { Active.ShowLeaderboardUI (); }

		public static void ShowAchievementsUI () { Active.ShowAchievementsUI (); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	// The platform and its local user in one.
	public class Local
	{
		List<(string board, long score)> scores = new List<(string, long)> ();
		Dictionary<string, double> progress = new Dictionary<string, double> ();

		public bool authenticated { get; private set; }

		public Local localUser { get { return this; } }

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			scores.Add ((board, score));
			callback (true);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			this.progress [achievementID] = progress;
			callback (true);
		}

		public void ShowLeaderboardUI ()
		{
			Console.WriteLine ("leaderboard: " + scores.Count + " scores");
			foreach (var (board, score) in scores)
				Console.WriteLine ("  " + board + " " + score);
		}

		public void ShowAchievementsUI ()
		{
			Console.WriteLine ("achievements: " + progress.Count);
			foreach (var entry in progress)
				Console.WriteLine ("  " + entry.Key + " " + entry.Value + "%");
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform : Local
	{
	}
}
