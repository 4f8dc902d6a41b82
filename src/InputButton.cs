/*
 * Wraps one Rewired button action. Each InputManager.OnGetInput event caches its held, pressed and
 * released states, and the getters return those cached states. Each getter can also show the
 * on-screen prompt, which always gets the held state as its active flag, even in GetButtonDown and
 * GetButtonUp. GetButtonTimedPressDown is the one query that asks the player object directly when
 * it is called.
 */
using UnityEngine;

public class InputButton
{
    public string ActionName { get; protected set; }
    protected bool getButton { get; set; }
    protected bool getButtonDown { get; set; }
    protected bool getButtonUp { get; set; }
    protected bool getButtonHold { get; set; }
    protected readonly System.Action getInputHandler;

    public InputButton(string actionName)
    {
        this.ActionName = actionName;
        // The static event holds the button only weakly, so a dropped button is collected and its
        // finalizer unsubscribes.
        System.WeakReference<InputButton> button = new System.WeakReference<InputButton>(this);
        getInputHandler = () => { if (button.TryGetTarget(out InputButton target)) target.GetInput(); };
        InputManager.OnGetInput += getInputHandler;
    }

    ~InputButton()
    {
        InputManager.OnGetInput -= getInputHandler;
    }

    /// <summary>
    /// Overwrites all three cached states on every update, so each reflects only the latest input
    /// read.
    /// </summary>
    protected virtual void GetInput()
    {
        getButton = Game.Input.PlayerInput.GetButton(ActionName);
        getButtonDown = Game.Input.PlayerInput.GetButtonDown(ActionName);
        getButtonUp = Game.Input.PlayerInput.GetButtonUp(ActionName);
    }

    public bool GetButton(bool showLabel = false, string labelLocID = "")
    {
        if (showLabel)
        {
            Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton);
        }

        return getButton;
    }

    public bool GetButtonDown(bool showLabel = false, string labelLocID = "")
    {
        if (showLabel)
        {
            Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton);
        }

        return getButtonDown;
    }

    public bool GetButtonUp(bool showLabel = false, string labelLocID = "")
    {
        if (showLabel)
        {
            Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton);
        }

        return getButtonUp;
    }

    public bool GetButtonTimedPressDown(bool showLabel, string labelLocID = "", float time = 0.5f)
    {
        // A time of about zero falls back to the cached GetButtonDown state.
        if (Mathf.Approximately(time, 0))
        {
            return GetButtonDown(showLabel, labelLocID);
        }

        if (showLabel)
        {
            Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton);
        }

        // Asks Rewired directly for a press that has been held for the given time, instead of
        // using the cached state.
        return Game.Input.PlayerInput.GetButtonTimedPressDown(ActionName, time);
    }

    public void ShowUIHint(string labelLocID)
    {
        Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton);
    }
}
