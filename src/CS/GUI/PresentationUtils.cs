/*
 * Easing and formatting helpers for the game's interface: product quantities in grams or
 * millilitres.
 */
using System.Linq;
using UnityEngine;

namespace CS.GUI
{
    public static class PresentationUtils
    {
        /// <summary>
        /// Eases t from 0 to 1: the range between marginStart and 1 - marginEnd is stretched to
        /// 0..1 and clamped, then shaped by a quarter sine raised to the given power.
        /// </summary>
        public static float SinPow01WithMargins(float t, float power, float marginStart, float marginEnd)
        {
            float stretched = Mathf.Clamp01((t - marginStart) / (1f - marginStart - marginEnd));
            return Mathf.Pow(Mathf.Sin(stretched * Mathf.PI * 0.5f), power);
        }

        /// <summary>
        /// A quantity in grams, rounded, e.g. "150g".
        /// </summary>
        public static string ProductQuantityToString(float quantity)
        {
            return quantity.ToString("0") + "g";
        }

        /// <summary>
        /// How much of the product there is: the mass of its parts.
        /// </summary>
        public static string GetProductCountString(Product product, string suffix)
        {
            return GetProductCountString(product.group, product.GetComponentsInChildren<ProductPart>().Sum(part => part.GetMass()), suffix);
        }

        /// <summary>
        /// A mass of the group's product with the suffix: in millilitres for liquids, else in grams.
        /// </summary>
        public static string GetProductCountString(ProductGroup group, float mass, string suffix = "")
        {
            return mass.ToString("0") + (group && group.type.Is(ProductType.Liquid) ? "ml" : "g") + suffix;
        }

        /// <summary>
        /// A mass in millilitres when it is liquid, else in grams.
        /// </summary>
        public static string GetProductCountString(float mass, bool liquid)
        {
            return mass.ToString("0") + (liquid ? "ml" : "g");
        }
    }
}
