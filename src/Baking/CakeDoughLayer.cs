/*
 * A layer of dough: the milliliters of each product poured into it. Its volume is their sum and
 * its hashtags are those of its products for their amounts.
 */
using System.Collections.Generic;
using System.Linq;
using WIUtils;

namespace Baking
{
    public class CakeDoughLayer : CakeLayer
    {
        /// <summary>
        /// Keyed by product ID, each entry is the total milliliters of that product poured so far,
        /// so a product poured twice keeps one entry.
        /// </summary>
        public Dictionary<int, float> IngredientsMillilitersVolumes { get; } = new Dictionary<int, float>();

        /// <summary>
        /// Summed again on each read; an empty layer has volume 0.
        /// </summary>
        public override float MillilitersVolume => IngredientsMillilitersVolumes.Values.Sum();

        public void AddIngredient(int productID, float milliliters)
        {
            // For a new product TryGetValue leaves volume at 0, so pouring 50 and then 30 ml of
            // product 7 stores 80 without a separate insert branch.
            IngredientsMillilitersVolumes.TryGetValue(productID, out float volume);
            IngredientsMillilitersVolumes[productID] = volume + milliliters;
            InvokeVolumeChanged();
        }

        public override Dictionary<string, float> GetHashtags()
        {
            var hashtags = new Dictionary<string, float>();
            foreach (var ingredient in IngredientsMillilitersVolumes)
            {
                var stats = BakingProductStats.GetBakingProductStats(ingredient.Key, ingredient.Value);
                // Products that have no stats add no hashtags.
                if (stats != null)
                {
                    hashtags.Add(DoughStats.CalculateHashtags(stats));
                }
            }
            return hashtags;
        }

        public override CakeLayerSave Save()
        {
            // Keys and Values enumerate in the same order, so productIDs[i] pairs with
            // milliliters[i], which is the pairing Load reads back.
            return new CakeLayerSave { productIDs = IngredientsMillilitersVolumes.Keys.ToList(), milliliters = IngredientsMillilitersVolumes.Values.ToList() };
        }

        public override void Load(CakeLayerSave save)
        {
            IngredientsMillilitersVolumes.Clear();
            // The save's milliliters list must have at least as many entries as productIDs.
            for (int i = 0; i < save.productIDs.Count; i++)
            {
                IngredientsMillilitersVolumes[save.productIDs[i]] = save.milliliters[i];
            }
        }
    }
}
