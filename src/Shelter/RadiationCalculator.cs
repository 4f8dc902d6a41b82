/*
 * The radioactivity of the shelter's products, as configured for each product.
 */
using WIUtils;

namespace Shelter
{
    public static class RadiationCalculator
    {
        public static int GetProductRadioactivity(int productId)
        {
            ProductGroup group = TemporalSingleton<ProductsManager>.Me.GetProductGroup(productId);
            return group ? group.radioactivity : 0;
        }
    }
}
