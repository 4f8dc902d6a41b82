/*
 * Stand-in for the gaming-platform layer (BC.GamingPlatforms): stats and unlocked achievements are
 * kept in memory, every DLC is answered as not owned, leaderboards are kept in memory with the
 * scores submitted to them, and there is no native platform UI. The platform settings list the
 * game's achievements, one key a line of the text asset GamingPlatformAchievements in Resources,
 * followed on the line by the stat and the goal of a counter achievement: a stat reaching its goal
 * unlocks the achievement, as the platform does.
 */
using System;
using System.Collections.Generic;

namespace BC.GamingPlatforms
{
	public class GamingPlatformManager : GamingPlatformServices
	{
		public static GPInAppPurchases InAppPurchases { get; private set; } = new GPInAppPurchases();
		public static GPLeaderboards Leaderboards { get; } = new GPLeaderboards();
		public static GPSettings Settings { get; } = new GPSettings();

		// In expressions this hides the static class of the same name from the base, which type
		// names (a using alias) still reach; both use this one instance.
		public static new GPStatsAchievements StatsAchievements { get; } = new GPStatsAchievements();
	}

	public class GamingPlatformServices
	{
		public static class StatsAchievements
		{
			public static void IncrementStatForAchievements(string statName, int value) => GamingPlatformManager.StatsAchievements.IncrementStatForAchievements(statName, value);
			public static bool IsAchievementUnlocked(string achievementId, ref bool isUnlocked) => GamingPlatformManager.StatsAchievements.IsAchievementUnlocked(achievementId, ref isUnlocked);
			public static void UnlockAchievement(string achievementId) => GamingPlatformManager.StatsAchievements.UnlockAchievement(achievementId);
		}
	}

	public class GPStatsAchievements
	{
		private readonly Dictionary<string, int> stats = new Dictionary<string, int>();
		private readonly HashSet<string> unlockedAchievements = new HashSet<string>();

		/// <summary>
		/// Stand-in only: forgets every stat and achievement, as a fresh platform account would have.
		/// </summary>
		public void Reset()
		{
			stats.Clear();
			unlockedAchievements.Clear();
		}

		public int GetStat(string statName)
		{
			return statName != null && stats.TryGetValue(statName, out int value) ? value : 0;
		}

		internal void SetStat(string statName, int value)
		{
			if (statName != null)
			{
				stats[statName] = value;
			}
		}

		public void IncrementStatForAchievements(string statName, int value)
		{
			SetStat(statName, GetStat(statName) + value);
			foreach (GPSettingsEntry entry in GamingPlatformManager.Settings.GetEntries(GPSettingsType.Achievements))
			{
				if (entry.stat == statName && GetStat(statName) >= entry.goal)
				{
					UnlockAchievement(entry.gameKey);
				}
			}
		}

		public bool IsAchievementUnlocked(string achievementId, ref bool isUnlocked)
		{
			if (achievementId == null)
			{
				return false;
			}
			isUnlocked = unlockedAchievements.Contains(achievementId);
			return true;
		}

		public void UnlockAchievement(string achievementId)
		{
			if (!string.IsNullOrEmpty(achievementId))
			{
				unlockedAchievements.Add(achievementId);
			}
		}
	}

	public class GPInAppPurchases
	{
		public virtual bool IsDlcPurchased(string dlcId, out bool isOwned)
		{
			isOwned = false;
			return true;
		}
	}

	public class GPLeaderboards
	{
		private readonly Dictionary<string, GPLeaderboard> leaderboards = new Dictionary<string, GPLeaderboard>();
		private readonly List<GPLeaderboardRequest> requests = new List<GPLeaderboardRequest>();

		public event Action<GPLeaderboard> LeaderboardRequested;

		public bool SupportsNativeUi => false;

		public IReadOnlyList<GPLeaderboardRequest> Requests => requests;

		public void RequestLeaderboard(GPLeaderboardRequest request)
		{
			requests.Add(request);
			string id = request.LeaderboardId ?? string.Empty;
			if (!leaderboards.TryGetValue(id, out GPLeaderboard leaderboard))
			{
				leaderboard = new GPLeaderboard { LeaderboardId = id };
				leaderboards.Add(id, leaderboard);
			}
			LeaderboardRequested?.Invoke(leaderboard);
		}

		public void Reset()
		{
			leaderboards.Clear();
			requests.Clear();
		}

		public void SubmitScore(string leaderboardId, long score)
		{
			if (!leaderboards.TryGetValue(leaderboardId, out GPLeaderboard leaderboard))
			{
				leaderboard = new GPLeaderboard { LeaderboardId = leaderboardId };
				leaderboards.Add(leaderboardId, leaderboard);
			}
			leaderboard.Scores.Add(new GPLeaderboardScore { Score = score });
		}

		public void ShowNativeLeaderboardUi(string leaderboardId)
		{
		}
	}

	public class GPLeaderboardRequest
	{
		public string LeaderboardId { get; set; }
		public GPLeaderboardCollectionType LeaderboardRequestCollectionType { get; set; }
		public GPLeaderboardTimeSpan LeaderboardRequestTimeSpan { get; set; }
	}

	public enum GPLeaderboardCollectionType
	{
		Default
	}

	public enum GPLeaderboardTimeSpan
	{
		AllTime
	}

	public class GPLeaderboard
	{
		public string LeaderboardId { get; set; }
		public List<GPLeaderboardScore> Scores { get; } = new List<GPLeaderboardScore>();
	}

	public class GPLeaderboardScore
	{
		public long Score { get; set; }
	}

	public class GPSettings
	{
		public IEnumerable<GPSettingsEntry> GetEntries(GPSettingsType type)
		{
			string keys = UnityEngine.Resources.Load<UnityEngine.TextAsset>("GamingPlatformAchievements")?.text ?? string.Empty;
			foreach (string line in keys.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				yield return new GPSettingsEntry { gameKey = parts[0], stat = parts.Length > 2 ? parts[1] : null, goal = parts.Length > 2 ? int.Parse(parts[2]) : 0 };
			}
		}
	}

	public class GPSettingsEntry
	{
		public string gameKey;
		internal string stat;
		internal int goal;
	}

	public enum GPSettingsType
	{
		Achievements
	}
}
