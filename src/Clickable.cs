/*
 * The base of the kitchen objects the player can point at and click. The kitchen input tells it
 * when it is hovered and clicked; while it is hovered it shows its outline, and it can send its
 * info to the hover window every frame while that is wanted.
 */
using System.Collections;
using UnityEngine;

public class Clickable : MonoBehaviour
{
    public virtual bool CanBeClicked => true;

    public bool IsAttachedToMovableInHand => Player.Me.ActiveMovable != null && (object)Player.Me.ActiveMovable != this &&
        transform.IsChildOf(Player.Me.ActiveMovable.gameObject.transform);

    protected bool shouldDisplayOnHover;

    public bool IsHovered { get; private set; }
    public bool OutlineShown { get; private set; }
    public bool TutorialOutlineShown { get; private set; }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnLeftClick()
    {
    }

    public virtual void OnHover(bool over, bool beforeClick, bool lookForRange = true)
    {
        IsHovered = over;
        ShowOutline(over, beforeClick);
    }

    public void ShowOutline(bool show, bool beforeClick)
    {
        OutlineShown = show;
    }

    public void ShowTutorialOutline(bool show)
    {
        TutorialOutlineShown = show;
    }

    protected IEnumerator DisplayOnHover()
    {
        while (shouldDisplayOnHover)
        {
            sendInfoToHoverWindow();
            yield return null;
        }
    }

    protected virtual void sendInfoToHoverWindow()
    {
    }
}
