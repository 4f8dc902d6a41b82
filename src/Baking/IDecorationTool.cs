/*
 * Something that can be used to decorate.
 */
namespace Baking
{
    public interface IDecorationTool
    {
    }
}
