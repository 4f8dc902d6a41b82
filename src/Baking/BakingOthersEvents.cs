/*
 * Other happenings of the baking kitchen: items dropped on area spawn points and sales begun.
 */
using System;

namespace Baking
{
    public class BakingOthersEvents
    {
        public event Action<IMovable> BoundsSpawnpointClicked;
        public event Action PastrySaleProcessBegan;

        public void NotifyBoundsSpawnpointClicked(IMovable movable)
        {
            BoundsSpawnpointClicked?.Invoke(movable);
        }

        public void NotifyPastrySaleProcessBegan()
        {
            PastrySaleProcessBegan?.Invoke();
        }
    }
}
