/*
 * The score of one scored part of a served pizza.
 */
using System;

namespace Pizza
{
    [Serializable]
    public class OrderSummaryDataScoreCell
    {
        public OrderSummaryData.ScoreSourceType SourceType;
        public OrderSummaryData.ScoreType Score;
    }
}
