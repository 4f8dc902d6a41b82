/*
 * Wraps an input action so callers can read its held, pressed and released flags and, on request,
 * have Game.Input.Icons show a hint for that action with a chosen prefab and parent object. Each
 * instance adds a weak reference to itself to a shared static list when constructed. Its finalizer
 * removes it from that list and unsubscribes its GetInput handler from InputManager.OnGetInput.
 */
using System.Collections.Generic;
using CS.GUI;
using UnityEngine;

public class InputButtonCustomHintParent : InputButton
{
    /// <summary>
    /// Created lazily by the first constructor call, so it stays null until an instance exists.
    /// </summary>
    public static List<System.WeakReference<InputButtonCustomHintParent>> allInputButtonsWithCustomHintParent;

    public InputButtonCustomHintParent(string actionName) : base(actionName)
    {
        if (allInputButtonsWithCustomHintParent == null)
        {
            allInputButtonsWithCustomHintParent = new List<System.WeakReference<InputButtonCustomHintParent>>();
        }

        // The Exists check keeps at most one entry per instance.
        if (!allInputButtonsWithCustomHintParent.Exists(entry => entry.TryGetTarget(out InputButtonCustomHintParent button) && button == this))
        {
            allInputButtonsWithCustomHintParent.Add(new System.WeakReference<InputButtonCustomHintParent>(this));
        }
    }

    ~InputButtonCustomHintParent()
    {
        InputManager.OnGetInput -= getInputHandler;
        // A collected instance's reference is already cleared when its finalizer runs.
        allInputButtonsWithCustomHintParent?.RemoveAll(entry => !entry.TryGetTarget(out _));
    }

    public bool GetButton(bool showLabel = false, string labelLocID = "", GUIInputTutorial customPrefab = null, GameObject customParent = null, bool spawnAsLast = false)
    {
        if (showLabel)
        {
            // The hint is requested on every call where showLabel is true, before the flag is
            // returned; with showLabel false the call only reads state.
            Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton, default, customPrefab, customParent, spawnAsLast);
        }
        return getButton;
    }

    public bool GetButtonDown(bool showLabel = false, string labelLocID = "", GUIInputTutorial customPrefab = null, GameObject customParent = null, bool spawnAsLast = false)
    {
        if (showLabel)
        {
            Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton, default, customPrefab, customParent, spawnAsLast);
        }
        return getButtonDown;
    }

    public bool GetButtonUp(bool showLabel = false, string labelLocID = "", GUIInputTutorial customPrefab = null, GameObject customParent = null, bool spawnAsLast = false)
    {
        if (showLabel)
        {
            Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton, default, customPrefab, customParent, spawnAsLast);
        }
        return getButtonUp;
    }

    public void ShowUIHint(string labelLocID, GUIInputTutorial customPrefab = null, GameObject customParent = null)
    {
        Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton, default, customPrefab, customParent, false);
    }
}
