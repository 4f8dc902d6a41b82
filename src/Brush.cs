/*
 * A brush that an effect paints onto surfaces with, in its colour and mode.
 */
using UnityEngine;

public class Brush : MonoBehaviour
{
    public Color Color { get; private set; }

    public BrushType Type { get; private set; }

    public void SetupBrushColor(Color color, BrushType type)
    {
        Color = color;
        Type = type;
    }
}
