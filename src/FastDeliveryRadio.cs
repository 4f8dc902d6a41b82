/*
 * The shelter's radio for ordering fast deliveries.
 */
public class FastDeliveryRadio : Clickable
{
    public bool CanInteract { get; set; }
}
