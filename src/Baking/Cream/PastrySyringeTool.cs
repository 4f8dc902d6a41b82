/*
 * The pastry syringe the player decorates cakes with cream from.
 */
namespace Baking.Cream
{
    public class PastrySyringeTool : DummyMovable
    {
    }
}
