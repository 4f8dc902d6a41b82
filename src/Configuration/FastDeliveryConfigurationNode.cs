/*
 * A designer-created asset giving how long the shelter's fast deliveries take: a base time and a
 * time for each item, in hours.
 */
using UnityEngine;

namespace Configuration
{
	public class FastDeliveryConfigurationNode : ScriptableObjectConfigurationNode
	{
		public float BaseDeliveryTime => baseDeliveryTime;
		public float DeliveryTimePerItem => deliveryTimePerItem;

		[SerializeField]
		private float baseDeliveryTime;

		[SerializeField]
		private float deliveryTimePerItem;
	}
}
