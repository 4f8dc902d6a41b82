/*
 * A pizza recipe of the pizza configuration: its kind, icon and the quantity of each of its
 * ingredients. A recipe can be pinned to the phone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Baking.GUI.PhoneUI;
using UnityEngine;

namespace Pizza
{
    [Serializable]
    public class PizzaRecipeBase : IPhonePinnable
    {
        public int ID;
        public PizzaRecipeType RecipeType;
        public Sprite RecipeIcon;
        public string RecipeNameLocID;
        public List<Ingredient> Ingredients = new List<Ingredient>();

        int IPhonePinnable.ID => ID;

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
