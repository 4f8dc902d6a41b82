/*
 * What happens to cakes in the baking kitchen, for whoever listens.
 */
using System;

namespace Baking
{
    public class BakingCakeEvents
    {
        public event Action<Cake> CakeHovered;

        public void NotifyCakeHovered(Cake cake)
        {
            CakeHovered?.Invoke(cake);
        }
    }
}
