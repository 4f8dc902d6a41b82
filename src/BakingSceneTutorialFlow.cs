/*
 * The baking kitchen's opening tutorial in the scene; Show runs it and calls back when it is over.
 */
using System;
using LanleTix;

public class BakingSceneTutorialFlow : TemporalSingleton<BakingSceneTutorialFlow>
{
    public void Show(Action onFinished)
    {
        onFinished?.Invoke();
    }
}
