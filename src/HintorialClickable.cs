/*
 * Raises the same one-time hint on a left or a right click and returns whether a listener handled
 * it.
 */
using UnityEngine;

public class HintorialClickable : MonoBehaviour
{
    public HintorialType type;
    public HintorialArgs args;

    public bool OnLeftClick()
    {
        return Hintorial.Me.Raise(type, args);
    }

    public bool OnRightClick()
    {
        return Hintorial.Me.Raise(type, args);
    }
}
