/*
 * A pizza recipe of the pizza configuration: its kind, icon and the quantity of each of its
 * ingredients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pizza
{
    [Serializable]
    public class PizzaRecipeBase
    {
        public int ID;
        public PizzaRecipeType RecipeType;
        public Sprite RecipeIcon;
        public string RecipeNameLocID;
        public List<Ingredient> Ingredients = new List<Ingredient>();

        public static implicit operator bool(PizzaRecipeBase recipe)
        {
            return recipe != null;
        }

        public Dictionary<int, float> GetIngredients()
        {
            return Ingredients.ToDictionary(ingredient => ingredient.ProductID, ingredient => ingredient.Quantity);
        }

        [Serializable]
        public class Ingredient
        {
            public int ProductID;
            public float Quantity;
        }
    }
}
