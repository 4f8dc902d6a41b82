/*
 * List helpers: a random element, and the last element; the default value for an empty list.
 */
using System.Collections.Generic;

namespace WIUtils
{
    public static class ListExtensions
    {
        public static T RandomElement<T>(this List<T> list)
        {
            return list.Count == 0 ? default : list[UnityEngine.Random.Range(0, list.Count)];
        }

        public static T Last<T>(this List<T> list)
        {
            return list.Count == 0 ? default : list[list.Count - 1];
        }
    }
}
