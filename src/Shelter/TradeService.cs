/*
 * The shelter's trade: whether fast delivery is available, and which shop items are sold: each from
 * its day on, counted as newly unlocked on that day until it is first bought.
 */
using System.Collections.Generic;
using Configuration;

namespace Shelter
{
    public class TradeService
    {
        private readonly HashSet<PricesConfigurationData.PriceData> bought = new HashSet<PricesConfigurationData.PriceData>();

        public bool FastDeliveryActive { get; private set; }

        public bool IsItemAvailable(PricesConfigurationData.PriceData priceData)
        {
            return priceData.availableFromDay <= PlayerStats.Me.DayNum;
        }

        public bool IsRecentlyUnlocked(PricesConfigurationData.PriceData priceData)
        {
            return priceData.availableFromDay == PlayerStats.Me.DayNum && !bought.Contains(priceData);
        }

        public void ClearRecentlyUnlockedStatus(PricesConfigurationData.PriceData priceData)
        {
            bought.Add(priceData);
        }

        public void SetFastDeliveryActive(bool active)
        {
            FastDeliveryActive = active;
        }
    }
}
