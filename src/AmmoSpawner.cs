/*
 * The shelter's ammunition box: the player takes rifle ammunition from it.
 */
public class AmmoSpawner : Clickable
{
}
