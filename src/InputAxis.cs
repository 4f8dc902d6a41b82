/*
 * Wraps one Rewired action as an axis that can also be read as buttons in either direction. The
 * constructor subscribes GetInput to InputManager.OnGetInput. Each time that event fires, GetInput
 * moves the current smoothed and raw values into the last values and reads fresh ones. The Get
 * methods only read these cached values, and when asked they show the action's on-screen prompt.
 */
using Rewired;

public class InputAxis
{
    protected string InputActionName;
    /// <summary>
    /// The last values are the ones from the previous GetInput call; GetButtonDown and GetButtonUp
    /// use them to detect threshold crossings.
    /// </summary>
    protected float lastValue;
    protected float currentValue;
    protected float lastRawValue;
    protected float currentRawValue;
    protected bool useMouseSensitivity;
    protected bool isInverted;

    /// <summary>
    /// A raw value must go past ±0.85 for the axis to count as a pressed button.
    /// </summary>
    public const float ButtonDeadZone = 0.85f;

    private readonly System.Action getInputHandler;

    public InputAxis(string inputAction, bool affectedByMouseSensivity = false)
    {
        InputActionName = inputAction;
        useMouseSensitivity = affectedByMouseSensivity;
        // The static event holds the axis only weakly, so a dropped axis is collected and its
        // finalizer unsubscribes.
        System.WeakReference<InputAxis> axis = new System.WeakReference<InputAxis>(this);
        getInputHandler = () => { if (axis.TryGetTarget(out InputAxis target)) target.GetInput(); };
        InputManager.OnGetInput += getInputHandler;
    }

    ~InputAxis()
    {
        InputManager.OnGetInput -= getInputHandler;
    }

    protected virtual void GetInput()
    {
        lastValue = currentValue;
        lastRawValue = currentRawValue;
        currentValue = Game.Input.PlayerInput.GetAxis(InputActionName);
        currentRawValue = Game.Input.PlayerInput.GetAxisRaw(InputActionName);
    }

    public bool GetButton(AxisRange axisContribution, bool showLabel, string labelLocID = "")
    {
        bool buttonDown = false;
        // Only Positive and Negative are handled; AxisRange.Full always returns false.
        switch (axisContribution)
        {
            case AxisRange.Positive:
                buttonDown = currentRawValue > ButtonDeadZone;
                break;
            case AxisRange.Negative:
                buttonDown = currentRawValue < -ButtonDeadZone;
                break;
        }

        if (showLabel)
        {
            Game.Input.Icons.ShowUIForAction(InputActionName, labelLocID, buttonDown, axisContribution);
        }

        return buttonDown;
    }

    public bool GetButtonDown(AxisRange axisContribution, bool showLabel = false, string labelLocID = "")
    {
        bool buttonDown = false;
        switch (axisContribution)
        {
            case AxisRange.Positive:
                // True only when the value crosses the threshold in this update: last 0.5 and
                // current 0.9 gives true, and last 0.9 and current 0.95 gives false.
                buttonDown = currentRawValue > ButtonDeadZone && lastRawValue <= ButtonDeadZone;
                break;
            case AxisRange.Negative:
                buttonDown = currentRawValue < -ButtonDeadZone && lastRawValue >= -ButtonDeadZone;
                break;
        }

        if (showLabel)
        {
            Game.Input.Icons.ShowUIForAction(InputActionName, labelLocID, buttonDown, axisContribution);
        }

        return buttonDown;
    }


    public bool GetButtonUp(AxisRange axisContribution, bool showLabel, string labelLocID = "")
    {
        bool buttonUp = false;
        switch (axisContribution)
        {
            case AxisRange.Positive:
                // True only on the update where the value drops back inside the threshold after
                // being past it.
                buttonUp = currentRawValue <= ButtonDeadZone && lastRawValue > ButtonDeadZone;
                break;
            case AxisRange.Negative:
                buttonUp = currentRawValue >= -ButtonDeadZone && lastRawValue < -ButtonDeadZone;
                break;
        }

        if (showLabel)
        {
            Game.Input.Icons.ShowUIForAction(InputActionName, labelLocID, buttonUp, axisContribution);
        }

        return buttonUp;
    }

    public float GetAxis(bool showLabel = false, string labelLocID = "")
    {
        // Mouse sensitivity scales only the smoothed value. Inversion is applied after the prompt
        // call, so the prompt sees the value before inversion.
        float value = useMouseSensitivity
            ? currentValue *
              Game.KitchenServices.KitchenInput.mouseSensitivity
            : currentValue;

        if (showLabel)
        {
            Game.Input.Icons.ShowUIForAction(InputActionName, labelLocID, value != 0, AxisRange.Full);
        }

        return isInverted ? -value : value;
    }

    /// <summary>
    /// Returns the raw value with inversion applied but without the sensitivity scaling.
    /// </summary>
    public float GetAxisRaw(bool showLabel = false, string labelLocID = "")
    {
        if (showLabel)
        {
            Game.Input.Icons.ShowUIForAction(InputActionName, labelLocID, currentRawValue != 0, AxisRange.Full);
        }

        return isInverted ? -currentRawValue : currentRawValue;
    }

    public void SetAxisReversal(bool inverted)
    {
        isInverted = inverted;
    }
}
