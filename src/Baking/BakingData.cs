/*
 * The baking service's data.
 */
namespace Baking
{
    public class BakingData
    {
        public BakingTutorialData BakingTutorialData { get; } = new BakingTutorialData();
    }
}
