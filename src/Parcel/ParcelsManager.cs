/*
 * The shelter's fast-delivery parcels: a new parcel is pending; when a day starts, the parcels
 * that were incoming arrive and the pending ones are sent and become incoming.
 */
using System.Collections.Generic;

namespace Parcel
{
    public class ParcelsManager
    {
        public List<ParcelData> PendingParcels { get; } = new List<ParcelData>();

        public List<ParcelData> IncomingParcels { get; } = new List<ParcelData>();

        public void AddParcel(ParcelData parcel)
        {
            PendingParcels.Add(parcel);
        }

        public void HandleDayStarted()
        {
            List<ParcelData> arrived = new List<ParcelData>(IncomingParcels);
            List<ParcelData> sent = new List<ParcelData>(PendingParcels);
            IncomingParcels.Clear();
            PendingParcels.Clear();
            IncomingParcels.AddRange(sent);
            arrived.ForEach(parcel => parcel.SetState(ParcelData.State.Delivered));
            sent.ForEach(parcel => parcel.SetState(ParcelData.State.Incoming));
        }
    }
}
