/*
 * Something whose overall bounds are known.
 */
namespace Baking
{
    public interface IBoundable
    {
    }
}
