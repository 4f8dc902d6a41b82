/*
 * The IDs of objects to create, grouped by kind.
 */
using System;
using System.Collections.Generic;

namespace ProductsTransformation
{
    [Serializable]
    public class ObjectsIDCollection
    {
        public List<int> productIDs = new List<int>();
        public List<int> containerIDs = new List<int>();

        public List<int> GetIDCollection(ObjectType objectType)
        {
            // Any kind other than Product gets the container list, and the list itself is
            // returned, so a caller that changes it changes this collection.
            return objectType == ObjectType.Product ? productIDs : containerIDs;
        }

        public int GetIDCount()
        {
            return productIDs.Count + containerIDs.Count;
        }

        public void RemoveID(ObjectType objectType, int id)
        {
            // Only the first matching ID is removed, so other copies of a duplicated ID stay, and
            // an absent ID is ignored.
            GetIDCollection(objectType).Remove(id);
        }
    }
}
