/*
 * The shelter's farm and whether its boosters are unlocked.
 */
namespace Shelter
{
    public class FarmService
    {
        public bool BoostersUnlocked { get; private set; }

        public void UnlockBoosters()
        {
            BoostersUnlocked = true;
        }
    }
}
