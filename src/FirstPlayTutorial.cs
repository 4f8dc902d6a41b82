/*
 * The tutorial of a first career game: it is started or skipped when the first day begins, and it
 * records whether the first play has been finished.
 */
using LanleTix;

public class FirstPlayTutorial : TemporalSingleton<FirstPlayTutorial>
{
    public bool FirstPlayFinished { get; private set; }
    public bool TutorialRunning { get; private set; }

    public void SetFirstPlayFinished(bool finished)
    {
        FirstPlayFinished = finished;
    }

    public void StartTutorial()
    {
        TutorialRunning = true;
    }

    public void SkipTutorial()
    {
        TutorialRunning = false;
        FirstPlayFinished = true;
    }
}
