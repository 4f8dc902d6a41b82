/*
 * The saved contents of a tray: the product, its cut type, its grams and its sauce stats.
 */
using System;

namespace Pizza
{
    [Serializable]
    public class BemarContainsComponentSave : BemarComponentSave
    {
        public int ContainsID;
        public BemarInsidesType ContainsType;
        public float ContainsVolume;
        public PizzaSauceStats PizzaSauceStats;

        public BemarContainsComponentSave Set(BemarContainsComponent contains)
        {
            ContainsID = contains.CurrentContainsID;
            ContainsType = contains.CurrentInsidesType;
            ContainsVolume = contains.CurrentGramsWeight;
            PizzaSauceStats = contains.PizzaSauceStats;
            return this;
        }
    }
}
