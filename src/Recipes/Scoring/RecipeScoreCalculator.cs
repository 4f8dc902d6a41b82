/*
 * Scores a served dish by blending a 0–1 timing score with a quality score. Quality is the
 * weighted average of component scores minus a penalty for products no component asks for.
 * CalculateRecipeScore turns the blended score into stars through Constants, then derives tip,
 * profit, fame, experience and refund flags from the stars. The player's fame level and skills
 * shift thresholds and multipliers, so the same dish can score differently as the player
 * progresses.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using UnityEngine;

namespace Recipes.Scoring
{
	public static class RecipeScoreCalculator
	{
		/// <summary>
		/// Fills the record in dependency order: realization and quality, then final score, then
		/// stars, and only then the refund, tip, profit and fame values that branch on the star
		/// count. With failed set, realization, quality and score are all 0.
		/// </summary>
		public static RecipeScoreData CalculateRecipeScore(Recipe r, Container c, bool failed = false, bool refundUnlocked = false)
		{
			RecipeScoreData formData = new RecipeScoreData(r);

			formData.unhealthlyObject = UnhealthlyObjectExists(c);
			formData.failed = failed;
			formData.time = r.currentTime;
			formData.dayNum = PlayerStats.Me.DayNum;
			formData.serveTime = RecipesManager.Me.ServeTime;

			formData.realizationScore = GetRealizationScore(r, failed);
			formData.QualityScore = QualityScore(r, c, out formData.mistakes, out formData.dishComponentsScores, failed);

			formData.finalScore = Score(formData);
			formData.stars = Stars(formData.finalScore);

			bool notStarredAtAll = formData.stars == 0;
			bool atLeastOneIngredient = false;

			if (c != null)
			{
				atLeastOneIngredient = c.Parts.Count > 0;
			}


			// The refund level can be fractional, e.g. level 1.5 lets 0 and 1 star qualify; a
			// refund is needed only when it is also unlocked and at least one star was earned.
			formData.refundConditionsFulfilled = formData.stars <= GetRefundLevel(r.recipeModifiers, PlayerStats.Me.fameLevel);
			formData.refundNeeded = refundUnlocked && formData.refundConditionsFulfilled && !notStarredAtAll;

			float fameModifier = 1;
			if (r.recipeModifiers != null)
			{
				fameModifier = formData.refundNeeded ? r.recipeModifiers.fameModifierFail : r.recipeModifiers.fameModifierSuccess;
			}


			formData.dishIncome = PlayerStats.Me.GetRecipeProfit(r);
			// Tip is withheld when refund conditions hold even if refunds are locked, while profit
			// keeps the base income unless the dish failed or earned no stars.
			float tip = failed || notStarredAtAll || formData.refundConditionsFulfilled ? 0 : PlayerStats.Me.GetRecipeTip(formData);
			float profit = failed || notStarredAtAll ? 0 : formData.dishIncome + tip;


			// Flooring after scaling turns 2.9 into 2 and -0.5 into -1; only a positive delta is
			// then multiplied by the fame skill when owned, rounded to the nearest integer.
			int fameDelta = Mathf.FloorToInt(PlayerStats.Me.GetFameDelta(r, formData.stars, atLeastOneIngredient) * fameModifier);
			if (fameDelta > 0)
			{
				fameDelta = (int) Mathf.Round(fameDelta);

				BetterFameOnStrike skill;
				fameDelta = Mathf.RoundToInt(fameDelta * (SkillSystem.TryGetSkillStatic(out skill) ? skill.GetMultipler() : 1));
			}
			else
			{
				fameDelta = (int) Mathf.Round(fameDelta);
			}

			formData.expDelta = notStarredAtAll ? 0 : PlayerStats.Me.GetExpDelta(r, formData.stars);
			formData.profit = profit;
			formData.containerCost = notStarredAtAll ? 0 : (int) c.Cost;
			formData.tip = Mathf.Floor(tip);
			formData.fameDelta = fameDelta;
			formData.scoredByCritic = r.recipeModifiers != null && r.recipeModifiers.modifyComponentsQualities;

			return formData;
		}

		/// <summary>
		/// Raises the base refund star threshold by minQualityModifier per fame level, e.g. base 1
		/// plus 0.2 at fame level 3 gives 1.6.
		/// </summary>
		private static float GetRefundLevel(RecipeModifiers recipeModifiers, int currentFameLevel)
		{
			float refundLevel = Constants.Me.DishRefundLevel;

			if (recipeModifiers != null)
			{
				refundLevel += recipeModifiers.minQualityModifier * currentFameLevel;
			}

			return refundLevel;
		}

		/// <summary>
		/// 0.5 plus 0.1 per fame level, so level 3 gives 0.8, while level 5 gives 0.9 instead of
		/// 1.0.
		/// </summary>
		private static float GetMinimalRequireComponentScore()
		{
			return 0.5f + (PlayerStats.Me.fameLevel == 5 ? 0.4f : PlayerStats.Me.fameLevel * 0.1f);
		}


		private static float AffectComponentScoreByRecipeModifiers(Recipe r, RecipeModifiers recipeModifiers, float componentScore)
		{
			// A score at or above 0.88, scaled by the judgment skill multiplier when owned, is
			// left unchanged even if it is under the required minimum.
			float scoreMinedSkillMax = 0.88f * (SkillSystem.TryGetSkillStatic<LighterEventScoreJudgment>(out var skill) ? skill.GetMultipler() : 1);

			if (recipeModifiers != null && recipeModifiers.modifyComponentsScore && componentScore < GetMinimalRequireComponentScore())
			{
				// A low score is multiplied by itself plus 0.12, so weak components drop further:
				// at fame level 2 the minimum is 0.7, and 0.5 becomes 0.5 × 0.62 = 0.31.
				componentScore *= componentScore >= scoreMinedSkillMax ? 1 : componentScore + 0.12f;
			}

			return componentScore;
		}

		/// <summary>
		/// True when any movable at any depth is neither a product part, a skewer nor one of the
		/// container's own nested containers; a null container yields false.
		/// </summary>
		private static bool UnhealthlyObjectExists(Container c)
		{
			if (c == null)
			{
				return false;
			}

			var parts = c.MovablesRecursive;
			var containers = c.GetContainersRecursive();
			foreach (var part in parts)
			{
				var partContainer = part as Container;
				if ((partContainer == null || !containers.Contains(partContainer)) && part.IsNot<ProductPart>() && !(part is Skewer))
				{
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Quality is the weighted average of component scores minus the unwanted-product penalty,
		/// never below 0; it also fills the mistakes and the per-component scores. Explicit
		/// recipeModifiers override the recipe's own, and ignoredUnwantedProducts are left out of
		/// the unwanted count.
		/// </summary>
		public static float QualityScore(Recipe r, Container container, out RecipeMistakesData mistakes, out List<ComponentDetailedScore> componentsScore, bool failed = false, List<int> ignoredUnwantedProducts = null, RecipeModifiers recipeModifiers = null)
		{
			recipeModifiers = recipeModifiers ?? r.recipeModifiers;
			mistakes = new RecipeMistakesData();
			componentsScore = new List<ComponentDetailedScore>();
			// A failed dish still gets empty mistakes and component lists, so callers can read the
			// out values.
			if (failed)
			{
				return 0;
			}

			float weightedComponentsScoreSum = 0.0f;

			float sumOfWeightFromComponents = 0.0f;
			float sumOfProducts = 0.0f;
			float sumOfThermalProcessedProducts = 0.0f;
			float sumOfUnwantedProducts = 0.0f;
			float sumOfUnwantedProductsWithThermals = 0.0f;

			var unwantedProducts = GetUnwantedComponentProductsFromContainer(r.componentsData, container, ignoredUnwantedProducts, out sumOfUnwantedProducts, out sumOfUnwantedProductsWithThermals);

			ComponentDetailedScore[] componentScores = new ComponentDetailedScore[r.components.Count];
			for (int i = 0; i < r.componentsData.Count; i++)
			{
				RecipeComponentData componentDataWrapper = r.componentsData[i];
				DishComponentData componentData = componentDataWrapper.componentData;

				GetWantedComponentProducts(componentData.qualityRequirements, out float sumOfProductsInComponent, out float sumOfThermalProcessedProductsInComponent);
				sumOfProducts += sumOfProductsInComponent;
				sumOfThermalProcessedProducts += sumOfThermalProcessedProductsInComponent;

				bool isScoringFromCritic = recipeModifiers != null && recipeModifiers.modifyComponentsQualities;
				componentScores[i] = ComponentScoreCalculator.GetComponentQualityScore(componentData, container, isScoringFromCritic, ignoredUnwantedProducts, r);
				componentScores[i].ComponentWeight = componentDataWrapper.componentQualityWeight;
				// Modifiers may lower a component's score before weighting; scores 0.8 and 0.5
				// with weights 2 and 1 average to (1.6 + 0.5) / 3 = 0.7.
				componentScores[i].ComponentBasicData.finalScore = AffectComponentScoreByRecipeModifiers(r, recipeModifiers, componentScores[i].ComponentBasicData.finalScore);

				weightedComponentsScoreSum += componentScores[i].ComponentBasicData.finalScore * componentDataWrapper.componentQualityWeight;
				sumOfWeightFromComponents += componentDataWrapper.componentQualityWeight;
			}

			if (UnhealthlyObjectExists(container))
			{
				unwantedProducts.Add(GUIMistakes.UnhealthyProductID);
			}

			mistakes = GetRecipeMistakesDataFromComponents(componentScores, unwantedProducts.ToArray());

			float dishPenalty = CalculateDishPenalty(sumOfProducts, sumOfThermalProcessedProducts, sumOfUnwantedProducts, sumOfUnwantedProductsWithThermals);

			componentsScore = componentScores.ToList();
			if (sumOfWeightFromComponents > 0)
			{
				return Mathf.Max(0, weightedComponentsScoreSum / sumOfWeightFromComponents - dishPenalty);
			}

			// With no component weights there is nothing to average, and quality is 1 with the
			// penalty ignored.
			return 1;
		}

		/// <summary>
		/// Totals the target quantities of the requirements, and separately of those with a
		/// positive thermal weight; the penalty uses the second sum to judge how thermal-heavy the
		/// dish is.
		/// </summary>
		private static void GetWantedComponentProducts(List<DishComponentQualityRequirements> allQualityRequirements, out float sumOfProducts, out float sumOfThermalProcessedProducts)
		{
			sumOfProducts = sumOfThermalProcessedProducts = 0;

			foreach (DishComponentQualityRequirements req in allQualityRequirements)
			{
				sumOfProducts += req.targetQuantity;

				if (req.thermalWeight > 0)
				{
					sumOfThermalProcessedProducts += req.targetQuantity;
				}
			}
		}

		/// <summary>
		/// Collects the part IDs of product parts whose product ID no requirement of any component
		/// matches; each requirement combines its main ID and alternative IDs by exclusive or. It
		/// also sums their quantities, with a separate sum for those with positive average thermal
		/// goodness.
		/// </summary>
		private static List<int> GetUnwantedComponentProductsFromContainer(List<RecipeComponentData> allComponents, Container container, List<int> ignoredUnwantedProducts, out float unwantedProductsSum, out float unwantedProductsWithThermalSum)
		{
			unwantedProductsSum = unwantedProductsWithThermalSum = 0;

			List<int> unwantedProducts = new List<int>();
			foreach (ProductPart pp in container.GetPartsRecursive())
			{
				if (ignoredUnwantedProducts != null && ignoredUnwantedProducts.Contains(pp.stats.productID))
				{
					continue;
				}
				// Go throught whole components in recipe, check that is not wanted ID
				if (!allComponents.Any(p => p.componentData.qualityRequirements.Any(d => d.productID == pp.stats.productID ^ d.alternativeProductsID.Contains(pp.stats.productID))))
				{
					unwantedProducts.Add(pp.ID);
					unwantedProductsSum += pp.Quantity;

					if (pp.stats.thermalGoodness.AverageThermalGoodness > 0)
					{
						unwantedProductsWithThermalSum += pp.Quantity;
					}
				}
			}

			return unwantedProducts;
		}

		/// <summary>
		/// For taste, technique and temperature, finds the lowest final score among components with
		/// nonzero weight and a positive weight for that category. It returns the first component
		/// in the array with that score, or null when no component is eligible.
		/// </summary>
		private static RecipeMistakesData GetRecipeMistakesDataFromComponents(ComponentDetailedScore[] components, int[] extraProducts)
		{
			List<ComponentDetailedScore> eligibleTastesComponents = components.Where(d => d.ComponentWeight != 0 && d.ComponentBasicData?.tasteScoreWeight > 0).ToList();
			List<ComponentDetailedScore> eligibleTechnicsComponents = components.Where(d => d.ComponentWeight != 0 && d.ComponentBasicData?.technicalScoreWeight > 0).ToList();
			List<ComponentDetailedScore> eligibleTemperatureComponents = components.Where(d => d.ComponentWeight != 0 && d.ComponentBasicData?.temperatureScoreWeight > 0).ToList();

			ComponentDetailedScore worstTasteCase = null;
			ComponentDetailedScore worstTechnicalCase = null;
			ComponentDetailedScore worstTemperatureCase = null;

			if (eligibleTastesComponents.Count > 0)
			{
				worstTasteCase = components.ToList().Find(xx => xx.ComponentBasicData.finalTasteScore == eligibleTastesComponents.Min(x => x.ComponentBasicData.finalTasteScore));
			}

			if (eligibleTechnicsComponents.Count > 0)
			{
				worstTechnicalCase = components.ToList().Find(xx => xx.ComponentBasicData.finalTechnicalScore == eligibleTechnicsComponents.Min(x => x.ComponentBasicData.finalTechnicalScore));
			}

			if (eligibleTemperatureComponents.Count > 0)
			{
				worstTemperatureCase = components.ToList().Find(xx => xx.ComponentBasicData.finalTemperatureScore == eligibleTemperatureComponents.Min(x => x.ComponentBasicData.finalTemperatureScore));
			}

			return new RecipeMistakesData()
			{
				worstTasteComponent = worstTasteCase,
				worstTechnicalComponent = worstTechnicalCase,
				worstTemperatureComponent = worstTemperatureCase,

				unwantedProductsIDs = extraProducts
			};
		}

		/// <summary>
		/// Calculate score penalty for greater amount of unwanted products in dish
		/// </summary>
		private static float CalculateDishPenalty(float sumOfProducts,
		                                          float sumOfProductsWithThermals,
		                                          float sumOfUnwantedProducts,
		                                          float sumOfUnwantedProductsWithThermals)
		{
			// The formula depends on two tests: whether thermal requirements exceed 40% of the
			// wanted quantity (2.5 × thermal > total), and whether the unwanted quantity reaches a
			// tenth of it (10 × unwanted ≥ total). With no wanted quantity the penalty stays 0.
			float finalpenalty = 0.0f;

			float maxPenalty = 1.0f;

			float ratioLimit = 10.0f;
			float ratioThermalProducts = 2.5f;

			// has any product
			// at most 40% of products has a thermal
			// unwanted ratio < 1 to 10
			if (sumOfProducts > 0 && ratioThermalProducts * sumOfProductsWithThermals <= sumOfProducts && ratioLimit * sumOfUnwantedProducts < sumOfProducts)
			{
				// 1 unwanted of 20 wanted gives (0.05)² = 0.0025.
				finalpenalty = Mathf.Clamp01(Mathf.Pow(sumOfUnwantedProducts / sumOfProducts, 2)) * maxPenalty;
			}
			// has any product
			// at most 40% of products has a thermal
			// unwanted ratio >= 1 to 10
			else if (sumOfProducts > 0 && ratioThermalProducts * sumOfProductsWithThermals <= sumOfProducts && ratioLimit * sumOfUnwantedProducts >= sumOfProducts)
			{
				// From a tenth on, the curve rises steeply: 5 unwanted of 20 gives 1 − 0.75² =
				// 0.4375.
				finalpenalty = Mathf.Clamp01(1f - Mathf.Pow(1f - sumOfUnwantedProducts / sumOfProducts, 2)) * maxPenalty;
			}
			// has any product
			// more than 40% of products has a thermal
			// unwanted ratio < 1 to 10
			else if (sumOfProducts > 0 &&
			         0 < ratioThermalProducts * sumOfProductsWithThermals &&
			         ratioThermalProducts * sumOfProductsWithThermals > sumOfProducts &&
			         ratioLimit * sumOfUnwantedProducts < sumOfProducts)
			{
				// A second term adds the unwanted products without thermal goodness, so the
				// penalty here can exceed 1; QualityScore clamps its result at 0.
				finalpenalty = Mathf.Clamp01(Mathf.Pow(sumOfUnwantedProducts / sumOfProducts, 2)) +
					Mathf.Clamp01(1 - Mathf.Pow(1 - (sumOfUnwantedProducts - sumOfUnwantedProductsWithThermals) / sumOfProducts, 2)) * maxPenalty;
			}
			// has any product
			// more than 40% of products has a thermal
			// unwanted ratio >= 1 to 10
			// not all products were covered with thermals
			else if (sumOfProducts > 0 &&
			         0 < ratioThermalProducts * sumOfProductsWithThermals &&
			         ratioThermalProducts * sumOfProductsWithThermals > sumOfProducts &&
			         ratioLimit * sumOfUnwantedProducts >= sumOfProducts &&
			         sumOfProducts != sumOfProductsWithThermals)
			{
				finalpenalty =
					(Mathf.Clamp01(1f - Mathf.Pow(1f - sumOfUnwantedProducts / sumOfProducts, 2)) +
					 Mathf.Clamp01(1f - Mathf.Pow(1f - (sumOfUnwantedProducts - sumOfUnwantedProductsWithThermals) / (sumOfProducts - sumOfProductsWithThermals), 2))) * maxPenalty;
			}
			// has any product
			// more than 40% of products has a thermal
			// unwanted ratio >= 1 to 10
			// all products were covered with thermals
			else if (sumOfProducts > 0 &&
			         0 < ratioThermalProducts * sumOfProductsWithThermals &&
			         ratioThermalProducts * sumOfProductsWithThermals > sumOfProducts &&
			         ratioLimit * sumOfUnwantedProducts >= sumOfProducts)
			{
				// When every wanted product is thermal, 2 − (1 − ratio)² is at least 1 for any
				// ratio up to 2, so the clamp gives the full penalty of 1.
				finalpenalty = Mathf.Clamp01((2f - Mathf.Pow(1f - sumOfUnwantedProducts / sumOfProducts, 2)) * maxPenalty);
			}

			return finalpenalty;
		}

		public static int Stars(float recipeScore)
		{
			return Constants.Me.GetStars(recipeScore);
		}

		public static float Score(RecipeScoreData rh)
		{
			if (rh.failed)
			{
				return 0f;
			}

			return GetScore(rh.realizationScore, rh.QualityScore, rh.unhealthlyObject);
		}

		/// <summary>
		/// Weights realization at 20% and quality at 80%, and a zero quality zeroes the score
		/// whatever the timing. Realization 1 and quality 0.75 give 0.8, or 0.4 when an unhealthy
		/// object halves it.
		/// </summary>
		public static float GetScore(float realization, float quality, bool unhealthlyObject)
		{
			if (quality == 0f)
			{
				return 0f;
			}

			return (unhealthlyObject ? 0.5f : 1f) * (0.2f * realization + quality * 0.8f);
		}

		/// <summary>
		/// Full marks within the estimated time; past it, the score drops linearly and is 0 once
		/// the overrun exceeds the fame level's backup time, or when that level has none.
		/// </summary>
		public static float GetRealizationScore(Recipe r, bool failed = false)
		{
			if (failed)
			{
				return 0f;
			}

			if (r.currentTime <= r.EstimatedTime)
			{
				return 1f;
			}

			var info = Constants.Me.GetFameLevelInfo(PlayerStats.Me.fameLevel);
			if (info.recipeBackupTime > 0f)
			{
				float overrun = r.currentTime - r.EstimatedTime;
				if (overrun > info.recipeBackupTime)
				{
					return 0f;
				}

				// Estimate 60, time 70 and multiplier 0.02 give 1 − 10 × 0.02 = 0.8; with backup
				// time 20, time 85 returns 0.
				return Mathf.Clamp01(1f - overrun * info.realizationOverMultiplier);
			}
			else
			{
				return 0f;
			}
		}
	}
}
