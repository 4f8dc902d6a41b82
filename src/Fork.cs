/*
 * The tongs: they hold pieces no taller than maxSpawnYBounds, and their jaws close on each piece
 * they take.
 */
public class Fork : MovableTool
{
    public bool HoldsItem()
    {
        return AttachedMovable != null;
    }

    public bool CheckHeight(float height)
    {
        return height <= maxSpawnYBounds;
    }

    public float maxSpawnYBounds = 0.1f;

    public bool JawsClosed { get; private set; }

    public void CloseJaws()
    {
        JawsClosed = true;
    }
}
