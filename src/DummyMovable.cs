/*
 * A plain movable object of the kitchen, known by its ID, with the sound it makes when put down.
 * It may lie attached to another movable, such as a container it was put in. While hovered it
 * sends its info to the hover window every frame. It can refuse to be picked up, and can block
 * the context actions of a held object except picking.
 */
using System.Collections.Generic;
using UnityEngine;

public class DummyMovable : Movable
{
    public List<MovableDestination> PossibleDestinations = new List<MovableDestination>();

    public int id;

    [SerializeField]
    private string customPutDownSound;

    [SerializeField]
    private float customPutDownSoundDelay;

    public string CustomPutDownSound => customPutDownSound;
    public float CustomPutDownSoundDelay => customPutDownSoundDelay;

    public bool CanBeClicked { get; set; } = true;

    public bool cantPickup;

    public bool BlockContextsExceptPick;

    public virtual bool CanDump => false;

    protected virtual bool ShowUIHover => false;

    /// <summary>
    /// The movable it lies in or on, or null.
    /// </summary>
    public IMovable AttachedMovable => transform.parent != null ? transform.parent.GetComponentInParent<IMovable>() : null;

    public bool IsAttachedToMovableInHand => AttachedMovable != null && AttachedMovable == Player.Me.ActiveMovable;

    public override void OnHover(bool over, bool beforeClick, bool lookForRange = true)
    {
        base.OnHover(over, beforeClick, lookForRange);
        if (over && !shouldDisplayOnHover)
        {
            shouldDisplayOnHover = true;
            StartCoroutine(DisplayOnHover());
        }
        else if (!over)
        {
            hideHoverWindow();
        }
    }

    protected virtual void hideHoverWindow()
    {
        shouldDisplayOnHover = false;
    }

    public void TryPick()
    {
        if (!cantPickup && Player.Me.ActiveMovable == null)
            ActionsManager.Me.Pick(this);
    }

    public virtual void OnMoveEnd(SpawnPoint to, Vector3 offset)
    {
    }

    public virtual MovableSave SaveMovable()
    {
        return new MovableSave();
    }

    protected virtual void TryDisplayHint()
    {
    }

    protected virtual void OnDestroy()
    {
    }
}
