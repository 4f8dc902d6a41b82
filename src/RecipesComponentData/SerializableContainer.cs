/*
 * A container a recipe step works in, by its ID, with the products it holds.
 */
using System;
using System.Collections.Generic;

namespace RecipesComponentData
{
    [Serializable]
    public class SerializableContainer
    {
        public int ID;
        public List<ProductPartStats> partStats = new List<ProductPartStats>();

        public SerializableContainer(int id)
        {
            ID = id;
        }
    }
}
