/*
 * The fast-delivery window's cart panel: in the normal state it shows the cart being filled; with
 * a parcel pending or incoming it shows that parcel and its delivery time instead.
 */
using Parcel;
using TMPro;
using UnityEngine;

namespace Shelter.GUI
{
    public class GUIFastDeliveryCart : MonoBehaviour
    {
        public enum CartState
        {
            Normal,
            Pending,
            Incoming
        }

        [SerializeField] private GameObject parcelPanel;
        [SerializeField] private TMP_Text deliveryTimeLabel;

        private FastDeliveryCart cart;

        public CartState CurrentState { get; private set; }

        public void Initialize(FastDeliveryCart cart)
        {
            this.cart = cart;
        }

        public void SetIncomingParcel(ParcelData parcel)
        {
            CurrentState = parcel == null ? CartState.Normal : parcel.CurrentState == ParcelData.State.Pending ? CartState.Pending : CartState.Incoming;
            parcelPanel.SetActive(parcel != null);
            deliveryTimeLabel.text = parcel != null ? parcel.DeliveryTime.ToString("0.#") : string.Empty;
        }
    }
}
