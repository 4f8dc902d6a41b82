/*
 * The pizza recipes app's view of one recipe.
 */
using Baking.GUI.PhoneUI;

namespace Pizza.GUI.PhoneUI
{
    public class RecipeDetailsView : MobileAppView
    {
        public PizzaRecipeBase Recipe { get; private set; }

        private System.Action backButtonClickAction;

        public void PrepareRecipeDetails(PizzaRecipeBase recipe)
        {
            Recipe = recipe;
        }

        /// <summary>
        /// What the back button does instead of going back to ViewOnBack.
        /// </summary>
        public void SetBackButtonClickAction(System.Action action)
        {
            backButtonClickAction = action;
        }
    }
}
