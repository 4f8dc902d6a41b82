/*
 * The baking kitchen's interface, with its in-game tutorials.
 */
namespace Baking.GUI
{
    public class BakingUI : WIUtils.TemporalSingleton<BakingUI>
    {
        public BakingTutorials BakingTutorials { get; } = new BakingTutorials();
    }
}
