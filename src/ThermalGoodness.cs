/*
 * How well a product is thermally processed, from 0 to 1, for each way it was processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class ThermalGoodness
{
    public Dictionary<GoodnesType, float> Areas = new Dictionary<GoodnesType, float>();

    /// <summary>
    /// 0 for a product that was not processed at all.
    /// </summary>
    public float AverageThermalGoodness => Areas.Count == 0 ? 0f : Areas.Values.Average();

    public ThermalGoodness Clone()
    {
        return new ThermalGoodness { Areas = new Dictionary<GoodnesType, float>(Areas) };
    }
}
