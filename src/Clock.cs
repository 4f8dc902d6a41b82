/*
 * A clock in the kitchen that the player can point at and, where the designer allows it, click.
 */
using UnityEngine;

public class Clock : Clickable
{
    [SerializeField]
    private bool canBeClicked = true;

    public override bool CanBeClicked => canBeClicked;

    protected virtual void OnDestroy()
    {
    }
}
