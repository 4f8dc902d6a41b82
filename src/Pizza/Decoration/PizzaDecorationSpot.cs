/*
 * A spot of the decoration table where a dough or pizza lies.
 */
namespace Pizza.Decoration
{
    public class PizzaDecorationSpot : SpawnPoint
    {
    }
}
