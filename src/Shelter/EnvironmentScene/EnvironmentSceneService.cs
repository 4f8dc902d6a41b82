/*
 * The shelter's environment scenes: the data of the one the player is in.
 */
namespace Shelter.EnvironmentScene
{
    public class EnvironmentSceneService
    {
        public EnvironmentSceneData CurrentEnvironmentSceneData { get; } = new EnvironmentSceneData();
    }
}
