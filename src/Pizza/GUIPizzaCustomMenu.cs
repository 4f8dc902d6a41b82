/*
 * Builds the day's custom menu screen. When opened, it collects every order template for the
 * player's tier that the known doughs, sauces and ingredients can make, keeps one recipe button
 * per order, and moves each button between an available list and a selected list, each with its
 * own holder. Search text and the filter panel hide available buttons, and the two sort buttons
 * reorder them; every move re-sorts the button into its list, rebuilds explicit gamepad navigation
 * and re-aims the left and right select redirectors. The count header and the finalize button
 * compare the number of selected buttons with the configured minimum of dishes, and a randomly
 * drawn promoted product marks the recipes that use it. LoadRecipes must run before OpenWindow to
 * pre-select saved orders. CloseWindow stores the selected orders as the menu, and many
 * layout-dependent steps are deferred by one frame through Game.Coroutines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LanleTix;
using Button = UnityEngine.UI.Button;

namespace Pizza
{
    /// <summary>
    /// Holds the two button lists, the current search text and panel filter, and the sort
    /// direction; list moves go through HandleButtonDesiredPlace and DetermineListIndex so that
    /// list order and sibling order stay matched.
    /// </summary>
    public class GUIPizzaCustomMenu : GUIGenericWindow
    {
        /// <summary>
        /// uiElements groups the holders, header graphics and buttons of the screen, and is also
        /// handed to every recipe button through Set.
        /// </summary>
        [Header("Pizza Custom Menu view fields")]
        [SerializeField]
        private KeyUIElements uiElements;
        /// <summary>
        /// Instantiated once per acceptable order that has no button yet; later openings reuse the
        /// existing buttons.
        /// </summary>
        [SerializeField]
        private GUIPizzaCustomMenuRecipeButton recipeButtonPrefab;
        /// <summary>
        /// Interactable only while the selected list holds at least MinDishesInMenu buttons;
        /// clicking it, or the start-day gamepad action, runs CloseWindow.
        /// </summary>
        [SerializeField]
        private Button finalizeMenuButton;
        /// <summary>
        /// Filter panel whose events feed ApplyFilters and the clear-filters colour; while it is
        /// open, most focus and navigation work in this class is skipped.
        /// </summary>
        [SerializeField]
        private GUI.PizzaFilters filters;
        /// <summary>
        /// Free-text search; every change re-runs filtering through HandleTextFilterChanged, and
        /// selecting it opens the gamepad text window.
        /// </summary>
        [SerializeField]
        private TMP_InputField searchByNameInput;
        
        /// <summary>
        /// Filled in OpenWindow and used only to drop orders that PizzaHelpers.OrderIsAcceptable
        /// rejects.
        /// </summary>
        private List<int> knownDoughRecipes;
        private List<int> knownSauceRecipes;
        private List<int> knownIngredients;
        private List<global::Configuration.ProductCategory> productCategories;
        private int maxNumberOfIdenticalIngredients;

        /// <summary>
        /// Set by OpenWindow(Action) and invoked from CloseWindow before the delayed base close.
        /// </summary>
        private Action onClose;

        /// <summary>
        /// Each button is kept in exactly one of these two lists: HandleButtonDesiredPlace inserts
        /// it into one and removes it from the other, and DetermineListIndex keeps list order equal
        /// to sibling order under the matching holder, which UpdateButtonNavigation relies on.
        /// </summary>
        private List<GUIPizzaCustomMenuRecipeButton> availableRecipeButtons = new List<GUIPizzaCustomMenuRecipeButton>();
        private List<GUIPizzaCustomMenuRecipeButton> selectedRecipeButtons = new List<GUIPizzaCustomMenuRecipeButton>();
        /// <summary>
        /// Raw search text; the empty string means no text search.
        /// </summary>
        private string additionalTextFilter = String.Empty;
        /// <summary>
        /// Null means no panel filter, in which case FilterRecipes applies only the text search.
        /// </summary>
        private GUI.PizzaFilters.PizzaFilter currentFilters;
        private GUISteamGamepadInputHandler gamepadInputHandler;
        /// <summary>
        /// Created and initialised on first access, so a read through this getter never returns
        /// null; Start and OnDestroy both go through it.
        /// </summary>
        private GUISteamGamepadInputHandler GamepadInputHandler
        {
            get
            {
                if (gamepadInputHandler == null)
                {
                    gamepadInputHandler = new GUISteamGamepadInputHandler();
                    gamepadInputHandler.Init();
                }

                return gamepadInputHandler;
            }
        }

        /// <summary>
        /// Cached in Start and fetched again on a later joystick frame if the cache came back
        /// empty.
        /// </summary>
        private GUINavigationSetter[] navigationSetters;

        /// <summary>
        /// Comparers shared by full sorts, binary-search insertion and the reinsertion of
        /// deselected buttons.
        /// </summary>
        private GUIPizzaCustomMenuRecipeButtonComparerDescending recipeButtonComparerDescending = new GUIPizzaCustomMenuRecipeButtonComparerDescending();
        private GUIPizzaCustomMenuRecipeButtonComparerAscending recipeButtonComparerAscending = new GUIPizzaCustomMenuRecipeButtonComparerAscending();
        /// <summary>
        /// Picks the comparer used when a deselected button returns to the available list;
        /// OpenWindow ends with an ascending sort, which sets this to false.
        /// </summary>
        private bool sortingDescending = true;
        
        /// <summary>
        /// Orders pre-selected through LoadRecipes. CreateOrderButton puts a new button in the
        /// selected list when its OrderID is here, and CloseWindow saves these orders' IDs as the
        /// menu.
        /// </summary>
        public List<PizzaOrderTemplate> SelectedRecipes { get; private set; } = new List<PizzaOrderTemplate>();
        
        /// <summary>
        /// Serializable bundle of scene references exposed through read-only properties, except the
        /// three clear-filters colours and the no-results object, which also have public setters.
        /// </summary>
        [Serializable]
        public class KeyUIElements
        {
            [field: SerializeField]
            public GUIJoystickScrollViewUpdater SelectedRecipesScrollUpdater { get; private set; }
            [field: SerializeField]
            public GUIJoystickScrollViewUpdater AvailableRecipesScrollUpdater { get; private set; }
            
            [SerializeField]
            private GUIPizzaCustomMenuAvailableRecipes availableRecipes;
            [SerializeField]
            private GUIPizzaCustomMenuParticipationView participationView;
            [SerializeField]
            private RectTransform selectedRecipesHolder;
            [SerializeField]
            private RectTransform availableRecipesHolder;
            [SerializeField]
            private Transform menuSelection;
            [SerializeField]
            private TMP_Text promotedProductText;
            [SerializeField]
            private Image promotedProductIcon;
            [SerializeField]
            private TMP_Text selectedRecipesCountText;
            [SerializeField]
            private GameObject addRecipesHint;
            [SerializeField]
            private Image recipesCountTick;
            [SerializeField]
            private Image recipesCountHeader;
            [SerializeField]
            private Image recipesCountHeaderPointer;
            [SerializeField]
            private Sprite recipesCountNotReachedSprite;
            [SerializeField]
            private Sprite recipesCountReachedSprite;
            [SerializeField]
            private Sprite recipesCountNotReachedPointerSprite;
            [SerializeField]
            private Sprite recipesCountReachedPointerSprite;
            [SerializeField]
            private Color enabledTickColor;
            [SerializeField]
            private Color disabledTickColor;
            [SerializeField]
            private Button addAllButton;
            [SerializeField]
            private Button removeAllButton;
            /// <summary>
            /// Fallback focus target above the first button of either list, and the last fallback
            /// of SelectDefaultElement.
            /// </summary>
            [SerializeField]
            private Selectable up;
            /// <summary>
            /// Redirectors whose targets SetRedirectors points at the first visible button of a
            /// list, or at the show-filters button when both lists show nothing.
            /// </summary>
            [SerializeField]
            private GUISelectRedirector left;
            [SerializeField]
            private GUISelectRedirector right;
            /// <summary>
            /// Selected for a gamepad while the participation view is shown on a first opening.
            /// </summary>
            [field: SerializeField]
            public GameObject SelectOnOpen { get; private set; }
            
            [field: SerializeField]
            public Button SortByNameAscending { get; private set; }
            [field: SerializeField]
            public Button SortByNameDescending { get; private set; }
            [field: SerializeField]
            public Button ClearFiltersButton { get; private set; }
            [field: SerializeField]
            public Image ClearFiltersImage { get; private set; }
            [field: SerializeField]
            public Button ShowFiltersButton { get; private set; }
            [field: SerializeField]
            public Color DisabledClearFiltersButtonColor { get; set; }
            [field: SerializeField]
            public Color EnabledClearFiltersButtonColor { get; set; }
            [field: SerializeField]
            public Color SelectedClearFiltersButtonColor { get; set; }
            [field: SerializeField]
            public GameObject NoResultsFoundInfo { get; set; }

            public GUIPizzaCustomMenuAvailableRecipes AvailableRecipes
            {
                get { return availableRecipes; }
            }

            public RectTransform AvailableRecipesHolder
            {
                get { return availableRecipesHolder; }
            }

            public RectTransform SelectedRecipesHolder
            {
                get { return selectedRecipesHolder; }
            }

            public GUIPizzaCustomMenuParticipationView ParticipationView
            {
                get { return participationView; }
            }

            public Transform MenuSelection
            {
                get { return menuSelection; }
            }

            public TMP_Text PromotedProductText
            {
                get { return promotedProductText; }
            }

            public Image PromotedProductIcon
            {
                get { return promotedProductIcon; }
            }

            public TMP_Text SelectedRecipesCountText
            {
                get { return selectedRecipesCountText; }
            }

            public GameObject AddRecipesHint
            {
                get { return addRecipesHint; }
            }

            public Image RecipesCountTick
            {
                get { return recipesCountTick; }
            }

            public Image RecipesCountHeader
            {
                get { return recipesCountHeader; }
            }

            public Image RecipesCountHeaderPointer
            {
                get { return recipesCountHeaderPointer; }
            }

            public Sprite RecipesCountNotReachedSprite
            {
                get { return recipesCountNotReachedSprite; }
            }

            public Sprite RecipesCountReachedSprite
            {
                get { return recipesCountReachedSprite; }
            }

            public Sprite RecipesCountNotReachedPointerSprite
            {
                get { return recipesCountNotReachedPointerSprite; }
            }

            public Sprite RecipesCountReachedPointerSprite
            {
                get { return recipesCountReachedPointerSprite; }
            }

            public Color EnabledTickColor
            {
                get { return enabledTickColor; }
            }

            public Color DisabledTickColor
            {
                get { return disabledTickColor; }
            }

            public Button RemoveAllButton
            {
                get { return removeAllButton; }
            }

            public Button AddAllButton
            {
                get { return addAllButton; }
            }

            public Selectable Up
            {
                get { return up; }
            }

            public GUISelectRedirector Right
            {
                get { return right; }
            }

            public GUISelectRedirector Left
            {
                get { return left; }
            }
        }

        /// <summary>
        /// Set from outside this class; while true, ChangeClearFiltersImageColor uses the selected
        /// colour whatever the filter state.
        /// </summary>
        public bool IsClearFiltersSelected { get; set; }
        /// <summary>
        /// Looked up lazily; it stays null while the pizza service is missing and is looked up
        /// again on the next read.
        /// </summary>
        private PizzaRecipesManager RecipesManager
        {
            get
            {
                if (recipesManager == null)
                {
                    recipesManager = Game.Services.GetService<PizzaService>()?.RecipesManager;
                }

                return recipesManager;
            }
        }
        private PizzaRecipesManager recipesManager;

        /// <summary>
        /// Reads the tier from the pizza service on every access.
        /// </summary>
        private int playerTier
        {
            get { return Game.Services.GetService<PizzaService>().PlayerStats.GetPlayerTier(); }
        }

        /// <summary>
        /// True when search or filters have hidden every available button, or when the list is
        /// empty; drives the no-results info and the default focus.
        /// </summary>
        private bool noActiveAvailableButtons
        {
            get
            {
                return availableRecipeButtons.None(x => x.gameObject.activeSelf);
            }
        }

        /// <summary>
        /// Same test for the selected list.
        /// </summary>
        private bool noActiveSelectedButtons
        {
            get
            {
                return selectedRecipeButtons.None(x => x.gameObject.activeSelf);
            }
        }

        protected override bool ShouldHideCursorForJoystick { get { return true; } }

        /// <summary>
        /// Wires the button, filter-panel and text-input handlers once; each subscription made here
        /// is removed again in OnDestroy.
        /// </summary>
        private void Start()
        {
            GamepadInputHandler.Init();

            uiElements.AddAllButton.onClick.AddListener(AddAllRecipes);
            uiElements.RemoveAllButton.onClick.AddListener(RemoveAllRecipes);
            finalizeMenuButton.onClick.AddListener(CloseWindow);
            uiElements.ShowFiltersButton.onClick.AddListener(filters.Show);
            uiElements.SortByNameAscending.onClick.AddListener(SortButtonsByNameAscending);
            uiElements.SortByNameDescending.onClick.AddListener(SortButtonsByNameDescending);
            uiElements.ClearFiltersButton.onClick.AddListener(DelayResettingFilters);

            if (filters.IsNotNull())
            {
                filters.OnFiltersSelected += ApplyFilters;
                // Delegates run in subscription order, so after the panel applies its filters it
                // is hidden first and then filtering is redone with the stored filter.
                filters.AfterApplyFilterCallback += filters.Hide;
                filters.AfterApplyFilterCallback += FiltersAfterApplyFilterCallback;
                filters.OnFiltersReset += ChangeClearFiltersImageColor;
                // Closing the panel returns gamepad focus to the default element.
                filters.OnWindowClose += SelectDefaultElement;
            }

            if (searchByNameInput != null)
            {
                searchByNameInput.onValueChanged.AddListener(HandleTextFilterChanged);
                // The gamepad text window's result comes back through WindowClosed to
                // OnGamepadInputReceived.
                searchByNameInput.onSelect.AddListener(GamepadInputHandler.OpenWindow);
            }

            if (GamepadInputHandler != null)
            {
                GamepadInputHandler.WindowClosed += OnGamepadInputReceived;
            }

            navigationSetters = GetComponentsInChildren<GUINavigationSetter>();
        }

        /// <summary>
        /// Copies the gamepad-entered text into the search field. Setting TMP_InputField.text to a
        /// new value raises onValueChanged, so HandleTextFilterChanged runs from here. Text is
        /// ignored while the filter panel is open.
        /// </summary>
        private void OnGamepadInputReceived(string desiredText)
        {
            if (filters.IsOpen)
            {
                return;
            }

            searchByNameInput.text = desiredText;
        }

        /// <summary>
        /// Runs after the panel has applied its filters and hidden itself; re-filters with the
        /// stored filter and refreshes the add-all button.
        /// </summary>
        private void FiltersAfterApplyFilterCallback()
        {
            ApplyFilters(currentFilters);
            UpdateAddButtonInteractability();
        }

        /// <summary>
        /// Calls the panel's RemoveAllFilters on the next frame rather than inside the click
        /// handler.
        /// </summary>
        private void DelayResettingFilters()
        {
            Game.Coroutines.StartWaitForNextFrame(filters.RemoveAllFilters);
        }

        /// <summary>
        /// Three states: the selected colour while IsClearFiltersSelected is true, the enabled
        /// colour while the stored filter reports IsFiltering, and the disabled colour otherwise,
        /// including when no filter is stored.
        /// </summary>
        public void ChangeClearFiltersImageColor()
        {
            if (IsClearFiltersSelected)
            {
                uiElements.ClearFiltersImage.color = uiElements.SelectedClearFiltersButtonColor;
            }
            else
            {
                uiElements.ClearFiltersImage.color = currentFilters != null && currentFilters.IsFiltering == true
                    ? uiElements.EnabledClearFiltersButtonColor
                    : uiElements.DisabledClearFiltersButtonColor;   
            }
        }

        /// <summary>
        /// Stores the new text and re-filters with the current panel filter, so text search and
        /// panel filters always combine.
        /// </summary>
        private void HandleTextFilterChanged(string receivedValue)
        {
            additionalTextFilter = receivedValue;
            ApplyFilters(currentFilters);
            UpdateAddButtonInteractability();
        }

        /// <summary>
        /// Single entry point for a new filter: store it, then filter. Passing null switches
        /// FilterRecipes to text-only filtering.
        /// </summary>
        private void ApplyFilters(GUI.PizzaFilters.PizzaFilter desiredFilters)
        {
            currentFilters = desiredFilters;
            FilterRecipes();
        }

        private void Update()
        {
            TryHandleGamepadNavigation();
        }

        /// <summary>
        /// Per-frame gamepad work, done only under joystick control and with the filter panel
        /// closed: keep both scroll views following focus, refresh the navigation setters, and
        /// handle the add-all, remove-all and start-day actions.
        /// </summary>
        private void TryHandleGamepadNavigation()
        {
            if (!Game.Input.JoystickControl)
            {
                return;
            }
            
            if (filters.IsOpen)
            {
                return;
            }

            CheckCursor(true);
            
            // Both scroll updaters are handed the current buttons of each list on every frame.
            uiElements.SelectedRecipesScrollUpdater.Update(selectedRecipeButtons.Select(x => x.gameObject));
            uiElements.AvailableRecipesScrollUpdater.Update(availableRecipeButtons.Select(x => x.gameObject));
            
            if (navigationSetters.Length == 0)
            {
                navigationSetters = GetComponentsInChildren<GUINavigationSetter>();
            }

            foreach (var navigationSetter in navigationSetters)
            {
                navigationSetter.UpdateNavigation();
            }

            // Each shortcut acts only when its list holds buttons, and both can fire in the same
            // frame.
            if (availableRecipeButtons.Count > 0 && Game.Input.RecipeMenuAddAllRecipes.GetButtonDown())
            {
                AddAllRecipes();
            }

            if (selectedRecipeButtons.Count > 0 &&  Game.Input.RecipeMenuRemoveAllRecipes.GetButtonDown())
            {
                RemoveAllRecipes();
            }
            
            // Start-day is accepted only while the finalize button is interactable, that is, once
            // enough dishes are selected.
            if (!finalizeMenuButton.interactable)
            {
                return;
            }

            if (Game.Input.RecipeMenuStartDay.GetButtonDown())
            {
                // Invoking onClick runs the same listeners as a real click, CloseWindow among
                // them.
                finalizeMenuButton.onClick?.Invoke();
            }
        }

        /// <summary>
        /// Clicks every visible available button and leaves hidden ones in place. The loop runs
        /// from the end because the handlers wired in OpenWindow can move a clicked button out of
        /// this list, and a backward index stays valid after the current element is removed.
        /// </summary>
        private void AddAllRecipes()
        {
            for (int i = availableRecipeButtons.Count - 1; i >= 0; i--)
            {
                if (availableRecipeButtons[i].gameObject.activeSelf)
                {
                    availableRecipeButtons[i].ButtonClicked();
                }
            }
        }

        /// <summary>
        /// Clicks every selected button, from the end for the same reason as AddAllRecipes, then
        /// re-filters so the returned buttons respect the current search and filter.
        /// </summary>
        private void RemoveAllRecipes()
        {
            for (int i = selectedRecipeButtons.Count - 1; i >= 0; i--)
            {
                selectedRecipeButtons[i].ButtonClicked();
            }
            
            ApplyFilters(currentFilters);
        }

        /// <summary>
        /// Listening to controller changes is tied to the enabled state, so a disabled window
        /// ignores device switches.
        /// </summary>
        private void OnEnable()
        {
            Game.Input.OnControllerChanged += OnControllerChanged;
        }

        private void OnDisable()
        {
            Game.Input.OnControllerChanged -= OnControllerChanged;
        }

        /// <summary>
        /// Switching to a joystick moves focus to the default element; switching to any other
        /// device clears the UI selection.
        /// </summary>
        private void OnControllerChanged(ControllerType controllerType)
        {
            if (controllerType == ControllerType.Joystick)
            {
                SelectDefaultElement();
            }
            else
            {
                EventSystem.current.SetSelectedGameObject(null);
            }

            CheckCursor(true);
        }
        
        /// <summary>
        /// Chooses the gamepad focus. Under joystick control with both lists showing nothing, it is
        /// the show-filters button; otherwise the first visible available button, then the first
        /// visible selected button, then Up. Does nothing while the filter panel is open.
        /// </summary>
        private void SelectDefaultElement()
        {
            if (filters.IsOpen)
            {
                return;
            }
            
            Selectable desiredSelectable = null;

            if (Game.Input.JoystickControl && noActiveAvailableButtons && noActiveSelectedButtons)
            {
                desiredSelectable = uiElements.ShowFiltersButton;
            }
            else
            {
                // FirstOrDefault returns a null reference when nothing matches, so the ?? chain
                // moves on to the next candidate.
                desiredSelectable = availableRecipeButtons.FirstOrDefault(x => x.gameObject.activeSelf) ??
                                    selectedRecipeButtons.FirstOrDefault(x => x.gameObject.activeSelf) ?? uiElements.Up;
            }
            
            EventSystem.current.SetSelectedGameObject(desiredSelectable.gameObject);
        }

        /// <summary>
        /// Undoes every subscription made in Start, clears the RecipeSelected and RecipeDeselected
        /// events on the buttons of the available list, and empties SelectedRecipes.
        /// </summary>
        protected override void OnDestroy()
        {
            GamepadInputHandler.Deinit();

            foreach (var recipe in availableRecipeButtons)
            {
                recipe.RecipeSelected = null;
                recipe.RecipeDeselected = null;
            }
            SelectedRecipes.Clear();

            uiElements.AddAllButton.onClick.RemoveListener(AddAllRecipes);
            uiElements.RemoveAllButton.onClick.RemoveListener(RemoveAllRecipes);
            finalizeMenuButton.onClick.RemoveListener(CloseWindow);
            uiElements.ShowFiltersButton.onClick.RemoveListener(filters.Show);
            uiElements.SortByNameAscending.onClick.RemoveListener(SortButtonsByNameAscending);
            uiElements.SortByNameDescending.onClick.RemoveListener(SortButtonsByNameDescending);
            uiElements.ClearFiltersButton.onClick.RemoveListener(DelayResettingFilters);
            
            if (filters.IsNotNull())
            {
                filters.OnFiltersSelected -= ApplyFilters;
                filters.AfterApplyFilterCallback -= filters.Hide;
                filters.OnFiltersReset -= ChangeClearFiltersImageColor;
                filters.AfterApplyFilterCallback -= FiltersAfterApplyFilterCallback;
                filters.OnWindowClose -= SelectDefaultElement;
            }

            if (searchByNameInput.IsNotNull())
            {
                searchByNameInput.onValueChanged.RemoveListener(HandleTextFilterChanged);

                if (GamepadInputHandler.IsNotNull())
                {
                    searchByNameInput.onSelect.RemoveListener(GamepadInputHandler.OpenWindow);
                }
            }

            if (GamepadInputHandler != null)
            {
                GamepadInputHandler.WindowClosed -= OnGamepadInputReceived;
            }
            
            base.OnDestroy();
        }

        /// <summary>
        /// Activates the object before opening, so Unity's OnEnable runs first and
        /// controller-change listening is active, then stores the close callback.
        /// </summary>
        public void OpenWindow(Action desiredOnClose)
        {
            gameObject.SetActive(true);

            onClose = desiredOnClose;
            OpenWindow();
        }

        /// <summary>
        /// Opening sequence: reset the finalize state, handle the first-time participation prompt,
        /// create buttons for new acceptable orders, draw and mark the promoted product, refresh
        /// the counter, filter and sort, then place every button and set focus. Without the pizza
        /// service it logs and returns before base.OpenWindow.
        /// </summary>
        public override void OpenWindow()
        {
            if (!Game.Services.TryGetService<PizzaService>(out var pizzaService))
            {
                Debug.LogError("Service was unobtainable, early return");
                return;
            }
            
            // Sets finalize interactability from the selected list as it stands from earlier
            // openings; the arguments are not used.
            FinalizeMenuButtonInteractabilityCheck(null, false);
            // Marks menu picking as in progress; CloseWindow marks it finished again.
            pizzaService.CustomMenuService.MenuItemsManager.SetIsPickingMenuFinished(false);
            
            // The participation view is closed first, so it shows only while the introduction has
            // not happened yet.
            uiElements.ParticipationView.CloseWindow();
            if (!pizzaService.CustomMenuService.WasAlreadyIntroduced)
            {
                uiElements.ParticipationView.OpenWindow();
                uiElements.MenuSelection.gameObject.SetActive(false);

                if (Game.Input.JoystickControl)
                {
                    EventSystem.current.SetSelectedGameObject(uiElements.SelectOnOpen);
                }
                
                // One-shot handler: it clears OnParticipateDecision after running, so handlers do
                // not pile up across openings. Accepting reveals the menu and focuses it a frame
                // later; declining finishes picking, disables the custom menu and closes the
                // window.
                uiElements.ParticipationView.OnParticipateDecision += result =>
                {
                    if (result)
                    {
                        uiElements.MenuSelection.gameObject.SetActive(true);

                        if (Game.Input.JoystickControl)
                        {
                            Game.Coroutines.StartWaitForNextFrame(SelectDefaultElement);
                        }
                    }
                    else
                    {
                        pizzaService.CustomMenuService.MenuItemsManager.SetIsPickingMenuFinished(true);
                        pizzaService.CustomMenuService.SetIsMenuEnabled(false);
                        CloseWindow();
                    }
                    
                    uiElements.ParticipationView.OnParticipateDecision = null;
                };

                // Recorded as introduced straight away, before the player answers.
                pizzaService.CustomMenuService.SetWasAlreadyIntroduced(true);
            }
            else
            {
                pizzaService.CustomMenuService.SetWasAlreadyIntroduced(true);
                uiElements.MenuSelection.gameObject.SetActive(true);
            }
            
            // All orders for the player's tier, ordered by their localised name.
            var sortedOrders = Game.Configurations.Pizza.Orders.GetAllOrdersForTier(playerTier)
                .OrderBy(x => Localization.Get(x.LocalizationId)).ToList();
            
            knownDoughRecipes = RecipesManager.GetKnownAndUsableDoughRecipes();
            knownSauceRecipes = RecipesManager.GetKnownAndUsableSauceRecipes();
            knownIngredients = PizzaProductsManager.Me.GetAvailableAndUsableProductsIDs();
            productCategories = Game.Configurations.Common.Products.GetProductsCategoriesByContent(PizzaOrderTemplate.productCategoriesContents);
            maxNumberOfIdenticalIngredients = Game.Configurations.Pizza.Constants.PizzaOrdersConstants.MaxNumberOfIdenticalIngredients;

            // Drops orders that PizzaHelpers.OrderIsAcceptable rejects, given the doughs, sauces,
            // ingredients, categories and identical-ingredient limit gathered above.
            sortedOrders.RemoveAll(o => !PizzaHelpers.OrderIsAcceptable(o, knownDoughRecipes, knownSauceRecipes, knownIngredients, productCategories, maxNumberOfIdenticalIngredients));

            for (int i = 0; i < sortedOrders.Count; i++)
            {
                var orderTemplate = sortedOrders[i];

                // A button with this OrderID already exists from an earlier opening; reusing it
                // keeps its state and avoids subscribing its handlers twice.
                if (TryGetMatchingButton(orderTemplate, out var button))
                {
                    continue;
                }

                button = CreateOrderButton(orderTemplate);
                // RecipeSelected subscribers run in this order: the available-recipes view, the
                // move between lists, the finalize check, then the counter refresh.
                button.RecipeSelected += uiElements.AvailableRecipes.RecipeClicked;
                    
                button.RecipeSelected += HandleButtonDesiredPlace;
                button.RecipeSelected += FinalizeMenuButtonInteractabilityCheck;
                button.RecipeSelected += OnSelectedRecipesCountChange;

                // The lambda captures this iteration's button. On deselection the button is
                // re-filtered against the text and the panel filter, reinserted into the available
                // list with the comparer for the current sort direction, and the redirectors are
                // updated.
                button.RecipeDeselected += () =>
                {
                    BasicButtonFilter(button);
                    AdvancedFilterButton(button);
                    
                    if (sortingDescending)
                    {
                        DetermineListIndex(availableRecipeButtons, button, recipeButtonComparerDescending);
                    }
                    else
                    {
                        DetermineListIndex(availableRecipeButtons, button, recipeButtonComparerAscending);
                    }
                        
                    SetRedirectors();
                };
            }
            
            // Cleared before the localised name is appended, so a reopened window shows one
            // product name only.
            uiElements.PromotedProductText.text = String.Empty;
            // A new promoted product is drawn on every opening.
            var promotedProductID = pizzaService.CustomMenuService.MenuItemsManager.DrawRandomPromotedProducts();
            uiElements.PromotedProductText.text += Localization.Get("product_" + promotedProductID);

            uiElements.PromotedProductIcon.sprite = Game.Configurations.Common.Products.GetProductByID(promotedProductID).icon;

            var pizzaConfig = Game.Configurations.Pizza;
            
            // Snapshot of both lists, used for promotion marking and then for placement in reverse
            // order below.
            var allRecipes = availableRecipeButtons.Concat(selectedRecipeButtons).ToList();
            foreach (var recipeButton in allRecipes)
            {
                var requiredIngredients = GUIPizzaCustomMenuRecipeButton.RetrieveRequiredIngredients(recipeButton.OrderTemplate);
                var requiredIngredientsIDs = requiredIngredients.Select(requiredIngredient => requiredIngredient.id).ToList();

                var isPromoted = false;
                
                // A recipe counts as promoted when it needs one of the alternative product IDs
                // listed in the promoted product's sliced-product entry; with alternatives 40 and
                // 41, for example, a recipe needing 41 is promoted. The promoted ID itself is not
                // compared, and when it has no sliced entry no recipe is marked.
                var slicedProducts = pizzaConfig.SlicedProducts.ReadOnlySlicedProductsCollection;
                var promotedProduct = slicedProducts.FirstOrDefault(x => x.ProductID == promotedProductID);
                var promotedProductAlternativesIDs = promotedProduct?.SlicedProductData.Select(y => y.ProductID).ToList();
                
                if (promotedProductAlternativesIDs != null)
                {
                    foreach (var promotedProductAlternativeID in promotedProductAlternativesIDs)
                    {
                        if (slicedProducts.Any(x => requiredIngredientsIDs.Contains(promotedProductAlternativeID)))
                        {
                            isPromoted = true;
                        }
                    }
                }

                recipeButton.SetIsRecipePromoted(isPromoted);
            }
            
            // Refreshes the counter, hint and header for buttons pre-selected from
            // SelectedRecipes.
            OnSelectedRecipesCountChange(null, false);
            
            // Filtering runs now, and the ascending sort runs on the next frame.
            FilterRecipes();
            SortButtonsByNameAscending();
            
            // Each button is placed now and again on the next frame, walking the snapshot
            // backwards.
            for (int i = allRecipes.Count() - 1; i >= 0; i--)
            {
                var recipeButton = allRecipes[i];
                HandleButtonDesiredPlace(recipeButton, recipeButton.IsSelected);
                Game.Coroutines.StartWaitForNextFrame(()=>HandleButtonDesiredPlace(recipeButton, recipeButton.IsSelected));
            }
            
            if (Game.Input.JoystickControl)
            {
                SelectDefaultElement();
                CheckCursor(true);
            }
            
            base.OpenWindow();
        }

        /// <summary>
        /// Deferred one frame: sorts the available list ascending, records the direction, re-places
        /// each button with that comparer so that list, sibling order and navigation agree, then
        /// updates the redirectors.
        /// </summary>
        private void SortButtonsByNameAscending()
        {
            Game.Coroutines.StartWaitForNextFrame(() =>
            {
                    availableRecipeButtons.Sort(recipeButtonComparerAscending);
                    sortingDescending = false;

                    for (int i = availableRecipeButtons.Count() - 1; i >= 0; i--)
                    {
                        var button = availableRecipeButtons[i];
                        HandleButtonDesiredPlace(button, button.IsSelected, recipeButtonComparerAscending);
                    }

                    SetRedirectors();
                }
            );
        }

        /// <summary>
        /// Descending counterpart of SortButtonsByNameAscending, which sets sortingDescending back
        /// to true.
        /// </summary>
        private void SortButtonsByNameDescending()
        {
            Game.Coroutines.StartWaitForNextFrame(() =>
                {
                    availableRecipeButtons.Sort(recipeButtonComparerDescending);
                    sortingDescending = true;

                    for (int i = availableRecipeButtons.Count() - 1; i >= 0; i--)
                    {
                        var button = availableRecipeButtons[i];
                        HandleButtonDesiredPlace(button, button.IsSelected, recipeButtonComparerDescending);
                    }

                    SetRedirectors();
                }
            );
        }

        /// <summary>
        /// Two-argument form matching the RecipeSelected signature; DetermineListIndex then falls
        /// back to the ascending comparer.
        /// </summary>
        private void HandleButtonDesiredPlace(GUIPizzaCustomMenuRecipeButton recipeButton, bool isSelected)
        {
            HandleButtonDesiredPlace(recipeButton, isSelected, null);
        }

        /// <summary>
        /// Moves a button into the list for its state: isSelected true puts it in the selected list
        /// and removes it from the available one, false does the reverse, and a button already in
        /// the target list is only re-sorted. Navigation is then rebuilt for all buttons, and focus
        /// moves only under joystick control with the panel closed.
        /// </summary>
        private void HandleButtonDesiredPlace(GUIPizzaCustomMenuRecipeButton recipeButton, bool isSelected, IComparer<GUIPizzaCustomMenuRecipeButton> comparer = null)
        {
            var (listCurrentlyContaining, opposingList) = isSelected
                ? (selectedRecipeButtons, availableRecipeButtons)
                : (availableRecipeButtons, selectedRecipeButtons);

            DetermineListIndex(listCurrentlyContaining, recipeButton, comparer);
            // oldIndex is the button's position among the visible buttons of the list it left, or
            // -1 when it was not there.
            RemoveFromOldList(opposingList, recipeButton, out var oldIndex);

            foreach (var button in availableRecipeButtons.Union(selectedRecipeButtons))
            {
                UpdateButtonNavigation(button);
            }
            
            var removedRecipesList = opposingList.FindAll(x => x.gameObject.activeSelf);
            var elementJustRemoved = oldIndex <= removedRecipesList.Count + 1 && removedRecipesList.Count > 0;

            if (!Game.Input.JoystickControl || filters.IsOpen)
            {
                return;
            }

            // Focus stays in the old list at the same position, or on its new last button when the
            // removed one was last. With 4 visible buttons and index 3 removed, 3 remain and focus
            // goes to index 2; with index 1 removed, it goes to the button now at index 1.
            if (oldIndex >= 0 & elementJustRemoved)
            {
                var indexToSet = oldIndex < removedRecipesList.Count
                    ? oldIndex
                    : oldIndex - 1;

                EventSystem.current.SetSelectedGameObject(removedRecipesList[indexToSet].gameObject);
            }
            else
            {
                // Clearing first makes the next selection register even if the same object was
                // already selected; focus then goes to the first visible button of the list the
                // button now belongs to.
                EventSystem.current.SetSelectedGameObject(null); 
                
                EventSystem.current.SetSelectedGameObject(listCurrentlyContaining
                    .FirstOrDefault(x => x.gameObject.activeSelf)?.gameObject);
            }
        }

        /// <summary>
        /// Finds the sorted position by binary search over the visible buttons only, which needs
        /// them already in comparer order. A negative result is the complement of the insertion
        /// point: visible [A, C, E] searched for B gives -2, so index 1. That index is used in the
        /// whole list and as the sibling index, and the button's own entry is removed first so it
        /// appears only once.
        /// </summary>
        private void DetermineListIndex(List<GUIPizzaCustomMenuRecipeButton> targetList,
            GUIPizzaCustomMenuRecipeButton recipeButton, IComparer<GUIPizzaCustomMenuRecipeButton> comparer = null)
        {
            var potentialIndex = targetList.FindAll(x => x.gameObject.activeSelf)
                .BinarySearch(recipeButton, comparer ?? recipeButtonComparerAscending);
            
            var indexOfRecipe = potentialIndex < 0 ? ~potentialIndex : potentialIndex;

            targetList.Remove(recipeButton);

            // Insert accepts an index up to Count; anything beyond that is appended instead.
            if (indexOfRecipe > targetList.Count)
            {
                targetList.Add(recipeButton);
            }
            else
            {
                targetList.Insert(indexOfRecipe, recipeButton);
            }

            recipeButton.transform.SetSiblingIndex(indexOfRecipe);
        }

        /// <summary>
        /// Applies the text search and panel filter to the available buttons only and shows the
        /// no-results info when nothing is visible while a search or filter is in use. It then
        /// re-places the visible buttons and, unless the panel is open, updates the redirectors and
        /// joystick focus on the next frame. With no panel filter, only the text search applies.
        /// </summary>
        private void FilterRecipes()
        {
            if (currentFilters == null)
            {
                foreach (var recipeButton in availableRecipeButtons)
                {
                    BasicButtonFilter(recipeButton);
                }
                
                // In this branch currentFilters is null, so only non-empty search text can show
                // the no-results info.
                uiElements.NoResultsFoundInfo.SetActive(noActiveAvailableButtons && (currentFilters != null || !additionalTextFilter.Equals(String.Empty)));

                var activeAvailableButtons = availableRecipeButtons.Where(x => x.gameObject.activeSelf).ToList();
                for (int i = activeAvailableButtons.Count() - 1; i >= 0; i--)
                {
                    var button = activeAvailableButtons[i];
                    HandleButtonDesiredPlace(button, button.IsSelected);
                }

                if (filters.IsOpen)
                {
                    return;
                }
                
                Game.Coroutines.StartWaitForNextFrame(SetRedirectors);

                if (Game.Input.JoystickControl)
                {
                    Game.Coroutines.StartWaitForNextFrame(SelectDefaultElement);
                }
                
                return;
            }

            foreach (var recipeButton in availableRecipeButtons)
            {
                AdvancedFilterButton(recipeButton);
            }

            // The clear-filters colour follows the newly stored filter.
            ChangeClearFiltersImageColor();
            uiElements.NoResultsFoundInfo.SetActive(noActiveAvailableButtons && (currentFilters != null || !additionalTextFilter.Equals(String.Empty)));
            
            var availableButtons = availableRecipeButtons.Where(x => x.gameObject.activeSelf).ToList();
            for (int i = availableButtons.Count() - 1; i >= 0; i--)
            {
                var button = availableButtons[i];
                HandleButtonDesiredPlace(button, button.IsSelected);
            }

            if (filters.IsOpen)
            {
                return;
            }
            
            Game.Coroutines.StartWaitForNextFrame(SetRedirectors);
            
            if (Game.Input.JoystickControl)
            {
                Game.Coroutines.StartWaitForNextFrame(SelectDefaultElement);
            }
        }

        /// <summary>
        /// Text-only visibility: every button is shown while the search text is empty, otherwise
        /// only those matching all search keys.
        /// </summary>
        private void BasicButtonFilter(GUIPizzaCustomMenuRecipeButton menuRecipeButton)
        {
            if (additionalTextFilter.Equals(String.Empty))
            {
                menuRecipeButton.gameObject.SetActive(true);
                return;
            }

            var searchMatch = DoesElementMatchSearch(menuRecipeButton.OrderTemplate, GetSearchKeys());
            menuRecipeButton.gameObject.SetActive(searchMatch);
        }

        /// <summary>
        /// Combined visibility for a panel filter, where each criterion applies only when set.
        /// Dough and sauce require the recipe to accept the chosen recipe ID; ingredients require
        /// at least one chosen ID among the recipe's ingredients, not all of them; text requires
        /// every key to match. The button is shown only when all applied criteria hold, and is left
        /// as it is when no filter is stored.
        /// </summary>
        private void AdvancedFilterButton(GUIPizzaCustomMenuRecipeButton menuRecipeButton)
        {
            if (currentFilters == null)
            {
                return;
            }

            bool hasSearchText = !additionalTextFilter.Equals(String.Empty);
            bool hasDoughFilter = currentFilters.DoughRecipe != null;
            bool hasSauceFilter = currentFilters.SauceRecipe != null;
            bool hasIngredientsFilter = currentFilters.IngredientIDs != null && currentFilters.IngredientIDs.Count > 0;
            
            bool toBeActive = true;
            bool doughCondition = true; 
            bool sauceCondition = true; 
            bool ingredientsCondition = true;
            bool searchCondition = true;
   
            if (hasDoughFilter && menuRecipeButton.OrderTemplate.AcceptableDoughRecipes.None(x => x == currentFilters.DoughRecipe.ID))
            {
                doughCondition = false;
            }

            if (hasSauceFilter && menuRecipeButton.OrderTemplate.AcceptableSauceRecipes.None(x => x == currentFilters.SauceRecipe.ID))
            {
                sauceCondition = false;
            }

            if (hasIngredientsFilter && menuRecipeButton.OrderTemplate.IngredientsIDs.None(x => currentFilters.IngredientIDs.Contains(x)))
            {
                ingredientsCondition = false;
            }

            if (hasSearchText)
            {
                searchCondition = DoesElementMatchSearch(menuRecipeButton.OrderTemplate, GetSearchKeys());
            }
            
            toBeActive = doughCondition && sauceCondition && ingredientsCondition && searchCondition;
            menuRecipeButton.gameObject.SetActive(toBeActive);
        }
        
        /// <summary>
        /// Every key must appear as a substring of either the lowercase localised recipe name or a
        /// lowercase localised product-group name of one of its ingredients, and different keys may
        /// match in different places. For example, "ham chee" matches a recipe whose name contains
        /// "ham" and one of whose ingredient groups contains "chee". No keys, as with text made
        /// only of spaces, matches every recipe.
        /// </summary>
        private bool DoesElementMatchSearch(PizzaOrderTemplate targetOrderTemplate, IReadOnlyList<string> searchKeys)
        {
            if (searchKeys.Count() == 0)
            {
                return true;
            }
            
            for (int i = 0; i < searchKeys.Count; i++)
            {
                var stringKey = searchKeys[i];

                bool translatedNameMatch = Localization.Get(targetOrderTemplate.LocalizationId)
                    .ToLowerInvariant().Contains(stringKey);
                bool ingredientTranslationNameMatch = AnyTranslatedNeededProductContainsString(
                    targetOrderTemplate, stringKey);

                if (translatedNameMatch == false && ingredientTranslationNameMatch == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares against the localised group name of each ingredient, looked up through
        /// ProductsManager, not the product's own name; both sides are lowercase invariant.
        /// </summary>
        private bool AnyTranslatedNeededProductContainsString(PizzaOrderTemplate targetOrderTemplate, string searchKey)
        {
            var requiredIngredientsIDs = targetOrderTemplate.IngredientsIDs;

            List<string> productGroupsNames = new List<string>();
            
            for (int i = 0; i < requiredIngredientsIDs.Count; i++)
            {
                var ingredientID = requiredIngredientsIDs[i];
                var translation = Localization.Get(ProductsManager.Me.GetProductGroup(ingredientID));
                productGroupsNames.Add(translation.ToLowerInvariant());
            }

            for (int i = 0; i < productGroupsNames.Count; i++)
            {
                if (productGroupsNames[i].Contains(searchKey))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Splits on single spaces, drops the empty pieces that repeated or edge spaces produce,
        /// and lowercases the rest, so "  Ham  Olive" gives ["ham", "olive"].
        /// </summary>
        private List<string> GetSearchKeys()
        {
            List<string> keys = new List<string>(additionalTextFilter.Split(' '));

            for (int i = 0; i < keys.Count; i++)
            {
                if (string.IsNullOrWhiteSpace(keys[i]))
                {
                    keys.RemoveAt(i);
                    // Step back so the element shifted into this slot is checked too.
                    i--;
                }
                else
                {
                    keys[i] = keys[i].ToLowerInvariant();
                }
            }

            return keys;
        }

        /// <summary>
        /// oldIndex is taken among visible buttons before removal, the same index space
        /// HandleButtonDesiredPlace uses to refocus; it is -1 when the button is absent or hidden.
        /// </summary>
        private void RemoveFromOldList(List<GUIPizzaCustomMenuRecipeButton> targetList, GUIPizzaCustomMenuRecipeButton recipeButton, out int oldIndex)
        {
            var activeButtonsList = targetList.FindAll(x => x.gameObject.activeSelf);
            oldIndex = activeButtonsList.IndexOf(recipeButton);
            targetList.Remove(recipeButton);
        }

        /// <summary>
        /// Gives a button explicit navigation. Up and down go to its neighbours among the visible
        /// children of its holder, found from its index among the visible buttons of its list. Left
        /// is offered only from available buttons while some selected button is visible, and right
        /// only from selected buttons while some available button is visible; both go through the
        /// redirectors aimed by SetRedirectors.
        /// </summary>
        private void UpdateButtonNavigation(GUIPizzaCustomMenuRecipeButton matchingButton)
        {
            Selectable up, down;
            if (matchingButton.IsSelected)
            {
                int selectedIndex = selectedRecipeButtons.Where(x => x.gameObject.activeSelf).ToList().IndexOf(matchingButton);
                up = PickAppropriateSelectable(uiElements.SelectedRecipesHolder, selectedIndex, true);
                down = PickAppropriateSelectable(uiElements.SelectedRecipesHolder, selectedIndex, false);
            }
            else
            {
                int availableIndex = availableRecipeButtons.Where(x => x.gameObject.activeSelf).ToList().IndexOf(matchingButton);
                
                up = PickAppropriateSelectable(uiElements.AvailableRecipesHolder, availableIndex, true);
                down = PickAppropriateSelectable(uiElements.AvailableRecipesHolder, availableIndex, false);
            }

            matchingButton.navigation = new Navigation
            {
                mode = Navigation.Mode.Explicit,
                selectOnUp = up,
                selectOnDown = down,
                selectOnLeft = matchingButton.IsSelected || !selectedRecipeButtons.Any(x => x.gameObject.activeSelf) ? null : uiElements.Left,
                selectOnRight = !matchingButton.IsSelected || !availableRecipeButtons.Any(x => x.gameObject.activeSelf) ? null : uiElements.Right
            };
        }

        /// <summary>
        /// Returns the Selectable of the neighbouring visible child. Up from the first position
        /// gives uiElements.Up, and down from the last gives null, so there is no downward step.
        /// With 5 visible children, index 0 up gives Up, index 2 down gives child 3, and index 4
        /// down gives null. An index of -1 counts as before the first: up gives Up and down gives
        /// the first child.
        /// </summary>
        private Selectable PickAppropriateSelectable(Transform buttonParentTransform, int index, bool up)
        {
            bool outOfBounds = false;
            List<Selectable> selectables = new List<Selectable>();
            foreach (Transform child in buttonParentTransform)
            {
                if (child.gameObject.activeSelf)
                {
                    selectables.Add(child.GetComponent<Selectable>());
                }
            }
            if (up)
            {
                if (index - 1 < 0)
                {
                    outOfBounds = true;
                }
            }
            else if (index + 1 >= selectables.Count)
            {
                return null;
            }

            index = up ? index - 1 : index + 1;
            return outOfBounds ? uiElements.Up : selectables[index];
        }

        /// <summary>
        /// Refreshes everything tied to the visible selected count against MinDishesInMenu; the
        /// parameters only match the RecipeSelected signature. With a minimum of 5 and 3 selected,
        /// the text reads 3/5 with the not-reached sprites and the disabled tick colour; at 5 or
        /// more, the reached sprites and enabled colour are used.
        /// </summary>
        private void OnSelectedRecipesCountChange(GUIPizzaCustomMenuRecipeButton targetButton, bool becameSelected)
        {
            var pizzaConfig = Game.Configurations.Pizza;
            var correctCount = pizzaConfig.CustomMenuConfiguration.MinDishesInMenu;
            var count = selectedRecipeButtons.Count(x => x.gameObject.activeSelf);

            // The hint shows, and remove-all is disabled, only while nothing is selected.
            uiElements.AddRecipesHint.SetActive(count == 0);
            uiElements.RemoveAllButton.interactable = count != 0;
            UpdateAddButtonInteractability();
            
            Color desiredTickColor;
            
            if (count >= correctCount)
            {
                desiredTickColor = uiElements.EnabledTickColor;
                uiElements.RecipesCountHeader.sprite = uiElements.RecipesCountReachedSprite;
                uiElements.RecipesCountHeaderPointer.sprite = uiElements.RecipesCountReachedPointerSprite;
            }
            else
            {
                desiredTickColor = uiElements.DisabledTickColor;
                uiElements.RecipesCountHeader.sprite = uiElements.RecipesCountNotReachedSprite;
                uiElements.RecipesCountHeaderPointer.sprite = uiElements.RecipesCountNotReachedPointerSprite;
            }
            
            uiElements.RecipesCountTick.color = desiredTickColor;
            uiElements.SelectedRecipesCountText.text = string.Format("{0}/{1}", count, correctCount);
            
            // A move can empty the available list, so the no-results info is checked again here.
            uiElements.NoResultsFoundInfo.SetActive(noActiveAvailableButtons && (currentFilters != null || !additionalTextFilter.Equals(String.Empty)));
            Game.Coroutines.StartWaitForNextFrame(SetRedirectors);
        }
        /// <summary>
        /// Add-all is usable only while some available button is visible.
        /// </summary>
        private void UpdateAddButtonInteractability()
        {
            uiElements.AddAllButton.interactable = availableRecipeButtons.Any(x => x.gameObject.activeSelf);
        }
        
        /// <summary>
        /// Aims the side redirectors: Left at the first visible selected button, falling back to
        /// the first visible available one; Right at the first visible available button, falling
        /// back to the first visible selected one. Both go to the show-filters button when both
        /// lists show nothing.
        /// </summary>
        private void SetRedirectors()
        {
            if (selectedRecipeButtons.Count(x => x.gameObject.activeSelf) == 0)
            {
                if (availableRecipeButtons.Count(x => x.gameObject.activeSelf) == 0)
                {
                    uiElements.Left.RedirectionTarget = uiElements.ShowFiltersButton.gameObject;
                }
                else
                {
                    uiElements.Left.RedirectionTarget = availableRecipeButtons.First(x => x.gameObject.activeSelf).gameObject;
                }
            }
            else
            {
                uiElements.Left.RedirectionTarget = selectedRecipeButtons.First(x => x.gameObject.activeSelf).gameObject;
            }

            if (availableRecipeButtons.Count(x => x.gameObject.activeSelf) == 0)
            {
                if (selectedRecipeButtons.Count(x => x.gameObject.activeSelf) == 0)
                {
                    uiElements.Right.RedirectionTarget = uiElements.ShowFiltersButton.gameObject;
                }
                else
                {
                    uiElements.Right.RedirectionTarget = selectedRecipeButtons.Where(x => x.gameObject.activeSelf).ToList()[0].gameObject;
                }
            }
            else
            {
                uiElements.Right.RedirectionTarget = availableRecipeButtons.First(x => x.gameObject.activeSelf).gameObject;
            }
        }

        /// <summary>
        /// When the service exists, saves the menu as the IDs of SelectedRecipes and marks picking
        /// finished. It then calls the open callback at once and closes the base window one second
        /// later.
        /// </summary>
        public override void CloseWindow()
        {
            if (Game.Services.TryGetService<PizzaService>(out var pizzaService))
            {
                pizzaService.CustomMenuService.MenuItemsManager.SetIsPickingMenuFinished(true);
                pizzaService.CustomMenuService.MenuItemsManager.SetMenu(PizzaHelpers.OrdersToIds(SelectedRecipes));
            }
            
            onClose?.Invoke();
            
            Game.Coroutines.StartWaitForSeconds(()=>
            {
                base.CloseWindow();
            }, 1.0f);
        }

        /// <summary>
        /// Replaces the pre-selected orders. Only buttons created after this call start in the
        /// selected list, because OpenWindow reuses existing buttons.
        /// </summary>
        public void LoadRecipes(List<int> loadedOrdersIDs)
        {
            SelectedRecipes = new List<PizzaOrderTemplate>(PizzaHelpers.IDsToOrders(loadedOrdersIDs));
        }

        /// <summary>
        /// Counts every button in the selected list, visible or not; the arguments are unused and
        /// only match RecipeSelected.
        /// </summary>
        private void FinalizeMenuButtonInteractabilityCheck(GUIPizzaCustomMenuRecipeButton recipeButton, bool selected)
        {
            finalizeMenuButton.interactable = selectedRecipeButtons.Count >= Game.Configurations.Pizza.CustomMenuConfiguration.MinDishesInMenu;
        }
        
        /// <summary>
        /// Buttons are matched by OrderID across both lists; returns false when none exists yet.
        /// </summary>
        private bool TryGetMatchingButton(PizzaOrderTemplate orderTemplate,
            out GUIPizzaCustomMenuRecipeButton matchingButton)
        {
            var orderButtons = availableRecipeButtons.Union(selectedRecipeButtons);
            matchingButton = orderButtons.FirstOrDefault(x => x.OrderTemplate.OrderID == orderTemplate.OrderID);
            
            return matchingButton != null;
        }
        
        /// <summary>
        /// A new button starts in the selected holder and list when its OrderID is among
        /// SelectedRecipes, otherwise in the available ones. It is appended unsorted and placed
        /// later by the sort and placement passes in OpenWindow.
        /// </summary>
        private GUIPizzaCustomMenuRecipeButton CreateOrderButton(PizzaOrderTemplate orderTemplate)
        {
            var isAlreadySelected = SelectedRecipes.FirstOrDefault(x => x.OrderID == orderTemplate.OrderID).IsNotNull();
            GetProperParentAndList(isAlreadySelected, out Transform desiredParent, out List<GUIPizzaCustomMenuRecipeButton> desiredList);

            var createdOrderButton = Instantiate(recipeButtonPrefab, desiredParent);
            // The prefab's GUIPizzaUIElementsPropertiesHandler follows the button's StateChanged
            // event.
            createdOrderButton.StateChanged += createdOrderButton.GetComponent<GUIPizzaUIElementsPropertiesHandler>().OnStateChanged;
            createdOrderButton.Set(orderTemplate, uiElements, isAlreadySelected);
            
            desiredList.Add(createdOrderButton);
            
            return createdOrderButton;
        }
        
        /// <summary>
        /// Returns the holder and the list as a pair, so a new button's parent always matches the
        /// list it joins.
        /// </summary>
        private void GetProperParentAndList(bool isAlreadySelected, out Transform desiredParent, out List<GUIPizzaCustomMenuRecipeButton> desiredList)
        {
            if (isAlreadySelected)
            {
                desiredParent = uiElements.SelectedRecipesHolder;
                desiredList = selectedRecipeButtons;
            }
            else
            {
                desiredParent = uiElements.AvailableRecipesHolder;
                desiredList = availableRecipeButtons;
            }
        }
    }
}
