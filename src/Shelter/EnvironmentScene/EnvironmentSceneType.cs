/*
 * The kinds of the shelter's environment scenes.
 */
namespace Shelter.EnvironmentScene
{
    public enum EnvironmentSceneType
    {
        Outdoor,
        Indoor
    }
}
