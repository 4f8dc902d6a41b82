/*
 * A kitchen switch: each click turns it on or off and tells its listeners, such as a lamp.
 */
using System;

public class Switch : Tool
{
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
