/*
 * Analytics event naming a content pack bought after its buy button was pressed; ConvertData gives
 * the analytics layer a single entry under the dlc_bought_during_game key.
 */
using System.Collections.Generic;
using BCS.Analytics;

namespace CS.Analytics.Events
{
    public class DLCPurchasedAfterBuyButton : IAnalyticsEvent
    {
        private const string DLC_Purchased_KEY = "dlc_bought_during_game";

        private string DLC_Name;

        public DLCPurchasedAfterBuyButton(string dlcName)
        {
            this.DLC_Name = dlcName;
        }

        public Dictionary<string, object> ConvertData()
        {
            return new Dictionary<string, object> {
                { DLC_Purchased_KEY, this.DLC_Name }
            };
        }
    }
}
