/*
 * A door of the kitchen's furniture; listeners hear it open and close.
 */
using System;
using UnityEngine;

public class Door : Clickable
{
    public bool IsDoorOpened => IsOpen;

    public event Action OnDoorOpen;
    public event Action OnDoorClose;

    public bool IsOpen { get; private set; }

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
