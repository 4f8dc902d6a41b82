/*
 * One contextual cursor's display, a child of the cursors controller: it is switched on while its
 * cursor type is the current cursor, and its animation frames share the set animation time.
 */
using UnityEngine;

public class CustomCursorDisplay : MonoBehaviour
{
    public CustomCursor cursorType;
    public Sprite[] frames = new Sprite[0];
    public float frameLength;

    public void SetFrameLengthsForAnimationTime(float animationTime)
    {
        frameLength = animationTime / Mathf.Max(1, frames.Length);
    }
}
