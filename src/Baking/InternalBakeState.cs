/*
 * How far a cake's inside is baked.
 */
namespace Baking
{
    public enum InternalBakeState
    {
        Raw,
        Baked
    }
}
