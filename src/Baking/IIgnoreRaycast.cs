/*
 * Something the pointer's ray passes through unless it makes an exception.
 */
namespace Baking
{
    public interface IIgnoreRaycast
    {
    }
}
