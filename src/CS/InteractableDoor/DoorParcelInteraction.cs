/*
 * A door interaction: delivered parcels wait to be received with empty hands. Receiving lays
 * their goods on the door's delivery table: products and containers, one object per unit.
 */
using System.Collections.Generic;
using System.Linq;
using Parcel;
using UnityEngine;

namespace CS.InteractableDoor
{
    public class DoorParcelInteraction : DoorInteraction
    {
        public List<ParcelData> Parcels { get; } = new List<ParcelData>();

        public void Receive(TableSpawnPoint deliveryTable)
        {
            int unit = 0;
            foreach (ParcelItemData item in Parcels.SelectMany(parcel => parcel.ItemsInParcel))
            {
                for (int i = 0; i < item.Quantity; i++, unit++)
                {
                    Vector3 position = deliveryTable.transform.position + deliveryTable.transform.right * (0.15f * unit);
                    if (item.PriceData.AssetBundleType == AssetBundleType.PRODUCTS)
                    {
                        ProductsManager.Me.CreateProduct(item.PriceData.id, deliveryTable, position, Vector3.one, deliveryTable.transform.rotation, false, true);
                    }
                    else if (item.PriceData.AssetBundleType == AssetBundleType.CONTAINERS)
                    {
                        Game.KitchenServices.ObjectsFactory.CreateContainer(item.PriceData.id, deliveryTable, false, true, false).transform.position = position;
                    }
                }
            }
        }
    }
}
