/*
 * How a dough came out of its ingredients: whether it matched a dough type and which of its
 * ingredients belong to no dough.
 */
using System.Collections.Generic;

namespace Pizza
{
    public class PizzaDoughState
    {
        public bool TypeFound;
        public List<int> DangerousObjects = new List<int>();
    }
}
