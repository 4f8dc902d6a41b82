/*
 * Gives the player a new dummy movable when clicked with empty hands.
 */
public class DummyMovableSpawner : Clickable
{
}
