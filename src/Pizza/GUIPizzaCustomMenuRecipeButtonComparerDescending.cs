/*
 * Orders custom menu recipe buttons by their recipe's name in the current language, Z to A.
 */
using System.Collections.Generic;

namespace Pizza
{
    public class GUIPizzaCustomMenuRecipeButtonComparerDescending : IComparer<GUIPizzaCustomMenuRecipeButton>
    {
        private readonly GUIPizzaCustomMenuRecipeButtonComparerAscending ascending = new GUIPizzaCustomMenuRecipeButtonComparerAscending();

        public int Compare(GUIPizzaCustomMenuRecipeButton x, GUIPizzaCustomMenuRecipeButton y)
        {
            return ascending.Compare(y, x);
        }
    }
}
