/*
 * Something whose gravity, kinematic state and collisions can be set.
 */
namespace Baking
{
    public interface IPhysicsObject
    {
    }
}
