/*
 * The scored result of one collected order: the day it was served on, the order and one score cell
 * per scored part of the pizza. It is perfect when every cell is gold and failed when every cell
 * scored nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pizza
{
    [Serializable]
    public class OrderSummaryData
    {
        public enum ScoreType
        {
            None,
            Bronze,
            Silver,
            Gold
        }

        public enum ScoreSourceType
        {
            Ingredient,
            Sauce
        }

        public int Day;
        public PizzaOrder PizzaOrder;
        public List<OrderSummaryDataScoreCell> Score = new List<OrderSummaryDataScoreCell>();

        public int GetNumberOfGoldStars()
        {
            return Score.Count(cell => cell.Score == ScoreType.Gold);
        }

        public bool IsPerfect()
        {
            return Score.Count > 0 && Score.All(cell => cell.Score == ScoreType.Gold);
        }

        public bool AllComponentsFailed()
        {
            return Score.Count > 0 && Score.All(cell => cell.Score == ScoreType.None);
        }
    }
}
