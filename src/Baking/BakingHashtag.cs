/*
 * A hashtag with its strength.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Baking
{
    [Serializable]
    public class BakingHashtag
    {
        /// <summary>
        /// How many of a cake's strongest hashtags count as its top ones.
        /// </summary>
        public const int TopHashtagsCount = 3;

        public string Name;
        public float Value;

        public BakingHashtag(string name, float value)
        {
            Name = name;
            Value = value;
        }

        public static Dictionary<string, float> CalculateTopHashtags(Dictionary<string, float> hashtags)
        {
            return hashtags.OrderByDescending(hashtag => hashtag.Value).Take(TopHashtagsCount).ToDictionary(hashtag => hashtag.Key, hashtag => hashtag.Value);
        }
    }
}
