/*
 * The perks used in the current leaderboards session; UnlockSessionUsedPerks unlocks them for the
 * run.
 */
using System.Collections.Generic;

public class LeaderboardsSessionData
{
    public List<int> UsedPerksIDs { get; } = new List<int>();

    public void UnlockSessionUsedPerks()
    {
        foreach (int perkID in UsedPerksIDs)
        {
            if (SkillSystem.TryGetPerkStatic(perkID, out BasicPerk perk))
            {
                perk.ForceSetUnlock(true);
            }
        }
    }
}
