// Stand-in for the Google Play Games sign-in service: signs the player in at once and keeps the
// reported scores and achievements in memory; its two screens print what it keeps.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi { }

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;

		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public Dictionary<string, double> achievements = new Dictionary<string, double>();
		private bool signedIn;

		public static void Activate() { Social.Active = new PlayGamesPlatform(); }

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = progress;
			callback(true);
		}

		public void ShowLeaderboardUI() { Debug.Log("Leaderboards: " + string.Join(", ", scores)); }

		public void ShowAchievementsUI() { Debug.Log("Achievements: " + string.Join(", ", achievements)); }
	}
}
