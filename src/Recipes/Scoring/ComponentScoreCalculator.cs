/*
 * Scores one dish component against the products in the container. For each requirement the
 * matching parts (the product or one of its alternatives) are found and checked against the same
 * product as the recipe's steps leave it: technique is how close their quantity is to the target,
 * taste how close the flavours they have taken are to the steps' seasoning, temperature whether
 * they are as hot as the steps leave them, and thermal processing how close each way of cooking is
 * to the steps'. Without a step for the product, taste and temperature are met when it is there
 * and thermal processing is the parts' average thermal goodness. Each score is the average over
 * requirements weighted by their weights, and the final score is the weighted average of the
 * four; a critic judges the final score squared. Each requirement's scores are kept as its
 * product's details.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Recipes.Scoring
{
    public static class ComponentScoreCalculator
    {
        public static ComponentDetailedScore GetComponentQualityScore(DishComponentData componentData, Container container, bool isScoringFromCritic, List<int> ignoredUnwantedProducts, Recipe recipe = null)
        {
            Dictionary<int, ProductPartStats> expected = new Dictionary<int, ProductPartStats>();
            foreach (RecipeComponent component in recipe?.components ?? new List<RecipeComponent>())
            {
                component.CountResults();
                foreach (ProductPartStats result in component.actions.SelectMany(action => action.ResultProducts))
                {
                    expected[result.productID] = result;
                }
            }

            List<ProductPart> parts = container.GetPartsRecursive();
            float taste = 0f, technical = 0f, temperature = 0f, thermal = 0f;
            float tasteWeight = 0f, technicalWeight = 0f, temperatureWeight = 0f, thermalWeight = 0f;
            ComponentDetailedScore score = new ComponentDetailedScore();

            foreach (DishComponentQualityRequirements requirement in componentData.qualityRequirements)
            {
                List<ProductPart> matching = parts.Where(part => part.stats.productID == requirement.productID || requirement.alternativeProductsID.Contains(part.stats.productID)).ToList();
                float quantity = matching.Sum(part => part.Quantity);
                float present = matching.Count > 0 ? 1f : 0f;
                float quantityScore = requirement.targetQuantity > 0 ? Mathf.Clamp01(1f - Mathf.Abs(quantity - requirement.targetQuantity) / requirement.targetQuantity) : present;
                float thermalScore = matching.Count > 0 ? matching.Average(part => expected.TryGetValue(part.ID, out ProductPartStats result) ? ThermalScore(part.stats, result) : part.stats.thermalGoodness.AverageThermalGoodness) : 0f;
                float tasteScore = matching.Count > 0 ? matching.Average(part => expected.TryGetValue(part.ID, out ProductPartStats result) ? TasteScore(part.stats, result) : 1f) : 0f;
                float temperatureScore = matching.Count > 0 ? matching.Average(part => !expected.TryGetValue(part.ID, out ProductPartStats result) || part.TemperatureRange == part.TemperatureRangeOf(result) ? 1f : 0f) : 0f;

                taste += tasteScore * requirement.tasteWeight;
                technical += quantityScore * requirement.technicalWeight;
                temperature += temperatureScore * requirement.temperatureWeight;
                thermal += thermalScore * requirement.thermalWeight;
                tasteWeight += requirement.tasteWeight;
                technicalWeight += requirement.technicalWeight;
                temperatureWeight += requirement.temperatureWeight;
                thermalWeight += requirement.thermalWeight;
                score.productsDetails.Add(new ProductDetailedScore
                {
                    ProductID = requirement.productID,
                    ProductQuantity = quantity,
                    TasteDetails = new ProductDetailedScoreBase { Score01 = tasteScore, ScoreWeight = requirement.tasteWeight },
                    ThermalDetails = new ProductDetailedScoreBase { Score01 = thermalScore, ScoreWeight = requirement.thermalWeight },
                    TechnicalDetails = new ProductDetailedTechnicalScore { Score01 = quantityScore, ScoreWeight = requirement.technicalWeight, ExpectedAmountOfProductTypeInComponent = requirement.targetQuantity },
                    TemperatureDetails = new ProductDetailedScoreBase { Score01 = temperatureScore, ScoreWeight = requirement.temperatureWeight }
                });
            }

            ComponentBasicData data = score.ComponentBasicData;
            data.tasteScoreWeight = tasteWeight;
            data.technicalScoreWeight = technicalWeight;
            data.temperatureScoreWeight = temperatureWeight;
            data.thermalScoreWeight = thermalWeight;
            data.finalTasteScore = tasteWeight > 0 ? taste / tasteWeight : 1f;
            data.finalTechnicalScore = technicalWeight > 0 ? technical / technicalWeight : 1f;
            data.finalTemperatureScore = temperatureWeight > 0 ? temperature / temperatureWeight : 1f;
            data.finalThermalScore = thermalWeight > 0 ? thermal / thermalWeight : 1f;

            float totalWeight = tasteWeight + technicalWeight + temperatureWeight + thermalWeight;
            data.finalScore = totalWeight > 0 ? (taste + technical + temperature + thermal) / totalWeight : 1f;

            if (isScoringFromCritic)
            {
                data.finalScore *= data.finalScore;
            }

            return score;
        }

        /// <summary>
        /// The average over the flavours the steps give of how close the part's is; 1 when they
        /// give none.
        /// </summary>
        private static float TasteScore(ProductPartStats part, ProductPartStats result)
        {
            return result.takenFlavours.Select(flavour => Mathf.Clamp01(1f - Mathf.Abs((part.takenFlavours.TryGetValue(flavour.Key, out float taken) ? taken : 0f) - flavour.Value) / flavour.Value)).DefaultIfEmpty(1f).Average();
        }

        /// <summary>
        /// The average over the ways of cooking that the part or the steps have of how close the
        /// part's goodness is to the steps'; 1 for a part left raw as the steps leave it.
        /// </summary>
        private static float ThermalScore(ProductPartStats part, ProductPartStats result)
        {
            Dictionary<GoodnesType, float> cooked = part.thermalGoodness.Areas[0].Points, wanted = result.thermalGoodness.Areas[0].Points;
            return cooked.Keys.Union(wanted.Keys).Select(type => Mathf.Clamp01(1f - Mathf.Abs((cooked.TryGetValue(type, out float done) ? done : 0f) - (wanted.TryGetValue(type, out float want) ? want : 0f)))).DefaultIfEmpty(1f).Average();
        }
    }
}
