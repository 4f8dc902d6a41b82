/*
 * Something the player can click.
 */
public interface IClickable
{
    void OnLeftClick();
}
