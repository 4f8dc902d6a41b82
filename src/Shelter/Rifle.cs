/*
 * The shelter's rifle. Loaded from the ammunition available (without limit in the sandbox) up to its
 * magazine, it fires in the player's hand with the fire input while no clickable is hovered: each
 * shot uses a round, and a mutant hit along the camera's view is killed.
 */
using Shelter.Mutants;
using UnityEngine;

namespace Shelter
{
    public class Rifle : MovableTool
    {
        [SerializeField]
        private int magazineSize = 5;

        [SerializeField]
        private float range = 100f;

        public int LoadedAmmo { get; private set; }

        public void Load()
        {
            WeaponManager weapons = Game.CurrentShelterGameService.WeaponManager;
            int available = weapons.CurrentAvailableAmmo(WeaponManager.WeaponType.Rifle);
            int rounds = GameManager.Me.IsSandboxMode ? magazineSize - LoadedAmmo : Mathf.Min(magazineSize - LoadedAmmo, available);
            if (!GameManager.Me.IsSandboxMode)
            {
                weapons.availableAmmo[WeaponManager.WeaponType.Rifle] = available - rounds;
            }
            LoadedAmmo += rounds;
        }

        public override void Update()
        {
            base.Update();
            if (Game.CurrentShelterGameService?.WeaponManager.CurrentWeapon != this || LoadedAmmo <= 0 || Game.KitchenServices.KitchenInput.CurrentHovered != null || !Game.Input.ShelterRifleFire.GetButtonDown())
            {
                return;
            }
            LoadedAmmo--;
            Transform view = Camera.main.transform;
            if (Physics.Raycast(new Ray(view.position, view.forward), out RaycastHit hit, range))
            {
                hit.collider.GetComponentInParent<Mutant>()?.Kill();
            }
        }
    }
}
