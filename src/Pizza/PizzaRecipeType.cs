/*
 * The kinds of pizza recipes.
 */
namespace Pizza
{
    public enum PizzaRecipeType
    {
        DoughRecipe,
        SauceRecipe
    }
}
