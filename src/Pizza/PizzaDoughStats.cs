/*
 * What a dough is made of: its dough type, its weight and the share of each ingredient in it.
 */
using System;
using System.Collections.Generic;

namespace Pizza
{
    [Serializable]
    public class PizzaDoughStats
    {
        public string DoughType;
        public float Weight;
        public Dictionary<int, float> IngredientShares = new Dictionary<int, float>();
    }
}
