/*
 * A plain movable object of the kitchen, known by its ID, with the sound it makes when put down.
 * It may lie attached to another movable, such as a container it was put in.
 */
using UnityEngine;

public class DummyMovable : Movable
{
    public int id;

    [SerializeField]
    private string customPutDownSound;

    [SerializeField]
    private float customPutDownSoundDelay;

    public string CustomPutDownSound => customPutDownSound;
    public float CustomPutDownSoundDelay => customPutDownSoundDelay;

    public bool CanBeClicked { get; set; } = true;

    public virtual bool CanDump => false;

    protected virtual bool ShowUIHover => false;

    /// <summary>
    /// The movable it lies in or on, or null.
    /// </summary>
    public IMovable AttachedMovable => transform.parent != null ? transform.parent.GetComponentInParent<IMovable>() : null;

    public bool IsAttachedToMovableInHand => AttachedMovable != null && AttachedMovable == Player.Me.ActiveMovable;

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
