/*
 * The results window's panel for one product: its name, the quantity used (in ml for the mixture,
 * else g) and its average score in the shown category.
 */
using System.Collections.Generic;
using System.Linq;
using Recipes.Scoring;
using TMPro;
using UnityEngine;

namespace CS.GUI
{
    public class GUILeaderboardsSummaryProductDetails : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI nameLabel;
        [SerializeField] private TextMeshProUGUI quantityLabel;
        [SerializeField] private TextMeshProUGUI scoreLabel;

        public void HandleVisibility(bool visible)
        {
            gameObject.SetActive(visible);
        }

        /// <summary>
        /// The tab is 0 for taste, 1 thermal, 2 technique and any other temperature.
        /// </summary>
        public void ShowDetailedWindow(int tab, List<ProductDetailedScore> details)
        {
            int productID = details[0].ProductID;
            nameLabel.text = Localization.Get("product_" + productID);
            quantityLabel.text = details.Sum(detail => detail.ProductQuantity) + GUILeaderboardsSummary.GetProductSuffix(productID);
            scoreLabel.text = details.Average(detail => (tab == 0 ? detail.TasteDetails : tab == 1 ? detail.ThermalDetails : tab == 2 ? detail.TechnicalDetails : detail.TemperatureDetails).Score01).ToString("P0");
        }
    }
}
