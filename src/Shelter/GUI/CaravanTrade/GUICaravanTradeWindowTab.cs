/*
 * Rules shared by the caravan trade windows: how many of an item the player may take.
 */
using System;
using UnityEngine;

namespace Shelter.GUI.CaravanTrade
{
    public static class GUICaravanTradeWindowTab
    {
        /// <summary>
        /// Asks the popup for a count of the item, up to what the budget pays for when buying, or
        /// up to the item's quantity otherwise; nothing is asked when not even one fits.
        /// </summary>
        public static void DetermineCount(GUICaravanTradeQuantityPopup popup, GUICaravanTradeListElementWithPriceData element, float budget, string titleKey, Action<int> onCount, bool buying)
        {
            int maxCount = buying ? (element.UnitPrice > 0f ? Mathf.FloorToInt(budget / element.UnitPrice) : int.MaxValue) : element.Quantity;
            if (maxCount < 1)
            {
                return;
            }
            popup.Show(titleKey, maxCount, onCount);
        }
    }
}
