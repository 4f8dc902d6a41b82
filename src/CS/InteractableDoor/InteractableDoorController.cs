/*
 * A door the player can interact with: it offers at most one interaction at a time, such as
 * receiving a parcel.
 */
namespace CS.InteractableDoor
{
    public class InteractableDoorController : Clickable
    {
        public DoorInteraction CurrentAvailableInteraction { get; set; }

        public bool IsAnyInteraction => CurrentAvailableInteraction != null;
    }
}
