/*
 * The shelter's radio for ordering fast deliveries: clicking it opens the fast-delivery shop, when
 * fast delivery is active or in the sandbox.
 */
public class FastDeliveryRadio : Clickable
{
    public bool CanInteract => Game.CurrentShelterGameService.Trade.FastDeliveryActive || LanleTix.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Sandbox);

    public override void OnLeftClick()
    {
        if (CanInteract)
        {
            Game.UIFacade.OpenFastDelivery();
        }
    }
}
