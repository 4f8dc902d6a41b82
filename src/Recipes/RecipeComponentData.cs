/*
 * A recipe's scoring data for one component: its requirements and its weight in the dish.
 */
using System;

[Serializable]
public class RecipeComponentData
{
    public DishComponentData componentData = new DishComponentData();
    public float componentQualityWeight = 1f;
}
