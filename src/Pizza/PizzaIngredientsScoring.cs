/*
 * Scores the ingredient part of a finished pizza against an order and packs the result into a
 * summary cell. The cell holds three overall stage flags and a per-ingredient list of flags.
 * GetScore first gives up if the dough-extremes check fails. Otherwise an unlocked perk grants
 * Gold, any unwanted ingredient fails the pizza, or each ordered ingredient is checked for
 * presence, weight and spread. Cheese is removed from both the order and the pizza before any
 * comparison, and the nested cell type turns the per-ingredient lists into UI rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pizza
{
	public class PizzaIngredientsScoring : IScorablePizzaComponent
	{
		/// <summary>
		/// These strings become the Key of stage entries and are later found again by string
		/// equality, so each must stay distinct from the other four.
		/// </summary>
		private const string ingredientsPresent = "Pizza_DLC_ingredientScoring_IngredientPresent";
		private const string ingredientsProperWeight = "Pizza_DLC_ingredientScoring_IngredientProperWeight";
		private const string ingredientsProperComposition = "Pizza_DLC_ingredientScoring_IngredientProperComposition";
		private const string ingredientsUnwanted = "Pizza_DLC_ingredientScoring_unwantedIngredientOnPizza";
		private const string chefKnowsBest = "Pizza_DLC_ratingChefKnows";
		
		private PizzaBase pizza;

		/// <summary>
		/// Leaves pizza null, but GetScore reads pizza, so scoring needs the other constructor.
		/// </summary>
		public PizzaIngredientsScoring() { }
		public PizzaIngredientsScoring(PizzaBase pizza)
		{
			this.pizza = pizza;
		}

		/// <summary>
		/// Builds one list per ID with an entry for every string in infos, all set to value.
		/// Dictionary.Add throws on a repeated ID, which is why every caller passes distinct IDs.
		/// </summary>
		private Dictionary<int, List<OrderSummaryDataScoreCell.StringWithScore>> GetIngredientScoreSetup(IEnumerable<int> ingredients, bool value, string[] infos)
		{
			Dictionary<int, List<OrderSummaryDataScoreCell.StringWithScore>> stagesResults = new Dictionary<int, List<OrderSummaryDataScoreCell.StringWithScore>>();

			foreach (int id in ingredients)
			{
				List<OrderSummaryDataScoreCell.StringWithScore> stringWithScoreList = new List<OrderSummaryDataScoreCell.StringWithScore>();
				for (int i = 0; i < infos.Length; i++)
				{
					stringWithScoreList.Add(new OrderSummaryDataScoreCell.StringWithScore(infos[i], value));
				}
				stagesResults.Add(id, stringWithScoreList);
			}
			return stagesResults;
		}

		/// <summary>
		/// Except yields the distinct pizza IDs that are not in the order. For example, order [1,
		/// 2] and pizza [2, 3, 3] give [3] and true, while an empty pizza gives an empty list and
		/// false.
		/// </summary>
		private bool PizzaContainsUnwantedIngredients(IReadOnlyCollection<int> orderIngredients, IReadOnlyCollection<int> pizzaIngredients, out List<int> unwantedIngredients)
		{
			unwantedIngredients = new List<int>();
			if (pizzaIngredients.Count > 0)
			{
				unwantedIngredients = pizzaIngredients.Except(orderIngredients).ToList();
			}

			return unwantedIngredients.Count > 0;
		}

		private List<int> GetListExcludingCheese(IReadOnlyCollection<int> orderIngredients)
		{
			// Cheese IDs come from the pizza product category whose group name is "Cheese".
			var cheeses = Game.Configurations.Common.Products.GetProductsCategoriesByContentID("pizza").Find(category => category.GroupName == "Cheese").ProductsIDs;

			// Keeps the input order and duplicates, so portion counts in the order survive until a
			// caller applies Distinct.
			var resultList = new List<int>();
			foreach (var ingredient in orderIngredients)
            {
				if (!cheeses.Contains(ingredient))
				{
					resultList.Add(ingredient);
				}
			}

			return resultList;
        }

		public OrderSummaryDataScoreCell GetScore(PizzaOrder pizzaOrder)
		{
			// A pizza that fails the extremes check gets no ingredient score. The first stage text
			// of that failure is copied into all three slots of every ordered non-cheese
			// ingredient.
			if (PizzaDoughScore.ShouldFailDueToPizzaExtrems(pizza, OrderSummaryData.ScoreSourceType.Ingredient, out OrderSummaryDataScoreCell badExtremes))
			{
				OrderSummaryDataIngredientScoreCell noIngredientScore = new OrderSummaryDataIngredientScoreCell();
				noIngredientScore.SourceType = OrderSummaryData.ScoreSourceType.Ingredient;
				noIngredientScore.Score = OrderSummaryData.ScoreType.None;
				noIngredientScore.StagesResult = badExtremes.StagesResult;
				noIngredientScore.ingredientScores = new Dictionary<int, List<OrderSummaryDataScoreCell.StringWithScore>>();
				string ExtremesInfo = noIngredientScore.StagesResult[0].Key;
				noIngredientScore.ingredientScores = GetIngredientScoreSetup(GetListExcludingCheese(pizzaOrder.Ingredients).Distinct().ToList(), false, new string[] { ExtremesInfo, ExtremesInfo, ExtremesInfo });
				return noIngredientScore;
			}
			OrderSummaryDataIngredientScoreCell scoreCell = new OrderSummaryDataIngredientScoreCell();
			scoreCell.SourceType = OrderSummaryData.ScoreSourceType.Ingredient;
			scoreCell.Score = OrderSummaryData.ScoreType.None;
			scoreCell.StagesResult = new List<OrderSummaryDataScoreCell.StringWithScore>();
			scoreCell.ingredientScores = new Dictionary<int, List<OrderSummaryDataScoreCell.StringWithScore>>();

			scoreCell.StagesResult.Add(new OrderSummaryDataScoreCell.StringWithScore(ingredientsPresent, true));
			scoreCell.StagesResult.Add(new OrderSummaryDataScoreCell.StringWithScore(ingredientsProperWeight, true));
			scoreCell.StagesResult.Add(new OrderSummaryDataScoreCell.StringWithScore(ingredientsProperComposition, true));

			// With the perk unlocked, every ordered non-cheese ingredient passes all three slots
			// and the score is Gold, whatever is on the pizza.
			if (SkillSystem.TryGetPerkStatic<MaxIngredientsScorePizzaPerk>(out MaxIngredientsScorePizzaPerk ingredientsPerk) && ingredientsPerk.IsUnlock)
			{
				List<int> orderIngredientsExcludingCheese = GetListExcludingCheese(pizzaOrder.Ingredients);
				scoreCell.Score = OrderSummaryData.ScoreType.Gold;
				scoreCell.ingredientScores = GetIngredientScoreSetup(orderIngredientsExcludingCheese.Distinct(), true, new string[] { chefKnowsBest, chefKnowsBest, chefKnowsBest });
			}
			else
			{//Default ingredient scoring
				// The groups include cheese, and cheese groups are skipped below because the order
				// list they are matched against has cheese removed.
				Dictionary<int, List<IPizzaDecorationProduct>> ingredientGroups = pizza.PizzaIngredientsComponent.GroupProductsByID();

				List<int> orderIngredientsExcludingCheese = GetListExcludingCheese(pizzaOrder.Ingredients).Distinct().ToList();
				List<int> pizzaIngredientsExcludingCheese = GetListExcludingCheese(ingredientGroups.Keys.ToList());
				// One unwanted non-cheese ingredient ends scoring with None, and only the unwanted
				// IDs get rows.
				if (PizzaContainsUnwantedIngredients(orderIngredientsExcludingCheese,
													pizzaIngredientsExcludingCheese,
													out List<int> pizzaUnwantedIngredients))
				{
					scoreCell.Score = OrderSummaryData.ScoreType.None;
					scoreCell.ingredientScores = GetIngredientScoreSetup(pizzaUnwantedIngredients, false, new string[] { ingredientsUnwanted, ingredientsUnwanted, ingredientsUnwanted });
				}
				else //Continue with Scoring 
				{
					// Every ordered ingredient starts with all three slots false. An ordered
					// ingredient that is missing from the pizza keeps them false and adds nothing
					// to score.
					scoreCell.ingredientScores = GetIngredientScoreSetup(orderIngredientsExcludingCheese, false, new string[] { ingredientsPresent, ingredientsProperWeight, ingredientsProperComposition });

					var ingredientsWithoutPassedChecks = 0;
					if (ingredientGroups.Count > 0)
					{
						// Final score base (score depend on how many good elements).
						float score = 0.0f;

						foreach (KeyValuePair<int, List<IPizzaDecorationProduct>> ingredientsGroup in ingredientGroups)
						{
							if (orderIngredientsExcludingCheese.Contains(ingredientsGroup.Key))
							{
								float passedResults = 1.0f;// "Pizza has ingredient" check.

								// Set data for if has a given pizza
								scoreCell.ingredientScores[ingredientsGroup.Key].Find(data => data.Key == ingredientsPresent).Value = true;
								float totalGrams = ingredientsGroup.Value.Sum(data => data.GramsQuantity);
								// The order lists an ID once per portion, so [ham, ham] asks for
								// two portions.
								int wantedPortions = pizzaOrder.Ingredients.Count(id => id == ingredientsGroup.Key);
								if (HasValidIngredientQuantity(ingredientsGroup.Key, totalGrams, pizza.PizzaSize, wantedPortions) == true)
								{
									passedResults++;// "Pizza has proper weight" check. 
									scoreCell.ingredientScores[ingredientsGroup.Key].Find(data => data.Key == ingredientsProperWeight).Value = true;
								}
								else
                                {
									// One ingredient failing a check turns the overall stage flag
									// false for the whole pizza, even if the others pass.
									scoreCell.StagesResult.First(x => x.Key.Equals(ingredientsProperWeight)).Value = false;
                                }

								// Check composition data for product
								if (PizzaCompositionCheck.CheckProductsComposition(pizza.transform.position, -pizza.transform.forward, ingredientsGroup.Value,
																					 PizzaIngredientsScoringConstants.ScoringCutsAngle, true).HasProperDistribution)
								{// "Pizza has proper ingredient composition" check.
									passedResults++;
									scoreCell.ingredientScores[ingredientsGroup.Key].Find(data => data.Key == ingredientsProperComposition).Value = true;
								}
								else
                                {
									scoreCell.StagesResult.First(x => x.Key.Equals(ingredientsProperComposition)).Value = false;
                                }

								if (passedResults == 1.0f)
								{
									ingredientsWithoutPassedChecks++;
								}

								score += passedResults;
							}
						}

						if (orderIngredientsExcludingCheese.Except(ingredientGroups.Keys).Any())
							scoreCell.StagesResult.First(x => x.Key.Equals(ingredientsPresent)).Value = false;

						// Each matched ingredient adds 1 to 3, so this average lies between 0 and
						// 3. For example, an order of tomato and ham where only tomato is present,
						// with the right weight but a poor spread, gives (2 + 0) / 2 = 1. An order
						// of cheese alone has nothing here to miss and scores 3.
						score = orderIngredientsExcludingCheese.Count > 0 ? score / orderIngredientsExcludingCheese.Count : 3.0f; // To make ingredients scoring easier to proper modify we decide average scale to 1.0f again after adding more checks to previous version. 

						// Pizza ingredients score in numeric (0-1).
						scoreCell.Score = PizzaIngredientsScoringConstants.GetCappedScore(score, ingredientsWithoutPassedChecks);
					}
					else if (ingredientGroups.Count == 0)
					{
						// A pizza with no ingredients at all, cheese included, fails every stage.
						scoreCell.StagesResult.First(x => x.Key.Equals(ingredientsPresent)).Value = false;
						scoreCell.StagesResult.First(x => x.Key.Equals(ingredientsProperWeight)).Value = false;
						scoreCell.StagesResult.First(x => x.Key.Equals(ingredientsProperComposition)).Value = false;
						scoreCell.Score = OrderSummaryData.ScoreType.None;
					}
				}
			}

			return scoreCell;
		}

		public bool HasValidIngredientQuantity(int ingredientID, float ingredientQuantity, PizzaSize pizzaSize, int numberOfWantedPortions)
		{
			// Only a lower bound is checked. With a 30 g portion and two wanted portions, 55 g
			// fails, and 60 g or more passes.
			float portion = Game.Configurations.Pizza.Products.GetProductPortionForPizzaSize(ingredientID, pizzaSize, false);
			return portion * numberOfWantedPortions <= ingredientQuantity;
		}
        
		[System.Serializable]
		public class OrderSummaryDataIngredientScoreCell : OrderSummaryDataScoreCell
		{
			public PizzaOrderResultElement.ResultUIData[] ConvertIngredientResultToUIData(int key)
			{
				// An ID with no row yields an empty array rather than null.
				var ingredientsArray = new PizzaOrderResultElement.ResultUIData[0];
				if (ingredientScores.TryGetValue(key, out var data))
				{
					ingredientsArray = new PizzaOrderResultElement.ResultUIData[data.Count];
					for (int i = 0; i < data.Count; i++)
					{
						var hoverValue = 0;

						// Unwanted markers get int.MinValue as the hover value, passed entries
						// get 1 and failed entries get 0.
						if (string.Equals(data[i].Key, ingredientsUnwanted))
						{
							hoverValue = int.MinValue;
						}
						else
						{
							hoverValue = data[i].Value? 1 : 0;
						}

						ingredientsArray[i] = new PizzaOrderResultElement.ResultUIData(GUI.PhoneUI.PizzaOrderResultSet.ResultSetUIData.CreateResult(data[i].Value),
																						   GUI.PhoneUI.PizzaOrderResultSet.ResultSetUIData.CreateOnHover(data[i].Key, hoverValue),
																						   GUI.PhoneUI.PizzaOrderResultSet.ResultSetUIData.CreateOnHoverExit());
					}
				}
				return ingredientsArray;
			}

			/// <summary>
			/// Keyed by product ID. Each list holds the stage entries in the order present, weight,
			/// composition, or three copies of a single marker string.
			/// </summary>
			public Dictionary<int, List<OrderSummaryDataScoreCell.StringWithScore>> ingredientScores = new Dictionary<int, List<OrderSummaryDataScoreCell.StringWithScore>>();
		}
	}
}
