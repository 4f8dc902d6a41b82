/*
 * The base of the interactions that an interactable door offers.
 */
namespace CS.InteractableDoor
{
    public class DoorInteraction
    {
    }
}
