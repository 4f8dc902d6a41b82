/*
 * The shelter's trade: whether fast delivery is available.
 */
namespace Shelter
{
    public class TradeService
    {
        public bool FastDeliveryActive { get; private set; }

        public void SetFastDeliveryActive(bool active)
        {
            FastDeliveryActive = active;
        }
    }
}
