/*
 * The data the recipe editor offers for steps: the containers a step can target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RecipesComponentData
{
    public class RecipeEditorData : ScriptableObject
    {
        [Serializable]
        public class ActionTarget
        {
            public int id;
        }

        public List<ActionTarget> ActionTargets = new List<ActionTarget>();
    }
}
