/*
 * A spot where a booster appears for the player to pick up.
 */
public class BoosterSpawnSpot : Clickable
{
}
