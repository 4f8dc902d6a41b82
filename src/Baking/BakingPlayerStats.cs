/*
 * The player's baking stats; a baking game starts with no like points.
 */
namespace Baking
{
    public class BakingPlayerStats
    {
        public int LikePoints { get; private set; }

        public void InitStartingStats()
        {
            LikePoints = 0;
        }
    }
}
