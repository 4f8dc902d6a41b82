/*
 * Dictionary helpers: adding another dictionary's values key by key, nothing for null.
 */
using System.Collections.Generic;

namespace WIUtils
{
    public static class DictionaryExtensions
    {
        public static void Add(this Dictionary<string, float> target, Dictionary<string, float> source)
        {
            if (source == null)
            {
                return;
            }
            foreach (var pair in source)
            {
                target.TryGetValue(pair.Key, out float value);
                target[pair.Key] = value + pair.Value;
            }
        }
    }
}
