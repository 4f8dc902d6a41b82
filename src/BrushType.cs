/*
 * How a brush paints.
 */
public enum BrushType
{
    Draw
}
