/*
 * The constants of ingredient scoring: the angle of the slices the spread is checked on, and the
 * score for an average of passed checks per ordered ingredient (0 to 3), one level lower for each
 * ingredient on the pizza that passed neither its weight nor its spread check.
 */
using UnityEngine;

namespace Pizza
{
    public static class PizzaIngredientsScoringConstants
    {
        public const float ScoringCutsAngle = 90f;

        public static OrderSummaryData.ScoreType GetCappedScore(float score, int ingredientsWithoutPassedChecks)
        {
            return (OrderSummaryData.ScoreType)Mathf.Clamp(Mathf.FloorToInt(score) - ingredientsWithoutPassedChecks, 0, 3);
        }
    }
}
