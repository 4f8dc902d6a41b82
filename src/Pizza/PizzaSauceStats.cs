/*
 * The sauce put on a pizza or held in a bemar: the recipe it was made by, the grams of each of
 * its ingredients, and whether it was made to a custom recipe. Its color is the ingredients'
 * colors mixed by weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pizza
{
    [Serializable]
    public class PizzaSauceStats
    {
        public int RecipeID;
        public Dictionary<int, float> Ingredients = new Dictionary<int, float>();
        public bool IsCustom;

        public string LocalizationKey => "sauce_recipe_" + RecipeID;

        public PizzaSauceStats()
        {
        }

        public PizzaSauceStats(Dictionary<int, float> ingredients, int recipeID, bool isCustom)
        {
            Ingredients = ingredients;
            RecipeID = recipeID;
            IsCustom = isCustom;
        }

        public Color GetColor()
        {
            var total = Ingredients.Values.Sum();
            var color = new Color(0f, 0f, 0f, 0f);
            foreach (var ingredient in Ingredients)
            {
                var group = ProductsManager.Me.GetProductGroup(ingredient.Key);
                if (group && total > 0)
                    color += group.stats.color * (ingredient.Value / total);
            }
            return color;
        }
    }
}
