/*
 * One item of a parcel: what was bought and how many.
 */
using Configuration;

namespace Parcel
{
    public class ParcelItemData
    {
        public ParcelItemData(PricesConfigurationData.PriceData priceData, int quantity)
        {
            PriceData = priceData;
            Quantity = quantity;
        }

        public PricesConfigurationData.PriceData PriceData { get; }

        public int Quantity { get; }
    }
}
