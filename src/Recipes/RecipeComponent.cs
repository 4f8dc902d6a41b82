/*
 * One component of a recipe and the steps that make it. CountResults prepares each step in turn.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RecipeComponent
{
    public List<RecipesComponentData.Action> actions = new List<RecipesComponentData.Action>();

    public void CountResults()
    {
        for (int i = 0; i < actions.Count; i++)
        {
            actions[i].Prepare(actions, i);
        }
    }
}
