/*
 * Stand-in for the gaming-platform layer's helpers. UpdateBitStat keeps flags as the bits of int
 * stats and unlocks an achievement once every bit of its mask is set: bit i is bit i % 32 of word
 * i / 32, word 0 being the stat statName and word k the stat statName_k.
 */
using System.Collections.Generic;

namespace BC.GamingPlatforms
{
	public static class GamingPlatformUtils
	{
		public static void UpdateBitStat(GPStatsAchievements stats, string statName, bool value, int bitIndex, KeyValuePair<string, int[]> achievementMask)
		{
			if (stats == null || string.IsNullOrEmpty(statName) || bitIndex < 0)
			{
				return;
			}
			string wordStat = WordStatName(statName, bitIndex / 32);
			int bit = 1 << (bitIndex % 32);
			int word = stats.GetStat(wordStat);
			stats.SetStat(wordStat, value ? word | bit : word & ~bit);

			int[] mask = achievementMask.Value;
			if (string.IsNullOrEmpty(achievementMask.Key) || mask == null)
			{
				return;
			}
			bool anyBit = false;
			for (int k = 0; k < mask.Length; k++)
			{
				if (mask[k] == 0)
				{
					continue;
				}
				anyBit = true;
				if ((stats.GetStat(WordStatName(statName, k)) & mask[k]) != mask[k])
				{
					return;
				}
			}
			if (anyBit)
			{
				stats.UnlockAchievement(achievementMask.Key);
			}
		}

		private static string WordStatName(string statName, int word)
		{
			return word == 0 ? statName : statName + "_" + word;
		}
	}
}
