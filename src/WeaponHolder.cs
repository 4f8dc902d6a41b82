/*
 * The rack the shelter rifle is hung on.
 */
public class WeaponHolder : Clickable
{
}
