/*
 * An order of a pizza: which order template it comes from and the product IDs of its ingredients.
 */
using System;
using System.Collections.Generic;

namespace Pizza
{
    [Serializable]
    public class PizzaOrder
    {
        public int OrderId;
        public List<int> Ingredients = new List<int>();
    }
}
