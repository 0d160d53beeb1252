// Stand-in for the Steam client library (ManagedSteam) and the Steam service behind it: a plain
// stand-in, not Steam. Its stats object keeps this run's stats and achievements in memory and answers
// from them; it prints what it sets and stores. Nothing reaches a server and nothing outlives the run.
using System;
using System.Collections.Generic;
using ManagedSteam.CallbackStructures;
using ManagedSteam.SteamTypes;
using UnityEngine;

namespace ManagedSteam.SteamTypes
{
	public enum Result
	{
		OK = 1,
		Fail = 2
	}
}

namespace ManagedSteam.CallbackStructures
{
	public struct UserStatsReceived
	{
		public uint GameID;
		public Result Result;
	}

	public struct UserStatsStored
	{
		public uint GameID;
		public Result Result;
	}
}

namespace ManagedSteam
{
	public struct StatInt
	{
		public int IntValue;
	}

	public interface IStats
	{
		event Action<UserStatsReceived> UserStatsReceived;

		event Action<UserStatsStored> UserStatsStored;

		bool RequestCurrentStats ();

		bool StoreStats ();

		bool GetAchievement (string name, out bool achieved);

		bool SetAchievement (string name);

		bool GetStat (string name, out int data);

		StatInt GetStatInt (string name);

		bool SetStat (string name, int data);

		bool IndicateAchievementProgress (string name, uint currentProgress, uint maxProgress);

		bool ResetAllStats (bool achievementsToo);
	}

	// the Steam interface object of one game
	public class Steam
	{
		public uint AppID;
		public IStats Stats;

		public static Steam Initialize (uint appID)
		{
			Steam steam = new Steam { AppID = appID };
			steam.Stats = new Stats (appID);
			return steam;
		}
	}

	public class Stats : IStats
	{
		private Dictionary<string, int> stats = new Dictionary<string, int> ();
		private HashSet<string> achievements = new HashSet<string> ();
		private uint appID;
		// the answer that RequestCurrentStats gives (the stand-in's own, so that a test can play a failure)
		public uint answerGameID;
		public Result answerResult = Result.OK;

		public event Action<UserStatsReceived> UserStatsReceived = delegate {};

		public event Action<UserStatsStored> UserStatsStored = delegate {};

		public Stats (uint appID)
		{
			this.appID = answerGameID = appID;
		}

		public bool RequestCurrentStats ()
		{
			UserStatsReceived (new UserStatsReceived { GameID = answerGameID, Result = answerResult });
			return true;
		}

		public bool StoreStats ()
		{
			Debug.Log ("[Steam] StoreStats");
			UserStatsStored (new UserStatsStored { GameID = appID, Result = Result.OK });
			return true;
		}

		public bool GetAchievement (string name, out bool achieved)
		{
			achieved = achievements.Contains (name);
			return true;
		}

		public bool SetAchievement (string name)
		{
			Debug.Log ("[Steam] SetAchievement " + name);
			return achievements.Add (name);
		}

		public bool GetStat (string name, out int data)
		{
			return stats.TryGetValue (name, out data);
		}

		public StatInt GetStatInt (string name)
		{
			int data;
			GetStat (name, out data);
			return new StatInt { IntValue = data };
		}

		public bool SetStat (string name, int data)
		{
			Debug.Log ("[Steam] SetStat " + name + " = " + data);
			stats [name] = data;
			return true;
		}

		public bool IndicateAchievementProgress (string name, uint currentProgress, uint maxProgress)
		{
			Debug.Log ("[Steam] IndicateAchievementProgress " + name + " " + currentProgress + "/" + maxProgress);
			return true;
		}

		public bool ResetAllStats (bool achievementsToo)
		{
			Debug.Log ("[Steam] ResetAllStats" + (achievementsToo ? " and achievements" : string.Empty));
			stats.Clear ();
			if (achievementsToo) {
				achievements.Clear ();
			}
			return true;
		}
	}
}
