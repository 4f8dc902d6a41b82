/*
 * The saved state of a cake: its form-derived dimensions, baking progress, filling, layers and
 * interaction state, and the saves of its components.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Baking
{
    [Serializable]
    public class CakeSave : MovableSave
    {
        public float bakePoints;
        public float temperaturePenetration;
        public int FillingProductID;
        public float FillingValueCap;
        public float formDerrivedWidth;
        public float formDerrivedDepth;
        public float formDerrivedMaxHeight;
        public float formDerivedPrefferedTime;
        public string Tag;
        public float MaxPortionCount;
        public bool interactionEnabled;
        public List<CakeLayerSave> layersSaves = new List<CakeLayerSave>();
        public List<CakeComponentBinarySave> componentsSaves = new List<CakeComponentBinarySave>();

        public CakeSave Set(Cake cake)
        {
            bakePoints = cake.BakePoints;
            temperaturePenetration = cake.TemperaturePenetration;
            FillingProductID = cake.FillingProductID;
            FillingValueCap = cake.FillingValue;
            formDerrivedWidth = cake.BaseAreaCentimetersWidth;
            formDerrivedDepth = cake.BaseAreaCentimetersDepth;
            formDerrivedMaxHeight = cake.FormDerrivedMaxHeight;
            formDerivedPrefferedTime = cake.FormDerivedPrefferedTime;
            Tag = cake.FormDerivedTag;
            MaxPortionCount = cake.MaxPortionCount;
            interactionEnabled = cake.InteractionEnabled;
            layersSaves = cake.Layers.Layers.Select(layer => layer.Save()).ToList();
            return this;
        }

        /// <summary>
        /// The saves of a cake's components, applied to the cake after it is restored.
        /// </summary>
        [Serializable]
        public class CakeBinarySave
        {
            public List<CakeComponentBinarySave> cakeComponentBinarySaves = new List<CakeComponentBinarySave>();
        }

        /// <summary>
        /// The saved state of one cake component; each kind applies its own data.
        /// </summary>
        [Serializable]
        public abstract class CakeComponentBinarySave
        {
            public abstract void ApplySaveData(Cake cake);
        }
    }
}
