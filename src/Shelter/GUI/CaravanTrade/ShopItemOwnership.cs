/*
 * Who sells a caravan trade item.
 */
namespace Shelter.GUI.CaravanTrade
{
    public enum ShopItemOwnership
    {
        Caravan
    }
}
