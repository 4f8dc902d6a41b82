/*
 * How well a product is thermally processed, from 0 to 1, for each way it was processed, in each
 * of its areas; a product has one area.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class ThermalGoodness
{
    public List<ThermalGoodnessArea> Areas = new List<ThermalGoodnessArea> { new ThermalGoodnessArea() };

    /// <summary>
    /// 0 for a product that was not processed at all.
    /// </summary>
    public float AverageThermalGoodness => Areas.SelectMany(area => area.Points.Values).DefaultIfEmpty().Average();

    public ThermalGoodness Clone()
    {
        return new ThermalGoodness { Areas = Areas.Select(area => new ThermalGoodnessArea { Points = new Dictionary<GoodnesType, float>(area.Points) }).ToList() };
    }

    [Serializable]
    public class ThermalGoodnessArea
    {
        public Dictionary<GoodnesType, float> Points = new Dictionary<GoodnesType, float>();

        /// <summary>
        /// How done the area looks: its furthest processing.
        /// </summary>
        public float VisualValue => Points.Count == 0 ? 0f : Points.Values.Max();

        public float GetPointValue(GoodnesType type)
        {
            return Points.TryGetValue(type, out float value) ? value : 0f;
        }
    }
}
