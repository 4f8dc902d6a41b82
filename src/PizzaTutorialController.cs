/*
 * The pizza kitchen's tutorial: prepared and started on a tutorial game, and finished otherwise.
 */
using LanleTix;

public class PizzaTutorialController : TemporalSingleton<PizzaTutorialController>
{
    public bool IsTutorialFinished { get; set; }
    public bool IsPrepared { get; private set; }
    public bool IsRunning { get; private set; }

    public void PrepareTutorial()
    {
        IsPrepared = true;
    }

    public void StartTutorial()
    {
        IsRunning = true;
    }
}
