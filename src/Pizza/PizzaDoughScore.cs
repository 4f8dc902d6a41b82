/*
 * The dough's part of a pizza's score: a raw or burnt pizza fails whatever else is scored, with a
 * failing cell for the scored source that names the extreme.
 */
using System.Collections.Generic;

namespace Pizza
{
    public static class PizzaDoughScore
    {
        public const float RawBelowBakeLevel = 0.5f;
        public const float BurntAboveBakeLevel = 1.5f;

        public static bool ShouldFailDueToPizzaExtrems(PizzaBase pizza, OrderSummaryData.ScoreSourceType sourceType, out OrderSummaryDataScoreCell failingCell)
        {
            failingCell = null;
            if (pizza == null || (pizza.BakeLevel >= RawBelowBakeLevel && pizza.BakeLevel <= BurntAboveBakeLevel))
            {
                return false;
            }

            string extreme = pizza.BakeLevel < RawBelowBakeLevel ? "DLC_Pizza_ScoreCriterions_PizzaRaw" : "DLC_Pizza_ScoreCriterions_PizzaBurnt";
            failingCell = new OrderSummaryDataScoreCell
            {
                SourceType = sourceType,
                Score = OrderSummaryData.ScoreType.None,
                StagesResult = new List<OrderSummaryDataScoreCell.StringWithScore> { new(extreme, false), new(extreme, false), new(extreme, false) }
            };
            return true;
        }
    }
}
