/*
 * The fast-delivery shopping cart: its items with their quantities and total value. Adding an item
 * already in the cart raises its quantity; clicking a cart item asks how many to take out. Every
 * change is announced, and the cart turns into a pending parcel when bought.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configuration;
using Parcel;
using Shelter.GUI.CaravanTrade;

namespace Shelter.GUI
{
    /// <summary>
    /// Items are merged by PriceData reference, and each new item gets TakeOut as its click action.
    /// TakeOut opens the quantity popup and subtracts the confirmed count. Every add, take-out or
    /// empty ends with ValueChanged carrying the recomputed total. Initialize must supply the popup
    /// before an item is clicked.
    /// </summary>
    public class FastDeliveryCart
    {
        private GUICaravanTradeQuantityPopup quantityPopup;

        public event Action<GUICaravanTradeListElementData> ItemAdded;
        public event Action<GUICaravanTradeListElementData> ItemRemoved;
        public event Action<float> ValueChanged;

        public List<GUICaravanTradeListElementWithPriceData> Items { get; } = new List<GUICaravanTradeListElementWithPriceData>();

        /// <summary>
        /// For example, 3 units at price 10 with multiplier 1.5 add 45.
        /// </summary>
        public float TotalValue => Items.Sum(item => item.UnitPrice * item.Quantity);

        public void Initialize(GUICaravanTradeQuantityPopup popup)
        {
            quantityPopup = popup;
        }

        public void AddItem(GUICaravanTradeListElementWithPriceData element, int count)
        {
            AddItem(element.PriceData, count, element.HiddenPriceMultiplier);
        }

        public void AddItem(PricesConfigurationData.PriceData priceData, int count, float priceMultiplier)
        {
            // When the item is merged, the existing item's multiplier stays and priceMultiplier is
            // ignored; for example, adding 2 to an item holding 3 gives 5.
            GUICaravanTradeListElementWithPriceData item = Items.FirstOrDefault(cartItem => cartItem.PriceData == priceData);
            if (item != null)
            {
                item.Quantity += count;
                item.TriggerUpdate();
            }
            else
            {
                // TakeOut becomes this item's action, so clicking its cart row starts a take-out.
                item = new GUICaravanTradeListElementWithPriceData(priceData, ShopItemOwnership.Caravan, TakeOut) { Quantity = count, HiddenPriceMultiplier = priceMultiplier };
                Items.Add(item);
                ItemAdded?.Invoke(item);
            }
            ValueChanged?.Invoke(TotalValue);
        }

        private void TakeOut(GUICaravanTradeListElementWithPriceData item)
        {
            // Because buying is false, the budget is not used and the popup's maximum is the
            // item's quantity; an item with quantity below 1 gets no popup.
            GUICaravanTradeWindowTab.DetermineCount(quantityPopup, item, 0f, "boxofstuff_remove", count =>
            {
                // The popup clamps the count to 1 through Quantity, so taking 5 of 5 reaches 0 and
                // removes the item.
                item.Quantity -= count;
                if (item.Quantity > 0)
                {
                    item.TriggerUpdate();
                }
                else
                {
                    Items.Remove(item);
                    ItemRemoved?.Invoke(item);
                }
                ValueChanged?.Invoke(TotalValue);
            }, false);
        }

        public void ConvertToParcel()
        {
            List<ParcelItemData> parcelItems = Items.Select(item => new ParcelItemData(item.PriceData, item.Quantity)).ToList();
            // The delivery time comes from the total unit count; Items stay as they are, so Empty
            // is a separate call.
            Game.CurrentShelterGameService.Parcels.AddParcel(new ParcelData(parcelItems, CaravanTradeService.CalculatePackageDeliveryTime(parcelItems.Sum(item => item.Quantity))));
        }

        public void Empty()
        {
            // The copy lets ItemRemoved fire after the list is already empty, so listeners see the
            // final state, and ValueChanged reports 0.
            List<GUICaravanTradeListElementWithPriceData> removed = new List<GUICaravanTradeListElementWithPriceData>(Items);
            Items.Clear();
            removed.ForEach(item => ItemRemoved?.Invoke(item));
            ValueChanged?.Invoke(TotalValue);
        }
    }
}
