/*
 * The tool the player fills cakes with jam, buttercream and the like from.
 */
namespace Baking
{
    public class FillingDecorationTool : DummyMovable
    {
    }
}
