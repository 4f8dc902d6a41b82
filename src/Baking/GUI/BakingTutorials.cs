/*
 * The baking kitchen's in-game tutorials: whether one is being shown.
 */
namespace Baking.GUI
{
    public class BakingTutorials
    {
        public bool IsShowingInGameTutorial { get; set; }
    }
}
