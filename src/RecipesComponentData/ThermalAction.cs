/*
 * A step that heats its products for heatingTime seconds, on both sides when bothSides is set: the
 * results are its products processed in the step's thermal way.
 */
using System;

namespace RecipesComponentData
{
    [Serializable]
    public class ThermalAction : Action
    {
        public float heatingTime;
        public bool bothSides;

        public virtual GoodnesType thermalType { get; set; }

        public override void CountResult()
        {
            base.CountResult();

            foreach (ProductPartStats product in ResultProducts)
            {
                foreach (ThermalGoodness.ThermalGoodnessArea area in product.thermalGoodness.Areas)
                {
                    area.Points[thermalType] = 1f;
                }
            }
        }
    }
}
