/*
 * What went wrong with a dish: the components with the worst taste, technique and temperature,
 * and the products nobody asked for.
 */
namespace Recipes
{
    public class RecipeMistakesData
    {
        public ComponentDetailedScore worstTasteComponent;
        public ComponentDetailedScore worstTechnicalComponent;
        public ComponentDetailedScore worstTemperatureComponent;
        public int[] unwantedProductsIDs = new int[0];
    }
}
