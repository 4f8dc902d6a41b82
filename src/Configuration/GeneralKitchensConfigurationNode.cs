/*
 * A designer-created asset holding the kitchen settings that are not per kitchen: the ID of the
 * default kitchen.
 */
using UnityEngine;

namespace Configuration
{
	public class GeneralKitchensConfigurationNode : ScriptableObjectConfigurationNode
	{
		public string DefaultKitchenId => defaultKitchenId;

		[SerializeField]
		private string defaultKitchenId = null;
	}
}
