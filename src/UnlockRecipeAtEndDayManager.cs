/*
 * Collects the recipes the player may unlock at the end of the day; its window is due while there
 * are any.
 */
using System.Collections.Generic;
using LanleTix;

public class UnlockRecipeAtEndDayManager : TemporalSingleton<UnlockRecipeAtEndDayManager>
{
    public List<Recipe> recipesToUnlock = new List<Recipe>();

    public bool ShouldShowWindow()
    {
        return recipesToUnlock.Count > 0;
    }
}
