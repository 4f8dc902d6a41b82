/*
 * How one required product of a dish component scored: its ID, the quantity found, and its taste,
 * thermal, technique and temperature scores.
 */
namespace Recipes.Scoring
{
    public class ProductDetailedScore
    {
        public int ProductID;
        public float ProductQuantity;
        public ProductDetailedScoreBase TasteDetails;
        public ProductDetailedScoreBase ThermalDetails;
        public ProductDetailedTechnicalScore TechnicalDetails;
        public ProductDetailedScoreBase TemperatureDetails;
    }
}
