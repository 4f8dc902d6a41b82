/*
 * The shelter's tutorial: whether it is active, how day five runs, and whether it has started.
 */
namespace Shelter
{
    public class Tutorial
    {
        public enum DayFiveMode
        {
            Normal,
            Disabled
        }

        public bool Active { get; private set; }
        public DayFiveMode DayFive { get; private set; }
        public bool Started { get; private set; }

        public void SetActive(bool tutorialActive, DayFiveMode dayFiveMode)
        {
            Active = tutorialActive;
            DayFive = dayFiveMode;
        }

        public void TryStartTutorial()
        {
            Started = Active;
        }
    }
}
