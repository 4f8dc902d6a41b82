/*
 * The bakery's oven. A baking form put on its shelf bakes the cakes in its slots while the oven's
 * switch is on, each frame at the configured baking temperature for the frame's time.
 */
using UnityEngine;

namespace Baking
{
    public class BakingOven : MonoBehaviour
    {
        [SerializeField]
        private SpawnPoint shelf;

        [SerializeField]
        private Switch ovenSwitch;

        private void Update()
        {
            if (!ovenSwitch.IsOn || !(shelf.spawn is IBakingForm form))
            {
                return;
            }
            foreach (BakingFormDoughSlot slot in form.DoughSlots)
            {
                if (slot.CurrentCake != null)
                {
                    slot.CurrentCake.ModifyBakePoints(Game.Configurations.Baking.Common.BakingCelsiusTemperature, Time.deltaTime);
                }
            }
        }
    }
}
