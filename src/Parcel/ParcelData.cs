/*
 * A fast-delivery parcel: the items in it, the hours its delivery takes, and its state, pending
 * until it is sent, then incoming until it arrives. Every change of state is announced.
 */
using System;
using System.Collections.Generic;

namespace Parcel
{
    public class ParcelData
    {
        public enum State
        {
            Pending,
            Incoming,
            Delivered
        }

        public static event Action<ParcelData> ParcelStateChanged;

        public ParcelData(List<ParcelItemData> itemsInParcel, float deliveryTime)
        {
            ItemsInParcel = itemsInParcel;
            DeliveryTime = deliveryTime;
        }

        public List<ParcelItemData> ItemsInParcel { get; }

        public float DeliveryTime { get; }

        public State CurrentState { get; private set; }

        public void SetState(State state)
        {
            CurrentState = state;
            ParcelStateChanged?.Invoke(this);
        }
    }
}
