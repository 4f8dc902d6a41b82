/*
 * The decorations on a cake: toppings (products sprinkled on top), coverings (frostings by name),
 * whipped cream and items attached to it. Each decoration is one interaction; toppings cost their
 * products' prices and give their products' hashtags.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WIUtils;

namespace Baking
{
    public class CakeDecorationComponent : CakeComponent
    {
        [SerializeField]
        private List<string> coverings = new List<string>();

        [SerializeField]
        private bool whippedCream;

        public CakeTopping Topping { get; } = new CakeTopping();

        public CakeDecorations Decorations { get; } = new CakeDecorations();

        public bool HasAnyTopping => Topping.ToppingTypes.Count > 0;
        public bool HasAnyFrosting => coverings.Count > 0;
        public bool HasWhippedCream => whippedCream;
        public bool HasAdditionalObjects => Decorations.AttachedItemsCollection.Count > 0;

        public List<string> GetCoveringsNames()
        {
            return coverings.ToList();
        }

        public float CalculateInteractionPoints()
        {
            return Topping.ToppingTypes.Count + coverings.Count + Decorations.AttachedItemsCollection.Count + (whippedCream ? 1 : 0);
        }

        public float GetCost()
        {
            return Topping.ToppingTypes.Sum(topping => Game.Configurations.Common.Prices.GetPrice(topping.ID, AssetBundleType.PRODUCTS));
        }

        /// <summary>
        /// The toppings' hashtags, each topping counted as one milliliter of its product.
        /// </summary>
        public Dictionary<string, float> DecorationHashtags(int cakeID)
        {
            var hashtags = new Dictionary<string, float>();
            foreach (var topping in Topping.ToppingTypes)
            {
                var stats = BakingProductStats.GetBakingProductStats(topping.ID, 1f);
                if (stats != null)
                {
                    hashtags.Add(DoughStats.CalculateHashtags(stats));
                }
            }
            return hashtags;
        }
    }
}
