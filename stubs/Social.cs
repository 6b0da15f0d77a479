// Plain stand-in for Unity's Social API over Game Center: a local user who signs in at once, and
// leaderboards kept in memory for this run.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
		internal static Dictionary<string, List<long>> reported = new Dictionary<string, List<long>>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!reported.ContainsKey(board))
				reported[board] = new List<long>();
			reported[board].Add(score);
			callback(true);
		}

		public static ILeaderboard CreateLeaderboard()
		{
			return new Leaderboard();
		}
	}

	public class LocalUser
	{
		public bool authenticated, underage;
		public string userName = Environment.UserName, id = "local";

		/// <summary>
		/// Sign-in always succeeds at once here; Game Center on a device can refuse it and answer
		/// false.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}

	public class Score : IScore
	{
		public string leaderboardID;
		public long value;

		public override string ToString()
		{
			return leaderboardID + ": " + value;
		}
	}

	public class Leaderboard : ILeaderboard
	{
		public string id { get; set; }
		public IScore[] scores { get; private set; }

		public void LoadScores(Action<bool> callback)
		{
			List<long> kept;
			Social.reported.TryGetValue(id, out kept);
			scores = (kept ?? new List<long>()).Select(v => new Score { leaderboardID = id, value = v }).ToArray();
			callback(true);
		}
	}
}
