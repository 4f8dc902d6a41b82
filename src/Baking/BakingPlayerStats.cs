/*
 * The player's baking stats; a baking game starts with no like points. Each sold cake earns its
 * value, which is its cost times the configured multiplier, and the like points of its reaction;
 * the social reactions gathered are counted by type and source.
 */
using System.Collections.Generic;

namespace Baking
{
    public class BakingPlayerStats
    {
        public int LikePoints { get; private set; }

        public Dictionary<SocialReactionType, Dictionary<SocialReactionSource, int>> GatheredSocialReactions { get; } = new Dictionary<SocialReactionType, Dictionary<SocialReactionSource, int>>();

        public void InitStartingStats()
        {
            LikePoints = 0;
        }

        public void GainReaction(SocialReactionType reaction, SocialReactionSource source, int count)
        {
            if (!GatheredSocialReactions.TryGetValue(reaction, out var sources))
            {
                GatheredSocialReactions[reaction] = sources = new Dictionary<SocialReactionSource, int>();
            }
            sources.TryGetValue(source, out int gathered);
            sources[source] = gathered + count;
        }

        public float GetCakeValue(float cost)
        {
            return cost * Game.Configurations.Baking.Common.CakeValueMultiplier;
        }

        public void SellCake(SocialReactionType reaction, float cost)
        {
            LikePoints += (int)Game.Configurations.Baking.SocialReactions.GetReactionPoints(reaction);
            PlayerStats.Me.ChangeCash(GetCakeValue(cost), PlayerStats.CashType.CREDIT);
        }
    }
}
