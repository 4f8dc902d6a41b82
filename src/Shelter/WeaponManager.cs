/*
 * The shelter's weapons: the one the player holds, if any.
 */
using System.Collections.Generic;

namespace Shelter
{
    public class WeaponManager
    {
        public enum WeaponType
        {
            Rifle
        }

        public Dictionary<WeaponType, int> availableAmmo = new Dictionary<WeaponType, int>();

        public int CurrentAvailableAmmo(WeaponType type)
        {
            // A weapon type with no entry in availableAmmo counts as zero ammo instead of
            // throwing.
            return availableAmmo.TryGetValue(type, out int ammo) ? ammo : 0;
        }

        /// <summary>
        /// Null when the player's hand is empty or holds a movable that is not a Rifle.
        /// </summary>
        public Rifle CurrentWeapon => Player.Me.ActiveMovable as Rifle;
    }
}
