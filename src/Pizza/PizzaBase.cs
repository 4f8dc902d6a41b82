/*
 * A raw pizza made from a dough: it keeps the dough's stats, volume level, material and colour, and
 * holds its ingredients and the components that score it against an order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pizza
{
    public class PizzaBase : MonoBehaviour
    {
        public int VolumeLevel { get; set; }

        public PizzaDoughStats PizzaDoughStats { get; private set; }

        public Color DoughColor { get; private set; }

        public PizzaIngredientsComponent PizzaIngredientsComponent => GetComponent<PizzaIngredientsComponent>();

        public IEnumerable<IScorablePizzaComponent> ScorableComponents => GetComponents<IScorablePizzaComponent>();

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
