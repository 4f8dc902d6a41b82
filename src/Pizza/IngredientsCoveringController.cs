/*
 * How much of a pizza its toppings cover: the share of its surface covered by sauce.
 */
namespace Pizza
{
    public class IngredientsCoveringController
    {
        public float SauceRatio { get; set; }
    }
}
