/*
 * The tongs: they hold pieces no taller than maxSpawnYBounds, and their jaws close on each piece
 * they take and open when it leaves them.
 */
public class Fork : MovableTool
{
    public bool HoldsItem()
    {
        return JawsClosed;
    }

    public bool CheckHeight(float height)
    {
        return height < maxSpawnYBounds;
    }

    public float maxSpawnYBounds = 0.1f;

    public bool JawsClosed { get; private set; }

    public void CloseJaws()
    {
        JawsClosed = true;
    }

    public void OpenJaws()
    {
        JawsClosed = false;
    }
}
