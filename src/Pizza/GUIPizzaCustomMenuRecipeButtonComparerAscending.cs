/*
 * Orders custom menu recipe buttons by their recipe's name in the current language, A to Z.
 */
using System;
using System.Collections.Generic;

namespace Pizza
{
    public class GUIPizzaCustomMenuRecipeButtonComparerAscending : IComparer<GUIPizzaCustomMenuRecipeButton>
    {
        public int Compare(GUIPizzaCustomMenuRecipeButton x, GUIPizzaCustomMenuRecipeButton y)
        {
            return string.Compare(Localization.Get(x.OrderTemplate.LocalizationId), Localization.Get(y.OrderTemplate.LocalizationId), StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
