/*
 * A raw pizza made from a dough: it keeps the dough's stats, volume level (its size), material and
 * colour and how far it is baked, and holds its ingredients. It is scored against an order by the
 * scoring components on it and then by its sauce and ingredients scoring; for each source the first
 * one counts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pizza
{
    public class PizzaBase : Movable
    {
        public int VolumeLevel { get; set; }

        public PizzaSize PizzaSize => (PizzaSize)VolumeLevel;

        /// <summary>
        /// 0 for raw dough, 1 for baked through; more is burnt.
        /// </summary>
        public float BakeLevel { get; set; }

        public PizzaDoughStats PizzaDoughStats { get; private set; }

        public Color DoughColor { get; private set; }

        public PizzaIngredientsComponent PizzaIngredientsComponent => GetComponent<PizzaIngredientsComponent>();

        public IEnumerable<IScorablePizzaComponent> ScorableComponents =>
            GetComponents<IScorablePizzaComponent>().Concat(new IScorablePizzaComponent[] { new PizzaSauceScoreProvider(this), new PizzaIngredientsScoring(this) });

        public void SetupDoughStats(PizzaDoughStats stats)
        {
            PizzaDoughStats = stats;
        }

        public void SetupDoughMaterial(Material material, Color color)
        {
            GetComponent<Renderer>().material = material;
            DoughColor = color;
        }
    }
}
