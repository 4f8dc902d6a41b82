/*
 * Seasons the output of the step just before this one: prep work is replaced with clones of the
 * previous action's results and then normal seasoning runs, while as the first action it leaves
 * everything unchanged.
 */
using System.Collections.Generic;

namespace RecipesComponentData
{
    public class SeasonPreviousAction : SeasonAction
    {
        public override void CountResult()
        {
            if (ThisActionIndex == 0) return;
            InputPrepWork = new List<ProductPartStats>();
            foreach (var prod in AllActionsInComponent[ThisActionIndex - 1].ResultProducts)
            {
                InputPrepWork.Add(prod.Clone());
            }
            base.CountResult();
        }
    }
}
