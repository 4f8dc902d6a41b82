/*
 * The player's pointer input in the kitchen. Each input frame it casts a ray from the camera
 * through the clickable layer, within the hover range: the clickable hit is hovered, and a left
 * click calls its click handler, unless the input is locked or clicks are disabled; while the hover is locked, the
 * hovered clickable stays as it is. A hint clickable hit by the ray raises its hint on a left or a
 * right click. While Throw is held with something in hand, the throw force builds from its minimum
 * up to its maximum, shown in the throw progress bar, and on release the held object is thrown
 * along the view. Mouse axes are scaled by the mouse sensitivity from the
 * settings; the player's movement can be switched off, and the cursor locked or shown.
 */
using CS.GUI;
using CS.Settings;
using UnityEngine;

public class KitchenInput
{
    public float mouseSensitivity = INI.GlobalConfig.GetFloat("mouse", "sensitivity", 1f);

    public bool IsLocked { get; set; }
    public bool PlayerMovementEnabled { get; set; } = true;
    public bool CursorLocked { get; private set; } = true;
    public bool CursorVisible { get; private set; }
    public Clickable CurrentHovered { get; private set; }
    public bool HoverIsLocked { get; set; }
    public bool ClickDisabled { get; private set; }
    public bool TimeSkipping { get; set; }
    public Vector3 hoveredHitPoint;
    private float throwForce;

    public KitchenInput()
    {
        InputManager.OnGetInput += ReadPointer;
    }

    public void Dispose()
    {
        InputManager.OnGetInput -= ReadPointer;
    }

    public void DisableClick()
    {
        ClickDisabled = true;
    }

    public void EnableClick()
    {
        ClickDisabled = false;
    }

    public void SetCursor(bool locked, bool visible)
    {
        CursorLocked = locked;
        CursorVisible = visible;
    }

    private void ReadPointer()
    {
        Camera camera = Camera.main;
        Clickable hovered = null;
        HintorialClickable hint = null;

        if (camera != null && !IsLocked && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, Game.Configurations.Common.KitchenInput.MaxHoverRange, Game.Configurations.Common.KitchenInput.ClickableLayer))
        {
            hovered = hit.collider.GetComponentInParent<Clickable>();
            hint = hit.collider.GetComponentInParent<HintorialClickable>();
            hoveredHitPoint = hit.point;
        }

        if (hovered != CurrentHovered && !HoverIsLocked)
        {
            CurrentHovered?.OnHover(false, false);
            CurrentHovered = hovered;
            CurrentHovered?.OnHover(true, false);
        }

        if (CurrentHovered != null && !ClickDisabled && Game.Input.LeftClick.GetButtonDown(false))
        {
            CurrentHovered.OnLeftClick();
        }

        if (hint != null && !ClickDisabled)
        {
            if (Game.Input.LeftClick.GetButtonDown(false))
            {
                hint.OnLeftClick();
            }

            if (Game.Input.RightClick.GetButtonDown(false))
            {
                hint.OnRightClick();
            }
        }

        var settings = Game.Configurations.Common.KitchenInput;
        IMovable held = Player.Me.ActiveMovable;
        if (held != null && Game.Input.Throw.GetButton())
        {
            throwForce = Mathf.Min(throwForce == 0f ? settings.ThrowForceMin : throwForce + settings.ThrowForceAddSpeed * Time.deltaTime, settings.ThrowForceMax);
        }
        else if (throwForce > 0f)
        {
            if (held != null)
            {
                ActionsManager.Me.Throw(held, camera.transform.forward, true, throwForce, true);
            }

            throwForce = 0f;
        }

        GUIKitchen.Me.throwProgressBar.Progress = Mathf.InverseLerp(settings.ThrowForceMin, settings.ThrowForceMax, throwForce);
    }
}
