/*
 * A door the player can interact with: it offers at most one interaction at a time, such as
 * receiving the delivered parcels, which a click with empty hands takes in.
 */
using Parcel;
using UnityEngine;

namespace CS.InteractableDoor
{
    public class InteractableDoorController : Clickable
    {
        [SerializeField]
        private TableSpawnPoint deliveryTable;

        public DoorInteraction CurrentAvailableInteraction { get; set; }

        public bool IsAnyInteraction => CurrentAvailableInteraction != null;

        public override void Awake()
        {
            base.Awake();
            ParcelData.ParcelStateChanged += HandleParcelStateChanged;
        }

        private void OnDestroy()
        {
            ParcelData.ParcelStateChanged -= HandleParcelStateChanged;
        }

        private void HandleParcelStateChanged(ParcelData parcel)
        {
            if (parcel.CurrentState == ParcelData.State.Delivered && deliveryTable != null)
            {
                if (!(CurrentAvailableInteraction is DoorParcelInteraction))
                {
                    CurrentAvailableInteraction = new DoorParcelInteraction();
                }
                ((DoorParcelInteraction)CurrentAvailableInteraction).Parcels.Add(parcel);
            }
        }

        public override void OnLeftClick()
        {
            base.OnLeftClick();
            if (CurrentAvailableInteraction is DoorParcelInteraction parcels && Player.Me.ActiveMovable == null)
            {
                CurrentAvailableInteraction = null;
                parcels.Receive(deliveryTable);
            }
        }
    }
}
