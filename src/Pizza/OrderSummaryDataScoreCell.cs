/*
 * The score of one scored part of a served pizza, with the result of each stage it was checked on:
 * a stage key and whether the pizza passed it.
 */
using System;
using System.Collections.Generic;

namespace Pizza
{
    [Serializable]
    public class OrderSummaryDataScoreCell
    {
        public OrderSummaryData.ScoreSourceType SourceType;
        public OrderSummaryData.ScoreType Score;
        public List<StringWithScore> StagesResult = new List<StringWithScore>();

        [Serializable]
        public class StringWithScore
        {
            public string Key;
            public bool Value;

            public StringWithScore()
            {
            }

            public StringWithScore(string key, bool value)
            {
                Key = key;
                Value = value;
            }
        }
    }
}
