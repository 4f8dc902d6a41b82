/*
 * A kitchen switch: each click turns it on or off and tells its listeners, such as a lamp.
 */
using System;

public class Switch : Tool
{
    public delegate bool CanClickCheck(out CustomCursor result, out CustomCursor falseResult);

    public CanClickCheck CanClick;

    public SwitchCustomType SwitchCustomType;

    public SwitchUsage usage;

    public bool LockState { get; set; }

    public bool OwnerDisabled => Owner != null && !Owner.enabled;

    public event Action OnSwitchOn;
    public event Action OnSwitchOff;

    public bool IsOn { get; private set; }

    public override void OnLeftClick()
    {
        base.OnLeftClick();
        IsOn = !IsOn;
        (IsOn ? OnSwitchOn : OnSwitchOff)?.Invoke();
    }
}
