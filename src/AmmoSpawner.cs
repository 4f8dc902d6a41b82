/*
 * The shelter's ammunition box: its rounds are the rifle ammunition available, and clicked with
 * the rifle in hand it loads the rifle from them.
 */
using UnityEngine;

public class AmmoSpawner : Clickable
{
    [SerializeField]
    private int ammo;

    public override void Start()
    {
        base.Start();
        Shelter.WeaponManager weapons = Game.CurrentShelterGameService.WeaponManager;
        weapons.availableAmmo[Shelter.WeaponManager.WeaponType.Rifle] = weapons.CurrentAvailableAmmo(Shelter.WeaponManager.WeaponType.Rifle) + ammo;
    }

    public override void OnLeftClick()
    {
        base.OnLeftClick();
        Game.CurrentShelterGameService.WeaponManager.CurrentWeapon?.Load();
    }
}
