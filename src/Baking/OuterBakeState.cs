/*
 * How a cake's outside came out of the oven.
 */
namespace Baking
{
    public enum OuterBakeState
    {
        Baked,
        Burnt
    }
}
