/*
 * The saved state of a cake layer: its products and their milliliters.
 */
using System;
using System.Collections.Generic;

namespace Baking
{
    [Serializable]
    public class CakeLayerSave
    {
        public List<int> productIDs = new List<int>();
        public List<float> milliliters = new List<float>();

        public CakeLayer CreateLayerInstance()
        {
            return new CakeDoughLayer();
        }
    }
}
