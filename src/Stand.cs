/*
 * A kitchen stand; LockedStand is the one the player is locked into, if any.
 */

public class Stand : Clickable
{
    public static Stand LockedStand;
}
