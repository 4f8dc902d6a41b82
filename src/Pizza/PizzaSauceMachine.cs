/*
 * The pizza sauce machine: product parts go into the bemar on its spawn point, and clicked with a
 * pizza in hand it covers the pizza with the sauce of its recipe.
 */
using UnityEngine;

namespace Pizza
{
    public class PizzaSauceMachine : Clickable
    {
        public SpawnPoint BemarSpawnPoint;

        [SerializeField] private int sauceRecipe = 4;

        public bool CanTransferProductPart(ProductPart part)
        {
            return part != null && BemarSpawnPoint != null && BemarSpawnPoint.spawn != null;
        }

        public override void OnLeftClick()
        {
            PizzaRecipeBase recipe = Game.Configurations.Pizza.Recipes.GetRecipe(sauceRecipe, PizzaRecipeType.SauceRecipe);

            if (Player.Me.ActiveMovable is PizzaBase pizza && recipe != null)
            {
                pizza.PizzaIngredientsComponent.PizzaSauceStats = new PizzaSauceStats(recipe.GetIngredients(), sauceRecipe, false);
                pizza.PizzaIngredientsComponent.IngredientsCoveringController.SauceRatio = 1f;
            }
        }
    }
}
