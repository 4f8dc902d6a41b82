/*
 * Turns order scoring into stars and per-stage results for the result UI. ResultSetUIData maps a
 * score cell to a star count from 0 to 3 and builds one result entry per stage. Each entry carries
 * hover handlers that show localized title and body keys in the archived summary popup. SetData
 * then fills the element slots and sets the overall score, dropping one star for each stage that
 * did not pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Pizza.GUI.PhoneUI
{
    public class PizzaOrderResultSet : UIBehaviour
    {
        [SerializeField] private PizzaOrderResultElement[] resultsSet;
        [SerializeField] private PizzaScoreUI overallScore;

        /// <summary>
        /// Suffixes added to a stage key: the title suffix always, then the description, success or
        /// fail suffix for the body.
        /// </summary>
        private const string titleSufix = "_title";
        private const string descSufix = "_desc";
        private const string successSufix = "_success";
        private const string failSufix = "_fail";

        public PizzaOrderResultElement[] ResultsSet => resultsSet;

        public struct ResultSetUIData
        {
            private const int defaultResultCount = 3;

            public string IngredientLocID { get; private set; }
            public PizzaOrderResultElement.ResultUIData[] Results { get; private set; }

            /// <summary>
            /// Max 3.
            /// </summary>
            public int Stars { get; private set; }

            public ResultSetUIData(int productID, int score, PizzaOrderResultElement.ResultUIData[] results)
            {
                // The ingredient key is "product_" followed by the id.
                IngredientLocID = "product_" + productID;
                Stars = score;
                Results = results;
            }

            public ResultSetUIData(OrderSummaryDataScoreCell ordersSummaryDataScoreCell, ProductGroup ingredientProductGroup = null)
            {
                if (ingredientProductGroup != null)
                {
                    IngredientLocID = "product_" + ingredientProductGroup.id;
                }
                else
                {
                    IngredientLocID = string.Empty;
                }

                // With no score cell, the row gets zero stars and three empty results, so the
                // default slots still fill.
                if (ordersSummaryDataScoreCell == null)
                {
                    Stars = 0;
                    Results = new PizzaOrderResultElement.ResultUIData[defaultResultCount];

                    for (int i = 0; i < defaultResultCount; i++)
                    {
                        Results[i] = new PizzaOrderResultElement.ResultUIData(0, null, null);
                    }
                }
                else
                {
                    // Bronze gives 1 star, Silver 2, Gold 3 and any other score 0.
                    switch (ordersSummaryDataScoreCell.Score)
                    {
                        case OrderSummaryData.ScoreType.Bronze:
                            Stars = 1;
                            break;
                        case OrderSummaryData.ScoreType.Silver:
                            Stars = 2;
                            break;
                        case OrderSummaryData.ScoreType.Gold:
                            Stars = 3;
                            break;
                        default:
                            Stars = 0;
                            break;
                    }

                    Results = CreateResultsData(ordersSummaryDataScoreCell.StagesResult);
                }
            }

            public static Action<PizzaOrderResultElement> CreateOnHover(string text, int value = int.MinValue)
            {
                // The default value int.MinValue means no outcome and picks the description body;
                // 1 picks success and any other value picks fail. For example, key "k" with value
                // 0 shows "k_title" and "k_fail".
                string suffix = value == int.MinValue ? descSufix : value == 1 ? successSufix : failSufix;

                // The popup is looked up only when the hover fires; text and suffix are captured
                // now.
                return (PizzaOrderResultElement x) => Baking.GUI.PhoneUI.PhoneController.Me.GetView<OrdersApp, ArchivedOrderSummaryView>().HoverPopup.Show(text + titleSufix, text + suffix);
            }

            public static Action<PizzaOrderResultElement> CreateOnHoverExit()
            {
                return (PizzaOrderResultElement x) => Baking.GUI.PhoneUI.PhoneController.Me.GetView<OrdersApp, ArchivedOrderSummaryView>().HoverPopup.Hide();
            }

            public static int CreateResult(bool result)
            {
                return result ? 1 : 0;
            }

            /// <summary>
            /// One entry per stage, in list order. A passed stage gives result 1 with the success
            /// hint; a failed stage gives 0 with the fail hint.
            /// </summary>
            private static PizzaOrderResultElement.ResultUIData[] CreateResultsData(List<OrderSummaryDataScoreCell.StringWithScore> stagesResult)
            {
                PizzaOrderResultElement.ResultUIData[] results = new PizzaOrderResultElement.ResultUIData[stagesResult.Count];

                int i = 0;
                foreach (OrderSummaryDataScoreCell.StringWithScore sws in stagesResult)
                {
                    results[i] = new PizzaOrderResultElement.ResultUIData(CreateResult(sws.Value), CreateOnHover(sws.Key, sws.Value ? 1 : 0), CreateOnHoverExit());

                    i++;
                }

                return results;
            }

            /// <summary>
            /// Rounds the mean up: stars 3, 2 and 2 give 7/3 ≈ 2.33, so 3. Null or empty input
            /// gives 0.
            /// </summary>
            public static int GetAverageStarResult(IEnumerable<ResultSetUIData> results)
            {
                if (results == null || results.Count() == 0)
                {
                    return 0;
                }
                else
                {
                    return (int)Mathf.Ceil((float)results.Select(x => x.Stars).Sum() / results.Count());
                }
            }
        }

        public void SetData(PizzaOrderResultElement.ResultUIData[] results)
        {
            // Null throws. A length mismatch is only logged; the loop fills the shorter of the two
            // and leaves extra slots untouched.
            if (results == null)
            {
                throw new InvalidDataSourceException("Cannot convert null to order results set");
            }
            else
            {
                if (results.Length != resultsSet.Length)
                {
                    Debug.LogError($"Wrong length of data passed to method.\nShoud be: {resultsSet.Length}, is: {results.Length}.");
                }

                // Starts at full marks, and each result other than 1 costs a star. Example: two
                // passes out of three give 2.
                int score = 3;
                for (int i = 0; i < results.Length && i < resultsSet.Length; i++)
                {
                    resultsSet[i]?.SetData(results[i]);

                    if (results[i].Result != 1)
                    {
                        score--;
                    }
                }

                overallScore?.SetData(new[] {score});
            }
        }

        /// <summary>
        /// Sets the overall star display directly, without counting stage results.
        /// </summary>
        public void OverrideScore(int score)
        {
            overallScore.SetData(new[] { score });
        }
    }
}
