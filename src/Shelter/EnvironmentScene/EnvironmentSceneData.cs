/*
 * One shelter environment scene: the controller of its textures' mip-map levels.
 */
namespace Shelter.EnvironmentScene
{
    public class EnvironmentSceneData
    {
        public SceneMipMapsController SceneMipMapsController { get; } = new SceneMipMapsController();
    }
}
