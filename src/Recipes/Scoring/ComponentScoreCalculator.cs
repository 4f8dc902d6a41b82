/*
 * Scores one dish component against the products in the container. For each requirement the
 * matching parts (the product or one of its alternatives) are found: technique is how close their
 * quantity is to the target, taste and temperature are met when the product is there, and thermal
 * processing is the parts' average thermal goodness. Each score is the average over requirements
 * weighted by their weights, and the final score is the weighted average of the four; a critic
 * judges the final score squared. Each requirement's scores are kept as its product's details.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Recipes.Scoring
{
    public static class ComponentScoreCalculator
    {
        public static ComponentDetailedScore GetComponentQualityScore(DishComponentData componentData, Container container, bool isScoringFromCritic, List<int> ignoredUnwantedProducts)
        {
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
                float thermalScore = matching.Count > 0 ? matching.Average(part => part.stats.thermalGoodness.AverageThermalGoodness) : 0f;

                taste += present * requirement.tasteWeight;
                technical += quantityScore * requirement.technicalWeight;
                temperature += present * requirement.temperatureWeight;
                thermal += thermalScore * requirement.thermalWeight;
                tasteWeight += requirement.tasteWeight;
                technicalWeight += requirement.technicalWeight;
                temperatureWeight += requirement.temperatureWeight;
                thermalWeight += requirement.thermalWeight;
                score.productsDetails.Add(new ProductDetailedScore
                {
                    ProductID = requirement.productID,
                    ProductQuantity = quantity,
                    TasteDetails = new ProductDetailedScoreBase { Score01 = present, ScoreWeight = requirement.tasteWeight },
                    ThermalDetails = new ProductDetailedScoreBase { Score01 = thermalScore, ScoreWeight = requirement.thermalWeight },
                    TechnicalDetails = new ProductDetailedTechnicalScore { Score01 = quantityScore, ScoreWeight = requirement.technicalWeight, ExpectedAmountOfProductTypeInComponent = requirement.targetQuantity },
                    TemperatureDetails = new ProductDetailedScoreBase { Score01 = present, ScoreWeight = requirement.temperatureWeight }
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
    }
}
