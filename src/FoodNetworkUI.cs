/*
 * The food network session's interface; TutorialAtStart says whether it opens with the tutorial.
 */
using LanleTix;

public class FoodNetworkUI : TemporalSingleton<FoodNetworkUI>
{
    public static bool TutorialAtStart;

    public bool ShowingTutorial { get; private set; }

    public void Init()
    {
        ShowingTutorial = TutorialAtStart;
    }
}
