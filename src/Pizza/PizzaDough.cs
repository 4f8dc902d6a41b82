/*
 * A dough made by the pizza generator: its stats, its volume level and the colour it gives the
 * pizza made from it.
 */
using UnityEngine;

namespace Pizza
{
    public class PizzaDough : Movable
    {
        [SerializeField]
        private Color doughColor = Color.white;

        public PizzaDoughStats PizzaDoughStats { get; private set; }

        public int VolumeLevel { get; set; }

        /// <summary>
        /// Prefix of the terms of the pizza sizes, followed by the size's name.
        /// </summary>
        public static string pizzaSizeKeySufix = "pizza_size_";

        public void SetPizzaDoughStats(PizzaDoughStats stats)
        {
            PizzaDoughStats = stats;
        }

        public Color GetDoughColor()
        {
            return doughColor;
        }
    }
}
