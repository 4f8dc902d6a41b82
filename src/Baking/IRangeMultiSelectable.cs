/*
 * A movable that can be picked together with others in range.
 */
namespace Baking
{
    public interface IRangeMultiSelectable
    {
    }
}
