/*
 * Turns a product's stats into the hashtags it gives a cake; a hashtag listed twice adds up.
 */
using System.Collections.Generic;

namespace Baking
{
    public static class DoughStats
    {
        public static Dictionary<string, float> CalculateHashtags(BakingProductStats stats)
        {
            var hashtags = new Dictionary<string, float>();
            foreach (var hashtag in stats.Hashtags)
            {
                hashtags.TryGetValue(hashtag.Name, out float value);
                hashtags[hashtag.Name] = value + hashtag.Value;
            }
            return hashtags;
        }
    }
}
