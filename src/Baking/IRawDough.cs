/*
 * Raw dough, filled into the dough dispenser.
 */
namespace Baking
{
    public interface IRawDough
    {
    }
}
