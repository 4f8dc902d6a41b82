/*
 * The shelter's story: the cinematic intro plays over the next frame and then calls back.
 */
using System;

namespace Shelter
{
    public class LoreService
    {
        public void PlayCinematicIntro(Action onFinished)
        {
            Game.Coroutines.StartWaitForNextFrame(onFinished);
        }
    }
}
