/*
 * A tray for cakes, carried to the rack cart.
 */
using UnityEngine;

namespace Baking
{
    public class BakingCakeTray : Container
    {
        public bool CheckCollision(IMovable held, Transform path)
        {
            return Physics.CheckBox(path.position, held.Bounds.extents * 0.99f, Quaternion.identity);
        }
    }
}
