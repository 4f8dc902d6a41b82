/*
 * The object that the game's first scene holds. It creates the game's subsystems on a persistent
 * object, and the scene's persistent managers and GUI from their prefabs, initializes the
 * subsystems one after another, logs when the game is initialized, and opens the main menu
 * through GameManager.
 */
using System.Collections.Generic;
using Configuration;
using Initialization;
using LanleTix;
using UnityEngine;

public class GameBootstrap : MonoBehaviour
{
    private const string ConfigurationNodesCollectionPath = "ConfigurationNodesCollection";
    private const string PersistentManagersPath = "PersistentManagers";
    private const string GUIPath = "UI/GUI";

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        Game.Coroutines = gameObject.AddComponent<Coroutines>();
        Game.AssetBundles = new AssetBundlesManager();
        Game.Configurations = new GameConfigurations(Resources.Load<ConfigurationNodesCollection>(ConfigurationNodesCollectionPath));
        Game.Input = new InputManager();
        Game.Services = new GameServices();
        Game.KitchenServices = new KitchenServices();
        Game.SaveLoadManager = new SaveLoadManager();
        Game.SceneLoader = new SceneLoader();
        Game.Leaderboards = new LeaderboardsService();
        Game.KitchenRoutines = new KitchenRoutines();
        Instantiate(Resources.Load<GameObject>(PersistentManagersPath));
        GameObject gui = Instantiate(Resources.Load<GameObject>(GUIPath));
        DontDestroyOnLoad(gui);
        Game.UIFacade = gui.GetComponent<UIFacade>();

        InitializeInOrder(new List<IInitializable> { Game.Configurations, Game.Input }, 0);
    }

    private void InitializeInOrder(List<IInitializable> subsystems, int index)
    {
        if (index >= subsystems.Count)
        {
            Debug.Log("Game initialized");
            Singleton<GameManager>.Me.OpenMainMenu(() => Debug.Log("Main menu opened"));
            return;
        }

        subsystems[index].Initialize(() =>
        {
            Debug.Log($"{subsystems[index].GetType().Name} initialized");
            InitializeInOrder(subsystems, index + 1);
        });
    }
}
