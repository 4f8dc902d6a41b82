/*
 * Indexes every kitchen from all KitchensConfigurationNode assets by ID, and answers lookups by
 * ID, scene name and game mode. The default ID is copied from GeneralKitchensConfigurationNode.
 * The custom Initialize step builds the dictionary, then builds the ID list sorted by each
 * kitchen's order value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Configuration
{
	public class KitchensConfiguration
	{
		[PropertyInitialize(SourceObjectType = typeof(GeneralKitchensConfigurationNode))]
		public string DefaultKitchenId { get; private set; }
		[RequireUniqueValues]
		public List<string> AllKitchensIds { get; private set; }
		private Dictionary<string, KitchenData> KitchensDataDictionary { get; set; }

		/// <summary>
		/// Returns null for an unknown ID; a null ID throws from the dictionary itself.
		/// </summary>
		public KitchenData GetKitchenData(string kitchenId)
		{
			KitchenData kitchenToReturn = null;
			if (KitchensDataDictionary.TryGetValue(kitchenId, out kitchenToReturn))
			{
				return kitchenToReturn;
			}

			return null;
		}
		
		/// <summary>
		/// Matches on the kitchen's scene name; when no kitchen matches, Find returns a default
		/// pair, so the result is null.
		/// </summary>
		public KitchenData GetKitchenDataByKitchenName(string kitchenName)
		{
			try
			{
				KeyValuePair<string, KitchenData> kitchenToReturn = KitchensDataDictionary.ToList().Find(x => x.Value.KitchenSceneName == kitchenName);
				return kitchenToReturn.Value;
			}
			catch (ArgumentException ex)
			{
				Debug.LogError($"Can't find kitchen with name: {kitchenName} {ex.Message}");
				return null;
			}
			catch
			{
				Debug.LogError("KitchenDataDictionary isn't loaded");
				return null;
			}
		}
		
		public string[] GetAllKitchenIDsWithGameMode(GameState gameType)
		{
			// Keeps the order of AllKitchensIds. Example: kitchens A (order 2) and B (order 1)
			// both have the mode, which gives ["B", "A"].
			return AllKitchensIds.FindAll(x => KitchensDataDictionary[x].GetGameModeData(gameType) != null).ToArray();
		}

		/// <summary>
		/// The first kitchen in sorted order that has the mode, or an empty string when none has
		/// it.
		/// </summary>
		public string GetKitchenIDByGameMode(GameState gameType) => GetAllKitchenIDsWithGameMode(gameType).FirstOrDefault() ?? string.Empty;

		[CustomInitialize]
		private void Initialize(ConfigurationNodesCollection configurationNodesCollection)
		{
			// The dictionary must exist before the fetch fills it, and the ID list is built only
			// afterwards from its values.
			KitchensDataDictionary = new Dictionary<string, KitchenData>();
			TryFetchDataFromConfigurationNodes(configurationNodesCollection);
			AllKitchensIds = new List<string>(KitchensDataDictionary.Values.OrderBy(k => k.OrderForKitchenIdsList).Select(k => k.ID));
		}

		private void TryFetchDataFromConfigurationNodes(ConfigurationNodesCollection configurationNodesCollection)
		{
			List<KitchensConfigurationNode> coreNodes = configurationNodesCollection.GetNodes<KitchensConfigurationNode>();

			for (int i = 0; i < coreNodes.Count; i++)
			{
				FetchDataFromKitchensConfigurationNode(coreNodes[i]);
			}
		}

		private void FetchDataFromKitchensConfigurationNode(KitchensConfigurationNode configurationNode)
		{
			for (int j = 0; j < configurationNode.KitchensDataCollection.Count; j++)
			{
				KitchenData data = configurationNode.KitchensDataCollection[j];
				// A duplicate ID across any nodes makes Add throw. The exception leaves this setup
				// method, the subsystem logs it, and AllKitchensIds is left unbuilt.
				KitchensDataDictionary.Add(data.ID, data);
			}
		}
	}
}
