/*
 * An order of a pizza: which order template it comes from, the product IDs of its ingredients (one
 * per portion), its sauce and dough recipes, -1 for none, and its size. It can be pinned to the phone.
 */
using System;
using System.Collections.Generic;
using Baking.GUI.PhoneUI;

namespace Pizza
{
    [Serializable]
    public class PizzaOrder : IPhonePinnable
    {
        public int OrderId;
        public List<int> Ingredients = new List<int>();
        public int SauceRecipe = -1;
        public int DoughRecipe = -1;
        public PizzaSize Size = PizzaSize.Small;

        public int ID => OrderId;
    }
}
