/*
 * The items of the pizzeria's custom menu: whether enough recipes are known to make a menu.
 */
namespace Pizza
{
    public class PizzaMenuItemsManager
    {
        public bool IsRecipeThresholdReached { get; set; }
    }
}
