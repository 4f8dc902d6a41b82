/*
 * A caravan trade row for an item of the price list: its price with the hidden multiplier, who
 * owns it, whether it is newly unlocked, and the action that the row's click performs.
 */
using System;
using Configuration;

namespace Shelter.GUI.CaravanTrade
{
    public class GUICaravanTradeListElementWithPriceData : GUICaravanTradeListElementData
    {
        private readonly Action<GUICaravanTradeListElementWithPriceData> action;

        public GUICaravanTradeListElementWithPriceData(PricesConfigurationData.PriceData priceData, ShopItemOwnership ownership, Action<GUICaravanTradeListElementWithPriceData> action)
        {
            PriceData = priceData;
            Ownership = ownership;
            this.action = action;
        }

        public PricesConfigurationData.PriceData PriceData { get; }

        public ShopItemOwnership Ownership { get; }

        public float HiddenPriceMultiplier { get; set; } = 1f;

        public float UnitPrice => PriceData.price * HiddenPriceMultiplier;

        public bool IsNew => Game.CurrentShelterGameService.Trade.IsRecentlyUnlocked(PriceData);

        public override string Name => Localization.Get(PriceData.AssetBundleType.ToString().ToLowerInvariant() + "_" + PriceData.id);

        public override void PerformAction()
        {
            action?.Invoke(this);
        }
    }
}
