/*
 * A reaction given to a pastry of at least this score that meets at least this many hashtags,
 * with the points it is worth and its icon.
 */
using System;
using UnityEngine;

namespace Baking
{
    [Serializable]
    public class SocialReactionScore
    {
        public SocialReactionType Reaction;
        public float MinScore;
        public int MinHashtags;
        public float Points;
        public Sprite Image;
    }
}
