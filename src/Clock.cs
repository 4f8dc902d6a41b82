/*
 * A clock in the kitchen that the player can point at and, where the designer allows it, click to
 * end a started day.
 */
using UnityEngine;

public class Clock : Clickable
{
    [SerializeField]
    private bool canBeClicked = true;

    public override bool CanBeClicked => canBeClicked;

    public override void OnLeftClick()
    {
        if (CanBeClicked && Game.CurrentGameService.DayFlow.IsDayStarted)
        {
            Game.CurrentGameService.DayFlow.EndDay();
        }
    }

    protected virtual void OnDestroy()
    {
    }
}
