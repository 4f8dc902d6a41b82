/*
 * The pizza recipes app's view of one recipe.
 */
using Baking.GUI.PhoneUI;

namespace Pizza.GUI.PhoneUI
{
    public class RecipeDetailsView : MobileAppView
    {
        public PizzaRecipeBase Recipe { get; private set; }

        public void PrepareRecipeDetails(PizzaRecipeBase recipe)
        {
            Recipe = recipe;
        }
    }
}
