/*
 * The object that the game's first scene holds. It creates the game's subsystems on a persistent
 * object and the scene's persistent managers from their prefab, initializes the subsystems one
 * after another, and logs when the game is initialized.
 */
using System.Collections.Generic;
using Configuration;
using Initialization;
using UnityEngine;

public class GameBootstrap : MonoBehaviour
{
	private const string ConfigurationNodesCollectionPath = "ConfigurationNodesCollection";
	private const string PersistentManagersPath = "PersistentManagers";

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);

		Game.Coroutines = gameObject.AddComponent<Coroutines>();
		Game.AssetBundles = new AssetBundlesManager();
		Game.Configurations = new GameConfigurations(Resources.Load<ConfigurationNodesCollection>(ConfigurationNodesCollectionPath));
		Instantiate(Resources.Load<GameObject>(PersistentManagersPath));

		InitializeInOrder(new List<IInitializable> { Game.Configurations }, 0);
	}

	private void InitializeInOrder(List<IInitializable> subsystems, int index)
	{
		if (index >= subsystems.Count)
		{
			Debug.Log("Game initialized");
			return;
		}

		subsystems[index].Initialize(() =>
		{
			Debug.Log($"{subsystems[index].GetType().Name} initialized");
			InitializeInOrder(subsystems, index + 1);
		});
	}
}
