/*
 * The shelter's factions; their setup finishes once the shelter day can begin.
 */
namespace Shelter
{
    public class FactionsService
    {
        public bool Initialized { get; private set; }

        public void FinishInitialization()
        {
            Initialized = true;
        }
    }
}
