/*
 * A product's technique score, with the amount of the product that the component expects.
 */
namespace Recipes.Scoring
{
    public class ProductDetailedTechnicalScore : ProductDetailedScoreBase
    {
        public float ExpectedAmountOfProductTypeInComponent;
    }
}
