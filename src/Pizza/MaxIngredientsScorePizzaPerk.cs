/*
 * Empty perk type; when unlocked, ingredient scoring grants Gold for every ordered ingredient.
 */
namespace Pizza
{
    public class MaxIngredientsScorePizzaPerk : BasicPerk
    {
    }
}
