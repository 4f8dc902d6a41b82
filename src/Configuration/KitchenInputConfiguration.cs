/*
 * Holds kitchen pointer and throw settings copied by name from KitchenInputConfigurationNode: the
 * layers that can be clicked, the hover range and its step, and the throw-force add speed with its
 * minimum and maximum.
 */
using UnityEngine;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(KitchenInputConfigurationNode))]
	public class KitchenInputConfiguration
	{
		[PropertyInitialize]
		public LayerMask ClickableLayer { get; private set; }

		[PropertyInitialize]
		public float MaxHoverRange { get; private set; }

		[PropertyInitialize]
		public float HoverRangeStep { get; private set; }

		[PropertyInitialize]
		public float ThrowForceAddSpeed { get; private set; }

		[PropertyInitialize]
		public float ThrowForceMin { get; private set; }

		[PropertyInitialize]
		public float ThrowForceMax { get; private set; }
	}
}
