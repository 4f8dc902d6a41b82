/*
 * Perk type that adds no members to its BasicPerk base.
 */
namespace Pizza
{
    public class PizzaioloEyePizzaPerk : BasicPerk
    {
    }
}
