/*
 * Wraps Rewired player 0. Initialize copies icon sets, default map XML and controller GUIDs from
 * the common input configuration. DefaultMapsManager then rebuilds or reloads the controller maps,
 * and LayoutManager enables only the maps of the saved keyboard layout. A persistent updater
 * object drives CustomUpdate, which raises OnGetInput and, when the active controller crosses
 * between keyboard/mouse and other types, OnControllerChanged; DefaultMapsManager listens to that
 * event to load joystick defaults once a joystick appears. IconsManager turns enabled bindings
 * into icon sprites for control hints, and PlayerPrefs keeps the first-launch flag, the joystick
 * flag and one layout id per controller type across restarts.
 */
using Initialization;
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using UnityEngine;
using Rewired;
using CS.GUI;
using static Configuration.InputManagerConfigurationNode;


/// <summary>
/// Initialize must run before any member that reads the configuration fields, ActionMaps or the
/// three managers, since all of them stay null until then.
/// </summary>
public class InputManager : IInitializable
{
    //Configuration variables
    private List<InputIcons> keyboardAndMouseIcons;
    /// <summary>
    /// Filled in Initialize and null before it; the nested managers read these lists through
    /// Game.Input.
    /// </summary>
    private List<InputIcons> xIcons;
    private List<InputIcons> psIcons;
    private List<TextAsset> defaultMouseMaps;
    private List<TextAsset> defaultKeyboardMaps;
    private List<TextAsset> defaultJoystickMaps;
    private List<TextAsset> xoneJoystickMaps;
    private List<TextAsset> dualshockJoystickMaps;
    private ActionsMapsDictionary actionMapsAsset;
    /// <summary>
    /// Compared against a controller's hardwareTypeGuid by parsing with new Guid(string) on every
    /// comparison, so a malformed value throws a FormatException at that comparison rather than in
    /// Initialize.
    /// </summary>
    private string xOneJoystickGUID;
    private string dualShockJoystickGUID;
    /// <summary>
    /// Actions listed here take their icon from a named entry in the icon set instead of from their
    /// bindings; see ShowUIForAction and GetIconForAction.
    /// </summary>
    private List<CustomIconAction> customIconActions;


    public const float AxisSensivityDamper = 0.005f;
    /// <summary>
    /// UpdateInputSensitivity multiplies the user value by this for mouse axes only; joystick and
    /// custom controller axes get the user value unchanged.
    /// </summary>
    public const float AxisBasicSensitivity = 0.2f;
    public const float JoystickSensitivityMultiplier = 5f;

    //Input constatns
    //If you don't want to load first input versions - change this constant
    private const string firstInitPref = "RewiredInputInitialized_v30";

    //If you change maps for joystick - change this constant
    private const string joystickInitPref = "JoystickInitialized_v30";

    //Localization string prefix for action
    public const string inputActionLocPrefix = "inputAction_";
    /// <summary>
    /// Static, so its handlers are shared by every InputManager instance; raised at the start of
    /// each CustomUpdate call, before the controller-change check.
    /// </summary>
    public static event Action OnGetInput;
    /// <summary>
    /// Raised only when the active controller crosses between the keyboard/mouse group and the
    /// joystick/custom group, carrying the new type.
    /// </summary>
    public event Action<ControllerType> OnControllerChanged;

    //Reference to the Player which is assigned by Rewired.
    public Rewired.Player PlayerInput
    {
        // Looked up on every access rather than cached, so every member below acts on Rewired
        // player id 0.
        get
        {
            return ReInput.players.GetPlayer(0);
        }
    }
    public Controller CurrentController
    {
        get
        {
            // Rewired returns null when no controller has been active yet; the members below fall
            // back to Keyboard in that case.
            return PlayerInput.controllers.GetLastActiveController();
        }
    }
    public ControllerType CurrentControllerType
    {
        get
        {
            // With no active controller the type defaults to Keyboard, so KeyboardControl is true
            // and JoystickControl false at start-up.
            return CurrentController?.type ?? ControllerType.Keyboard;
        }
    }
    public bool JoystickControl
    {
        get
        {
            // Custom controllers count as joysticks here, which also sends them down the GUID
            // comparison in GetInputLibrary.
            return CurrentControllerType == ControllerType.Joystick || CurrentControllerType == ControllerType.Custom;
        }
    }
    public bool KeyboardControl
    {
        get
        {
            return CurrentControllerType == ControllerType.Keyboard || CurrentControllerType == ControllerType.Mouse;
        }
    }

    public ActionMapDictionary ActionMaps
    {
        get
        {
            // Maps an action name to the map category name that GetMapForAction searches.
            return actionMapsAsset.ActionMaps;
        }
    }
    public List<InputIcons> TargetIcons
    {
        get
        {
            // Keyboard and mouse share one icon list; joysticks whose Rewired name contains "Sony"
            // get psIcons, and every other joystick or custom controller gets xIcons.
            switch (CurrentControllerType)
            {
                case ControllerType.Keyboard:
                case ControllerType.Mouse:
                    return keyboardAndMouseIcons;
                case ControllerType.Joystick:
                    // Case-sensitive substring test on the controller name, so "Sony DualShock 4"
                    // matches, while a name lacking that exact word falls to xIcons.
                    if (CurrentController.name.Contains("Sony"))
                        return psIcons;
                    else
                        return xIcons;
                case ControllerType.Custom:
                    return xIcons;

                default: return null;
            }
        }
    }
    public string XOneJoystickGUID
    {
        get
        {
            return xOneJoystickGUID;
        }
    }
    public string DualShockJoystickGUID
    {
        get
        {
            return dualShockJoystickGUID;
        }
    }

    /// <summary>
    /// Created fresh in Initialize, so a second Initialize call replaces all three managers.
    /// </summary>
    public LayoutManager Layout { get; private set; }
    public DefaultMapsManager DefaultMaps { get; private set; }
    public IconsManager Icons { get; private set; }

    /// <summary>
    /// Field initializers run at construction, so these objects exist before Initialize is called.
    /// </summary>
    public InputAxis UIHorizontal = new InputAxis("UIHorizontal");
    public InputAxis UIVertical = new InputAxis("UIVertical");
    public InputAxis UITabs = new InputAxis("UITabs");

    public InputButton UIAccept = new InputButton("UISubmit");
    public InputButton UICancel = new InputButton("UICancel");
    public InputButton UIAccept2 = new InputButton("UISubmit2");
    public InputButton UICancel2 = new InputButton("UICancel2");
    public InputButton UICancel3 = new InputButton("UICancel3");

    public InputAxis MoveHorizontal = new InputAxis("Horizontal Movement");
    public InputAxis MoveVertical = new InputAxis("Vertical Movement");

    public InputAxis StrategyHorizontal = new InputAxis("Context Horizontal");
    public InputAxis StrategyVertical = new InputAxis("Context Vertical");

    public InputAxis StrategyRotateHorizontal = new InputAxis("Context Rotate Horizontal");
    public InputAxis StrategyAltRotateHorizontal = new InputAxis("Context Alt Rotate Horizontal");
    public InputAxis StrategyRotateVertical = new InputAxis("Context Rotate Vertical");

    public InputAxis CameraHorizontal = new InputAxis("Look (horizontal)");
    public InputAxis CameraVertical = new InputAxis("Look (vertical)");
    public InputAxis Scroll = new InputAxis("Scroll");
    public InputAxis KnifeRotation = new InputAxis("Knife Rotation");
    public bool PhoneScrollable { get; set; }
    public UnityEngine.GameObject DefaultElementToSelect { get; set; }

    public InputButton LeftClick = new InputButton("Left Click");
    public InputButton RightClick = new InputButton("Right Click");
    public InputButton Accept = new InputButton("Accept");
    public InputButton SpecialAction = new InputButton("Special Action");
    public InputButton Cancel = new InputButton("Cancel");
    public InputButton Menu = new InputButton("Menu");
    public InputButton AdvancedControls = new InputButton("Object Manipulation");
    public InputButton Throw = new InputButton("Throw");
    public InputButton Photomode = new InputButton("Photomode");
    public InputButton TimerMinutesUp = new InputButton("Timer Minutes Up");
    public InputButton TimerMinutesDown = new InputButton("Timer Minutes Down");
    public InputButton TimerSecondsUp = new InputButton("Timer Seconds Up");
    public InputButton TimerSecondsDown = new InputButton("Timer Seconds Down");
    public InputButton ChangePickMode = new InputButton("Change Pick Mode (type)");
    public InputButton PickRangeUp = new InputButton("Pick More (amount)");
    public InputButton PickRangeDown = new InputButton("Pick Less (amount)");
    public InputButton WalkRun = new InputButton("Run");
    public InputButton NoGravity = new InputButton("No Gravity");
    public InputButton TutorialWindow = new InputButton("Tutorial Window");
    public InputButton WinterTutorialWindow = new InputButton("Winter Tutorial Window");
    public InputButton Crouch = new InputButton("Crouch");
    public InputButton SortNext = new InputButton("Sort Next");
    public InputButton SortPrevious = new InputButton("Sort Previous");
    public InputButton Screenshot = new InputButton("Screenshot");
    public InputButton Quicksave = new InputButton("Quicksave");
    public InputButton Toggle = new InputButton("Toggle Action");
    public InputButton BakingTutorialTrigger = new InputButton("Baking Tutorial Trigger");
    //advanced controls
    public InputButton ChaosGunShoot = new InputButton("Chaos Gun Shoot");
    public InputButton ChaosGunShootAlt1 = new InputButton("Chaos Gun Shoot Alt1");

    public InputButton ChaosGunShootAlt2 = new InputButton("Chaos Gun Shoot Alt2");
    public InputButton ChaosGunNextMode = new InputButton("Chaos Gun Next Mode");
    public InputButton ChaosGunPreviousMode = new InputButton("Chaos Gun Previous Mode");
    //pizza
    public InputButton LeftStickButton = new InputButton("Left Stick Button");
    public InputButton RightStickButton = new InputButton("Right Stick Button");
    public InputButton LeftShoulderButton = new InputButton("Left Shoulder Button");
    public InputButton RightShoulderButton = new InputButton("Right Shoulder Button");
    public InputButton DPadUp = new InputButton("D-Pad Up");
    public InputButton DPadDown = new InputButton("D-Pad Down");
    public InputButton SpatulaFlipProduct = new InputButton("Spatula Flip Product");

    public InputButtonCustomHintParent RecipeSelected = new InputButtonCustomHintParent("RecipeSelected");
    public InputButtonCustomHintParent ShowRecipeDetails = new InputButtonCustomHintParent("ShowRecipeDetails");
    public InputButtonCustomHintParent RecipeLevelChanged = new InputButtonCustomHintParent("RecipeLevelChanged");
    public InputButtonCustomHintParent RecipeMoreDetails = new InputButtonCustomHintParent("RecipeMoreDetails");
    public InputButtonCustomHintParent RecipeLessDetails = new InputButtonCustomHintParent("RecipeLessDetails");
    public InputButtonCustomHintParent RecipeBuy = new InputButtonCustomHintParent("RecipeBuy");
    public InputButtonCustomHintParent SelectDishOfTheDay = new InputButtonCustomHintParent("SelectDishOfTheDay");
    public InputButtonCustomHintParent RecipeMenuStartDay = new InputButtonCustomHintParent("RecipeMenuStartDay");
    public InputButtonCustomHintParent RecipeMenuAddAllRecipes = new InputButtonCustomHintParent("RecipeMenuAddAllRecipes");
    public InputButtonCustomHintParent RecipeMenuRemoveAllRecipes = new InputButtonCustomHintParent("RecipeMenuRemoveAllRecipes");
    public InputButtonCustomHintParent RecipeMenuJumpToFilters = new InputButtonCustomHintParent("RecipeMenuJumpToFilters");
    public InputButtonCustomHintParent RecipeMenuRemoveFilters = new InputButtonCustomHintParent("RecipeMenuRemoveFilters");
    public InputButtonCustomHintParent RecipeMenuEnableSort = new InputButtonCustomHintParent("RecipeMenuEnableSort");
    public InputButtonCustomHintParent RecipeMenuSort1 = new InputButtonCustomHintParent("RecipeMenuSort1");
    public InputButtonCustomHintParent RecipeMenuSort2 = new InputButtonCustomHintParent("RecipeMenuSort2");
    public InputButtonCustomHintParent RecipeMenuSort3 = new InputButtonCustomHintParent("RecipeMenuSort3");

    public InputButton ShelterHandbookToggle = new InputButton("ShelterHandbookToggle");
    public InputButton ShelterHandbookAccept = new InputButton("ShelterHandbookAccept");
    public InputButton ShelterHandbookBack = new InputButton("ShelterHandbookBack");
    public InputButton ShelterHandbookNextPage = new InputButton("ShelterHandbookNextPage");
    public InputButton ShelterHandbookPreviousPage = new InputButton("ShelterHandbookPreviousPage");
    public InputButton ShelterHandbookPinRecipe = new InputButton("ShelterHandbookPinRecipe");

    public InputButton ShelterReloadAmmo = new InputButton("ShelterReloadAmmo");
    public InputButton ShelterRifleZoom = new InputButton("Shelter Rifle Zoom");
    public InputButton ShelterRifleFire = new InputButton("Shelter Rifle Fire");
    public InputButton ShelterFastDeliveryAccept = new InputButton("Shelter Fast Delivery Accept");
    public InputButton ShelterFastDeliveryBack = new InputButton("Shelter Fast Delivery Back");
    public InputButton ShelterFastDeliveryNextPage = new InputButton("Shelter Fast Delivery Next Page");
    public InputButton ShelterFastDeliveryPreviousPage = new InputButton("Shelter Fast Delivery Previous Page");
    public InputButton ShelterFastDeliverySelect = new InputButton("Shelter Fast Delivery Select");
    public InputButton ShelterDaySummaryAccept = new InputButton("Shelter Day Summary Accept");
    public InputButton ShelterDaySummaryBack = new InputButton("Shelter Day Summary Back");
    public InputButton ShelterFactionDetailsBack = new InputButton("Shelter Faction Details Back");
    public InputButton ShelterFactionDetailsAccept = new InputButton("Shelter Faction Details Accept");
    public InputButton ShelterFactionDetailsPreviousPage = new InputButton("Shelter Faction Details Previous Page");
    public InputButton ShelterFactionDetailsNextPage = new InputButton("Shelter Faction Details Next Page");
    public InputButton ShelterEarningsSummaryDetails = new InputButton("Shelter Earnings Summary Details");
    public InputButton ShelterEarningsSummaryDetailsBack = new InputButton("Shelter Earnings Summary Details Back");
    public InputButton ShelterWorldMapCaravanAccept = new InputButton("Shelter World Map Caravan Accept");
    public InputButton ShelterDishesSummaryChangeTab = new InputButton("Shelter Dishes Summary Change Tab");
    public InputButton PizzaChangePresetLeft = new InputButton("PizzaChangePresetLeft");
    public InputButton PizzaChangePresetRight = new InputButton("PizzaChangePresetRight");

    //initialization
    public bool Initialized { get; private set; }
    //sensitivity multipliers
    public float LookHorizontalSensitivity { get; private set; }
    /// <summary>
    /// Only stored here; nothing in this class applies either value to axis input. Both stay 0
    /// until the matching Update method is called.
    /// </summary>
    public float LookVerticalSensitivity { get; private set; }

    /// <summary>
    /// Holds the component that is handed CustomUpdate; Deinitialize destroys its GameObject.
    /// </summary>
    private InputManagerUpdater ManagerUpdater { get; set; }

    //to check for changes
    private ControllerType lastControllerType = ControllerType.Custom;

    /// <summary>
    /// The configuration fields must be filled before DefaultMaps.InitManager, which reads the map
    /// XML lists and GUIDs through Game.Input. DefaultMaps must run before Layout, so that the
    /// layout enabling covers the freshly loaded or restored maps.
    /// </summary>
    public void Initialize(Action initialized)
    {
        Layout = new LayoutManager();
        DefaultMaps = new DefaultMapsManager();
        Icons = new IconsManager();

        // The pref defaults to 1 when its key has never been written, so a new key name makes the
        // next start a first launch. It is cleared to 0 at once, so later starts take the reload
        // path even if this start fails further on.
        bool firstLaunch = PlayerPrefs.GetInt(firstInitPref, 1) == 1;
        PlayerPrefs.SetInt(firstInitPref, 0);

        actionMapsAsset = Game.Configurations.Common.InputManager.ActionMapsAsset;
        keyboardAndMouseIcons = Game.Configurations.Common.InputManager.KeyboardAndMouseIcons;
        xIcons = Game.Configurations.Common.InputManager.XIcons;
        psIcons = Game.Configurations.Common.InputManager.PsIcons;
        defaultMouseMaps = Game.Configurations.Common.InputManager.DefaultMouseMaps;
        defaultKeyboardMaps = Game.Configurations.Common.InputManager.DefaultKeyboardMaps;
        defaultJoystickMaps = Game.Configurations.Common.InputManager.DefaultJoystickMaps;
        xoneJoystickMaps = Game.Configurations.Common.InputManager.XoneJoystickMaps;
        dualshockJoystickMaps = Game.Configurations.Common.InputManager.DualshockJoystickMaps;
        xOneJoystickGUID = Game.Configurations.Common.InputManager.XOneJoystickGUID;
        dualShockJoystickGUID = Game.Configurations.Common.InputManager.DualShockJoystickGUID;
        customIconActions = Game.Configurations.Common.InputManager.CustomIconActions;

        // On first launch this clears and reloads all default maps, then Layout enables QWERTY;
        // otherwise the saved user maps are loaded and Layout reapplies the stored layout id.
        DefaultMaps.InitManager(firstLaunch);
        Layout.InitManager(firstLaunch);

        // DontDestroyOnLoad keeps the updater alive across scene loads, so input events and
        // controller-change detection continue between scenes.
        var managerUpdater = new GameObject("InputManagerUpdater");
        GameObject.DontDestroyOnLoad(managerUpdater);
        ManagerUpdater = managerUpdater.AddComponent<InputManagerUpdater>();
        ManagerUpdater.Initialize(CustomUpdate);
        
        // Set and reported synchronously, only after both managers have finished.
        Initialized = true;
        initialized?.Invoke();


    }

    public void Deinitialize()
    {
        if (ManagerUpdater != null)
        {
            // Removes the updater object at once, taking its CustomUpdate callback with it. A
            // second call finds the destroyed component equal to null under Unity's overloaded
            // equality and does nothing.
            GameObject.DestroyImmediate(ManagerUpdater.gameObject);
        }
    }

    /// <summary>
    /// lastControllerType starts as Custom. The first call that sees keyboard or mouse, which is
    /// the default with no active controller, therefore counts as a group change and raises
    /// OnControllerChanged(Keyboard) once.
    /// </summary>
    private void CustomUpdate()
    {
        OnGetInput?.Invoke();

        if (lastControllerType != CurrentControllerType)
        {
            var newType = CurrentControllerType;

            var lastTypeKeyboard = lastControllerType == ControllerType.Keyboard || lastControllerType == ControllerType.Mouse;
            var currentTypeKeyboard = newType == ControllerType.Keyboard || newType == ControllerType.Mouse;

            // Example: Keyboard to Mouse updates the stored type without an event; Mouse to
            // Joystick raises the event; Joystick to Custom raises nothing, because both sit
            // outside the keyboard group.
            if (lastTypeKeyboard != currentTypeKeyboard)
                OnControllerChanged?.Invoke(CurrentControllerType);

            lastControllerType = CurrentControllerType;
        }
    }

    //Reverses look along a given axis
    //Should only be called ONCE on start of the game.
    public void SetXAxisInvert(bool inverted)
    {
        // Only the camera look axis is affected; movement, strategy and UI axes keep their
        // direction.
        CameraHorizontal.SetAxisReversal(inverted);
    }

    //Reverses look along a given axis
    //Should only be called ONCE on start of the game.
    public void SetYAxisInvert(bool inverted)
    {
        // Affects CameraVertical only.
        CameraVertical.SetAxisReversal(inverted);
    }

    /// <summary>
    /// Resolves the category name for the action from ActionMaps, then returns the first map of
    /// that category for the controller type whose layoutId equals the layout id stored in
    /// PlayerPrefs; null when no such map is loaded.
    /// </summary>
    public ControllerMap GetMapForAction(ControllerType controllerType, string action)
    {
        string mapName = string.Empty;
        if (!ActionMaps.TryGetValue(action, out mapName))
        {
            // An action missing from the dictionary throws here instead of yielding null.
            throw new Exception("Map name not found for action: " + action);
        }
        else
        {
          return PlayerInput.controllers.maps.GetMapsInCategory(controllerType, 0, mapName).ToList().FirstOrDefault(x => x.layoutId == Layout.GetCurrentLayoutID(controllerType));
        }
     }

    /// <summary>
    /// Keyboard and mouse input always maps to KeyboardAndMouse. For joystick or custom control,
    /// the active controller's hardware type GUID is compared against the two configured GUIDs, and
    /// any other GUID gives Custom.
    /// </summary>
    public InputLibrary GetInputLibrary()
    {
        if (!Game.Input.JoystickControl)
            return InputLibrary.KeyboardAndMouse;

        var guid = CurrentController?.hardwareTypeGuid ?? new Guid();
        if (guid == new Guid(xOneJoystickGUID))
            return InputLibrary.XOneController;
        else if (guid == new Guid(dualShockJoystickGUID))
            return InputLibrary.DualShockController;
        else
            return InputLibrary.Custom;
    }

    //Debug quick save function
    //saving always active maps, not takeing in consideration current layout
    [ContextMenu("Save maps")]
    public void SaveMap()
    {
        // Writes every map the player holds, enabled or not, one XML file per map.
        var maps = PlayerInput.controllers.maps.GetAllMaps();
        foreach (var map in maps)
        {
            InputDataSave.SaveControllerToXml(map);
        }
    }

    /// <summary>
    /// Used only by SaveMap; it handles one map at a time and never lets an exception reach the
    /// caller.
    /// </summary>
    private static class InputDataSave
    {
        public static void SaveControllerToXml(ControllerMap controllerMap)
        {
            if (controllerMap == null)
            {
                Debug.LogError("Null map");
                return;
            }

            Debug.Log($"Saved map: {controllerMap.sourceMapId} {controllerMap.controllerType} {controllerMap.layoutId} {controllerMap.categoryId}");

            try
            {
                // Parsing Rewired's XML string through XDocument re-serialises it with
                // XDocument.ToString's indented formatting; a malformed string lands in the catch
                // below.
                XDocument xml = XDocument.Parse(controllerMap.ToXmlString());
                // Files go to a Maps folder under the user's Documents folder. The file name is
                // built from type, layout and category only, e.g. "Keyboard 0 0.xml", so maps that
                // share those three values overwrite each other's file.
                var defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\Maps\\";
                if (!Directory.Exists(defaultPath))
                {
                    Directory.CreateDirectory(defaultPath);
                }
                //Write to file
                File.WriteAllText(defaultPath + $"{controllerMap.controllerType} {controllerMap.layoutId} {controllerMap.categoryId}.xml", xml.ToString());
            }
            catch (Exception e)
            {
                // Any IO or parse failure is only logged, so SaveMap moves on to the next map.
                Debug.LogException(e);
            }
        }
    }

    /// <summary>
    /// Example: userValue 2 sets both mouse sensitivities to 0.2 * 2 = 0.4 and both joystick and
    /// custom controller sensitivities to 2. It is applied to every input behavior of player 0, so
    /// any per-behavior values are overwritten.
    /// </summary>
    public void UpdateInputSensitivity(float userValue)
    {
        var maps = PlayerInput.controllers.maps.InputBehaviors;
        foreach (InputBehavior map in maps)
        {
            map.mouseXYAxisSensitivity = map.mouseOtherAxisSensitivity = AxisBasicSensitivity * userValue;
            map.joystickAxisSensitivity = map.customControllerAxisSensitivity = 1.0f * userValue;
        }
    }

    public void UpdateLookHorizontalSensitivity(float userValue)
    {
        LookHorizontalSensitivity = userValue;
    }

    public void UpdateLookVerticalSensitivity(float userValue)
    {
        LookVerticalSensitivity = userValue;
    }

    /// <summary>
    /// Keeps one layout id per controller type in PlayerPrefs and enables only the player's maps
    /// with that id. Initialize uses it at start, and GetMapForAction uses it to pick the map of
    /// the current layout.
    /// </summary>
    public class LayoutManager
    {
        internal void InitManager(bool firstLaunch)
        {
            if (firstLaunch)
            {
                // First launch always selects the keyboard layout named QWERTY from Rewired's
                // keyboard layouts and persists its id; mouse and joystick layouts are not touched
                // here.
                EnableAndSaveLayout(ControllerType.Keyboard, ReInput.mapping.KeyboardLayouts.FirstOrDefault(x => x.name == "QWERTY").id);
            }
            else
            {
                // Later launches reuse the stored id, or 0 if none was ever stored.
                ReloadMapsWithCurrentLayout(ControllerType.Keyboard);
            }
        }

        internal void EnableAndSaveLayout(ControllerType controllerType, int layoutID)
        {
            var maps = Game.Input.PlayerInput.controllers.maps.GetAllMaps(controllerType);
            foreach (var map in maps)
            {
                // Maps of other layouts are disabled rather than removed, so switching layout
                // later only flips the enabled flags.
                map.enabled = map.layoutId == layoutID;
            }
            PlayerPrefs.SetInt(LayoutPrefsID(controllerType), layoutID);
        }

        internal void EnableAndSaveLayout(ControllerType controllerType, string layoutName)
        {
            // Resolves the name through Rewired's layout lookup for that controller type, then
            // takes the id path above.
            var layoutID = ReInput.mapping.GetLayout(controllerType, layoutName).id;
            EnableAndSaveLayout(controllerType, layoutID);
        }

        internal int GetCurrentLayoutID(ControllerType controllerType)
        {
            // Layout id 0 is returned when nothing has been saved for this controller type.
            return PlayerPrefs.GetInt(LayoutPrefsID(controllerType), 0);
        }
         
        internal string GetCurrentLayoutName(ControllerType controllerType)
        {
            var layoutID = GetCurrentLayoutID(controllerType);

            // Goes through the stored id, so it names whatever EnableAndSaveLayout last saved.
            return ReInput.mapping.GetLayout(controllerType, layoutID).name;
        }

        internal string LayoutPrefsID(ControllerType controllerType)
        {
            // Example: ControllerType.Keyboard gives the key "Keyboardlayout"; changing this
            // format leaves every previously saved layout choice unread.
            return controllerType.ToString() + "layout";
        }

        internal void ReloadMapsWithCurrentLayout(ControllerType controllerType)
        {
            var maps = Game.Input.PlayerInput.controllers.maps.GetAllMaps(controllerType);
            foreach (var map in maps)
            {
                // Reads the pref once per map, with the same result each time, so this matches
                // EnableAndSaveLayout without writing the pref.
                map.enabled = map.layoutId == GetCurrentLayoutID(controllerType);
            }
        }
    }
    /// <summary>
    /// Builds and restores the player's controller maps. First launch loads default XML maps and
    /// later launches reload saved user data; on both paths category 0 maps are removed and a
    /// snapshot of category 1 maps is added back.
    /// </summary>
    public class DefaultMapsManager
    {
        internal const string XONE_CONTROLLER_NAME = "XInput Gamepad 1";
        internal const string DUALSHOCK_CONTROLLER_NAME = "Sony DualShock 4";

        /// <summary>
        /// Filled by GetDefaultUIMap at the start of InitManager; SetupDefaultUIMaps adds these
        /// same map objects back after every rebuild.
        /// </summary>
        private List<ControllerMap> UIMaps = new List<ControllerMap>();

        //if no joystick is connected - mapping cannot be completed.
        //we need to track changes and try reinit joystick when connected
        internal bool joystickInitialized;

        /// <summary>
        /// The snapshot is taken before any clearing or loading, so it holds whatever category 1
        /// maps exist at that moment, or nothing.
        /// </summary>
        internal void InitManager(bool firstLaunch)
        {
            UIMaps = GetDefaultUIMap();
            if (firstLaunch)
            {
                InitDefaultInputMaps();
            }
            else
            {
                // The flag is only written once a joystick map load has succeeded, so until then
                // every launch subscribes to controller changes again.
                joystickInitialized = PlayerPrefs.GetInt(joystickInitPref, 0) == 1;

                if (!joystickInitialized)
                    Game.Input.OnControllerChanged += CheckForFirstJoystickConnection;

                // Restores the user's saved maps through Rewired's user data store before old
                // category 0 maps are stripped and the snapshot is added back.
                ReInput.userDataStore.Load();

                RemoveOldDefaultMaps();
                SetupDefaultUIMaps();

            }
        }

        /// <summary>
        /// Full rebuild: clear every map, load defaults from XML, drop category 0 maps, add the UI
        /// snapshot back, then save so that later launches restore this state through
        /// userDataStore.Load.
        /// </summary>
        internal void InitDefaultInputMaps()
        {
            RemoveAllInputMaps();
            LoadDefaultMapsFromXml();
            RemoveOldDefaultMaps();
            SetupDefaultUIMaps();
            ReInput.userDataStore.Save();
        }

        /// <summary>
        /// Sets the flag both in memory and in PlayerPrefs, so later launches skip the
        /// subscription.
        /// </summary>
        internal void ReInitJoystickDefaultMaps()
        {
            ResetDefaultMaps(ControllerType.Joystick);
            joystickInitialized = true;
            PlayerPrefs.SetInt(joystickInitPref, 1);
        }

        /// <summary>
        /// Only the Joystick type triggers the reload; a change to Custom leaves the handler
        /// subscribed, and after a reload it unsubscribes itself.
        /// </summary>
        internal void CheckForFirstJoystickConnection(ControllerType controllerType)
        {
            if (joystickInitialized)
                return;

            if (controllerType == ControllerType.Joystick)
            {
                ReInitJoystickDefaultMaps();
                Game.Input.OnControllerChanged -= CheckForFirstJoystickConnection;
            }
        }

        /// <summary>
        /// Adds the default maps of one controller type on top of the current maps, then adds the
        /// UI snapshot back and saves. For any other type, only the snapshot re-add and the save
        /// happen.
        /// </summary>
        internal void ResetDefaultMaps(ControllerType controllerType)
        {
            // Picks the map set from the hardware GUID of the last active joystick: the DualShock
            // GUID gives dualshockJoystickMaps, while the XOne GUID and any unknown or absent
            // joystick give xoneJoystickMaps.
            List<TextAsset> GetJoystickMaps()
            {
                var guid = Game.Input.PlayerInput.controllers.GetLastActiveController<Joystick>()?.hardwareTypeGuid ?? new Guid();
                if (guid == new Guid(Game.Input.XOneJoystickGUID))
                    return Game.Input.xoneJoystickMaps;
                else if (guid == new Guid(Game.Input.DualShockJoystickGUID))
                    return Game.Input.dualshockJoystickMaps;
                else
                    return Game.Input.xoneJoystickMaps;
            }


            switch (controllerType)
            {
                case ControllerType.Keyboard:
                    foreach (var map in Game.Input.defaultKeyboardMaps)
                    {
                        // A failed add is only logged, and the remaining maps are still tried.
                        if (!Game.Input.PlayerInput.controllers.maps.AddMapFromXml(ControllerType.Keyboard, 0, map.text))
                        {
                            Debug.Log($"Reset of keyboard maps ended with failure");
                        }
                    }
                    break;
                case ControllerType.Mouse:
                    foreach (var map in Game.Input.defaultMouseMaps)
                    {
                        if (!Game.Input.PlayerInput.controllers.maps.AddMapFromXml(ControllerType.Mouse, 0, map.text))
                        {
                            Debug.Log($"Reset of mouse maps ended with failure");
                        }
                    }
                    break;
                case ControllerType.Joystick:
                    foreach (var map in GetJoystickMaps())
                    {
                        if (!Game.Input.PlayerInput.controllers.maps.AddMapFromXml(ControllerType.Joystick, 0, map.text))
                        {
                            Debug.Log($"Reset of joystick maps ended with failure");
                        }
                    }
                    break;
                default:
                    break;
            }


            SetupDefaultUIMaps();
            ReInput.userDataStore.Save();
        }

        /// <summary>
        /// Logs the ids of every map before ClearAllMaps, so the removed set can be traced in the
        /// log.
        /// </summary>
        internal void RemoveAllInputMaps()
        {
            Debug.Log("Removing maps:");
            var maps = Game.Input.PlayerInput.controllers.maps.GetAllMaps();
            foreach (var map in maps)
            {
                Debug.Log($"{map.sourceMapId} {map.controllerType} {map.layoutId} {map.categoryId}");
            }

            Game.Input.PlayerInput.controllers.maps.ClearAllMaps(true);
        }

        /// <summary>
        /// Loads joystick, keyboard and mouse defaults in that order. Only the joystick result
        /// decides whether the joystick flag is persisted or the first-connection handler is
        /// subscribed.
        /// </summary>
        internal void LoadDefaultMapsFromXml()
        {
            int mapCategoryID = 0;

            bool joystickLoadSuccess = true;
            foreach (var map in Game.Input.defaultJoystickMaps)
            {
                // &= does not short-circuit, so every remaining joystick map is still added after
                // a failure, but the flag stays false. With three maps and the first failing, the
                // message is logged three times.
                joystickLoadSuccess &= Game.Input.PlayerInput.controllers.maps.AddMapFromXml(ControllerType.Joystick, mapCategoryID, map.text);
                if (!joystickLoadSuccess)
                {
                    Debug.Log("Failed to load joystick map. Joystick not connected. Will try to load maps when connecting joystick.");
                }
            }

            if (joystickLoadSuccess)
            {
                joystickInitialized = true;
                PlayerPrefs.SetInt(joystickInitPref, 1);
            }
            else
            {
                // With no joystick connected, the joystick maps are loaded later by
                // CheckForFirstJoystickConnection, once OnControllerChanged reports a Joystick.
                Game.Input.OnControllerChanged += CheckForFirstJoystickConnection;
            }

            foreach (var map in Game.Input.defaultKeyboardMaps)
            {
                if (!Game.Input.PlayerInput.controllers.maps.AddMapFromXml(ControllerType.Keyboard, mapCategoryID, map.text))
                {
                    Debug.Log($"Loading keyboard map: failure");
                }
            }
            foreach (var map in Game.Input.defaultMouseMaps)
            {
                if (!Game.Input.PlayerInput.controllers.maps.AddMapFromXml(ControllerType.Mouse, mapCategoryID, map.text))
                {
                    Debug.Log($"Loading mouse map: failure");
                }
            }
        }

        private void RemoveOldDefaultMaps()
        {
            // ToList materialises the selection before removal, so the loop does not enumerate a
            // collection it changes. Each removal is by type, category and layout.
            var maps = Game.Input.PlayerInput.controllers.maps.GetAllMaps().Where(x => x.categoryId == 0).ToList();
            foreach (var map in maps)
            {
                Game.Input.PlayerInput.controllers.maps.RemoveMap(map.controllerType, map.categoryId, map.layoutId);
            }
        }

        internal List<ControllerMap> GetDefaultUIMap()
        {
            // Union joins the category 1 maps of the three controller types and drops duplicates,
            // giving the snapshot kept in UIMaps.
            return Game.Input.PlayerInput.controllers.maps.GetMapsInCategory(ControllerType.Joystick, 0, 1)
                .Union(Game.Input.PlayerInput.controllers.maps.GetMapsInCategory(ControllerType.Keyboard, 0, 1))
                .Union(Game.Input.PlayerInput.controllers.maps.GetMapsInCategory(ControllerType.Mouse, 0, 1)).ToList();

        }

        private void SetupDefaultUIMaps()
        {
            //Apply current UI maps
            foreach (var map in UIMaps)
            {
                // Adds each snapshot map back to its own controller; every call adds the same
                // objects again.
                Game.Input.PlayerInput.controllers.maps.AddMap(map.controller, map);
            }
        }
    }

    /// <summary>
    /// Turns action bindings into icon sprites for the active controller group and hands them to
    /// the kitchen GUI tutorial as control hints.
    /// </summary>
    public class IconsManager
    {
        /// <summary>
        /// An ordinary action collects its enabled bindings for the current controller group,
        /// filtered by targetRange, and shows one sprite per match. An action listed in
        /// customIconActions shows the single configured icon from the joystick set and ignores
        /// customPrefab, customParent and spawnAsLast.
        /// </summary>
        public void ShowUIForAction(string actionName, string labelLocID, bool pressed, AxisRange targetRange = AxisRange.Full, GUIInputTutorial customPrefab = null, UnityEngine.GameObject customParent = null, bool spawnAsLast = false)
        {
            List<ActionElementMap> maps = new List<ActionElementMap>();
            List<Sprite> tutorialSprites = null;
            string targetName;

            if (!Game.Input.customIconActions.Any(i => i.Action == actionName))
            {
                switch (Game.Input.CurrentControllerType)
                {
                    case ControllerType.Joystick:
                    case ControllerType.Custom:
                        // Joystick and custom controllers are searched together, as are keyboard
                        // and mouse, so one hint can combine a mouse button with a key.
                        maps = GetActionMapsForControllerTypes(actionName, targetRange, ControllerType.Joystick, ControllerType.Custom);
                        break;
                    default:
                        maps = GetActionMapsForControllerTypes(actionName, targetRange, ControllerType.Keyboard, ControllerType.Mouse);
                        break;
                }
                // ActionNames runs twice on the same list, so the sprite lookup and the names
                // passed to the tutorial come from identical input.
                tutorialSprites = GetIconForAction(ActionNames(maps), pressed, targetRange, out targetName);
                GUIKitchen.Me.tutorial.ShowActionTutorial(ActionNames(maps), labelLocID, tutorialSprites, pressed, targetRange, customPrefab, customParent, spawnAsLast);
                return;
            }
            else
                tutorialSprites = new List<Sprite>() { GetIconForAction(actionName, targetRange, out targetName, pressed, ControllerType.Joystick) };

            // This path checks GUIKitchen.Me for null before showing the hint.
            var gui = GUIKitchen.Me;
            if (gui != null)
            {
                gui.tutorial.ShowActionTutorial(new List<string>() { actionName }, labelLocID, tutorialSprites, pressed, targetRange, customPrefab: null, customParent: null, spawnAsLast: false);
            }
        }

        /// <summary>
        /// A customIconActions entry wins when the first icon set of the given types holds its Icon
        /// key. Otherwise the element names of the action's enabled bindings are looked up in each
        /// set of TargetIcons; null when nothing matches.
        /// </summary>
        public Sprite GetIconForAction(string actionName, AxisRange targetRange, out string targetName, bool pressed, params ControllerType[] types)
        {
            var customIconAction = Game.Input.customIconActions.FirstOrDefault(i => i.Action == actionName);

            if (customIconAction != null)
            {
                // Only the first icon set whose controlType is among types is checked; if it lacks
                // the key, the binding lookup below runs as it does for any action.
                var targetIcons = Game.Input.TargetIcons.FirstOrDefault(i => types.Contains(i.controlType));
                if (targetIcons != null && targetIcons.inputIcons.ContainsKey(customIconAction.Icon))
                {
                    targetName = customIconAction.Icon;
                    return pressed ? targetIcons.inputIcons[customIconAction.Icon].Pressed : targetIcons.inputIcons[customIconAction.Icon].Normal;
                }
            }

            var maps = new List<ActionElementMap>();
            foreach (var controllerType in types)
            {
                var controllers = Game.Input.PlayerInput.controllers.Controllers.Where(x => x.type == controllerType);
                foreach (var controller in controllers)
                {
                    var allmaps = Game.Input.PlayerInput.controllers.maps.GetMaps(controller).Where(x => x.enabled == true);
                    foreach (var map in allmaps)
                    {
                        var allActions = map.ElementMapsWithAction(actionName);
                        foreach (var action in allActions)
                        {
                            maps.Add(action);
                        }
                    }
                }
            }

            var allAction = maps.Select(x => x.elementIdentifierName);
            Sprite result = null;
            // Starts as the first bound element name, or empty with no bindings, and is replaced
            // by the element that produced the sprite.
            targetName = allAction.Count() > 0 ? allAction.First() : "";
            foreach (var targetIcon in Game.Input.TargetIcons)
            {
                foreach (var action in allAction)
                {
                    if (targetIcon.inputIcons.ContainsKey(action))
                    {
                        result = pressed ? targetIcon.inputIcons[action].Pressed : targetIcon.inputIcons[action].Normal;
                        targetName = action;
                        // break leaves only the inner loop, so when several icon sets match, the
                        // last matching set in TargetIcons supplies the returned sprite and name.
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the action's element maps from every enabled map of every connected controller
        /// of the given types. Example: an axis bound to two keys yields both for Full, only the
        /// key with Positive contribution for Positive, and only the Negative one for Negative.
        /// </summary>
        private List<ActionElementMap> GetActionMapsForControllerTypes(string actionName, AxisRange targetRange, params ControllerType[] types)
        {
            var result = new List<ActionElementMap>();
            foreach (var controllerType in types)
            {
                var controllers = Game.Input.PlayerInput.controllers.Controllers.Where(x => x.type == controllerType);
                foreach (var controller in controllers)
                {
                    var allmaps = Game.Input.PlayerInput.controllers.maps.GetMaps(controller).Where(x => x.enabled == true);
                    foreach (var map in allmaps)
                    {
                        var allActions = map.ElementMapsWithAction(actionName);
                        foreach (var action in allActions)
                        {
                            if (targetRange == AxisRange.Full)
                                result.Add(action);
                            else if (targetRange == AxisRange.Positive && action.axisContribution == Pole.Positive)
                                result.Add(action);
                            else if (targetRange == AxisRange.Negative && action.axisContribution == Pole.Negative)
                                result.Add(action);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps every match: each icon set is checked against each name, so a name present in two
        /// sets adds two sprites, and targetName ends as the last matched name.
        /// </summary>
        private List<Sprite> GetIconForAction(IEnumerable<string> allActions, bool pressed, AxisRange targetRange, out string targetName)
        {
            var result = new List<Sprite>();
            targetName = allActions.Count() > 0 ? allActions.First() : "";
            foreach (var targetIcon in Game.Input.TargetIcons)
            {
                foreach (var action in allActions)
                {
                    if (targetIcon.inputIcons.ContainsKey(action))
                    {
                        result.Add(pressed ? targetIcon.inputIcons[action].Pressed : targetIcon.inputIcons[action].Normal);
                        targetName = action;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The same search as the AxisRange overload, but it filters bindings by pole and never
        /// consults customIconActions. It always returns the Normal sprite, and targetName is null
        /// rather than empty when no binding has that pole.
        /// </summary>
        public Sprite GetIconForAction(string actionName, Pole axisContribution, out string targetName, params ControllerType[] types)
        {
            var maps = new List<ActionElementMap>();
            foreach (var controllerType in types)
            {
                var controllers = Game.Input.PlayerInput.controllers.Controllers.Where(x => x.type == controllerType);
                foreach (var controller in controllers)
                {
                    var allmaps = Game.Input.PlayerInput.controllers.maps.GetMaps(controller).Where(x => x.enabled == true);
                    foreach (var map in allmaps)
                    {
                        var allActions = map.ElementMapsWithAction(actionName);
                        foreach (var action in allActions)
                        {
                            maps.Add(action);
                        }
                    }
                }
            }

            var allAction = maps.Where(x => x.axisContribution == axisContribution).Select(x => x.elementIdentifierName);
            Sprite result = null;
            targetName = allAction.FirstOrDefault();
            foreach (var targetIcon in Game.Input.TargetIcons)
            {
                foreach (var action in allAction)
                {
                    if (targetIcon.inputIcons.ContainsKey(action))
                    {
                        result = targetIcon.inputIcons[action].Normal;
                        targetName = action;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Takes a list of ActionElementMaps for all affected controllers and returns a list of strings containing 
        /// just the name of the key(s) to check for
        /// </summary>
        private List<string> ActionNames(List<ActionElementMap> actions)
        {
            // Keeps input order and count, one name per element map, so duplicate names from
            // several controllers stay in the list.
            var actionNames = new List<string>(actions.Count);

            foreach (var action in actions)
            {
                // A full-range axis binding is named by the action's descriptive name and every
                // other binding by its element identifier, so icon sets need keys of both kinds to
                // give each a sprite.
                if (action.elementType == ControllerElementType.Axis && action.axisRange == AxisRange.Full)
                {
                    actionNames.Add(action.actionDescriptiveName);
                }
                else
                {
                    actionNames.Add(action.elementIdentifierName);
                }
            }

            return actionNames;
        }
    }
}
