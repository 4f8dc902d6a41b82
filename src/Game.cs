/*
 * The game's static facade: each member is one of the game's subsystems, set up by GameBootstrap
 * at start.
 */
using Configuration;

public static class Game
{
    /// <summary>
    /// The component is added to the bootstrap object that survives scene loads, so routines
    /// started on it outlive scene changes.
    /// </summary>
    public static Coroutines Coroutines { get; set; }
    public static AssetBundlesManager AssetBundles { get; set; }
    public static GameConfigurations Configurations { get; set; }
    public static InputManager Input { get; set; }
    public static GameServices Services { get; set; }
    public static KitchenServices KitchenServices { get; set; }
    public static SaveLoadManager SaveLoadManager { get; set; }
    public static SceneLoader SceneLoader { get; set; }
    public static UIFacade UIFacade { get; set; }
    public static LeaderboardsService Leaderboards { get; set; }
    public static KitchenRoutines KitchenRoutines { get; set; }

    /// <summary>
    /// Services is read on every access, so this follows whichever service is current; before
    /// GameBootstrap sets Services it throws a NullReferenceException.
    /// </summary>
    public static GameService CurrentGameService => Services.Current;
    /// <summary>
    /// The typed views use "as", so each is null while the current service is of another kind.
    /// </summary>
    public static ClassicGameService CurrentClassicGameService => Services.Current as ClassicGameService;
    public static Pizza.PizzaService CurrentPizzaGameService => Services.Current as Pizza.PizzaService;
    public static Shelter.ShelterService CurrentShelterGameService => Services.Current as Shelter.ShelterService;
}
