/*
 * A baking product's hashtags per milliliter, from the hashtags configuration. The static helpers
 * scale them to an amount and price a part of a product's pack.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Baking
{
    [Serializable]
    public class BakingProductStats
    {
        public int ProductID;
        public List<BakingHashtag> Hashtags = new List<BakingHashtag>();

        /// <summary>
        /// The product's hashtags for the amount, or null for a product without any.
        /// </summary>
        public static BakingProductStats GetBakingProductStats(int productID, float milliliters)
        {
            var stats = Game.Configurations.Baking.HashtagsConfiguration.ProductsStats.FirstOrDefault(product => product.ProductID == productID);
            if (stats == null)
            {
                return null;
            }
            return new BakingProductStats { ProductID = productID, Hashtags = stats.Hashtags.Select(hashtag => new BakingHashtag(hashtag.Name, hashtag.Value * milliliters)).ToList() };
        }

        /// <summary>
        /// The share of the product's pack that the milliliters are, e.g. 250 of a 500 pack is 0.5.
        /// </summary>
        public static float GetProductQuantityPercentageFromVolume(int productID, float milliliters)
        {
            var product = Game.Configurations.Common.Products.GetProductByID(productID);
            return product != null ? milliliters / product.stats.quantity : 0f;
        }

        public static float GetProductPartialPrice(int productID, float percentage)
        {
            return percentage * Game.Configurations.Common.Prices.GetPrice(productID, AssetBundleType.PRODUCTS);
        }
    }
}
