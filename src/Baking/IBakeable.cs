/*
 * Something that bakes in an oven.
 */
namespace Baking
{
    public interface IBakeable
    {
    }
}
