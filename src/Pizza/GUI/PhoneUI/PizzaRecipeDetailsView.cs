/*
 * Shows the ingredients of one pizza order template on the phone and, in sandbox mode, lets the
 * player adjust and place that order. PrepareViewData is the entry point. It fills the dough and
 * sauce rows either as fixed panels or, when sandbox mode allows a choice among several acceptable
 * recipes, as dropdowns whose option 0 stands for any recipe, and then it tallies cheese and other
 * toppings with amounts scaled to the current size. It depends on configurations and ordersConfig
 * cached by InitView, so InitView must have run first. The size controls recompute those amounts,
 * and PlaceOrder hands the template, with the size and dropdown choices applied, to the orders
 * manager. For gamepad play, PrepareViewData also builds the ordered row list that drives the
 * first selection, explicit navigation and scrolling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Baking.GUI.PhoneUI;
using Configuration;
using CS.GUI;
using Pizza.Configuration;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public sealed class PizzaRecipeDetailsView : MobileAppView
    {

        [SerializeField]
        private Button exitViewButton;

        [SerializeField]
        private GUIJoystickScrollViewUpdater joystickScrollViewUpdater;

        [Header("Order Settings")]

        [SerializeField]
        private AutoLocalizedTextMeshProUGUI pizzaRecipeNameText;

        [SerializeField]
        private Button decreasePizzaSizeButton;

        [SerializeField]
        private Button increasePizzaSizeButton;

        [SerializeField]
        private AutoLocalizedTextMeshProUGUI pizzaSizeText;

        [SerializeField]
        private Button orderButton;

        [Header("Shortcut buttons")]

        [SerializeField]
        private Button doughRecipeButton;

        [SerializeField]
        private Button sauceRecipeButton;

        [Header("Content elements")]

        [SerializeField]
        private IngredientPanelSimple doughElement;

        [SerializeField]
        private IngredientPanelSimple sauceElement;

        [Header("Dropdowns")]

        [SerializeField]
        private TMP_Dropdown saucesDropdown;

        [SerializeField]
        private TMP_Dropdown doughsDropdown;

        [SerializeField]
        private Button doughDropdownRecipeButton;

        [SerializeField]
        private Button sauceDropdownRecipeButton;

        [SerializeField]
        private Button saucesDropdownShowButton;

        [SerializeField]
        private Button doughsDropdownShowButton;

        [SerializeField]
        private MultiIngredientWithQuantityPanel cheeseElement;

        [SerializeField]
        private MultiIngredientWithQuantityPanel otherIngredientsElement;

        /// <summary>
        /// Holds the order controls. InitView hides it outside sandbox mode and then stretches
        /// scrollViewTransform over the freed area.
        /// </summary>
        [SerializeField]
        private GameObject orderPanel;

        [SerializeField]
        private RectTransform scrollViewTransform;
        
        /// <summary>
        /// Top anchor given to the scroll view when the order panel is hidden, so that the list
        /// reaches 85% of its parent's height with zero offsets.
        /// </summary>
        private const float SCROLL_ANCHORMAX_Y_VALUE = 0.85F;
        
        /// <summary>
        /// Grey tint for the category icons of placeholder rows that stand for a randomly chosen
        /// ingredient.
        /// </summary>
        private readonly Color RANDOM_ICON_COLOR = new Color(0.48F, 0.48F, 0.48F);
        private const string CHEESE_GROUP_NAME = "Cheese";
        private const string DOUGH_CATEGORY_NAME = "Dough";
        private const string SAUCE_CATEGORY_NAME = "Sauce";
        /// <summary>
        /// Prefix of the localization keys for placeholder rows. The lowercased category or mask
        /// name is appended to it; for example, the dough placeholder uses this prefix followed by
        /// "dough".
        /// </summary>
        private const string RANDOM_LOC_ID_PREFIX = "dlc_pizza_random_";
        private const string PIZZA_CONTENT_ID = "pizza";
        private const string ALL_SAUCES_LOC_ID  ="dlc_pizza_all_sauces";
        private const string ALL_DOUGHS_LOC_ID  ="dlc_pizza_all_doughs";

        /// <summary>
        /// Maps each product group to the number of times it appears in the template's ingredient
        /// IDs, and that count multiplies the per-size portion when the panels are filled.
        /// PrepareViewData recreates both dictionaries and SetOtherIngredients clears them.
        /// </summary>
        private Dictionary<ProductGroup, int> cheese;
        private Dictionary<ProductGroup, int> otherIngredients;

        /// <summary>
        /// Placeholder rows used when the template lists ingredient categories instead of concrete
        /// IDs. Every SetOtherIngredients call rebuilds them.
        /// </summary>
        private List<IngredientPanelSimple.IngredientUIData> cheeseRandomIngredients = new List<IngredientPanelSimple.IngredientUIData>();
        private List<IngredientPanelSimple.IngredientUIData> otherRandomIngredients = new List<IngredientPanelSimple.IngredientUIData>();

        private PizzaOrderTemplate currentTemplate;
        /// <summary>
        /// Navigable rows in on-screen order: dough, sauce, then the active cheese entries and the
        /// active other-ingredient entries. Show gives the first entry the gamepad selection, and
        /// Update passes the whole list to the scroll updater every frame.
        /// </summary>
        private readonly List<GameObject> recipeDetailsElements = new List<GameObject>();

        /// <summary>
        /// InitView sets this to Small and PrepareViewData never resets it, so a size chosen for
        /// one recipe carries over to the next recipe shown.
        /// </summary>
        private PizzaSize currentPizzaSize;

        /// <summary>
        /// Lowest and highest numeric values of the PizzaSize enum. RefreshPizzaSizeButtonStates
        /// uses them as the bounds at which the size buttons are disabled.
        /// </summary>
        private int pizzaMinSizeValue;
        private int pizzaMaxSizeValue;

        private PizzaOrdersConfiguration ordersConfig;
        private GameConfigurations configurations;

        /// <summary>
        /// Recipe IDs behind the dropdowns. Option i (i ≥ 1) maps to entry i - 1, because option 0
        /// is the "all" choice.
        /// </summary>
        private List<int> usableDoughRecipeIDs = new List<int>();
        private List<int> usableSauceRecipeIDs = new List<int>();

        private PizzaRecipeBase activeDoughRecipe;
        private PizzaRecipeBase activeSauceRecipe;
        

        /// <summary>
        /// Under gamepad control, whatever was selected is deselected at once, and the first row is
        /// selected one frame later, after base.Show has run. First requires a non-empty
        /// recipeDetailsElements, so PrepareViewData must have run before Show.
        /// </summary>
        public override void Show(bool fromRight)
        {
            base.Show(fromRight);

            if (!Game.Input.JoystickControl)
                return;

            EventSystem.current.SetSelectedGameObject(null);
            
            Game.Coroutines.StartWaitForNextFrame(() =>
            {
                EventSystem.current.SetSelectedGameObject(recipeDetailsElements.First());
            });
        }

        /// <summary>
        /// Closes any expanded dropdown list before the base hide runs, so that no list is left
        /// open after the view is hidden.
        /// </summary>
        public override void Hide(bool toRight)
        {
            if (doughsDropdown.IsExpanded)
            {
                doughsDropdown.Hide();
            }
            
            if (saucesDropdown.IsExpanded)
            {
                saucesDropdown.Hide();
            }
            
            base.Hide(toRight);
        }

        /// <summary>
        /// Caches configuration, adds all button and dropdown listeners once and subscribes to
        /// language changes; OnDestroy undoes both. The size range is read from the enum values, so
        /// an added PizzaSize member widens the range without changes here.
        /// </summary>
        protected override void InitView()
        {
            base.InitView();

            if (configurations == null)
            {
                configurations = Game.Configurations;
            }   
            
            if (ordersConfig == null)
            {
                ordersConfig = Game.Configurations.Pizza.Orders;
            } 
            
            AddButtonListeners();
            AddDropdownsListeners();

            Localization.OnLanguageChange += LocalizationOnLanguageChange;

            currentPizzaSize = PizzaSize.Small;
            pizzaMinSizeValue = Enum.GetValues(typeof(PizzaSize)).Cast<int>().Min();
            pizzaMaxSizeValue = Enum.GetValues(typeof(PizzaSize)).Cast<int>().Max();

            // Outside sandbox mode the order panel is hidden. The scroll view's top anchor is then
            // raised to SCROLL_ANCHORMAX_Y_VALUE and its offsets zeroed, so that it fills the area
            // the panel used.
            if (!LanleTix.Singleton<GameManager>.Me.IsSandboxMode)
            {
                orderPanel.gameObject.SetActive(false);

                scrollViewTransform.anchorMax = new Vector2(scrollViewTransform.anchorMax.x, SCROLL_ANCHORMAX_Y_VALUE);
                scrollViewTransform.offsetMin = new Vector2(0f, 0f);
                scrollViewTransform.offsetMax = new Vector2(0f, 0f);
            }
            else
            {
                // In sandbox mode the size buttons and label must reflect the initial Small size
                // before any recipe is prepared.
                RefreshPizzaSizeButtonStates();
                UpdatePizzaSizeText();
            }
        }

        /// <summary>
        /// Polls the gamepad shortcuts, and only while this view is active under joystick control.
        /// In sandbox mode the second accept button places the order and the shoulder buttons step
        /// the size, through the same guarded methods the on-screen buttons use.
        /// </summary>
        private void Update()
        {
            if (!Game.Input.JoystickControl || !Active)
                return;
            
            if (LanleTix.Singleton<GameManager>.Me.IsSandboxMode)
            {
                if (Game.Input.UIAccept2.GetButtonDown()) PlaceOrder();
                if (Game.Input.LeftShoulderButton.GetButtonDown()) DecreasePizzaSize();
                if (Game.Input.RightShoulderButton.GetButtonDown()) IncreasePizzaSize();
            }
                
            
            // The second cancel button opens the recipe of whichever dough or sauce row is
            // selected. Selection is compared by instance ID. With nothing selected, the
            // null-conditional yields null, which never equals an ID, so neither branch runs.
            if (Game.Input.UICancel2.GetButtonDown())
            {
                if (EventSystem.current.currentSelectedGameObject?.GetInstanceID() == doughElement.gameObject.GetInstanceID() ||
                    EventSystem.current.currentSelectedGameObject?.GetInstanceID() == doughsDropdown.gameObject.GetInstanceID())
                {
                    // A visible dropdown set to a specific recipe (value above 0) opens that
                    // recipe. The "all" option, or the fixed panel, passes null, which
                    // ShowDoughRecipe replaces with the template's first acceptable dough.
                    if (doughsDropdown.gameObject.activeInHierarchy)
                    {
                        if(doughsDropdown.value>0)
                        {
                            ShowDoughRecipe(GetActiveDough());
                        }
                        else
                        {
                            ShowDoughRecipe(null);
                        }
                    }
                    else
                    {
                        ShowDoughRecipe(null);
                    }
                }

                if (EventSystem.current.currentSelectedGameObject?.GetInstanceID() == sauceElement.gameObject.GetInstanceID() ||
                    EventSystem.current.currentSelectedGameObject?.GetInstanceID() == saucesDropdown.gameObject.GetInstanceID())
                {
                    // Same choice as for dough: a specific sauce from the dropdown, otherwise
                    // null, which falls back to the first acceptable sauce.
                    if (saucesDropdown.gameObject.activeInHierarchy)
                    {
                        if(saucesDropdown.value>0) 
                        {
                            ShowSauceRecipe(GetActiveSauce());
                        }
                        else
                        {
                            ShowSauceRecipe(null);
                        }
                    }
                    else
                    {
                        ShowSauceRecipe(null);
                    }
                }
            }
            
            // Runs after the cancel handling on every active frame, with the rows currently in
            // recipeDetailsElements.
            joystickScrollViewUpdater.Update(recipeDetailsElements.Select(x => x.gameObject));
        }

        /// <summary>
        /// A dropdown change only toggles that dropdown's recipe shortcut button; the chosen recipe
        /// is read from the dropdown value when it is needed.
        /// </summary>
        private void AddDropdownsListeners()
        {
            doughsDropdown.onValueChanged.AddListener(ProcessDoughsDropdownValue);
            saucesDropdown.onValueChanged.AddListener(ProcessSaucesDropdownValue);
        }

        /// <summary>
        /// The fixed-panel shortcuts pass null, meaning the template's first acceptable recipe. The
        /// dropdown shortcuts pass the recipe selected in the dropdown and are visible only while a
        /// specific recipe is chosen.
        /// </summary>
        private void AddButtonListeners()
        {
            orderButton.onClick.AddListener(PlaceOrder);
            exitViewButton.onClick.AddListener(ReturnToPreviousView);

            doughRecipeButton.onClick.AddListener(() =>
            {
                ShowDoughRecipe(null);
            });

            sauceRecipeButton.onClick.AddListener(() =>
            {
                ShowSauceRecipe(null);
            });

            doughDropdownRecipeButton.onClick.AddListener(()=>
            {
                ShowDoughRecipe(GetActiveDough());
            });

            sauceDropdownRecipeButton.onClick.AddListener(()=>
            {
                ShowSauceRecipe(GetActiveSauce());
            });

            saucesDropdownShowButton.onClick.AddListener(()=>
            {
                saucesDropdown.Show();
            });

            doughsDropdownShowButton.onClick.AddListener(()=>
            {
                doughsDropdown.Show();
            });

            decreasePizzaSizeButton.onClick.AddListener(DecreasePizzaSize);
            increasePizzaSizeButton.onClick.AddListener(IncreasePizzaSize);
        }

        /// <summary>
        /// Removes every listener added in InitView and unsubscribes from the static language
        /// event, so that a destroyed view is not called on a later language change.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            orderButton.onClick.RemoveAllListeners();
            exitViewButton.onClick.RemoveAllListeners();
            doughRecipeButton.onClick.RemoveAllListeners();
            sauceRecipeButton.onClick.RemoveAllListeners();
            doughDropdownRecipeButton.onClick.RemoveAllListeners();
            sauceDropdownRecipeButton.onClick.RemoveAllListeners();
            decreasePizzaSizeButton.onClick.RemoveAllListeners();
            increasePizzaSizeButton.onClick.RemoveAllListeners();
            saucesDropdownShowButton.onClick.RemoveAllListeners(); 
            doughsDropdownShowButton.onClick.RemoveAllListeners();
            doughsDropdown.onValueChanged.RemoveAllListeners();
            saucesDropdown.onValueChanged.RemoveAllListeners();

            Localization.OnLanguageChange -= LocalizationOnLanguageChange;
        }

        /// <summary>
        /// Option 0 means "all doughs" and has no single recipe to open, so the shortcut is hidden
        /// for it.
        /// </summary>
        private void ProcessDoughsDropdownValue(int value)
        {
            doughDropdownRecipeButton.gameObject.SetActive(value != 0);
        }

        private void ProcessSaucesDropdownValue(int value)
        {
            sauceDropdownRecipeButton.gameObject.SetActive(value !=0);
        }

        /// <summary>
        /// Option text is set only when options are built, so a language change rewrites it here.
        /// The string argument is not used.
        /// </summary>
        private void LocalizationOnLanguageChange(string s)
        {
            LocalizeDoughDropdownOptions();
            LocalizeSauceDropdownOptions();
        }
        
        /// <summary>
        /// Applies the chosen size to the template and, in sandbox mode, any specific dough or
        /// sauce picked in the dropdowns; a dropdown left on "all" makes no override. The order
        /// then starts with the recipe lists from the recipes manager and the product IDs from
        /// PizzaProductsManager.
        /// </summary>
        private void PlaceOrder()
        {
            var orderMgr = Game.Services.GetService<PizzaService>()?.OrdersManager;
            var recipesMgr = Game.Services.GetService<PizzaService>()?.RecipesManager;

            // This call is not conditioned on sandbox mode, so the current size is applied to
            // every order placed from this view.
            currentTemplate.OverridePizzaSize(currentPizzaSize);

            if (LanleTix.Singleton<GameManager>.Me.IsSandboxMode)
            {
                if (doughsDropdown.value > 0)
                {
                    currentTemplate.OverridePizzaDoughRecipe(GetActiveDough().ID);
                }

                if (saucesDropdown.value > 0)
                {
                    currentTemplate.OverridePizzaSauceRecipe(GetActiveSauce().ID);
                }
            }

            orderMgr.StartOrder(currentTemplate, recipesMgr.GetKnownAndUsableDoughRecipes(), recipesMgr.GetKnownAndUsableSauceRecipes(),
                PizzaProductsManager.Me.GetAvailableAndUsableProductsIDs(), false);
        }

        /// <summary>
        /// A null recipe falls back to the template's first acceptable dough ID. The shared
        /// RecipeDetailsView is then prepared and set to come back to this view through both
        /// ViewOnBack and its back button action, and it is shown from the right.
        /// </summary>
        private void ShowDoughRecipe(PizzaRecipeBase doughRecipe = null)
        {
            if (!Game.Services.TryGetService<PizzaService>(out var service) || service.RecipesManager == null)
                return;

            if (doughRecipe == null)
            {
                doughRecipe = service.RecipesManager.GetRecipe(PizzaRecipeType.DoughRecipe, currentTemplate.AcceptableDoughRecipes.FirstOrDefault());
            }

            var detailsView = PhoneController.Me.GetView<PizzaRecipesApp, RecipeDetailsView>();

            detailsView.PrepareRecipeDetails(doughRecipe);

            detailsView.ViewOnBack = this;
            detailsView.SetBackButtonClickAction(() => Show(true));
            detailsView.Show(true);
        }

        /// <summary>
        /// Mirrors ShowDoughRecipe for sauce. A null recipe falls back to the first acceptable
        /// sauce ID, and the details view returns here the same way.
        /// </summary>
        private void ShowSauceRecipe(PizzaRecipeBase sauceRecipe = null)
        {
            if (!Game.Services.TryGetService<PizzaService>(out var service) || service.RecipesManager == null)
                return;

            if (sauceRecipe == null)
            {
                sauceRecipe = service.RecipesManager.GetRecipe(PizzaRecipeType.SauceRecipe, currentTemplate.AcceptableSauceRecipes.FirstOrDefault());
            }
            
            var detailsView = PhoneController.Me.GetView<PizzaRecipesApp, RecipeDetailsView>();

            detailsView.PrepareRecipeDetails(sauceRecipe);

            detailsView.ViewOnBack = this;
            detailsView.SetBackButtonClickAction(() => Show(true));
            detailsView.Show(true);
        }

        /// <summary>
        /// Maps the dropdown value to usableSauceRecipeIDs by subtracting one for the leading "all"
        /// option; for example, value 2 gives the second usable ID. Callers check that the value is
        /// above 0, because value 0 would index -1.
        /// </summary>
        private PizzaRecipeBase GetActiveSauce()
        {
            var recipeIndex = saucesDropdown.value - 1;
            return configurations.Pizza.Recipes.GetRecipe(usableSauceRecipeIDs[recipeIndex],PizzaRecipeType.SauceRecipe);
        }

        /// <summary>
        /// Same mapping for doughs: the dropdown value minus one indexes usableDoughRecipeIDs, and
        /// the value must be above 0.
        /// </summary>
        private PizzaRecipeBase GetActiveDough()
        {
            var recipeIndex = doughsDropdown.value - 1;
            return configurations.Pizza.Recipes.GetRecipe(usableDoughRecipeIDs[recipeIndex],PizzaRecipeType.DoughRecipe);
        }

        /// <summary>
        /// Option 0 always gets the "all doughs" text, and option i gets the name of
        /// usableDoughRecipeIDs[i - 1]. The caption is rewritten from the selected option because
        /// TMP_Dropdown keeps the caption as its own copy of the text, which would otherwise stay
        /// in the old language.
        /// </summary>
        private void LocalizeDoughDropdownOptions()
        {
            for (var i = 0; i < doughsDropdown.options.Count; i++)
            {
                if (i == 0)
                {
                    doughsDropdown.options[i].text = Localization.Get(ALL_DOUGHS_LOC_ID);
                    continue;
                }

                var doughRecipe = configurations.Pizza.Recipes.GetRecipe(usableDoughRecipeIDs[i - 1],PizzaRecipeType.DoughRecipe);
                doughsDropdown.options[i].text = Localization.Get(doughRecipe.RecipeNameLocID);
            }

            // With no options, the caption falls back directly to the "all doughs" text, since
            // there is no option to index.
            doughsDropdown.captionText.text = doughsDropdown.options.Count > 0
                ? doughsDropdown.options[doughsDropdown.value].text
                : Localization.Get(ALL_DOUGHS_LOC_ID);
        }

        /// <summary>
        /// Same scheme as LocalizeDoughDropdownOptions, using the sauce IDs and the "all sauces"
        /// text.
        /// </summary>
        private void LocalizeSauceDropdownOptions()
        {
            for (var i = 0; i < saucesDropdown.options.Count; i++)
            {
                if (i == 0)
                {
                    saucesDropdown.options[i].text = Localization.Get(ALL_SAUCES_LOC_ID);
                    continue;
                }

                var sauceRecipe = configurations.Pizza.Recipes.GetRecipe(usableSauceRecipeIDs[i - 1], PizzaRecipeType.SauceRecipe);
                saucesDropdown.options[i].text = Localization.Get(sauceRecipe.RecipeNameLocID);
            }

            saucesDropdown.captionText.text = saucesDropdown.options.Count > 0
                ? saucesDropdown.options[saucesDropdown.value].text
                : Localization.Get(ALL_SAUCES_LOC_ID);
        }

        /// <summary>
        /// Rebuilds the sauce dropdown from the template's acceptable sauces and uses ordersConfig
        /// cached by InitView. The selection is reset to "all" and the shortcut is hidden before
        /// the rebuild check, so the dropdown starts on "all" even when its options are kept.
        /// </summary>
        private void TryPopulateSaucesDropdown()
        {
            if (!Game.Services.TryGetService<PizzaService>(out var service) || service.RecipesManager == null ||
                service.PlayerStats == null)
            {
                return;
            }

            var sameRecipes = usableSauceRecipeIDs.SequenceEqual(currentTemplate.AcceptableSauceRecipes);
            usableSauceRecipeIDs = currentTemplate.AcceptableSauceRecipes.ToList();
            saucesDropdown.value = 0;
            sauceDropdownRecipeButton.gameObject.SetActive(false);

            // Options are kept only when they were built for the same recipe IDs and
            // ShouldUpdateDropdown reports no count difference. Then the existing options, and
            // their text, stay as they are.
            if (sameRecipes && !ShouldUpdateDropdown(saucesDropdown, usableSauceRecipeIDs, out _))
            {
                return;
            }

            // After Clear the default option is always added, so recipe options start at index 1.
            // For example, three acceptable sauces give the options all, s0, s1 and s2.
            saucesDropdown.options.Clear();
            CreateDefaultDropdownOption(saucesDropdown, ALL_SAUCES_LOC_ID, ordersConfig.UniversalSauceSprite);

            var recipeOptionsOffsetIndex = saucesDropdown.options.Count;

            for (var i = 0; i < usableSauceRecipeIDs.Count; i++)
            {
                // The offset is 1, so the index 1 + i - 1 reduces to i and the loop reads
                // usableSauceRecipeIDs[0], [1] and so on, matching the value - 1 mapping in
                // GetActiveSauce.
                var sauceData = configurations.Pizza.Recipes.GetRecipe(usableSauceRecipeIDs[recipeOptionsOffsetIndex + i - 1], PizzaRecipeType.SauceRecipe);

                CreateDropdownOption(sauceData.RecipeNameLocID, sauceData.RecipeIcon, saucesDropdown);
            }
        }

        /// <summary>
        /// Dough counterpart of TryPopulateSaucesDropdown, with the same reset, rebuild check and
        /// index scheme.
        /// </summary>
        private void TryPopulateDoughsDropdown()
        {
            if (!Game.Services.TryGetService<PizzaService>(out var service) || service.RecipesManager == null ||
                service.PlayerStats == null)
            {
                return;
            }

            var sameRecipes = usableDoughRecipeIDs.SequenceEqual(currentTemplate.AcceptableDoughRecipes);
            usableDoughRecipeIDs = currentTemplate.AcceptableDoughRecipes.ToList();
            doughsDropdown.value = 0;
            doughDropdownRecipeButton.gameObject.SetActive(false);

            if (sameRecipes && !ShouldUpdateDropdown(doughsDropdown, usableDoughRecipeIDs, out _))
            {
                return;
            }

            doughsDropdown.options.Clear();
            CreateDefaultDropdownOption(doughsDropdown, ALL_DOUGHS_LOC_ID, ordersConfig.UniversalDoughSprite);
            
            var recipeOptionsOffsetIndex = doughsDropdown.options.Count;

            for (var i = 0; i < usableDoughRecipeIDs.Count; i++)
            {
                var doughData = configurations.Pizza.Recipes.GetRecipe(usableDoughRecipeIDs[recipeOptionsOffsetIndex + i - 1], PizzaRecipeType.DoughRecipe);

                CreateDropdownOption(doughData.RecipeNameLocID, doughData.RecipeIcon, doughsDropdown);
            }
        }

        /// <summary>
        /// Returns how many recipe options are missing. When options are present, the leading "all"
        /// option is not counted: 4 options (all plus 3) and 3 recipes give 3 - 4 + 1 = 0, so
        /// nothing is rebuilt. An empty dropdown gives the full recipe count, so zero recipes also
        /// means no rebuild.
        /// </summary>
        private bool ShouldUpdateDropdown(TMP_Dropdown targetDropdown, List<int> targetRecipes, out int recipesCountDifference)                                                                                                                                         
        {
            recipesCountDifference = targetDropdown.options.Count > 0
                ? targetRecipes.Count - targetDropdown.options.Count + 1
                : targetRecipes.Count;

            return recipesCountDifference != 0;
        }

        /// <summary>
        /// Adds the "all" option only to an empty dropdown, so that it is never listed twice.
        /// </summary>
        private void CreateDefaultDropdownOption(TMP_Dropdown targetDropdown, string localizationID, Sprite defaultSprite)
        {
            if (targetDropdown.options.Count == 0)
            {
                CreateDropdownOption(localizationID, defaultSprite, targetDropdown);
            }
        }

        /// <summary>
        /// The text is localized when the option is created. Later language changes are handled by
        /// the Localize methods.
        /// </summary>
        private void CreateDropdownOption(string localizationID, Sprite defaultSprite, TMP_Dropdown targetDropdown)
        {
            var data = new TMP_Dropdown.OptionData
            {
                text = Localization.Get(localizationID),
                image = defaultSprite
            };

            targetDropdown.options.Add(data);
        }

        /// <summary>
        /// Shows ViewToLeft, passing true as the same fromRight flag that Show takes.
        /// </summary>
        private void ReturnToPreviousView()
        {
            ViewToLeft.Show(true);
        }

        /// <summary>
        /// The interactable check also guards the right shoulder button, which calls this method
        /// directly, so the size never steps past the largest value. After the step, the button
        /// states and the label are refreshed and the ingredient amounts are recomputed, because
        /// portions depend on the size.
        /// </summary>
        private void IncreasePizzaSize()
        {
            if (!increasePizzaSizeButton.interactable) return;

            currentPizzaSize = currentPizzaSize.Next();

            RefreshPizzaSizeButtonStates();
            UpdatePizzaSizeText();

            SetOtherIngredients(currentTemplate);
        }

        /// <summary>
        /// Mirror of IncreasePizzaSize. The disabled decrease button also stops the left shoulder
        /// button below the smallest size.
        /// </summary>
        private void DecreasePizzaSize()
        {
            if (!decreasePizzaSizeButton.interactable) return;

            currentPizzaSize = currentPizzaSize.Previous();

            RefreshPizzaSizeButtonStates();
            UpdatePizzaSizeText();

            SetOtherIngredients(currentTemplate);
        }

        /// <summary>
        /// The label is the PizzaDough size prefix followed by the PizzaSize member name.
        /// </summary>
        private void UpdatePizzaSizeText()
        {
            pizzaSizeText.text = PizzaDough.pizzaSizeKeySufix + currentPizzaSize;
        }

        /// <summary>
        /// At the smallest size only the decrease button is disabled, and at the largest size only
        /// the increase button. Each of these uses an early return that leaves the other button
        /// unchanged. Any size in between enables both; for example, stepping down from the largest
        /// size to a middle one re-enables increase through the last branch.
        /// </summary>
        private void RefreshPizzaSizeButtonStates()
        {
            if (currentPizzaSize <= (PizzaSize)pizzaMinSizeValue)
            {
                decreasePizzaSizeButton.interactable = false;
                return;
            }

            if (currentPizzaSize >= (PizzaSize)pizzaMaxSizeValue)
            {
                increasePizzaSizeButton.interactable = false;
                return;
            }

            if (!decreasePizzaSizeButton.interactable)
            {
                decreasePizzaSizeButton.interactable = true;
            }

            if (!increasePizzaSizeButton.interactable)
            {
                increasePizzaSizeButton.interactable = true;
            }
        }

        /// <summary>
        /// Entry point that fills the view for one order template; it must run before Show selects
        /// the first row. The dictionaries are created before the service check, so a later size
        /// change still finds them if this method returns early.
        /// </summary>
        public void PrepareViewData(PizzaOrderTemplate orderTemplate)
        {
            currentTemplate = orderTemplate;

            cheese = new Dictionary<ProductGroup, int>();
            otherIngredients = new Dictionary<ProductGroup, int>();

            if (!Game.Services.TryGetService<PizzaService>(out var service) || service.RecipesManager == null)
            {
                Debug.LogError("Pizza Recipe Manager was unavailable, early return");
                return;
            }

            pizzaRecipeNameText.text = Localization.Get(orderTemplate.LocalizationId);

            // Dropdowns appear only in sandbox mode and only when there is more than one
            // acceptable recipe to pick from. Otherwise the fixed panel shows the single recipe or
            // a random placeholder.
            var shouldShowDoughsDropdown = LanleTix.Singleton<GameManager>.Me.IsSandboxMode && currentTemplate.AcceptableDoughRecipes.Count > 1;
            var shouldShowSaucesDropdown = LanleTix.Singleton<GameManager>.Me.IsSandboxMode && currentTemplate.AcceptableSauceRecipes.Count > 1;

            SetDoughElements(shouldShowDoughsDropdown, service);
            SetSauceElements(shouldShowSaucesDropdown, service);
            // Must come before the row list is built, because the loops below read the entries
            // that the cheese and other panels display after this call.
            SetOtherIngredients(orderTemplate);

            // The list is rebuilt in screen order, so the dough row gets the initial gamepad
            // selection. Inactive entries are skipped because they cannot be selected.
            recipeDetailsElements.Clear();

            recipeDetailsElements.Add(shouldShowDoughsDropdown ? doughsDropdown.gameObject : doughElement.gameObject);
            recipeDetailsElements.Add(shouldShowSaucesDropdown ? saucesDropdown.gameObject : sauceElement.gameObject);

            for (var i = 0; i < cheeseElement.IngredientsList.DisplayedElements.Count; i++)
            {
                var ingredient = cheeseElement.IngredientsList.DisplayedElements[i];
                
                if (ingredient.gameObject.activeSelf)
                {
                    recipeDetailsElements.Add(ingredient.gameObject);
                }
            }
            
            for (var i = 0; i < otherIngredientsElement.IngredientsList.DisplayedElements.Count; i++)
            {
                var ingredient = otherIngredientsElement.IngredientsList.DisplayedElements[i];
                
                if (ingredient.gameObject.activeSelf)
                {
                    recipeDetailsElements.Add(ingredient.gameObject);
                }
            }

            if (!Game.Input.JoystickControl) return;

            ProcessElementsNavigation(shouldShowSaucesDropdown, shouldShowDoughsDropdown);
        }

        /// <summary>
        /// Links only the dough and sauce rows explicitly. Dough goes down to whichever sauce
        /// widget is shown. Sauce goes up to whichever dough widget is shown and down to the first
        /// cheese entry, or to the first other ingredient when no cheese entries are displayed, and
        /// to null when neither panel has entries. Left and right are disabled on both rows.
        /// </summary>
        private void ProcessElementsNavigation(bool shouldShowSaucesDropdown, bool shouldShowDoughsDropdown)
        {
            // The branch depends on activeInHierarchy, which SetDoughElements set just before this
            // call.
            if (doughsDropdown.gameObject.activeInHierarchy)
            {
                doughsDropdown.navigation = new Navigation
                {
                    mode = Navigation.Mode.Explicit,
                    selectOnUp = null,
                    selectOnDown = shouldShowSaucesDropdown ? saucesDropdown:sauceElement.Selectable,
                    selectOnLeft = null,
                    selectOnRight = null
                };
            }
            else
            {
                doughElement.Selectable.navigation = new Navigation
                {
                    mode = Navigation.Mode.Explicit,
                    selectOnUp = null,
                    selectOnDown = shouldShowSaucesDropdown ? saucesDropdown:sauceElement.Selectable,
                    selectOnLeft = null,
                    selectOnRight = null
                };
            }
            
            if (saucesDropdown.gameObject.activeInHierarchy)
            {
                saucesDropdown.navigation = new Navigation
                {
                    mode = Navigation.Mode.Explicit,
                    selectOnUp = shouldShowDoughsDropdown ? doughsDropdown:doughElement.Selectable,
                    selectOnDown = cheeseElement.IngredientsList.DisplayedElements.Count > 0
                        ? cheeseElement.IngredientsList.DisplayedElements.FirstOrDefault()?.Selectable
                        : otherIngredientsElement.IngredientsList.DisplayedElements.FirstOrDefault()?.Selectable,
                    selectOnLeft = null,
                    selectOnRight = null
                };
            }
            else
            {
                sauceElement.Selectable.navigation = new Navigation
                {
                    mode = Navigation.Mode.Explicit,
                    selectOnUp = shouldShowDoughsDropdown ? doughsDropdown:doughElement.Selectable,
                    selectOnDown = cheeseElement.IngredientsList.DisplayedElements.Count > 0
                        ? cheeseElement.IngredientsList.DisplayedElements.FirstOrDefault()?.Selectable
                        : otherIngredientsElement.IngredientsList.DisplayedElements.FirstOrDefault()?.Selectable,
                    selectOnLeft = null,
                    selectOnRight = null
                };
            }
        }

        /// <summary>
        /// Exactly one of the sauce dropdown and the fixed sauce panel is active.
        /// </summary>
        private void SetSauceElements(bool shouldShowSaucesDropdown,PizzaService service)
        {
            saucesDropdown.gameObject.SetActive(shouldShowSaucesDropdown);
            sauceElement.gameObject.SetActive(!shouldShowSaucesDropdown);

            if (shouldShowSaucesDropdown)
            {
                TryPopulateSaucesDropdown();
            }
            else
            {
                SetSauceData(service, currentTemplate);
            }
        }

        private void SetDoughElements(bool shouldShowDoughsDropdown,PizzaService service)
        {
            doughsDropdown.gameObject.SetActive(shouldShowDoughsDropdown);
            doughElement.gameObject.SetActive(!shouldShowDoughsDropdown);

            if (shouldShowDoughsDropdown)
            {
                TryPopulateDoughsDropdown();
            }
            else
            {
                SetDoughData(service, currentTemplate);
            }
        }

        /// <summary>
        /// Runs only when no dough dropdown is shown, so more than one acceptable dough here means
        /// non-sandbox mode. In that case a "random dough" placeholder is shown with the Dough
        /// category icon and the grey tint, and the recipe shortcut is hidden because there is no
        /// single recipe to open.
        /// </summary>
        private void SetDoughData(PizzaService service, PizzaOrderTemplate orderTemplate)
        {
            IngredientPanelSimple.IngredientUIData doughData;

            if (orderTemplate.AcceptableDoughRecipes.Count > 1)
            {
                // The icon comes from the first pair whose category name equals "Dough" exactly;
                // it is null when no pair matches.
                doughData = new IngredientPanelSimple.IngredientUIData(Localization.Get(RANDOM_LOC_ID_PREFIX + DOUGH_CATEGORY_NAME.ToLower()),
                    ordersConfig.RandomProductCategoryNameIconPairs
                        .FirstOrDefault(x => x.CategoryName.Equals(DOUGH_CATEGORY_NAME))?.CategoryIcon, RANDOM_ICON_COLOR);

                doughRecipeButton.gameObject.SetActive(false);
            }
            else
            {
                // Otherwise the first acceptable ID is the recipe shown, which is also the recipe
                // that ShowDoughRecipe(null) opens.
                var doughRecipe = service.RecipesManager.GetRecipe(PizzaRecipeType.DoughRecipe, orderTemplate.AcceptableDoughRecipes.FirstOrDefault());
                doughData = SetIngredientUIData(doughRecipe);
                
                doughRecipeButton.gameObject.SetActive(true);
            }
            
            doughElement.SetData(doughData);
        }

        /// <summary>
        /// Sauce counterpart of SetDoughData: a grey "random sauce" placeholder for several
        /// acceptable sauces, otherwise the first acceptable sauce with its shortcut shown.
        /// </summary>
        private void SetSauceData(PizzaService service, PizzaOrderTemplate orderTemplate)
        {
            IngredientPanelSimple.IngredientUIData sauceData;

            if (orderTemplate.AcceptableSauceRecipes.Count > 1)
            {
                sauceData = new IngredientPanelSimple.IngredientUIData(Localization.Get(RANDOM_LOC_ID_PREFIX + SAUCE_CATEGORY_NAME.ToLower()),
                    ordersConfig.RandomProductCategoryNameIconPairs
                        .FirstOrDefault(x => x.CategoryName.Equals(SAUCE_CATEGORY_NAME))?.CategoryIcon, RANDOM_ICON_COLOR);

                sauceRecipeButton.gameObject.SetActive(false);
            }
            else
            {
                var sauceRecipe = service.RecipesManager.GetRecipe(PizzaRecipeType.SauceRecipe, orderTemplate.AcceptableSauceRecipes.FirstOrDefault());
                sauceData = SetIngredientUIData(sauceRecipe);
                sauceRecipeButton.gameObject.SetActive(true);
            }

            sauceElement.SetData(sauceData);
        }

        /// <summary>
        /// Called for dough recipes as well as sauce recipes. The icon and name key are taken from
        /// the recipe itself.
        /// </summary>
        private IngredientPanelSimple.IngredientUIData SetIngredientUIData(PizzaRecipeBase recipe)
        {
            return new IngredientPanelSimple.IngredientUIData(recipe) {Icon = recipe.RecipeIcon, LocID = recipe.RecipeNameLocID};
        }

        /// <summary>
        /// Works in two modes. With concrete ingredient IDs, each product group is counted and
        /// shown with an amount equal to the per-size portion times the count; for example, an ID
        /// listed twice with a portion of 30 at the current size shows 60. Without IDs, each
        /// category mask becomes a placeholder row with no amount.
        /// </summary>
        private void SetOtherIngredients(PizzaOrderTemplate orderTemplate)
        {
            if (orderTemplate.IngredientsIDs.Count > 0)
            {
                cheese.Clear();
                otherIngredients.Clear();

                AddNormalIngredients(orderTemplate.IngredientsIDs);

                cheeseElement.SetData(
                    new List<IngredientPanelSimple.IngredientUIData>(cheese.Select(x =>
                        new IngredientPanelSimple.IngredientUIData(x.Key,
                            Game.Configurations.Pizza.Products.GetProductPortionForPizzaSize(x.Key.id, currentPizzaSize, true) * x.Value))));

                otherIngredientsElement.SetData(
                    new List<IngredientPanelSimple.IngredientUIData>(otherIngredients.Select(x =>
                        new IngredientPanelSimple.IngredientUIData(x.Key,
                            Game.Configurations.Pizza.Products.GetProductPortionForPizzaSize(x.Key.id, currentPizzaSize, true) * x.Value))));
            }
            else
            {
                cheeseRandomIngredients.Clear();
                otherRandomIngredients.Clear();

                // A mask named exactly "Cheese" goes to the cheese panel, and any other mask goes
                // to the other panel.
                for (var i = 0; i < orderTemplate.IngredientsCategoriesMasks.Count; i++)
                {
                    AddRandomIngredients(string.Equals(orderTemplate.IngredientsCategoriesMasks[i],CHEESE_GROUP_NAME) 
                        ? cheeseRandomIngredients 
                        : otherRandomIngredients, orderTemplate.IngredientsCategoriesMasks[i]);
                }

                // A panel that gets no placeholder is emptied, so it shows nothing of the previous
                // template.
                cheeseElement.SetData(cheeseRandomIngredients);
                otherIngredientsElement.SetData(otherRandomIngredients);
            }
        }

        /// <summary>
        /// The icon is taken from the first pair whose category name contains the mask as a
        /// substring, unlike the exact match used for dough and sauce, and is null when none
        /// matches. This row receives the key itself, whereas the dough and sauce placeholders pass
        /// Localization.Get text.
        /// </summary>
        private void AddRandomIngredients(List<IngredientPanelSimple.IngredientUIData> targetList, string elementName)
        {
            var categoryNameLocKey = RANDOM_LOC_ID_PREFIX + elementName.ToLower();

            var icon = ordersConfig.RandomProductCategoryNameIconPairs
                .FirstOrDefault(x => x.CategoryName.Contains(elementName))?.CategoryIcon;

            var ingredientData =
                new IngredientPanelSimple.IngredientUIData(categoryNameLocKey, icon, RANDOM_ICON_COLOR);

            targetList.Add(ingredientData);
        }

        /// <summary>
        /// For each ID, the pizza product categories are scanned and only those in the Cheese group
        /// are considered. An ID contained in such a category is tallied as cheese; otherwise it is
        /// tallied as another ingredient. This runs once per Cheese-group category, so with exactly
        /// one such category each ID lands in exactly one dictionary. For example, IDs [5, 5, 8]
        /// with 5 in that category give the group of 5 a cheese count of 2 and the group of 8 an
        /// other count of 1.
        /// </summary>
        private void AddNormalIngredients(IReadOnlyList<int> ingredientIDs)
        {
            foreach (var currentID in ingredientIDs)
            {
                // The category list does not depend on currentID, yet it is fetched again for
                // every ID.
                var pizzaIngredientCategories = Game.Configurations.Common.Products.GetProductsCategoriesByContentID(PIZZA_CONTENT_ID);
                
                for (var i = 0; i < pizzaIngredientCategories.Count; i++)
                {
                    if (pizzaIngredientCategories[i].GroupName != CHEESE_GROUP_NAME) continue;
                    
                    if (pizzaIngredientCategories[i].ProductsIDs.Contains(currentID))
                    {
                        var product = LanleTix.TemporalSingleton<ProductsManager>.Me.GetProductGroup(currentID);
                        AddProductOccurrence(cheese, product);
                    }
                    else
                    {
                        var product = LanleTix.TemporalSingleton<ProductsManager>.Me.GetProductGroup(currentID);
                        AddProductOccurrence(otherIngredients, product);                        
                    }
                }
            }
        }

        /// <summary>
        /// Null groups are ignored. A group seen for the first time gets a count of 1, and each
        /// repeat adds one.
        /// </summary>
        private void AddProductOccurrence(Dictionary<ProductGroup, int> targetDictionary, ProductGroup productGroup)
        {
            if (productGroup != null && !targetDictionary.ContainsKey(productGroup))
            {
                targetDictionary.Add(productGroup, 1);
            }
            else if (productGroup != null && targetDictionary.ContainsKey(productGroup))
            {
                targetDictionary[productGroup] += 1;
            }
        }
    }
}
