/*
 * A door interaction: a parcel is waiting to be received with empty hands.
 */
namespace CS.InteractableDoor
{
    public class DoorParcelInteraction : DoorInteraction
    {
    }
}
