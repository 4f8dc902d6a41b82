/*
 * A template of pizza orders from the orders configuration: its name, the ingredients it asks for
 * (product IDs, one per portion), or when it names none the product categories to choose from, and
 * the dough and sauce recipes it accepts, and the player's tier from which it is offered. The size
 * and the dough and sauce chosen for the next order made from it can be set on it.
 */
using System;
using System.Collections.Generic;

namespace Pizza
{
    [Serializable]
    public class PizzaOrderTemplate
    {
        public int OrderID;
        public string LocalizationId;
        public List<int> IngredientsIDs = new List<int>();
        public List<string> IngredientsCategoriesMasks = new List<string>();
        public List<int> AcceptableDoughRecipes = new List<int>();
        public List<int> AcceptableSauceRecipes = new List<int>();
        public int Tier;

        /// <summary>
        /// The contents whose product categories the templates' category masks name.
        /// </summary>
        public static List<string> productCategoriesContents = new List<string> { "pizza" };

        public PizzaSize Size { get; private set; } = PizzaSize.Small;
        public int OverriddenDoughRecipe { get; private set; } = -1;
        public int OverriddenSauceRecipe { get; private set; } = -1;

        public void OverridePizzaSize(PizzaSize size)
        {
            Size = size;
        }

        public void OverridePizzaDoughRecipe(int recipeID)
        {
            OverriddenDoughRecipe = recipeID;
        }

        public void OverridePizzaSauceRecipe(int recipeID)
        {
            OverriddenSauceRecipe = recipeID;
        }
    }
}
