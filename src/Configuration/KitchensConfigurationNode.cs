/*
 * A designer-created asset listing kitchens; KitchensConfiguration indexes the kitchens of every
 * such node by ID.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	public class KitchensConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<KitchenData> KitchensDataCollection => kitchensDataCollection;

		[SerializeField]
		private List<KitchenData> kitchensDataCollection = new List<KitchenData>();
	}
}
