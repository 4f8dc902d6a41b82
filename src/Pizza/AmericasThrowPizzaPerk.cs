/*
 * Empty BasicPerk subclass, so the type alone identifies this perk.
 */
namespace Pizza
{
    public class AmericasThrowPizzaPerk : BasicPerk
    {
    }
}
