/*
 * Something that can be decorated.
 */
namespace Baking
{
    public interface IDecorable
    {
    }
}
