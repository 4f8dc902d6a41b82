/*
 * The custom menu's recipes on offer: a clicked recipe button joins or leaves the menu's selected
 * recipes.
 */
using UnityEngine;

namespace Pizza
{
    public class GUIPizzaCustomMenuAvailableRecipes : MonoBehaviour
    {
        [SerializeField] private GUIPizzaCustomMenu menu;

        public void RecipeClicked(GUIPizzaCustomMenuRecipeButton button, bool selected)
        {
            menu.SelectedRecipes.RemoveAll(order => order.OrderID == button.OrderTemplate.OrderID);

            if (selected)
            {
                menu.SelectedRecipes.Add(button.OrderTemplate);
            }
        }
    }
}
