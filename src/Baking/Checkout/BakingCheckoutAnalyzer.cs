/*
 * Static helpers that split counter goods into cookies and cakes by one configured threshold: a
 * cookie has a CurrentPortionCount at or below PortionCakeTypeThreshold, and a cake has more. They
 * report whether a list holds only one kind, count each kind and its portions, find the largest
 * item and pick the dominant kind. An empty list counts as both cookies-only and cakes-only.
 */
using System.Collections.Generic;
using System.Linq;

namespace Baking.Checkout
{
    /// <summary>
    /// Help manage cake collection which is on checkout action
    /// </summary>
    public static class BakingCheckoutAnalyzer
    {
        public static bool IsCookiesOnly(List<Cake> cakes)
        {
            foreach (Cake cake in cakes)
            {
                if (cake.CurrentPortionCount > Game.Configurations.Baking.Common.CheckoutAttributes.PortionCakeTypeThreshold)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsCakeOnly(List<Cake> cakes)
        {
            foreach (Cake cake in cakes)
            {
                if (cake.CurrentPortionCount <= Game.Configurations.Baking.Common.CheckoutAttributes.PortionCakeTypeThreshold)
                {
                    return false;
                }
            }
            return true;
        }

        public static float CookiesPortionCount(List<Cake> cakes)
        {
            // Cookies add their own CurrentPortionCount, while CakesPortionCount adds each cake's
            // WholeStackCurrentPortionCount.
            float sum = 0;
            foreach (Cake cake in cakes)
            {
                if (cake.CurrentPortionCount <= Game.Configurations.Baking.Common.CheckoutAttributes.PortionCakeTypeThreshold)
                {
                    sum += cake.CurrentPortionCount;
                }
            }
            return sum;
        }

        public static int CookiesCount(List<Cake> cakes)
        {
            int sum = 0;
            foreach (Cake cake in cakes)
            {
                if (cake.CurrentPortionCount <= Game.Configurations.Baking.Common.CheckoutAttributes.PortionCakeTypeThreshold)
                {
                    sum++;
                }
            }
            return sum;
        }

        public static float CakesPortionCount(List<Cake> cakes)
        {
            float sum = 0;
            foreach (Cake cake in cakes)
            {
                if (cake.CurrentPortionCount > Game.Configurations.Baking.Common.CheckoutAttributes.PortionCakeTypeThreshold)
                {
                    sum += cake.WholeStackCurrentPortionCount;
                }
            }
            return sum;
        }

        public static int CakesCount(List<Cake> cakes)
        {
            int sum = 0;
            foreach (Cake cake in cakes)
            {
                if (cake.CurrentPortionCount > Game.Configurations.Baking.Common.CheckoutAttributes.PortionCakeTypeThreshold)
                {
                    sum++;
                }
            }
            return sum;
        }

        public static float PortionCount(List<Cake> cakes)
        {
            // Total whole-stack portions; ProcessClients and ShouldSpawnNewClient use it to track
            // the remaining stock.
            return cakes.Sum(x => x.WholeStackCurrentPortionCount);
        }

        public static Cake FindBiggestCake(List<Cake> cakes)
        {
            if (cakes.Count == 0) return null;
            float maxPortionCount = cakes.Max(x => x.WholeStackCurrentPortionCount);
            // When several items share the maximum, the first in list order is returned.
            return cakes.Find(x => x.WholeStackCurrentPortionCount == maxPortionCount);
        }

        public static BakingClient.IdentifyCakeTypesByClient GetDominant(List<Cake> cakes)
        {
            if (cakes.Count == 0)
                return BakingClient.IdentifyCakeTypesByClient.Cake;

            // Equal totals give Cookies; an empty list gives Cake.
            if (CakesPortionCount(cakes) > CookiesPortionCount(cakes))
                return BakingClient.IdentifyCakeTypesByClient.Cake;

            return BakingClient.IdentifyCakeTypesByClient.Cookies;
        }

        public static bool IsAnyCakeOnCheckout()
        {
            // False when the stand or its container cannot be found, or when the stand is empty.
            var checkoutStand = Game.KitchenServices?.ObjectContainer?.GetObject<BakingCheckoutStand>();
            return checkoutStand != null && checkoutStand.Cakes.Count > 0;
        }
    }
}
