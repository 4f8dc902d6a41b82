/*
 * A kitchen object the player can pick up and move.
 */
public class Movable : Clickable
{
}
