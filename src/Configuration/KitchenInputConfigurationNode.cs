/*
 * A designer-created asset holding the kitchen pointer and throw settings that
 * KitchenInputConfiguration copies by name.
 */
using UnityEngine;

namespace Configuration
{
	public class KitchenInputConfigurationNode : ScriptableObjectConfigurationNode
	{
		/// <summary>
		/// A LayerMask holds one bit per layer: a mask of layer 8 alone has the value 256.
		/// </summary>
		public LayerMask ClickableLayer => clickableLayer;
		public float MaxHoverRange => maxHoverRange;
		public float HoverRangeStep => hoverRangeStep;
		public float ThrowForceAddSpeed => throwForceAddSpeed;
		public float ThrowForceMin => throwForceMin;
		public float ThrowForceMax => throwForceMax;

		[SerializeField]
		private LayerMask clickableLayer;

		[SerializeField]
		private float maxHoverRange;

		[SerializeField]
		private float hoverRangeStep;

		[SerializeField]
		private float throwForceAddSpeed;

		/// <summary>
		/// ThrowForceMin and ThrowForceMax are the two ends of the throw force. Like the other
		/// floats here, each stays zero until the designer sets it.
		/// </summary>
		[SerializeField]
		private float throwForceMin;

		[SerializeField]
		private float throwForceMax;
	}
}
