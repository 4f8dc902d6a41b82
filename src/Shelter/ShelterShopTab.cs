/*
 * The tabs of the shelter's fast-delivery shop.
 */
namespace Shelter
{
    public enum ShelterShopTab
    {
        Products,
        Liquids,
        Spices,
        Misc
    }
}
