/*
 * What the recipe steps read beyond their own data: the recipe editor's data, the game logic in
 * force, and the configured products.
 */
using UnityEngine;

namespace RecipesComponentData
{
    public static class AdditionalEditorData
    {
        public static RecipeEditorData Asset => Resources.Load<RecipeEditorData>("RecipeEditorData");

        public static GameLogicMode GameLogicMode => GameManager.Me.GameLogic;

        public static ProductGroup GetProductGroup(int productID)
        {
            return Game.Configurations.Common.Products.GetProductByID(productID);
        }
    }
}
