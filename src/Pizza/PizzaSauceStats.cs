/*
 * The sauce put on a pizza or held in a bemar: the recipe it was made by.
 */
using System;

namespace Pizza
{
    [Serializable]
    public class PizzaSauceStats
    {
        public int RecipeID;
    }
}
