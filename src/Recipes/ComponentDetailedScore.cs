/*
 * The score of one component of a dish, the scores of its required products, and the component's
 * weight in the dish.
 */
using System.Collections.Generic;
using Recipes.Scoring;

namespace Recipes
{
    public class ComponentDetailedScore
    {
        public ComponentBasicData ComponentBasicData = new ComponentBasicData();
        public List<ProductDetailedScore> productsDetails = new List<ProductDetailedScore>();
        public float ComponentWeight;
    }
}
