/*
 * The step of cracking an egg, and the kinds of egg.
 */
using System;

namespace RecipesComponentData
{
    [Serializable]
    public class CrackTheEggAction : Action
    {
        public enum EggTypes
        {
            Normal,
            Monster
        }
    }
}
