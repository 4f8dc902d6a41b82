/*
 * The mip-map level requested for an environment scene's streamed textures: a request sets the
 * level and calls back once it is loaded, clearing it leaves streaming to choose (level -1).
 */
using System;

namespace Shelter.EnvironmentScene
{
    public class SceneMipMapsController
    {
        public int RequestedMipMapLevel { get; private set; } = -1;

        public void RequestMipMapLevel(int level, Action onLoaded)
        {
            RequestedMipMapLevel = level;
            onLoaded?.Invoke();
        }

        public void ClearRequestedMipMapLevel()
        {
            RequestedMipMapLevel = -1;
        }
    }
}
