/*
 * The baking kitchen's tutorial state: whether its triggers are active and whether the opening
 * tutorial has been shown. The tutorial is active while its triggers are and the opening tutorial
 * has not been shown yet.
 */
namespace Baking
{
    public class BakingTutorialData
    {
        private bool tutorialTriggersActive;
        private bool initialTutorialShown;

        public bool TutorialActive => tutorialTriggersActive && !initialTutorialShown;

        public void SetTutorialTriggersActive(bool tutorialActive)
        {
            tutorialTriggersActive = tutorialActive;
        }

        public void SetInitialTutorialShown(bool shown)
        {
            initialTutorialShown = shown;
        }
    }
}
