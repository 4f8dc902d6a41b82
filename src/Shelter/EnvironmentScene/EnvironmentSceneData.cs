/*
 * One shelter environment scene: its kind and the controller of its textures' mip-map levels.
 */
namespace Shelter.EnvironmentScene
{
    public class EnvironmentSceneData
    {
        public EnvironmentSceneType SceneType { get; set; }

        public SceneMipMapsController SceneMipMapsController { get; } = new SceneMipMapsController();
    }
}
