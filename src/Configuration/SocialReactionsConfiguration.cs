/*
 * The social reactions from BakingConfigurationNode: the reactions by score and hashtags met, best
 * first (the last one when none is reached), their points and icons, and the decoration reactions
 * of each complexity hashtag.
 */
using System.Collections.Generic;
using System.Linq;
using Baking;
using UnityEngine;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(BakingConfigurationNode))]
	public class SocialReactionsConfiguration
	{
		[PropertyInitialize]
		public List<SocialReactionScore> ScoreReactions { get; private set; }

		[PropertyInitialize]
		public List<CakeComplexityReaction> ComplexityReactions { get; private set; }

		public SocialReactionType GetScoreReaction(float score, int hashtagsMet)
		{
			return (ScoreReactions.FirstOrDefault(reaction => score >= reaction.MinScore && hashtagsMet >= reaction.MinHashtags) ?? ScoreReactions.Last()).Reaction;
		}

		public float GetReactionPoints(SocialReactionType reaction)
		{
			return ScoreReactions.First(score => score.Reaction == reaction).Points;
		}

		public Sprite GetReactionImage(SocialReactionType reaction)
		{
			return ScoreReactions.First(score => score.Reaction == reaction).Image;
		}

		public CakeComplexityReaction GetReactionsByComplexityTag(string complexityTag)
		{
			return ComplexityReactions.FirstOrDefault(reaction => reaction.ComplexityTag == complexityTag) ?? new CakeComplexityReaction();
		}
	}
}
