/*
 * A template of pizza orders from the orders configuration: its name, the ingredients it asks for
 * (product IDs, one per portion), or when it names none the product categories to choose from, and
 * the dough and sauce recipes it accepts.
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
    }
}
