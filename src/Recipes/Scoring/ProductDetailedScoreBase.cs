/*
 * One product's score in one category of a dish component, from 0 to 1, and the weight of that
 * category for the product.
 */
namespace Recipes.Scoring
{
    public class ProductDetailedScoreBase
    {
        public float Score01;
        public float ScoreWeight;
    }
}
