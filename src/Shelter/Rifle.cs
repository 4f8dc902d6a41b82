/*
 * The shelter's rifle.
 */
namespace Shelter
{
    public class Rifle : MovableTool
    {
    }
}
