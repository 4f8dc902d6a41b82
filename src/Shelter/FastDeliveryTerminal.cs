/*
 * The shelter kitchen's fast-delivery terminal: clicking it opens the fast-delivery shop, when
 * fast delivery is active or in the sandbox.
 */
namespace Shelter
{
    public class FastDeliveryTerminal : Clickable
    {
        public override void OnLeftClick()
        {
            if (Game.CurrentShelterGameService.Trade.FastDeliveryActive || LanleTix.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Sandbox))
            {
                Game.UIFacade.OpenFastDelivery();
            }
        }
    }
}
