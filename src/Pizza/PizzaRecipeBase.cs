/*
 * A pizza recipe of the pizza configuration.
 */
using System;

namespace Pizza
{
    [Serializable]
    public class PizzaRecipeBase
    {
        public int ID;
    }
}
