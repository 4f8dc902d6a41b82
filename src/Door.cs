/*
 * A door of the kitchen's furniture: a click opens or closes it, and listeners hear it.
 */
using System;

public class Door : Clickable
{
    public bool IsDoorOpened => IsOpen;

    public event Action OnDoorOpen;
    public event Action OnDoorClose;

    public bool IsOpen { get; private set; }

    /// <summary>
    /// A click opens a closed door and closes an open one.
    /// </summary>
    public override void OnLeftClick()
    {
        if (IsOpen)
        {
            Close();
        }
        else
        {
            Open();
        }
    }

    public void Open()
    {
        IsOpen = true;
        OnDoorOpen?.Invoke();
    }

    public void Close()
    {
        IsOpen = false;
        OnDoorClose?.Invoke();
    }
}
