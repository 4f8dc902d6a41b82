/*
 * The shelter's weapons: the one the player holds, if any.
 */
namespace Shelter
{
    public class WeaponManager
    {
        public Rifle CurrentWeapon => Player.Me.ActiveMovable as Rifle;
    }
}
