/*
 * Scores the sauce part of a pizza against its order by running three independent yes/no checks
 * and turning the number that pass into the score. A separate extremes check from PizzaDoughScore
 * can replace the result with its own failing cell before any sauce check runs. The order uses -1
 * for "no sauce"; the pizza side uses int.MinValue when it has no sauce stats, and the checks
 * compare those two markers. Each check's outcome is also listed per criterion in StagesResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pizza {
	public class PizzaSauceScoreProvider: IScorablePizzaComponent {
		const float MIN_COVERING_PIZZA_BY_SAUCE_RATIO = 0f;
		const float PROPER_COVERING_RATIO = 0.9f;

		readonly PizzaBase pizzaBase;

		public PizzaSauceScoreProvider(PizzaBase pizzaBase) {
			this.pizzaBase = pizzaBase;
		}

		public OrderSummaryDataScoreCell GetScore(PizzaOrder pizzaOrder) {
			// This runs before the null check below, so it is handed pizzaBase even when that is
			// null.
			if (PizzaDoughScore.ShouldFailDueToPizzaExtrems(pizzaBase, OrderSummaryData.ScoreSourceType.Sauce, out var failingCell)) {
				return failingCell;
			}

			OrderSummaryDataScoreCell score = new OrderSummaryDataScoreCell() {
				Score = OrderSummaryData.ScoreType.None,
				SourceType = OrderSummaryData.ScoreSourceType.Sauce,
				StagesResult = new List<OrderSummaryDataScoreCell.StringWithScore>()
			};
			// With no pizza base the cell keeps Score None and an empty stage list.
			if(pizzaBase == null) {
				return score;
			}
			bool[] sauceChecks = {
			IsAnySauceOnPizza(pizzaOrder),
			HasCorrectSauceOnPizza(pizzaOrder),
			HasCorrectAmmountOfSauceOnPizza(pizzaOrder)
		};

			// The number of passed checks (0 to 3) is cast straight to ScoreType. For example, an
			// order for recipe 3 on a pizza with recipe 5 and 0.95 coverage gives true, false,
			// true, so the score is 2.
			score.Score = (OrderSummaryData.ScoreType)sauceChecks.Count(value=> value);
			score.StagesResult = new List<OrderSummaryDataScoreCell.StringWithScore>() {
				new("DLC_Pizza_ScoreCriterions_IsAnySauceOnPizza", sauceChecks[0]),
				new("DLC_Pizza_ScoreCriterions_HasCorrectSauceOnPizza", sauceChecks[1]),
				new("DLC_Pizza_ScoreCriterions_HasCorrectAmmountOfSauceOnPizza", sauceChecks[2])
			};
			return score;
		}

		bool IsAnySauceOnPizza(PizzaOrder pizzaOrder) {
			// int.MinValue stands for "no sauce on the pizza", as opposed to the order's -1.
			int pizzaSauceRecipeID = pizzaBase.PizzaIngredientsComponent.PizzaSauceStats?.RecipeID ?? int.MinValue;
			// This passes when the order and the pizza agree on whether sauce is present at all;
			// the recipe is ignored here.
			if (pizzaOrder.SauceRecipe == -1 && pizzaSauceRecipeID == int.MinValue) { return true; }
			if (pizzaOrder.SauceRecipe != -1 && pizzaSauceRecipeID != int.MinValue) { return true; }
			return false;
		}

		bool HasCorrectSauceOnPizza(PizzaOrder pizzaOrder) {
			int pizzaSauceRecipeID = pizzaBase.PizzaIngredientsComponent.PizzaSauceStats?.RecipeID ?? int.MinValue;
			if (pizzaOrder.SauceRecipe == pizzaSauceRecipeID) { return true; }
			if (pizzaOrder.SauceRecipe == -1 && pizzaSauceRecipeID == int.MinValue) { return true; }
			return false;
		}

		bool HasCorrectAmmountOfSauceOnPizza(PizzaOrder pizzaOrder) {
			PizzaSauceStats pizzaSauceStats = pizzaBase.PizzaIngredientsComponent.PizzaSauceStats;
			float pizzaCoveringSauceRatio = pizzaBase.PizzaIngredientsComponent.IngredientsCoveringController.SauceRatio;
			// With no sauce ordered, this passes only if there are no sauce stats and the coverage
			// ratio is not above 0.
			if (pizzaOrder.SauceRecipe == -1 && pizzaSauceStats == null && pizzaCoveringSauceRatio <= MIN_COVERING_PIZZA_BY_SAUCE_RATIO) {
				return true;
			}

			// With sauce ordered, only coverage is checked: 0.9 or more passes, whatever the
			// recipe.
			if (pizzaOrder.SauceRecipe != -1 && pizzaCoveringSauceRatio >= PROPER_COVERING_RATIO) {
				return true;
			}
			return false;
		}
	}
}
