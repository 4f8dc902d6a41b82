/*
 * The pizza recipes app's view of one recipe: its name. The pin action pins the recipe to the
 * phone, or unpins it when it is the one pinned; the back button runs the action set by the view
 * that opened it, else goes back.
 */
using Baking.GUI.PhoneUI;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class RecipeDetailsView : MobileAppView
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI recipeName;
        [SerializeField] private Button backButton;

        public PizzaRecipeBase Recipe { get; private set; }

        private System.Action backButtonClickAction;

        protected override void InitView()
        {
            base.InitView();

            backButton.onClick.AddListener(() =>
            {
                if (backButtonClickAction != null)
                {
                    backButtonClickAction();
                }
                else
                {
                    Back();
                }
            });
        }

        public void PrepareRecipeDetails(PizzaRecipeBase recipe)
        {
            Recipe = recipe;
            recipeName.text = Localization.Get(recipe.RecipeNameLocID);
        }

        /// <summary>
        /// What the back button does instead of going back to ViewOnBack.
        /// </summary>
        public void SetBackButtonClickAction(System.Action action)
        {
            backButtonClickAction = action;
        }

        public override void TogglePinRecipe()
        {
            if (PhoneController.Me.PinnedElement == Recipe)
            {
                PhoneController.Me.UnpinCurrentElement();
            }
            else
            {
                PhoneController.Me.PinElement(Recipe);
            }
        }
    }
}
