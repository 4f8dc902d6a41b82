/*
 * Drives every move between the main menu and the playable kitchen modes, and owns the game's
 * pause and time-scale handling. Each Start method follows the same path. It releases the asset
 * bundles of the previous content IDs, rebuilds the content ID list, clears the old kitchen's
 * static state, sets GameState and switches the game service. It then runs LoadScene, which loads
 * bundles and passes through a helper scene before the kitchen scene. After loading, the kitchen
 * services are notified, the current service is initialized, an optional default save is applied,
 * and ShowKitchenScene finishes setup before the mode-specific callback runs. LoadGame takes the
 * same path but rebuilds kitchen, content IDs and state from a save file, and the class writes
 * those three values itself through ISaveable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BC.GamingPlatforms;
using CS.ChaosTool;
using CS.Settings;
using Configuration;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;
using LanleTix;

public class GameManager : Singleton<GameManager>, ISaveable
{
    /// <summary>
    /// Holds the same scene name that LoadScene loads as a helper step between the old scene and
    /// the new one.
    /// </summary>
    private const string INTERMEDIATE_SCENE_NAME = "SceneLoadingHelper";

    /// <summary>
    /// Backing value for GameState; assign through the property instead so that GameStateChanged is
    /// raised.
    /// </summary>
    private GameState gameState;

    /// <summary>
    /// Set to true by LoadGame and cleared at the end of ShowKitchenScene. It therefore reads true
    /// only while a save-driven load is between those two points, not during a fresh Start.
    /// </summary>
    private bool gameLoaded;

    /// <summary>
    /// Static so it can be read without the singleton instance; the DuringGame setter adds the
    /// audio side effects on top of the plain value.
    /// </summary>
    private static bool duringGame;

    /// <summary>
    /// Time.timeScale captured by PauseTime or PauseTimeScale and restored by either unpause
    /// method; both pause pairs share this single value, so mixing them restores whatever was
    /// captured last.
    /// </summary>
    private float timeScaleBackup;

    /// <summary>
    /// The switch compares for exact equality, so only the plain Baking value gives Baking logic;
    /// every other state, including BakingSandbox and any combined flag value, gives Normal.
    /// </summary>
    public GameLogicMode GameLogic => GameState switch
    {
        GameState.Baking => GameLogicMode.Baking,
        _ => GameLogicMode.Normal,
    };

    public GameState GameState
    {
        get
        {
            return gameState;
        }
        // There is no equality check, so every assignment raises GameStateChanged, even one that
        // writes the current value again; listeners must tolerate repeats.
        private set
        {
            gameState = value;
            this.GameStateChanged?.Invoke();
        }
    }

    /// <summary>
    /// HasFlag is true whenever all bits of Sandbox are present, so this holds for any state value
    /// that includes that flag, not only for Sandbox itself.
    /// </summary>
    public bool IsSandboxMode => GameState.HasFlag(GameState.Sandbox);

    public event Action GameStateChanged;

    public event Action OnLoadSceneComplete;

    public event Action SaveLoaded;

    public List<string> CurrentContentIDs { get; private set; }

    public static bool DuringGame
    {
        get
        {
            return duringGame;
        }
        // Only a true value has side effects: the menu music is muted at once and the radio is
        // raised. Setting false changes no audio; OpenMainMenu switches the music source back
        // itself.
        private set
        {
            duringGame = value;
            if (value)
            {
                MusicManager.Me.InstantMute(MusicManager.MusicMode.MainMenu);
                MusicManager.Me.IncreaseRadio();
            }
        }
    }

    /// <summary>
    /// Written only by PauseTime and UnpauseTime; PauseTimeScale and UnPauseTimeScale stop and
    /// restart time without changing this flag.
    /// </summary>
    public static bool Paused { get; private set; }

    public string KitchenID { get; private set; }

    public string CurrentSceneName { get; private set; }

    /// <summary>
    /// Exact matches cover Career, FoodNetwork, Leaderboards and CookingSchool. Flag matches cover
    /// any state containing the Sandbox, Baking, Pizza or Shelter bits. Any other value, such as
    /// Menu, returns false unless its bits include one of those flags.
    /// </summary>
    public bool IsPlaying
    {
        get
        {
            if (GameState != GameState.Career && !GameState.HasFlag(GameState.Sandbox) && GameState != GameState.FoodNetwork && GameState != GameState.Leaderboards && GameState != GameState.CookingSchool && !GameState.HasFlag(GameState.Baking) && !GameState.HasFlag(GameState.Pizza))
            {
                return GameState.HasFlag(GameState.Shelter);
            }
            return true;
        }
    }

    /// <summary>
    /// True only in the FoodNetwork and Leaderboards states; every other state, Menu included,
    /// returns false.
    /// </summary>
    public bool DisableIntercomMessage
    {
        get
        {
            if (GameState != GameState.FoodNetwork)
            {
                return GameState == GameState.Leaderboards;
            }
            return true;
        }
    }

    public bool IsMenu => GameState == GameState.Menu;

    public bool GameLoaded => gameLoaded;

    public bool SaveInDefaultSave => true;

    public int SavePriority => 10000;

    /// <summary>
    /// Stores exactly the three values LoadGame reads back through GameGeneralSaveData: kitchen ID,
    /// content IDs (copied into a new array by ToArray) and state. CurrentContentIDs must not be
    /// null here, which Init ensures.
    /// </summary>
    public ISavePack SaveYourself()
    {
        return new GameGeneralSaveData(KitchenID, CurrentContentIDs.ToArray(), GameState);
    }

    /// <summary>
    /// Creates the content ID list before any Start or LoadGame call reads it. The setLock: false
    /// argument resets kitchen statics without destroying the EventSystem object. Registration as a
    /// unique saveable is undone in SingletonClose.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        CurrentContentIDs = new List<string>();
        INI.DeInitGlobal();
        ClearAndHideKitchenScene(setLock: false);
        Game.SaveLoadManager.RegisterToSaveAsUnique(this);
    }

    protected override void SingletonClose()
    {
        base.SingletonClose();
        Game.SaveLoadManager.UnregisterFromSave(this);
    }

    private void OnApplicationQuit()
    {
        INI.DeInitGlobal();
    }

    /// <summary>
    /// Starts the cooking school with only the base content and a fixed cash amount of 750. Unlike
    /// most modes, no default save is applied, and the recipe lists are force-refreshed once the
    /// kitchen is shown.
    /// </summary>
    public void StartCookSchool(string kitchenId, Action onComplete = null)
    {
        // The bundle names come from the list that ClearUsedContentIDs is about to empty, so this
        // release must come first. If the order were swapped, the previous mode's bundles would
        // keep their reference counts. Every Start method repeats this order.
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        ClearUsedContentIDs();
        AddUsedContentID("base");
        KitchenID = kitchenId;
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).KitchenSceneName;
        // Runs before GameState changes. It sets DuringGame to false, empties the static scene
        // registries and, because setLock is true, destroys the current EventSystem object.
        ClearAndHideKitchenScene(setLock: true);
        GameState = GameState.CookingSchool;
        Game.UIFacade.ShowLoadingScreen();
        // Cash is forced before the scene loads, so it is already set when the kitchen services
        // initialize.
        PlayerStats.Me.ForceSetCash(750f);
        Game.Services.SwitchCurrentService<ClassicGameService>();
        // LoadScene gets no helper-scene callback here because the service was already switched
        // above. Its completion callback starts the chain: scene loaded, service initialized,
        // kitchen shown, then the mode's final setup.
        StartCoroutine(LoadScene(kitchenSceneName, null, delegate
        {
            Game.KitchenServices.HandleKitchenSceneLoaded();
            Game.Services.InitializeCurrentService(delegate
            {
                StartCoroutine(ShowKitchenScene(delegate
                {
                    Game.UIFacade.HideLoadingScreen();
                    DuringGame = true;
                    // AmbientManager is null-checked because a kitchen scene may not contain one;
                    // RecipesManager below is not checked and must exist once the kitchen is
                    // shown.
                    if (TemporalSingleton<AmbientManager>.Me != null)
                    {
                        TemporalSingleton<AmbientManager>.Me.TurnOn();
                    }
                    TemporalSingleton<RecipesManager>.Me.RefreshRecipesLists(forceRefresh: true);
                    onComplete?.Invoke();
                }));
            });
        }));
    }

    /// <summary>
    /// Starts a career in the given kitchen. levelStart picks the starting fame level. tutorial
    /// picks both the default save and whether the tutorial starts. startOrSkipTutorial set to
    /// false leaves both the tutorial and the first StartDay call to other code. timeConstrained
    /// decides whether recipes run against the clock.
    /// </summary>
    public void StartBaseCareer(string kitchenId, int levelStart = 0, bool tutorial = false, bool startOrSkipTutorial = true, bool applySave = true, bool timeConstrained = false)
    {
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        KitchenID = kitchenId;
        ClearUsedContentIDs();
        AddUsedContentID("base");
        // The food network content is added only when the query returns true and isOwned is also
        // true; a failed query leaves the career on base content alone.
        if (GamingPlatformManager.InAppPurchases.IsDlcPurchased("dlc1", out var isOwned) && isOwned)
        {
            AddUsedContentID("foodnetwork");
        }
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).KitchenSceneName;
        StartCoroutine(BaseCareerCoroutine(kitchenSceneName, levelStart, tutorial, startOrSkipTutorial, applySave, timeConstrained));
    }

    /// <summary>
    /// Written as a coroutine so each loading stage can be awaited inline instead of being nested
    /// in callbacks as the other Start methods do.
    /// </summary>
    private IEnumerator BaseCareerCoroutine(string kitchenSceneName, int levelStart = 0, bool tutorial = false, bool startOrSkipTutorial = true, bool applySave = true, bool timeConstrained = false)
    {
        Game.Services.SwitchCurrentService<ClassicGameService>();
        GameState = GameState.Career;
        ClearAndHideKitchenScene(setLock: true);
        Game.UIFacade.ShowLoadingScreen();
        // Yielding on the nested coroutine suspends this one until LoadScene has finished, so both
        // of LoadScene's callbacks can be null.
        yield return StartCoroutine(LoadScene(kitchenSceneName, null, null));
        Game.KitchenServices.HandleKitchenSceneLoaded();
        // Turns the callback-based service initialization into a wait inside the coroutine: the
        // delegate sets a local flag and the loop checks it once per frame.
        bool serviceInitialized = false;
        Game.Services.InitializeCurrentService(delegate
        {
            serviceInitialized = true;
        });
        while (!serviceInitialized)
        {
            yield return null;
        }
        if (applySave)
        {
            // The default save is chosen by kitchen, Career state and tutorial flag. The
            // null-conditional call skips ApplyLoad when Load returns null, so a kitchen without a
            // matching save starts from the scene's own state.
            Game.SaveLoadManager.Load(Game.Configurations.Common.Kitchens.GetKitchenData(KitchenID).GetDefaultSave(GameState.Career, tutorial))?.ApplyLoad();
        }
        yield return StartCoroutine(ShowKitchenScene());
        Game.UIFacade.HideLoadingScreen();
        DuringGame = true;
        if (TemporalSingleton<AmbientManager>.Me != null)
        {
            TemporalSingleton<AmbientManager>.Me.TurnOn();
        }
        PlayerStats.Me.OnNewGameStart();
        // Sets the fame level for levelStart without raising the change event and without raising
        // the maximum fame.
        PlayerStats.Me.ChangeFameLevel(Constants.Me.GetFameLevelInfo(levelStart), triggerEvent: false, setMaxFame: false);
        // For a level above zero, the player starts 40 percent of the way to the next level. For
        // example, with level 2 at 400 minimum fame and level 3 at 1000, fame becomes ceil((1000 -
        // 400) * 0.4) = 240. At level 0, fame is left as OnNewGameStart set it.
        if (levelStart > 0)
        {
            PlayerStats.Me.fame = Mathf.CeilToInt((Constants.Me.GetFameLevelInfo(levelStart + 1).minFame - Constants.Me.GetFameLevelInfo(levelStart).minFame) * 0.4f);
        }
        TemporalSingleton<ProductsManager>.Me.ResetProducts();
        StandsStartStateManager.Me.RefreshState();
        Singleton<Hintorial>.Me.Raise(HintorialType.Start, new HintorialArgs("hintorial_start", "hintorial_start_desc"));
        FpsCamera.Me.SetCameraActive(active: true);
        Game.CurrentGameService.DayFlow.PrepareDay();
        FirstPlayTutorial.Me?.SetFirstPlayFinished(finished: false);
        foreach (Recipe recipe in Game.Configurations.Common.Recipes.GetRecipesByContentID(CurrentContentIDs))
        {
            TemporalSingleton<RecipesManager>.Me.UnlockRecipe(recipe);
        }
        TemporalSingleton<RecipesManager>.Me.OnNewGameStart();
        // Deferred by one frame so that the day preparation, tutorial reset and recipe setup above
        // have taken effect before the tutorial starts or the day begins.
        Game.Coroutines.StartWaitForNextFrame(delegate
        {
            if (startOrSkipTutorial)
            {
                // With tutorial true, the tutorial runs and the day is not started here. With
                // tutorial false, the tutorial is skipped and StartDay is called at once.
                if (tutorial)
                {
                    FirstPlayTutorial.Me?.StartTutorial();
                }
                else
                {
                    FirstPlayTutorial.Me?.SkipTutorial();
                    Game.CurrentGameService.DayFlow.StartDay();
                }
            }
            Game.CurrentClassicGameService.StandardTime.SetIsRecipeTimeConstrained(timeConstrained);
            // When recipes are not time-constrained, the perks that work on recipe time are made
            // unavailable.
            if (!timeConstrained)
            {
                DisableRecipeTimeRelatedPerks();
            }
        });
    }

    /// <summary>
    /// Marks the time-enhancer and dish-time-reset perks as not unlockable. A perk that
    /// TryGetPerkStatic cannot find is simply skipped.
    /// </summary>
    private void DisableRecipeTimeRelatedPerks()
    {
        if (SkillSystem.TryGetPerkStatic<TimeEnhancerPerk>(out var timeEnhancerPerk))
        {
            timeEnhancerPerk.ChangeUnlockability(unlockable: false);
        }
        if (SkillSystem.TryGetPerkStatic<ResetDishTimePerk>(out var resetDishTimePerk))
        {
            resetDishTimePerk.ChangeUnlockability(unlockable: false);
        }
    }

    /// <summary>
    /// Starts a timed food network session. The classic base recipes are added only when
    /// useClassicRecipes is true, ahead of the food network content, and both the star target and
    /// the session length come from the arguments.
    /// </summary>
    public void StartFoodNetwork(string kitchenId, int timeInMinutes, int starsTarget, bool useClassicRecipes, bool tutorial, bool applySave = true)
    {
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        ClearUsedContentIDs();
        if (useClassicRecipes)
        {
            AddUsedContentID("base");
        }
        AddUsedContentID("foodnetwork");
        KitchenID = kitchenId;
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).KitchenSceneName;
        ClearAndHideKitchenScene(setLock: true);
        GameState = GameState.FoodNetwork;
        Game.UIFacade.ShowLoadingScreen();
        // These static values are written before the scene loads; LoadGame instead restores the
        // time values from the StarsController save.
        StarsController.MaxStars = starsTarget;
        // The minutes argument is converted to seconds, and the timer starts full: 10 minutes
        // gives a StartingTime of 600 and a GameTime of 600.
        FoodNetworkManager.StartingTime = timeInMinutes * 60;
        FoodNetworkManager.GameTime = FoodNetworkManager.StartingTime;
        FoodNetworkUI.TutorialAtStart = tutorial;
        Game.Services.SwitchCurrentService<ClassicGameService>();
        StartCoroutine(LoadScene(kitchenSceneName, null, delegate
        {
            Game.KitchenServices.HandleKitchenSceneLoaded();
            Game.Services.InitializeCurrentService(delegate
            {
                if (applySave)
                {
                    Game.SaveLoadManager.Load(Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).GetDefaultSave(GameState.FoodNetwork, tutorial))?.ApplyLoad();
                }
                StartCoroutine(ShowKitchenScene(delegate
                {
                    Game.UIFacade.HideLoadingScreen();
                    DuringGame = true;
                    // A very large cash amount is forced together with unlocking all products, so
                    // purchases do not limit this mode.
                    PlayerStats.Me.ForceSetCash(1000000f);
                    if (TemporalSingleton<AmbientManager>.Me != null)
                    {
                        TemporalSingleton<AmbientManager>.Me.TurnOn();
                    }
                    TemporalSingleton<ProductsManager>.Me.ResetProducts();
                    TemporalSingleton<ProductsManager>.Me.UnlockAllProducts();
                    TemporalSingleton<SandboxManager>.Me.Initialize();
                    TemporalSingleton<StarsController>.Me.GenerateSpawn();
                    TemporalSingleton<StarsController>.Me.CreateSelectedStandardStar();
                    // Runs on the shared Game.Coroutines runner rather than on this object.
                    Game.Coroutines.StartCoroutine(InitFoodNetwork());
                }));
            });
        }));
    }

    /// <summary>
    /// Checks once per frame until both the food network manager and its UI singletons exist, then
    /// initializes the UI before the manager.
    /// </summary>
    private IEnumerator InitFoodNetwork()
    {
        while (FoodNetworkManager.Me == null || FoodNetworkUI.Me == null)
        {
            yield return null;
        }
        FoodNetworkUI.Me.Init();
        FoodNetworkManager.Me.Init();
    }

    /// <summary>
    /// Starts the Christmas dinner mode with base and food network content. The bundle names are
    /// computed from the old content list before that list is cleared.
    /// </summary>
    public void StartChristmasDinner(string kitchenID, ChristmasDinnerData christmasDinnerData, bool applySave = true)
    {
        List<string> assetBundleNamesForContentIDCollection = Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs);
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenID).KitchenSceneName;
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(assetBundleNamesForContentIDCollection);
        ClearUsedContentIDs();
        AddUsedContentID("base");
        AddUsedContentID("foodnetwork");
        KitchenID = kitchenID;
        GameState = GameState.ChristmasDinner;
        ClearAndHideKitchenScene(setLock: true);
        Game.UIFacade.ShowLoadingScreen();
        // Stored statically before the scene loads; the manager's SetDefaultData later runs after
        // any default save has been applied.
        ChristmasDinnerManager.ChristmasDinnerData = christmasDinnerData;
        Game.Services.SwitchCurrentService<ClassicGameService>();
        StartCoroutine(LoadScene(kitchenSceneName, null, delegate
        {
            Game.KitchenServices.HandleKitchenSceneLoaded();
            Game.Services.InitializeCurrentService(delegate
            {
                KitchenData kitchenData = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenID);
                if (applySave)
                {
                    TextAsset defaultSave = kitchenData.GetDefaultSave(GameState.ChristmasDinner);
                    Game.SaveLoadManager.Load(defaultSave)?.ApplyLoad();
                }
                // Runs after the optional save is applied and before the kitchen is shown, whether
                // or not applySave is true.
                TemporalSingleton<ChristmasDinnerManager>.Me.SetDefaultData();
                StartCoroutine(ShowKitchenScene(delegate
                {
                    DuringGame = true;
                    Game.UIFacade.HideLoadingScreen();
                    PlayerStats.Me.ForceSetCash(1000000f);
                    TemporalSingleton<AmbientManager>.Me?.TurnOn();
                    TemporalSingleton<ProductsManager>.Me.ResetProducts();
                    TemporalSingleton<ProductsManager>.Me.UnlockAllProducts();
                    TemporalSingleton<SandboxManager>.Me.Initialize();
                }));
            });
        }));
    }

    /// <summary>
    /// Starts the classic sandbox with base and food network content, full cash and all products
    /// unlocked; onComplete runs last, after SandboxManager is initialized.
    /// </summary>
    public void StartBaseSandbox(string kitchenId, Action onComplete = null, bool applySave = true)
    {
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        ClearUsedContentIDs();
        AddUsedContentID("base");
        AddUsedContentID("foodnetwork");
        KitchenID = kitchenId;
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).KitchenSceneName;
        ClearAndHideKitchenScene(setLock: true);
        GameState = GameState.Sandbox;
        Game.UIFacade.ShowLoadingScreen();
        Game.Services.SwitchCurrentService<ClassicGameService>();
        StartCoroutine(LoadScene(kitchenSceneName, null, delegate
        {
            Game.KitchenServices.HandleKitchenSceneLoaded();
            Game.Services.InitializeCurrentService(delegate
            {
                if (applySave)
                {
                    Game.SaveLoadManager.Load(Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).GetDefaultSave(GameState.Sandbox))?.ApplyLoad();
                }
                StartCoroutine(ShowKitchenScene(delegate
                {
                    Game.UIFacade.HideLoadingScreen();
                    DuringGame = true;
                    PlayerStats.Me.ForceSetCash(1000000f);
                    if (TemporalSingleton<AmbientManager>.Me != null)
                    {
                        TemporalSingleton<AmbientManager>.Me.TurnOn();
                    }
                    TemporalSingleton<ProductsManager>.Me.ResetProducts();
                    TemporalSingleton<ProductsManager>.Me.UnlockAllProducts();
                    TemporalSingleton<SandboxManager>.Me.Initialize();
                    onComplete?.Invoke();
                }));
            });
        }));
    }

    /// <summary>
    /// Starts the baking mode with base and baking content on the baking service. The tutorial flag
    /// decides the default save, the tutorial triggers and whether the opening tutorial plays with
    /// time paused.
    /// </summary>
    public void StartBaking(string kitchenId, bool tutorial, bool applySave = true)
    {
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        // The list is edited directly instead of through AddUsedContentID; duplicates cannot arise
        // because it was just emptied and the two IDs differ.
        CurrentContentIDs.Clear();
        CurrentContentIDs.Add("base");
        CurrentContentIDs.Add("baking");
        KitchenID = kitchenId;
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).KitchenSceneName;
        ClearAndHideKitchenScene(setLock: true);
        GameState = GameState.Baking;
        Game.UIFacade.ShowLoadingScreen();
        // The tutorial triggers are set on the baking service if it already exists before
        // switching to it. They are set again after the save is applied, so the tutorial argument
        // is the value that stays in effect.
        if (Game.Services.TryGetService<Baking.BakingService>(out var service))
        {
            service.Data.BakingTutorialData.SetTutorialTriggersActive(tutorial);
        }
        Game.Services.SwitchCurrentService<Baking.BakingService>();
        StartCoroutine(LoadScene(kitchenSceneName, null, delegate
        {
            Game.KitchenServices.HandleKitchenSceneLoaded();
            Game.Services.InitializeCurrentService(delegate
            {
                if (applySave)
                {
                    Game.SaveLoadManager.Load(Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).GetDefaultSave(GameState.Baking, tutorial))?.ApplyLoad();
                }
                Game.Services.GetService<Baking.BakingService>().Data.BakingTutorialData.SetTutorialTriggersActive(tutorial);
                // Marks the opening tutorial as already shown whenever tutorial is false, so it
                // will not play.
                Game.Services.GetService<Baking.BakingService>().Data.BakingTutorialData.SetInitialTutorialShown(!tutorial);
                StartCoroutine(ShowKitchenScene(delegate
                {
                    Game.UIFacade.HideLoadingScreen();
                    // The opening tutorial plays with time stopped by PauseTime. After the
                    // tutorial screens and the scene tutorial flow have both completed, it stops
                    // its ambient sound and calls UnpauseTime.
                    if (Game.Services.GetService<Baking.BakingService>().Data.BakingTutorialData.TutorialActive)
                    {
                        PauseTime();
                        MasterAudio.PlaySound("BakingInitialTutorialAmbient");
                        Game.UIFacade.ShowBakingInitialTutorials(delegate
                        {
                            TemporalSingleton<BakingSceneTutorialFlow>.Me.Show(delegate
                            {
                                Game.Services.GetService<Baking.BakingService>().Data.BakingTutorialData.SetInitialTutorialShown(true);
                                MasterAudio.StopAllOfSound("BakingInitialTutorialAmbient");
                                UnpauseTime();
                            });
                        });
                    }
                    // These steps run right after the tutorial screens are opened, without waiting
                    // for them to close; the day is prepared and started while time is still
                    // paused.
                    DuringGame = true;
                    if (TemporalSingleton<AmbientManager>.Me != null)
                    {
                        TemporalSingleton<AmbientManager>.Me.TurnOn();
                    }
                    TemporalSingleton<ProductsManager>.Me.ResetProducts();
                    TemporalSingleton<ProductsManager>.Me.UnlockAllProducts();
                    Game.CurrentGameService.DayFlow.PrepareDay();
                    Game.CurrentGameService.DayFlow.StartDay();
                    Game.Services.GetService<Baking.BakingService>().PlayerStats.InitStartingStats();
                }));
            });
        }));
    }

    public void StartBakingSandbox(string kitchenId, Action onComplete = null, bool applySave = true)
    {
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        ClearUsedContentIDs();
        AddUsedContentID("base");
        AddUsedContentID("baking");
        KitchenID = kitchenId;
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).KitchenSceneName;
        ClearAndHideKitchenScene(setLock: true);
        GameState = GameState.BakingSandbox;
        Game.UIFacade.ShowLoadingScreen();
        Game.Services.GetService<Baking.BakingService>().Data.BakingTutorialData.SetTutorialTriggersActive(tutorialActive: false);
        Game.Services.SwitchCurrentService<Baking.BakingService>();
        StartCoroutine(LoadScene(kitchenSceneName, null, delegate
        {
            Game.KitchenServices.HandleKitchenSceneLoaded();
            Game.Services.InitializeCurrentService(delegate
            {
                if (applySave)
                {
                    Game.SaveLoadManager.Load(Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).GetDefaultSave(GameState.BakingSandbox))?.ApplyLoad();
                }
                Game.Services.GetService<Baking.BakingService>().Data.BakingTutorialData.SetTutorialTriggersActive(tutorialActive: false);
                Game.Services.GetService<Baking.BakingService>().Data.BakingTutorialData.SetInitialTutorialShown(shown: true);
                StartCoroutine(ShowKitchenScene(delegate
                {
                    Game.UIFacade.HideLoadingScreen();
                    DuringGame = true;
                    if (TemporalSingleton<AmbientManager>.Me != null)
                    {
                        TemporalSingleton<AmbientManager>.Me.TurnOn();
                    }
                    TemporalSingleton<ProductsManager>.Me.ResetProducts();
                    TemporalSingleton<ProductsManager>.Me.UnlockAllProducts();
                    Game.CurrentGameService.DayFlow.PrepareDay();
                    Game.CurrentGameService.DayFlow.StartDay();
                    Game.Services.GetService<Baking.BakingService>().PlayerStats.InitStartingStats();
                    TemporalSingleton<SandboxManager>.Me.Initialize();
                    onComplete?.Invoke();
                }));
            });
        }));
    }

    /// <summary>
    /// Starts the pizza mode on the pizza service. Only the pizza content ID is used, with no base
    /// content, and the tutorial flag drives both the default save and the tutorial controller.
    /// </summary>
    public void StartPizza(string kitchenID, bool tutorial, bool applySave = true)
    {
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        CurrentContentIDs.Clear();
        CurrentContentIDs.Add("pizza");
        KitchenID = kitchenID;
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenID).KitchenSceneName;
        ClearAndHideKitchenScene(setLock: true);
        GameState = GameState.Pizza;
        Game.UIFacade.ShowLoadingScreen();
        Game.Services.SwitchCurrentService<Pizza.PizzaService>();
        StartCoroutine(LoadScene(kitchenSceneName, null, delegate
        {
            Game.KitchenServices.HandleKitchenSceneLoaded();
            Game.Services.InitializeCurrentService(delegate
            {
                if (applySave)
                {
                    // GameState was set to Pizza above, so the property here selects the pizza
                    // default save for this tutorial flag.
                    Game.SaveLoadManager.Load(Game.Configurations.Common.Kitchens.GetKitchenData(kitchenID).GetDefaultSave(GameState, tutorial))?.ApplyLoad();
                }
                TemporalSingleton<PizzaTutorialController>.Me.IsTutorialFinished = !tutorial;
                StartCoroutine(ShowKitchenScene(delegate
                {
                    Game.UIFacade.HideLoadingScreen();
                    DuringGame = true;
                    if (TemporalSingleton<AmbientManager>.Me != null)
                    {
                        TemporalSingleton<AmbientManager>.Me.TurnOn();
                    }
                    TemporalSingleton<ProductsManager>.Me.ResetProducts();
                    Game.CurrentGameService.DayFlow.PrepareDay();
                    Game.CurrentGameService.DayFlow.StartDay();
                    // In tutorial mode the tutorial is prepared and started after the day has
                    // begun, then time skips to the next day phase; the null-conditional call
                    // skips that step when the service has no Time.
                    if (tutorial)
                    {
                        TemporalSingleton<PizzaTutorialController>.Me.PrepareTutorial();
                        TemporalSingleton<PizzaTutorialController>.Me.StartTutorial();
                        Game.CurrentGameService.Time?.SkipToNextDayPhase();
                    }
                }));
            });
        }));
    }

    /// <summary>
    /// Starts the pizza sandbox with all products and every configured pizza recipe unlocked, then
    /// shows an intercom notice when one exists.
    /// </summary>
    public void StartPizzaSandbox(string kitchenId, Action onComplete = null, bool applySave = true)
    {
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        ClearUsedContentIDs();
        AddUsedContentID("pizza");
        KitchenID = kitchenId;
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).KitchenSceneName;
        ClearAndHideKitchenScene(setLock: true);
        GameState = GameState.PizzaSandbox;
        Game.UIFacade.ShowLoadingScreen();
        Game.Services.SwitchCurrentService<Pizza.PizzaService>();
        StartCoroutine(LoadScene(kitchenSceneName, null, delegate
        {
            Game.KitchenServices.HandleKitchenSceneLoaded();
            Game.Services.InitializeCurrentService(delegate
            {
                if (applySave)
                {
                    Game.SaveLoadManager.Load(Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).GetDefaultSave(GameState.PizzaSandbox))?.ApplyLoad();
                }
                StartCoroutine(ShowKitchenScene(delegate
                {
                    Game.UIFacade.HideLoadingScreen();
                    DuringGame = true;
                    if (TemporalSingleton<AmbientManager>.Me != null)
                    {
                        TemporalSingleton<AmbientManager>.Me.TurnOn();
                    }
                    TemporalSingleton<ProductsManager>.Me.ResetProducts();
                    TemporalSingleton<ProductsManager>.Me.UnlockAllProducts();
                    // The recipes are unlocked without notifying the player; if the pizza service
                    // cannot be found, no recipes are unlocked and the rest still runs.
                    if (Game.Services.TryGetService<Pizza.PizzaService>(out var service))
                    {
                        foreach (Pizza.PizzaRecipeBase recipe in Game.Configurations.Pizza.Recipes.AllRecipes)
                        {
                            service.RecipesManager.UnlockRecipe(recipe, notifyPlayer: false);
                        }
                    }
                    Game.CurrentGameService.DayFlow.PrepareDay();
                    Game.CurrentGameService.DayFlow.StartDay();
                    TemporalSingleton<SandboxManager>.Me.Initialize();
                    if (TemporalSingleton<PizzaIntercomNotice>.Me != null)
                    {
                        // Shows the given message key for 20, assuming the notice's duration is in
                        // seconds.
                        TemporalSingleton<PizzaIntercomNotice>.Me.ShowMessage("Pizza_DLC_PepeGoodAdvice", 20f);
                    }
                    onComplete?.Invoke();
                }));
            });
        }));
    }

    /// <summary>
    /// Starts the shelter mode on the shelter service. The kitchen's additional scenes are loaded
    /// as well, and the rest of the setup waits for a cinematic intro.
    /// </summary>
    public void StartShelter(string kitchenID, bool tutorial, bool fastDeliveryActive, bool startTutorial = true, bool applySave = true)
    {
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        CurrentContentIDs.Clear();
        CurrentContentIDs.Add("shelter");
        KitchenID = kitchenID;
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenID).KitchenSceneName;
        // The kitchen data names extra scenes, which LoadScene loads additively after the main
        // kitchen scene, one after another.
        string[] additionalScenesToLoad = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenID).AdditionalScenesToLoad;
        ClearAndHideKitchenScene(setLock: true);
        GameState = GameState.Shelter;
        // Shelter uses a non-instant loading screen that is not the main-menu one; LoadGame and
        // OpenMainMenu make the same choice for shelter states.
        Game.UIFacade.ShowLoadingScreen(instantLoad: false, isInMainMenu: false);
        Game.Services.SwitchCurrentService<Shelter.ShelterService>();
        StartCoroutine(LoadScene(kitchenSceneName, null, delegate
        {
            Game.KitchenServices.HandleKitchenSceneLoaded();
            Game.Services.InitializeCurrentService(delegate
            {
                // The tutorial is configured before the save is applied; when tutorial is false,
                // the day-five mode is disabled as well.
                Game.CurrentShelterGameService?.Tutorial?.SetActive(tutorial, tutorial ? Shelter.Tutorial.DayFiveMode.Normal : Shelter.Tutorial.DayFiveMode.Disabled);
                Game.CurrentShelterGameService?.Trade?.SetFastDeliveryActive(fastDeliveryActive);
                if (applySave)
                {
                    Game.SaveLoadManager.Load(Game.Configurations.Common.Kitchens.GetKitchenData(kitchenID).GetDefaultSave(GameState, tutorial))?.ApplyLoad();
                }
                StartCoroutine(ShowKitchenScene(delegate
                {
                    // DuringGame is set before the cinematic intro plays. Ambient sound, products,
                    // faction setup and the first day all wait until the intro's callback runs.
                    DuringGame = true;
                    Game.CurrentShelterGameService.Lore.PlayCinematicIntro(delegate
                    {
                        if (TemporalSingleton<AmbientManager>.Me != null)
                        {
                            TemporalSingleton<AmbientManager>.Me.TurnOn();
                        }
                        TemporalSingleton<ProductsManager>.Me.ResetProducts();
                        Game.CurrentShelterGameService?.FactionsService?.FinishInitialization();
                        Game.CurrentShelterGameService?.DayFlow?.PrepareDay();
                        Game.CurrentShelterGameService?.DayFlow?.StartDay();
                        // startTutorial set to false keeps the configured tutorial from being
                        // started here, even when it is active.
                        if (startTutorial)
                        {
                            Game.CurrentShelterGameService?.Tutorial?.TryStartTutorial();
                        }
                    });
                }));
            });
        }, additionalScenesToLoad));
    }

    /// <summary>
    /// Starts the shelter sandbox with the tutorial off, all products and all shelter content
    /// recipes unlocked, and the farm boosters unlocked.
    /// </summary>
    public void StartShelterSandbox(string kitchenID, bool applySave = true)
    {
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        CurrentContentIDs.Clear();
        CurrentContentIDs.Add("shelter");
        KitchenID = kitchenID;
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenID).KitchenSceneName;
        string[] additionalScenesToLoad = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenID).AdditionalScenesToLoad;
        ClearAndHideKitchenScene(setLock: true);
        GameState = GameState.ShelterSandbox;
        Game.UIFacade.ShowLoadingScreen(instantLoad: false, isInMainMenu: false);
        Game.Services.SwitchCurrentService<Shelter.ShelterService>();
        StartCoroutine(LoadScene(kitchenSceneName, null, delegate
        {
            Game.KitchenServices.HandleKitchenSceneLoaded();
            Game.Services.InitializeCurrentService(delegate
            {
                Game.CurrentShelterGameService?.Tutorial?.SetActive(tutorialActive: false, Shelter.Tutorial.DayFiveMode.Disabled);
                if (applySave)
                {
                    Game.SaveLoadManager.Load(Game.Configurations.Common.Kitchens.GetKitchenData(kitchenID).GetDefaultSave(GameState))?.ApplyLoad();
                }
                StartCoroutine(ShowKitchenScene(delegate
                {
                    Game.UIFacade.HideLoadingScreen();
                    DuringGame = true;
                    if (TemporalSingleton<AmbientManager>.Me != null)
                    {
                        TemporalSingleton<AmbientManager>.Me.TurnOn();
                    }
                    TemporalSingleton<ProductsManager>.Me.ResetProducts();
                    TemporalSingleton<ProductsManager>.Me.UnlockAllProducts();
                    // Unlocks every recipe belonging to the current content IDs, which at this
                    // point is only the shelter content.
                    foreach (Recipe recipe in Game.Configurations.Common.Recipes.GetRecipesByContentID(CurrentContentIDs))
                    {
                        TemporalSingleton<RecipesManager>.Me.UnlockRecipe(recipe);
                    }
                    Game.CurrentShelterGameService.DayFlow.PrepareDay();
                    Game.CurrentShelterGameService.DayFlow.StartDay();
                    Game.CurrentShelterGameService.Farm.UnlockBoosters();
                    TemporalSingleton<SandboxManager>.Me.Initialize();
                }));
            });
        }, additionalScenesToLoad));
    }

    /// <summary>
    /// Starts the gallarix mode with only the gallarix content. After the kitchen is shown, it
    /// reuses the leaderboards initialization with the given recipe.
    /// </summary>
    public void StartGallarixMode(string kitchenID, Recipe recipe, bool applySave = true)
    {
        List<string> assetBundleNamesForContentIDCollection = Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs);
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenID).KitchenSceneName;
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(assetBundleNamesForContentIDCollection);
        ClearUsedContentIDs();
        AddUsedContentID("gallarix");
        KitchenID = kitchenID;
        GameState = GameState.GallarixMode;
        ClearAndHideKitchenScene(setLock: true);
        Game.UIFacade.ShowLoadingScreen();
        Game.Services.SwitchCurrentService<ClassicGameService>();
        StartCoroutine(LoadScene(kitchenSceneName, null, delegate
        {
            Game.KitchenServices.HandleKitchenSceneLoaded();
            Game.Services.InitializeCurrentService(delegate
            {
                if (applySave)
                {
                    TextAsset defaultSave = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenID).GetDefaultSave(GameState.GallarixMode);
                    Game.SaveLoadManager.Load(defaultSave)?.ApplyLoad();
                }
                StartCoroutine(ShowKitchenScene(delegate
                {
                    DuringGame = true;
                    Game.UIFacade.HideLoadingScreen();
                    PlayerStats.Me.ForceSetCash(1000000f);
                    TemporalSingleton<AmbientManager>.Me?.TurnOn();
                    TemporalSingleton<ProductsManager>.Me.ResetProducts();
                    TemporalSingleton<SandboxManager>.Me.Initialize();
                    Game.Coroutines.StartCoroutine(InitLeaderboards(recipe));
                    CS.Gallarix.CardboardsSpawner.Me.Initialize(recipe);
                }));
            });
        }));
    }

    /// <summary>
    /// Starts a leaderboards run with base and food network content. A default save is always
    /// applied here, since this method has no applySave option.
    /// </summary>
    public void StartLeaderboards(string kitchenId, Recipe recipe, Action onComplete = null)
    {
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        ClearUsedContentIDs();
        AddUsedContentID("base");
        AddUsedContentID("foodnetwork");
        KitchenID = kitchenId;
        string kitchenSceneName = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).KitchenSceneName;
        ClearAndHideKitchenScene(setLock: true);
        GameState = GameState.Leaderboards;
        Game.UIFacade.ShowLoadingScreen();
        Game.Services.SwitchCurrentService<ClassicGameService>();
        StartCoroutine(LoadScene(kitchenSceneName, null, delegate
        {
            Game.KitchenServices.HandleKitchenSceneLoaded();
            Game.Services.InitializeCurrentService(delegate
            {
                Game.SaveLoadManager.Load(Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId).GetDefaultSave(GameState.Leaderboards))?.ApplyLoad();
                // A missing preference counts as 1, so the session's perks are unlocked unless the
                // setting has been stored as something else.
                if (PlayerPrefs.GetInt("perksLeaderboards", 1) == 1)
                {
                    Game.Leaderboards.SessionData.UnlockSessionUsedPerks();
                }
                StartCoroutine(ShowKitchenScene(delegate
                {
                    Game.UIFacade.HideLoadingScreen();
                    DuringGame = true;
                    PlayerStats.Me.ForceSetCash(1000000f);
                    TemporalSingleton<AmbientManager>.Me?.TurnOn();
                    TemporalSingleton<ProductsManager>.Me.ResetProducts();
                    TemporalSingleton<SandboxManager>.Me.Initialize();
                    onComplete?.Invoke();
                    // onComplete runs before the leaderboards initialization starts, and the
                    // initialization itself may finish only in a later frame.
                    Game.Coroutines.StartCoroutine(InitLeaderboards(recipe));
                }));
            });
        }));
    }

    /// <summary>
    /// Checks once per frame until both the leaderboards manager and its UI exist, then initializes
    /// the manager with the recipe and then the UI.
    /// </summary>
    private IEnumerator InitLeaderboards(Recipe recipe)
    {
        while (LeaderboardsManager.Me == null || LeaderboardsUI.Me == null)
        {
            yield return null;
        }
        LeaderboardsManager.Me.Init(recipe);
        LeaderboardsUI.Me.Init();
    }

    /// <summary>
    /// Restores a game from a save file. Kitchen, content IDs and state are read from the
    /// GameGeneralSaveData entry when present; otherwise the default kitchen, base content and
    /// Career are used. The matching service is switched while the helper scene is loaded, and the
    /// whole save is applied once that service has initialized.
    /// </summary>
    public void LoadGame(string filepath, bool fromResources)
    {
        // Only a running game is told it is being left here; OpenMainMenu makes the same call
        // without this check.
        if (DuringGame)
        {
            Game.KitchenServices.HandleLeavingKitchenGame();
        }
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        CookingSave saveInstance = Game.SaveLoadManager.Load(filepath, fromResources);
        GameGeneralSaveData gameGeneralSaveData = saveInstance.FindSaveData<GameGeneralSaveData>();
        StarsController.StarsControllerSave starsControllerSave = saveInstance.FindSaveData<StarsController.StarsControllerSave>();
        // Falls back to the configured default kitchen when the save has no general data.
        string kitchenId = ((gameGeneralSaveData != null) ? gameGeneralSaveData.kitchenId : Game.Configurations.Common.Kitchens.DefaultKitchenId);
        KitchenData kitchenData = Game.Configurations.Common.Kitchens.GetKitchenData(kitchenId);
        // An unknown kitchen ID sends the player back to the main menu and logs an error instead
        // of loading.
        if (kitchenData == null)
        {
            ClearUsedContentIDs();
            OpenMainMenu();
            Debug.LogErrorFormat("Trying to play kitchen which is not available! Kitchen id: [{0}]", kitchenId);
            return;
        }
        string kitchenSceneName = ((kitchenData != null) ? kitchenData.KitchenSceneName : string.Empty);
        string[] additionalScenesToLoad = kitchenData.AdditionalScenesToLoad;
        KitchenID = kitchenId;
        ClearUsedContentIDs();
        SandboxManager.SandboxManagerSave sandboxManagerSave = saveInstance.FindSaveData<SandboxManager.SandboxManagerSave>();
        // Content IDs from the save are used when the array is present and not empty; otherwise
        // base is used. Either way, owning the DLC adds food network without duplicates, so a save
        // holding base gives base and food network, and a save that already lists both stays at
        // two entries.
        if (gameGeneralSaveData != null && gameGeneralSaveData.contentIDCollection != null && gameGeneralSaveData.contentIDCollection.Length != 0)
        {
            AddUsedContentIDs(gameGeneralSaveData.contentIDCollection);
            if (GamingPlatformManager.InAppPurchases.IsDlcPurchased("dlc1", out var isOwned) && isOwned)
            {
                AddUsedContentID("foodnetwork");
            }
        }
        else
        {
            AddUsedContentID("base");
            if (GamingPlatformManager.InAppPurchases.IsDlcPurchased("dlc1", out var isOwned2) && isOwned2)
            {
                AddUsedContentID("foodnetwork");
            }
        }
        // A save without general data is treated as a career game.
        if (gameGeneralSaveData != null)
        {
            GameState = gameGeneralSaveData.gameState;
        }
        else
        {
            GameState = GameState.Career;
        }
        if (GameState == GameState.Shelter || GameState == GameState.ShelterSandbox)
        {
            Game.UIFacade.ShowLoadingScreen(instantLoad: false, isInMainMenu: false);
        }
        else
        {
            Game.UIFacade.ShowLoadingScreen();
        }
        // Stays true until ShowKitchenScene completes, which marks the rest of this load as coming
        // from a save.
        gameLoaded = true;
        ClearAndHideKitchenScene(setLock: true);
        // The food network timer comes from the save rather than from defaults, and the tutorial
        // is not shown again on a resumed session.
        if (GameState == GameState.FoodNetwork && starsControllerSave != null)
        {
            FoodNetworkManager.StartingTime = starsControllerSave.StartingTime;
            FoodNetworkManager.GameTime = starsControllerSave.TimeLeft;
            FoodNetworkUI.TutorialAtStart = false;
        }
        // Runs after the service has initialized. The save is applied to the whole game first,
        // SaveLoaded is raised, and then the kitchen is shown and finished for the restored state.
        Action afterLoadCallback = delegate
        {
            if (saveInstance != null)
            {
                saveInstance.ApplyLoad();
                this.SaveLoaded?.Invoke();
            }
            StartCoroutine(ShowKitchenScene(delegate
            {
                if (TemporalSingleton<AmbientManager>.Me != null)
                {
                    TemporalSingleton<AmbientManager>.Me.TurnOn();
                }
                // A null IsRecipeTimeConstrained means the save has no time-constraint choice yet.
                // The game then stops the clock, blocks the pause menu and opens the selection
                // screen over a light fade.
                if (Game.CurrentClassicGameService != null && Game.CurrentClassicGameService.StandardTime.IsRecipeTimeConstrained == null)
                {
                    Game.UIFacade.BlockPauseMenu(block: true);
                    Game.CurrentClassicGameService.Time.timeRunning = false;
                    Game.UIFacade.ChangeFadeBackgroundImageToLight();
                    Game.UIFacade.EnableFadeBackgroundImage();
                    Game.UIFacade.OpenTimeConstraintSelection();
                }
                Game.UIFacade.HideLoadingScreen();
                // Sandbox states reset and unlock all products. Other states refresh events and
                // reset products, and baking states also unlock all products.
                if (Singleton<GameManager>.Me.GameState.HasFlag(GameState.Sandbox))
                {
                    TemporalSingleton<ProductsManager>.Me.ResetProducts();
                    TemporalSingleton<ProductsManager>.Me.UnlockAllProducts();
                }
                else
                {
                    Singleton<EventsManager>.Me.RefreshEvents();
                    TemporalSingleton<ProductsManager>.Me.ResetProducts();
                    if (Singleton<GameManager>.Me.GameState.HasFlag(GameState.Baking))
                    {
                        TemporalSingleton<ProductsManager>.Me.UnlockAllProducts();
                    }
                }
                DuringGame = true;
                FpsCamera.Me.SetCameraActive(active: true);
                if (GameState == GameState.FoodNetwork)
                {
                    Game.Coroutines.StartCoroutine(InitFoodNetwork());
                }
                if (GameState == GameState.BakingSandbox)
                {
                    TemporalSingleton<SandboxManager>.Me.InitializeBakingSandbox();
                }
            }));
        };
        // Baking is tested first, then Pizza, then Shelter, so a state value containing several of
        // these flags takes the first matching branch. Only the service type differs between the
        // branches.
        if (GameState.HasFlag(GameState.Baking))
        {
            // The helper-scene callback clears the current service and then switches to the mode's
            // service, before the kitchen scene starts loading.
            StartCoroutine(LoadScene(kitchenSceneName, delegate
            {
                Game.Services.SwitchCurrentServiceToNone();
                Game.Services.SwitchCurrentService<Baking.BakingService>();
            }, delegate
            {
                Game.KitchenServices.HandleKitchenSceneLoaded();
                Game.Services.InitializeCurrentService(afterLoadCallback);
            }, additionalScenesToLoad));
        }
        else if (GameState.HasFlag(GameState.Pizza))
        {
            StartCoroutine(LoadScene(kitchenSceneName, delegate
            {
                Game.Services.SwitchCurrentServiceToNone();
                Game.Services.SwitchCurrentService<Pizza.PizzaService>();
            }, delegate
            {
                Game.KitchenServices.HandleKitchenSceneLoaded();
                Game.Services.InitializeCurrentService(afterLoadCallback);
            }, additionalScenesToLoad));
        }
        else if (GameState.HasFlag(GameState.Shelter))
        {
            StartCoroutine(LoadScene(kitchenSceneName, delegate
            {
                Game.Services.SwitchCurrentServiceToNone();
                Game.Services.SwitchCurrentService<Shelter.ShelterService>();
            }, delegate
            {
                Game.KitchenServices.HandleKitchenSceneLoaded();
                Game.Services.InitializeCurrentService(afterLoadCallback);
            }, additionalScenesToLoad));
        }
        else
        {
            StartCoroutine(LoadScene(kitchenSceneName, delegate
            {
                Game.Services.SwitchCurrentServiceToNone();
                Game.Services.SwitchCurrentService<ClassicGameService>();
            }, delegate
            {
                Game.KitchenServices.HandleKitchenSceneLoaded();
                Game.Services.InitializeCurrentService(afterLoadCallback);
            }, additionalScenesToLoad));
        }
    }

    /// <summary>
    /// The quicksave key saves the game while a kitchen is in play.
    /// </summary>
    private void Update()
    {
        if (DuringGame && Game.Input.Quicksave.GetButtonDown())
        {
            Game.SaveLoadManager.QuickSave();
        }
    }

    /// <summary>
    /// Leaves the kitchen and loads the main menu scene. Bundles for the old content are released
    /// and the content list is emptied, so LoadScene loads only the menu scene's own bundles.
    /// onComplete runs after the menu is loaded and the loading screen is hidden.
    /// </summary>
    public void OpenMainMenu(Action onComplete = null)
    {
        Game.KitchenServices.HandleLeavingKitchenGame();
        Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        ClearUsedContentIDs();
        ClearAndHideKitchenScene(setLock: true);
        DuringGame = false;
        // The state is still the old mode at this point, which lets a shelter game keep its own
        // loading-screen style on the way out.
        if (GameState == GameState.Shelter || GameState == GameState.ShelterSandbox)
        {
            Game.UIFacade.ShowLoadingScreen(instantLoad: false, isInMainMenu: false);
        }
        else
        {
            Game.UIFacade.ShowLoadingScreen(instantLoad: true, isInMainMenu: true);
        }
        // Set after the loading screen is shown and before the scene loads, so GameStateChanged
        // listeners already see Menu during the load.
        GameState = GameState.Menu;
        MusicManager.Me.ChangeMusicSource(MusicManager.MusicMode.MainMenu, forceChangeNoWait: true);
        StartCoroutine(LoadScene("Main Menu Scene", delegate
        {
            Game.Services.SwitchCurrentServiceToNone();
        }, delegate
        {
            Game.UIFacade.HideLoadingScreen();
            // Run a second time once the menu scene is loaded, this time with setLock false, so
            // the menu scene's EventSystem is kept.
            ClearAndHideKitchenScene(setLock: false);
            onComplete?.Invoke();
        }));
    }

    /// <summary>
    /// Resets kitchen state that outlives a scene. The registries below are static members, so they
    /// would otherwise keep references to objects from the unloaded kitchen. It also stops all
    /// MasterAudio sound, turns off cleaning and chaos tools, and enables saving again. With
    /// setLock true, it also destroys the object named EventSystem at once.
    /// </summary>
    private void ClearAndHideKitchenScene(bool setLock)
    {
        DuringGame = false;
        // Stands may be missing when this runs from Init, before any kitchen has been loaded, so
        // both levels are null-checked.
        if (Game.KitchenServices?.Stands != null)
        {
            Game.KitchenServices.Stands.WorkingStands.Clear();
            Game.KitchenServices.Stands.BrokenStands.Clear();
        }
        ActionDestructable.ActionDestructables.Clear();
        Stand.LockedStand = null;
        // The recipe manager is stopped and emptied rather than destroyed, and it is marked
        // inactive until ShowKitchenScene sets it active again.
        if (TemporalSingleton<RecipesManager>.Me != null)
        {
            TemporalSingleton<RecipesManager>.Me.StopAllCoroutines();
            TemporalSingleton<RecipesManager>.Me.currentRecipes.Clear();
            TemporalSingleton<RecipesManager>.Me.forThisDayRecipes.Clear();
            TemporalSingleton<RecipesManager>.Me.pinnedRecipeTemplates.Clear();
            TemporalSingleton<RecipesManager>.Me.active = false;
        }
        DoorDestruction.BrokableDoors.Clear();
        DestructibleBase.DestructibleBases.Clear();
        LightDestruction.Lights.Clear();
        TVDestruction.TVList.Clear();
        FanDestruction.Fans.Clear();
        // The light switch start intensity is reset to 0 along with the list of lights.
        LightSwitch.startIntensity = 0f;
        LightSwitch.allLights.Clear();
        StandsStartStateManager.Me = null;
        if (TemporalSingleton<PlateCounter>.Me != null)
        {
            TemporalSingleton<PlateCounter>.Me.ClearPlates();
        }
        MasterAudio.StopEverything();
        if (KitchenSceneSetter.Me != null)
        {
            // The kitchen teardown is started as a coroutine and not waited on; the code after it
            // runs in the same frame.
            StartCoroutine(KitchenSceneSetter.Me.SetKitchen(setup: false));
        }
        Mop.IsActive = false;
        ChaosTool.Active = false;
        Game.SaveLoadManager.EnableSaving();
        TemporalSingleton<AmbientManager>.Me?.CloseAllSounds();
        if (setLock)
        {
            // GameObject.Find matches by name and returns only active objects; DestroyImmediate
            // removes it during this call rather than at the end of the frame.
            GameObject eventSystem = GameObject.Find("EventSystem");
            if (eventSystem != null)
            {
                UnityEngine.Object.DestroyImmediate(eventSystem);
            }
        }
    }

    /// <summary>
    /// Waits for the kitchen setter to finish, then activates recipes, resets time to normal speed
    /// and notifies the kitchen services. The optional callback and OnLoadSceneComplete follow, in
    /// that order. KitchenSceneSetter.Me must exist by this point.
    /// </summary>
    private IEnumerator ShowKitchenScene(Action OnSetEnd = null)
    {
        yield return StartCoroutine(KitchenSceneSetter.Me.SetKitchen());
        TemporalSingleton<RecipesManager>.Me.active = true;
        // This sets Time.timeScale to 1 whatever value LoadTimeSettings applied for the kitchen;
        // only the fixed step and the unscaled-time flags from that step remain.
        Time.timeScale = 1f;
        Game.KitchenServices.Stands.simTickTimeMod = 1f;
        Game.KitchenServices.HandleKitchenSceneShown();
        if (OnSetEnd != null)
        {
            Time.timeScale = 1f;
            OnSetEnd();
        }
        this.OnLoadSceneComplete?.Invoke();
        // Cleared after every listener has run, so GameLoaded stays true throughout a save-driven
        // load's final callbacks.
        gameLoaded = false;
    }

    /// <summary>
    /// Unlike PauseTime, this does not check for time already being stopped and does not set
    /// Paused. Calling it twice saves 0 as the backup, so the matching unpause then resumes at 1.
    /// For example, at 0.5 a single call saves 0.5 and UnPauseTimeScale restores 0.5.
    /// </summary>
    public void PauseTimeScale()
    {
        timeScaleBackup = Time.timeScale;
        Time.timeScale = 0f;
        MasterAudio.PauseEverything();
    }

    public void UnPauseTimeScale()
    {
        // A backup of 0 is read as having no useful saved speed, and time resumes at 1 instead of
        // staying stopped.
        if (timeScaleBackup != 0f)
        {
            Time.timeScale = timeScaleBackup;
        }
        else
        {
            Time.timeScale = 1f;
        }
        MasterAudio.UnpauseEverything();
    }

    /// <summary>
    /// Does nothing when time is already stopped, so a second call cannot overwrite the saved speed
    /// with 0 and Paused keeps its current value.
    /// </summary>
    public void PauseTime()
    {
        if (Time.timeScale != 0f)
        {
            timeScaleBackup = Time.timeScale;
            Time.timeScale = 0f;
            Paused = true;
            MasterAudio.PauseEverything();
        }
    }

    /// <summary>
    /// Always clears Paused and resumes audio, even if PauseTime did nothing; the speed restored
    /// follows the same rule of 0 meaning 1.
    /// </summary>
    public void UnpauseTime()
    {
        if (timeScaleBackup != 0f)
        {
            Time.timeScale = timeScaleBackup;
        }
        else
        {
            Time.timeScale = 1f;
        }
        Paused = false;
        MasterAudio.UnpauseEverything();
    }

    /// <summary>
    /// Loads sceneName through the helper scene in several steps. It fades and mutes the menu
    /// music, releases the outgoing scene's bundles, loads the bundles for the content and the new
    /// scene, and drops unused bundles. It then loads the helper scene, runs
    /// intermediateSceneLoaded, and loads the target scene and any additional scenes. Finally it
    /// applies the kitchen's time settings and runs onComplete. Each step waits frame by frame for
    /// the previous one.
    /// </summary>
    private IEnumerator LoadScene(string sceneName, Action intermediateSceneLoaded, Action onComplete, string[] additionalScenesToLoad = null)
    {
        // The menu music fade is awaited before anything else, then any remaining music coroutines
        // are stopped and the menu track is muted at once.
        IAudioOperationHandle operationHandle = MusicManager.Me.DecreaseMenuMusic();
        while (!operationHandle.Completed)
        {
            yield return null;
        }
        MusicManager.Me.StopAllCoroutines();
        MusicManager.Me.InstantMute(MusicManager.MusicMode.MainMenu);
        // Empty on the first load, so there is no previous scene whose bundles need releasing.
        if (!string.IsNullOrEmpty(CurrentSceneName))
        {
            Game.AssetBundles.DecreaseAssetBundlesReferenceCount(Game.Configurations.AssetBundles.GetAssetBundleNamesForScene(CurrentSceneName));
        }
        // Bundles for the new content and the new scene are requested before
        // UnloadUnusedAssetBundles runs. Any bundle still needed is therefore counted again before
        // the unused ones are dropped.
        Game.AssetBundles.LoadAssetBundles(Game.Configurations.AssetBundles.GetAssetBundleNamesForContentIDCollection(CurrentContentIDs));
        Game.AssetBundles.LoadAssetBundles(Game.Configurations.AssetBundles.GetAssetBundleNamesForScene(sceneName));
        while (Game.AssetBundles.IsLoadingAnyAssetBundle)
        {
            yield return null;
        }
        Game.AssetBundles.UnloadUnusedAssetBundles();
        // The second wait covers any loading that the unload step may have started, so the scene
        // change begins only with no bundle loads in progress.
        while (Game.AssetBundles.IsLoadingAnyAssetBundle)
        {
            yield return null;
        }
        // CurrentSceneName names the helper scene while it is loaded and the target scene from the
        // moment its load starts, so the next LoadScene call releases the target's bundles.
        CurrentSceneName = INTERMEDIATE_SCENE_NAME;
        Game.SceneLoader.LoadScene(CurrentSceneName);
        while (!Game.SceneLoader.CurrentSceneLoadHandle.Completed)
        {
            yield return null;
        }
        // Runs while only the helper scene is loaded, which is where LoadGame and OpenMainMenu
        // switch or clear the game service.
        intermediateSceneLoaded?.Invoke();
        CurrentSceneName = sceneName;
        Game.SceneLoader.LoadScene(sceneName);
        while (!Game.SceneLoader.CurrentSceneLoadHandle.Completed)
        {
            yield return null;
        }
        // Each additional scene is loaded additively and waited on before the next begins, so they
        // finish in array order.
        if (additionalScenesToLoad != null)
        {
            for (int i = 0; i < additionalScenesToLoad.Length; i++)
            {
                Game.SceneLoader.LoadScene(additionalScenesToLoad[i], null, LoadSceneMode.Additive);
                while (!Game.SceneLoader.CurrentSceneLoadHandle.Completed)
                {
                    yield return null;
                }
            }
        }
        // Applied after every scene has loaded, so Player and ContextStrategyController from the
        // new scene pick up the flags.
        LoadTimeSettings(sceneName);
        onComplete?.Invoke();
    }

    /// <summary>
    /// Looks up kitchen data by the scene name. When none matches, as for the main menu, defaults
    /// are used: scaled delta time, a time scale of 1 and a fixed step of 0.01 seconds, which gives
    /// 100 physics steps per second.
    /// </summary>
    private void LoadTimeSettings(string sceneName)
    {
        bool useUnscaledDeltaTime = false;
        bool useUnscaledTime = false;
        float defaultTimeScale = 1f;
        float defaultFixedDeltaTime = 0.01f;
        KitchenData kitchenDataByKitchenName = Game.Configurations.Common.Kitchens.GetKitchenDataByKitchenName(sceneName);
        if (kitchenDataByKitchenName != null)
        {
            useUnscaledDeltaTime = kitchenDataByKitchenName.UseUnscaledDeltaTime;
            useUnscaledTime = kitchenDataByKitchenName.UseUnscaledDeltaTime;
            defaultTimeScale = kitchenDataByKitchenName.DefaultTimeScale;
            defaultFixedDeltaTime = kitchenDataByKitchenName.DefaultFixedDeltaTime;
        }
        // Both singletons are null-checked because a scene, such as the menu, may have neither of
        // them.
        if (Player.Me != null)
        {
            Player.Me.UseUnscaledDeltaTime = useUnscaledDeltaTime;
        }
        if (Singleton<ContextStrategyController>.Me != null)
        {
            Singleton<ContextStrategyController>.Me.UseUnscaledTime = useUnscaledTime;
        }
        Time.timeScale = defaultTimeScale;
        Time.fixedDeltaTime = defaultFixedDeltaTime;
    }

    private void ClearUsedContentIDs()
    {
        CurrentContentIDs.Clear();
    }

    /// <summary>
    /// Adds an ID only when it is not already present, so the list stays free of duplicates: adding
    /// base twice leaves a single entry.
    /// </summary>
    private void AddUsedContentID(string contentID)
    {
        if (!CurrentContentIDs.Contains(contentID))
        {
            CurrentContentIDs.Add(contentID);
        }
    }

    private void AddUsedContentIDs(List<string> contentIDs)
    {
        foreach (string contentID in contentIDs)
        {
            AddUsedContentID(contentID);
        }
    }

    /// <summary>
    /// Array overload used by LoadGame for saved content IDs; each entry goes through
    /// AddUsedContentID, so duplicates in the save are dropped.
    /// </summary>
    private void AddUsedContentIDs(string[] contentIDs)
    {
        foreach (string contentID in contentIDs)
        {
            AddUsedContentID(contentID);
        }
    }
}
