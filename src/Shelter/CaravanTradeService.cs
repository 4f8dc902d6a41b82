/*
 * The caravan trade's rules: how many hours a parcel of a number of items takes to arrive.
 */
using Configuration;

namespace Shelter
{
    public static class CaravanTradeService
    {
        public static float CalculatePackageDeliveryTime(int itemsCount)
        {
            FastDeliveryConfiguration configuration = Game.Configurations.Shelter.FastDelivery;
            return configuration.BaseDeliveryTime + itemsCount * configuration.DeliveryTimePerItem;
        }
    }
}
