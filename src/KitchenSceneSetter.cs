/*
 * Sets the kitchen scene up for play, or tears it down, over one frame; IsSet tells which state it
 * is in.
 */
using System.Collections;
using LanleTix;

public class KitchenSceneSetter : TemporalSingleton<KitchenSceneSetter>
{
    public bool IsSet { get; private set; }

    public IEnumerator SetKitchen(bool setup = true)
    {
        yield return null;
        IsSet = setup;
    }
}
