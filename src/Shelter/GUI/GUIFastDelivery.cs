/*
 * Runs the fast-delivery shop window. On open it rebuilds the item list for each tab from price
 * configuration, or from the custom list in sandbox mode, and shows the selected tab in the
 * inventory list. The cart list mirrors FastDeliveryCart through its ItemAdded, ItemRemoved and
 * ValueChanged events. AddToCart asks the quantity popup for a count, with free funds (cash minus
 * cart total) as the budget. Confirming deducts cash, turns the cart into a parcel and empties it;
 * parcel state then refills the cart from pending or incoming parcels and locks buying while any
 * exist. Each list change rebuilds joystick navigation, and OpenWindow's event subscriptions are
 * removed by CloseWindow(bool).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using Shelter.GUI.CaravanTrade;
using Parcel;
using Rewired;
using Tactical;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LanleTix;
 
namespace Shelter.GUI
{
    public class GUIFastDelivery : GUIGenericWindow
    {
        /// <summary>
        /// Factor set as HiddenPriceMultiplier on regular shop elements and passed to the cart when
        /// it is rebuilt from parcels, so both use the same factor (1.2 by default).
        /// </summary>
        [SerializeField] private float priceMultiplier = 1.2f;
 
        [Header("Fast delivery window")]
        [SerializeField] private GUICaravanTradeWindowList shopInventoryList = default;
        [SerializeField] private GUICaravanTradeWindowList shoppingCartList = default;
        [SerializeField] private List<GUIFastDeliveryTab> tabs = default;
        [SerializeField] private TMP_InputField searchField = default;
        [SerializeField] private Button cancelButton = default;
        [SerializeField] private Button confirmButton = default;
        [SerializeField] private GUIMoneyMonitor playerMoney;
        [SerializeField] private GUIMoneyMonitor cartValue;
        [SerializeField] private GUICaravanTradeQuantityPopup quantityPopup;
        [SerializeField] private GUIFastDeliveryConfirmPopup confirmPopup;
        [SerializeField] private GUIFastDeliveryCart guiCart;
        
        [Tooltip("Add shop tab and available items. Unlisted shop tabs are unlimited.")]
        [SerializeField] private List<TabAvailabilityData> availabilitySettings = default;
 
        [SerializeField] private GameObject lockIndicator;
 
        [SerializeField] private List<GameObject> objectsToDisableInSandbox;
 
        private FastDeliveryCart cart = new FastDeliveryCart();
 
        /// <summary>
        /// One element list per tab type, filled by UpdateTabContents on open or by
        /// SetSandboxContents. DisplayShopTab indexes this directly, so a tab must have an entry
        /// before it is displayed.
        /// </summary>
        private Dictionary<ShelterShopTab, List<GUICaravanTradeListElementWithPriceData>> tabContents = new Dictionary<ShelterShopTab, List<GUICaravanTradeListElementWithPriceData>>();
        /// <summary>
        /// Reused buffer holding both lists' spawned elements while navigation is rebuilt; it is
        /// cleared at the start of every rebuild.
        /// </summary>
        private List<GUICaravanTradeListElement> allElements = new List<GUICaravanTradeListElement>();
        /// <summary>
        /// Last amount passed to each money monitor, used as the start value of the next animated
        /// change.
        /// </summary>
        private float displayedPlayerMoney;
        private float displayedCartMoney;
        /// <summary>
        /// Whether the inventory list showed any element in the last frame's Update.
        /// </summary>
        private bool inventoryHadActiveElement;
        /// <summary>
        /// Cash not yet committed to the cart, e.g. cash 100 with a cart worth 30 gives 70; used as
        /// the budget for new quantities and as the shown balance while the cart is in its normal
        /// state.
        /// </summary>
        private float FreeFunds => PlayerStats.Me.Cash - cart.TotalValue;
 
        private GUISteamGamepadInputHandler gamepadInputHandler;

        /// <summary>
        /// Created and initialised on first access, so any member may use it without an ordering
        /// requirement.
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
        /// Read from the game state flags on every access rather than cached.
        /// </summary>
        private bool isSandboxMode => LanleTix.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Sandbox);

        protected override bool ShouldHideCursorForJoystick => true;

        public FastDeliveryCart Cart => cart;

        private ParcelsManager ParcelsManager => Game.CurrentShelterGameService.Parcels;

        private void Awake()
        {
            // Subscriptions made here are mirrored in OnDestroy, which must see the same sandbox
            // answer to remove the matching confirm listeners.
            GamepadInputHandler.Init();

            foreach (var fastDeliveryTab in tabs)
            {
                fastDeliveryTab.SelectionChanged += Tab_SelectionChanged;
                if (isSandboxMode && fastDeliveryTab.TabType == ShelterShopTab.Misc)
                {
                    Tab_SelectionChanged(fastDeliveryTab, true);
                }
            }
            Game.Input.OnControllerChanged += OnControllerChanged;

            playerMoney.ShowIgnoringBumping = true;
            cartValue.ShowIgnoringBumping = true;

            shoppingCartList.SelectedElementChanged += List_SelectedElementChanged;
            shopInventoryList.SelectedElementChanged += List_SelectedElementChanged;

            shoppingCartList.BeforeRemoveElement += List_BeforeRemoveElement;
            shopInventoryList.BeforeRemoveElement += List_BeforeRemoveElement;

            shoppingCartList.ElementsInteractableChanged += List_ElementsInteractableChanged;
            shopInventoryList.ElementsInteractableChanged += List_ElementsInteractableChanged;

            quantityPopup.Hidden += QuantityPopup_Hidden;
            
            cancelButton.onClick.AddListener(() =>
            {
                // Asks for confirmation only when the cart has items and no parcel is pending or
                // incoming; with a parcel, the cart holds parcel contents that are already paid,
                // so the window closes directly.
                if (cart.Items.Count > 0 && ParcelsManager.IncomingParcels.Count == 0 && ParcelsManager.PendingParcels.Count == 0 )
                {
                    // Prevents a second popup from opening while the small popup is already
                    // showing.
                    if (!GUIShelter.Me.SmallPopup.IsActive)
                    {
                        GUIShelter.Me.SmallPopup.OpenWindow("shelter_fastDeliveryPopup_title", () =>
                        {
                            CloseWindow(true);
                        });
                    }
                }
                else
                {
                    CloseWindow(true);
                }
            });

            // Normal mode shows a confirmation popup with delivery time first. Sandbox buys on
            // click and refreshes parcel state at once; in normal mode that refresh comes through
            // the ParcelStateChanged handler while the window is open.
            if (!isSandboxMode)
            {
                confirmButton.onClick.AddListener(TryConfirmPurchase);
            }
            else
            {
                confirmButton.onClick.AddListener(ConfirmPurchaseAction);
                confirmButton.onClick.AddListener(UpdateParcelRelatedState);
            }

            // The cart and both lists share the one quantity popup, which is also watched through
            // Hidden for restoring joystick selection.
            cart.Initialize(quantityPopup);
            cart.ItemAdded += Cart_ItemAdded;
            cart.ItemRemoved += Cart_ItemRemoved;
            cart.ValueChanged += Cart_ValueChanged;

            shoppingCartList.Initialize(quantityPopup);
            shopInventoryList.Initialize(quantityPopup);

            guiCart.Initialize(cart);

            if (isSandboxMode)
            {
                HandleSandboxView();
            }

            // Calls the base parameterless CloseWindow, so the window starts hidden without
            // touching the fade, the kitchen money display or the cash and parcel subscriptions.
            CloseWindow();
        }

        /// <summary>
        /// Moves joystick selection to the first active inventory element, falling back to the
        /// cart; null is passed on when both lists are empty.
        /// </summary>
        private void OnControllerChanged(ControllerType obj)
        {
            var elementToSelect = shopInventoryList.FindFirstActiveElement();
            if (elementToSelect == null)
            {
                elementToSelect = shoppingCartList.FindFirstActiveElement();
            }
            GUISelectionUtils.TrySelectDefaultElementForJoystick(elementToSelect?.gameObject);
        }

        /// <summary>
        /// Unsubscribes everything Awake wired up. The cash and parcel events are not removed here;
        /// CloseWindow(bool) removes them.
        /// </summary>
        protected override void OnDestroy()
        {
            GamepadInputHandler.Deinit();
            base.OnDestroy();
            Game.Input.OnControllerChanged -= OnControllerChanged;

            shoppingCartList.SelectedElementChanged -= List_SelectedElementChanged;
            shopInventoryList.SelectedElementChanged -= List_SelectedElementChanged;
            
            shoppingCartList.BeforeRemoveElement -= List_BeforeRemoveElement;
            shopInventoryList.BeforeRemoveElement -= List_BeforeRemoveElement;
            
            shoppingCartList.ElementsInteractableChanged -= List_ElementsInteractableChanged;
            shopInventoryList.ElementsInteractableChanged -= List_ElementsInteractableChanged;
            
            quantityPopup.Hidden -= QuantityPopup_Hidden;

            if (!isSandboxMode)
            {
                confirmButton.onClick.RemoveListener(TryConfirmPurchase);
            }
            else
            {
                confirmButton.onClick.RemoveListener(ConfirmPurchaseAction);
                confirmButton.onClick.RemoveListener(UpdateParcelRelatedState);
            }

            foreach (var fastDeliveryTab in tabs)
            {
                fastDeliveryTab.SelectionChanged -= Tab_SelectionChanged;
            }

            cart.ItemAdded -= Cart_ItemAdded;
            cart.ItemRemoved -= Cart_ItemRemoved;
            cart.ValueChanged -= Cart_ValueChanged;
        }

        /// <summary>
        /// Hides the objects not used in sandbox, selects the Misc tab and gives Misc its fixed
        /// custom item list.
        /// </summary>
        private void HandleSandboxView()
        {
            foreach (var obj in objectsToDisableInSandbox)
            {
                obj.SetActive(false);
            }

            tabs.Where(x => x.TabType == ShelterShopTab.Misc).FirstOrDefault().IsSelected = true;

            SetSandboxContents();
        }

        /// <summary>
        /// Looks up price data for each configured custom product by id and bundle type. In sandbox
        /// only the Misc entry is filled here, and unlike UpdateProducts no HiddenPriceMultiplier
        /// is set on these elements.
        /// </summary>
        private void SetSandboxContents()
        {
            var priceDataList = new List<Configuration.PricesConfigurationData.PriceData>();

            foreach (var dataCell in Game.Configurations.Shelter.CustomFastDeliveryProducts.CustomProductsDataCells)
            {
                priceDataList.Add(Game.Configurations.Common.Prices.GetPriceData(dataCell.Id, dataCell.BundleType));
            }

            var list = new List<GUICaravanTradeListElementWithPriceData>();
            foreach (var priceData in priceDataList)
            {
                if (ShouldSkipWeaponUpgrade(priceData))
                {
                    continue;
                }
                
                list.Add(new GUICaravanTradeListElementWithPriceData(priceData, ShopItemOwnership.Caravan, AddToCart));
            }

            tabContents[ShelterShopTab.Misc] = list;
        }

        /// <summary>
        /// True only for virtual-bundle items whose content is a WeaponUpgradeShopItem with
        /// Quantity 1; the `is var item` step always succeeds and only binds the content for the
        /// type test.
        /// </summary>
        private static bool ShouldSkipWeaponUpgrade(Configuration.PricesConfigurationData.PriceData priceData)
        {
            if (priceData.AssetBundleType == AssetBundleType.VIRTUAL && 
                Game.Configurations.Common.Prices.GetContent(priceData) is var item && 
                item is WeaponUpgradeShopItem weaponUpgrade && weaponUpgrade.Quantity == 1)
            {
                return true;
            }
            
            return false;
        }
 
        /// <summary>
        /// Order matters. An active quantity or confirm popup takes all input and ends the frame.
        /// Accept and back are handled next, even while typing in the search field. Only after that
        /// does a focused search field stop tab switching and UIAccept2.
        /// </summary>
        private void Update()
        {
            if (activeWindows.Contains(this))
            {
                GUIGenericWindow.CheckCursor(ShouldHideCursorForJoystick);
            }
            
            if (quantityPopup.IsActive)
            {
                quantityPopup.HandleInput();
                return;
            }

            if (confirmPopup.IsActive)
            {
                confirmPopup.HandleInput();
                return;
            }

            // Joystick uses dedicated accept and back actions; keyboard and mouse only get the
            // generic back-or-close here, and accepting goes through the button itself.
            if (Game.Input.JoystickControl)
            {
                if (Game.Input.ShelterFastDeliveryAccept.GetButtonDown())
                {
                    confirmButton?.onClick?.Invoke();
                }
                else if (Game.Input.ShelterFastDeliveryBack.GetButtonDown())
                {
                    cancelButton?.onClick?.Invoke();
                }
            }
            else
            {
                if (ShelterInputUtils.BackOrClose())
                {
                    cancelButton?.onClick?.Invoke();
                }
            }
 
            if (searchField.isFocused)
            {
                return;
            }

            // Tab cycling is skipped in sandbox, where only Misc has content.
            if (!isSandboxMode)
            {
                if (Game.Input.JoystickControl)
                {
                    if (Game.Input.ShelterFastDeliveryNextPage.GetButtonDown())
                    {
                        SwitchToNextTab();
                    }
                    else if (Game.Input.ShelterFastDeliveryPreviousPage.GetButtonDown())
                    {
                        SwitchToPreviousTab();
                    }
                }
                else if (Game.Input.UITabs.GetButtonDown(AxisRange.Positive))
                {
                    SwitchToNextTab();
                }
                else if (Game.Input.UITabs.GetButtonDown(AxisRange.Negative))
                {
                    SwitchToPreviousTab();
                }
                
                bool inventoryHasActiveElement = shopInventoryList.AnyElementActive;
                if (!inventoryHadActiveElement && inventoryHasActiveElement)
                {
                    GUISelectionUtils.TrySelectDefaultElementForJoystick(
                        shopInventoryList.FindFirstActiveElement().gameObject);
                }
                inventoryHadActiveElement = inventoryHasActiveElement;
            }

            // Acts on the selected element of both lists. List_SelectedElementChanged clears the
            // other list's selection whenever one list selects an element, so this normally
            // reaches one element.
            if (Game.Input.UIAccept2.GetButtonDown())
            {
                shopInventoryList.PerformActionOnSelectedElement();
                shoppingCartList.PerformActionOnSelectedElement();
            }
        }
 
        /// <summary>
        /// Hides the kitchen money display and fades the background in before rebuilding contents.
        /// </summary>
        public override void OpenWindow()
        {
            CS.GUI.GUIKitchen.Me.money.gameObject.SetActive(false);
            GUIKitchen.Me.FadeController.FadeIn(null, 0.1f, false, null, 0.9f);
            // The listener is removed before clearing the text so that resetting the search does
            // not trigger filtering; removing before adding also prevents duplicate listeners
            // across repeated opens.
            searchField.onValueChanged.RemoveListener(Search_TextChanged);
            searchField.text = String.Empty;
            searchField.onValueChanged.AddListener(Search_TextChanged);
            searchField.onSelect.RemoveListener(GamepadInputHandler.OpenWindow);
            searchField.onSelect.AddListener(GamepadInputHandler.OpenWindow);
            // Remove-then-add keeps exactly one subscription however many times the window is
            // opened.
            GamepadInputHandler.WindowClosed -= OnGamepadInputReceived;
            GamepadInputHandler.WindowClosed += OnGamepadInputReceived;
            
            quantityPopup.Hide();
 
            if (!isSandboxMode)
            {
                // Rebuilds every tab from configuration, selects the first tab and shows a
                // new-item badge on any tab holding an element flagged IsNew.
                UpdateTabContents();

                for (int i = 0; i < tabs.Count; i++)
                {
                    tabs[i].IsSelected = (i == 0);
                    tabs[i].SetNewItemNotification(tabContents[tabs[i].TabType].Any(x => x.IsNew));
                }

                DisplayShopTab(tabs[0].TabType);
            }
            else
            {
                SetSandboxContents();
                DisplayShopTab(ShelterShopTab.Misc);
            }
            
            // Paired with the unsubscription in CloseWindow(bool); the instant update snaps the
            // shown balance without animating from a stale value.
            PlayerStats.Me.OnCashChanged += PlayerStats_OnCashChanged;
            UpdatePlayerCash(true);
            
            UpdateShopElementsNavigation();

            ParcelData.ParcelStateChanged += ParcelDataOnParcelStateChanged;
            // May replace the cart's contents with parcel items and lock buying, so it runs before
            // the cart value is shown.
            UpdateParcelRelatedState();
 
            // Setting the displayed value equal to the target first makes the cart monitor start
            // from the current total instead of whatever was shown last time.
            displayedCartMoney = cart.TotalValue;
            Cart_ValueChanged(cart.TotalValue);

            if (shopInventoryList.SpawnedElements.Count > 0)
            {
                // Navigation and selection are redone one frame later, preferring the first cart
                // element over the first inventory element.
                DelayNavigationUpdate();
            }

            base.OpenWindow();
        }

        private void DelayNavigationUpdate()
        {
            // Runs the navigation rebuild and top-element selection on the next frame through the
            // game's coroutine helper.
            Game.Coroutines.StartWaitForNextFrame(() =>
            {
                UpdateShopElementsNavigation();
                SetFirstElementAsSelected();
            });
        }

        /// <summary>
        /// Text from the on-screen gamepad keyboard arrives here; setting it fires onValueChanged,
        /// which filters the inventory, and navigation is refreshed a frame later.
        /// </summary>
        private void OnGamepadInputReceived(string desiredText)
        {
            searchField.text = desiredText;
            DelayNavigationUpdate();
        }

        /// <summary>
        /// Restores the kitchen money display, optionally fades out, and drops the cash and parcel
        /// subscriptions made in OpenWindow.
        /// </summary>
        public void CloseWindow(bool removeFade)
        {
            CS.GUI.GUIKitchen.Me.money.gameObject.SetActive(true);
            if (removeFade)
            {
                GUIKitchen.Me.FadeController.FadeOut(0.1f, null);
            }
 
            ParcelData.ParcelStateChanged -= ParcelDataOnParcelStateChanged;
            PlayerStats.Me.OnCashChanged -= PlayerStats_OnCashChanged;
 
            base.CloseWindow();
        }

        /// <summary>
        /// Clears every tab's list, creating missing ones, then refills Products, Liquids and
        /// Spices from their own shop tabs and merges Tools, Utensils, Containers and Misc into the
        /// Misc tab. The tabs list must contain those four tab types, or the dictionary lookups
        /// below throw.
        /// </summary>
        private void UpdateTabContents()
        {
            foreach (var fastDeliveryTab in tabs)
            {
                UpdateTabContents(fastDeliveryTab.TabType, fastDeliveryTab.ShopTab);
            }
            UpdateProducts(tabContents[ShelterShopTab.Products], Configuration.PricesConfigurationData.ShopTab.Products);
            UpdateProducts(tabContents[ShelterShopTab.Liquids], Configuration.PricesConfigurationData.ShopTab.Liquids);
            UpdateProducts(tabContents[ShelterShopTab.Spices], Configuration.PricesConfigurationData.ShopTab.Spices);
            UpdateProducts(tabContents[ShelterShopTab.Misc], 
                Configuration.PricesConfigurationData.ShopTab.Tools,
                Configuration.PricesConfigurationData.ShopTab.Utensils,
                Configuration.PricesConfigurationData.ShopTab.Containers, 
                Configuration.PricesConfigurationData.ShopTab.Misc);
        }

        /// <summary>
        /// Guarantees an existing, empty list for the tab type so UpdateProducts can append to it.
        /// </summary>
        private void UpdateTabContents(ShelterShopTab tabType, Configuration.PricesConfigurationData.ShopTab shopTab)
        {
            if (!tabContents.TryGetValue(tabType, out var targetCollection))
            {
                targetCollection = new List<GUICaravanTradeListElementWithPriceData>();
                tabContents[tabType] = targetCollection;
            }
            tabContents[tabType].Clear();
        }
        
        private void TryConfirmPurchase()
        {            
            // Delivery time is computed from the total unit count, e.g. quantities 3 and 2 give 5
            // units; ConfirmPurchaseAction runs only if the popup is accepted.
            confirmPopup.Show(ConfirmPurchaseAction, null, 
                CaravanTradeService.CalculatePackageDeliveryTime(cart.Items.Sum(x =>x.Quantity)), cart.TotalValue);
        }
        
        private void ConfirmPurchaseAction()
        {
            // An empty cart does nothing. New-item flags are cleared and the parcel is built from
            // the cart's items, both before Empty runs. The balance is then snapped to the new
            // cash.
            if (cart.Items.Count > 0)
            {                
                ClearNewItemStatusOnPurchase();
                PlayerStats.Me.ChangeCash(-cart.TotalValue, PlayerStats.CashType.TRADE);
                cart.ConvertToParcel();
                cart.Empty();
                UpdatePlayerCash(true);
            }
        }

        /// <summary>
        /// For each newly unlocked item bought, clears its recently-unlocked status in trade and
        /// refreshes both the cart entry and any shop entries with the same PriceData so their new
        /// badges update.
        /// </summary>
        private void ClearNewItemStatusOnPurchase()
        {
            foreach (var cartItem in cart.Items)
            {
                if (cartItem.IsNew)
                {
                    Game.CurrentShelterGameService.Trade.ClearRecentlyUnlockedStatus(cartItem.PriceData);                    
                    cartItem.TriggerUpdate();
                    
                    // update items in shop calling TriggerUpdate on them 
                    foreach (var inventoryItem in shopInventoryList.SpawnedElements)
                    {
                        if (inventoryItem.Data is GUICaravanTradeListElementWithPriceData data && 
                            data.PriceData == cartItem.PriceData)
                        {
                            inventoryItem.Data.TriggerUpdate();
                        }
                    }
                }
            }
        }
 
        private void Search_TextChanged(string search)
        {
            // Only the inventory list is filtered live; the cart list receives the search text
            // when its elements are added or reset.
            shopInventoryList.FilterItems(search);
        }
 
        /// <summary>
        /// Tabs without content are ignored. A deselection still refreshes navigation, but only a
        /// selection changes the shown list.
        /// </summary>
        private void Tab_SelectionChanged(GUIFastDeliveryTab tab, bool isSelected)
        {
            if (!tabContents.ContainsKey(tab.TabType))
            {
                return;
            }
 
            if (isSelected)
            {
                DisplayShopTab(tab.TabType);
            }

            DelayNavigationUpdate();
        }
 
        private void DisplayShopTab(ShelterShopTab tab)
        {
            // Passing the current search text keeps the filter applied across tab switches.
            shopInventoryList.SetElements(tabContents[tab], searchField.text);
            
            if (shopInventoryList.SpawnedElements.Any())
            {
                // The first spawned element becomes both the list's selected element and the
                // EventSystem selection.
                var firstElement = shopInventoryList.SpawnedElements[0];
                firstElement.IsSelected = true;
                EventSystem.current.SetSelectedGameObject(firstElement.Button.gameObject);
            }
        }
        
        /// <summary>
        /// Rebuilds automatic navigation over both lists' buttons together, then makes the search
        /// field the target above the first element of each list and points the search field down
        /// to the top list element.
        /// </summary>
        private void UpdateShopElementsNavigation()
        {
            allElements.Clear();

            allElements.AddRange(shopInventoryList.SpawnedElements);
            allElements.AddRange(shoppingCartList.SpawnedElements);

            allElements.Select(element => element.Button).SetAutoNavigation(true, true);
            
            RedirectNavigationToSearchField(shopInventoryList);
            RedirectNavigationToSearchField(shoppingCartList);
            RedirectSearchFieldNavigation();
        }

        private void RedirectNavigationToSearchField(GUICaravanTradeWindowList guiCaravanTradeWindowList)
        {
            // Only the first active element of the list is redirected; an empty list is left
            // alone.
            var element = guiCaravanTradeWindowList.FindFirstActiveElement();
            if (element == null)
            {
                return;
            }
            
            var selectable = element.GetComponent<Selectable>();
            if (selectable == null)
            {
                return;
            }

            // Navigation is a struct, so it is copied, changed and assigned back; changing the
            // copy alone has no effect.
            var navigation = selectable.navigation;
            navigation.selectOnUp = searchField;
            selectable.navigation = navigation;
        }

        private void RedirectSearchFieldNavigation()
        {
            var selectableComponent = searchField.GetComponent<Selectable>();
            if (selectableComponent == null)
            {
                Debug.LogError("Could not retrieve Selectable component form SearchField, this should not happen. " +
                               "Early return.");
                return;
            }
            
            var navigation = selectableComponent.navigation;
            // Explicit mode makes only the directions set on this struct count.
            navigation.mode = Navigation.Mode.Explicit;

            // Down from search goes to the first cart element, or to the first inventory element
            // when the cart shows none; null when both are empty.
            var activeCartItem = shoppingCartList.FindFirstActiveElement();

            if (activeCartItem == null)
            {
                activeCartItem = shopInventoryList.FindFirstActiveElement();
            }
            
            navigation.selectOnDown = activeCartItem != null ? activeCartItem.GetComponent<Selectable>() : null;
            selectableComponent.navigation = navigation;
        }
        
        /// <summary>
        /// Selects the top element on screen, trying the cart list before the inventory list, and
        /// does nothing when both are empty.
        /// </summary>
        private void SetFirstElementAsSelected()
        {
            GUICaravanTradeListElement topElement = shoppingCartList.FindFirstActiveElement();
            if (topElement == null)
            {
                topElement = shopInventoryList.FindFirstActiveElement();
            }

            if (topElement == null)
            {
                return;
            }

            topElement.IsSelected = true;
            EventSystem.current.SetSelectedGameObject(topElement.Button.gameObject);
        }
 
        private void UpdateProducts(List<GUICaravanTradeListElementWithPriceData> targetList, params Configuration.PricesConfigurationData.ShopTab[] enumTypes)
        {
            // The Misc call passes four shop tabs, so one price data lookup covers all of them.
            var priceData = GetPriceData(enumTypes);
            // Only items that trade reports as available are added, each buying through AddToCart.
            targetList.AddRange(priceData
                .Where(pd => Game.CurrentShelterGameService.Trade.IsItemAvailable(pd))
                .Select(pd => new GUICaravanTradeListElementWithPriceData(pd, ShopItemOwnership.Caravan, AddToCart)));

            // The multiplier is reapplied to every element in the target list, including ones
            // already there.
            foreach (var guiListElement in targetList)
            {
                guiListElement.HiddenPriceMultiplier = priceMultiplier;
            }
        }

        private List<Configuration.PricesConfigurationData.PriceData> GetPriceData(params Configuration.PricesConfigurationData.ShopTab[] enumTypes)
        {
            var kitchenId = LanleTix.Singleton<GameManager>.Me.KitchenID;
            
            // Price data is looked up for the current kitchen, so contents depend on which kitchen
            // is active.
            return Game.Configurations.Common.Prices.PricesConfigurationData.GetPriceDataCollection(kitchenId, enumTypes);
        }
 
        private void AddToCart(GUICaravanTradeListElementWithPriceData element)
        {
            // The quantity popup limits the count by FreeFunds; the chosen count goes to the cart,
            // whose ItemAdded event puts the entry in the cart list.
            GUICaravanTradeWindowTab.DetermineCount(quantityPopup, element, FreeFunds, "boxofstuff_buy", count =>
            {
                cart.AddItem(element, count);
            }, true);
        }
 
        private void SwitchToNextTab()
        {
            // Wraps forward: with 4 tabs, index 3 goes to 0; if no tab is selected, FindIndex
            // gives -1 and index 0 is chosen.
            var tabIdx = tabs.FindIndex(x => x.IsSelected);
            if (tabIdx == tabs.Count - 1) tabIdx = 0;
            else tabIdx++;
            tabs[tabIdx].IsSelected = true;
        }

        private void SwitchToPreviousTab()
        {
            // Wraps backward: index 0 goes to the last tab, Count - 1.
            var tabIdx = tabs.FindIndex(x => x.IsSelected);
            if (tabIdx == 0) tabIdx = tabs.Count - 1;
            else tabIdx--;
            tabs[tabIdx].IsSelected = true;
        }
 
        private void Cart_ValueChanged(float newCartMoney)
        {
            // Animates from the last shown cart value to the new one, then updates the balance,
            // since free funds depend on the cart total.
            cartValue.Change(displayedCartMoney, newCartMoney);
            displayedCartMoney = newCartMoney;
 
            PlayerStats_OnCashChanged();
            UpdateBuyButtonInteractability();
        }

        private void PlayerStats_OnCashChanged()
        {
            UpdatePlayerCash(false);
        }

        private void UpdatePlayerCash(bool instant)
        {
            // In the normal cart state the balance shows free funds (e.g. cash 100, cart 30 shows
            // 70); in any other state the cart holds already-paid parcel contents, so full cash is
            // shown.
            var targetMoney = guiCart.CurrentState == GUIFastDeliveryCart.CartState.Normal ? 
                FreeFunds : PlayerStats.Me.Cash;
            
            // With instant, start and target are equal, so the monitor jumps without animating.
            if (instant)
            {
                displayedPlayerMoney = targetMoney;
            }
            playerMoney.Change(displayedPlayerMoney, targetMoney);
            displayedPlayerMoney = targetMoney;
        }
 
        private void Cart_ItemAdded(GUICaravanTradeListElementData elementData)
        {
            // The current search text is applied so the new entry obeys the active filter, then
            // the cart list is re-sorted and navigation rebuilt.
            shoppingCartList.AddElement(elementData, searchField.text);
            shoppingCartList.SortItems();
            UpdateShopElementsNavigation();
        }

        private void Cart_ItemRemoved(GUICaravanTradeListElementData elementData)
        {
            shoppingCartList.RemoveElement(elementData);
        }
        
        private void List_SelectedElementChanged(GUICaravanTradeWindowList list, GUICaravanTradeListElement selectedElement)
        {
            // Selecting in one list clears the other list's selection; a null selection changes
            // nothing.
            if (selectedElement != null)
            {
                if (shoppingCartList == list)
                {
                    shopInventoryList.SelectedElement = null;
                }
                else
                {
                    shoppingCartList.SelectedElement = null;
                }
                UpdateShopElementsNavigation();
            }
        }
        
        private void List_BeforeRemoveElement(GUICaravanTradeWindowList arg1, GUICaravanTradeListElement arg2)
        {
            UpdateShopElementsNavigation();
        }
        
        private void List_ElementsInteractableChanged(GUICaravanTradeWindowList arg1)
        {
            UpdateShopElementsNavigation();
        }
        
        private void QuantityPopup_Hidden()
        {
            // When the quantity popup closes, joystick selection returns to the first inventory
            // element if any exist.
            if (shopInventoryList.SpawnedElements.Count > 0)
            {
                GUISelectionUtils.TrySelectDefaultElementForJoystick(
                    shopInventoryList.SpawnedElements.First().gameObject);
            }
        }
        
        private void ParcelDataOnParcelStateChanged(ParcelData obj)
        {
            UpdateParcelRelatedState();
        }

        /// <summary>
        /// Pending parcels win: buying is locked and the cart shows their items, with the first one
        /// in the cart panel. Otherwise the cart shows incoming parcels and stays locked while any
        /// exist. Every call empties the cart first, so unbought cart items are dropped on any
        /// parcel state change.
        /// </summary>
        private void UpdateParcelRelatedState()
        {
            var pendingParcels = ParcelsManager.PendingParcels;

            if (pendingParcels.Count > 0)
            {
                SetPurchaseLocked(true);
                SetCartItemsFromParcels(pendingParcels);
                guiCart.SetIncomingParcel(pendingParcels[0]);
                UpdateBuyButtonInteractability();
            }
            else
            {
                var incomingParcels = ParcelsManager.IncomingParcels;
                SetCartItemsFromParcels(incomingParcels);

                if (incomingParcels.Count == 0)
                {
                    guiCart.SetIncomingParcel(null);
                    SetPurchaseLocked(false);
                }
                else
                {
                    guiCart.SetIncomingParcel(incomingParcels[0]);
                    SetPurchaseLocked(true);
                }

                UpdateBuyButtonInteractability();
            }
        }
        
        private void SetPurchaseLocked(bool isLocked)
        {
            // Locks item actions in both lists and shows the lock indicator.
            shoppingCartList.SetActionLock(isLocked);
            shopInventoryList.SetActionLock(isLocked);
            lockIndicator.SetActive(isLocked);
        }

        private void SetCartItemsFromParcels(List<ParcelData> parcels)
        {
            // The cart is emptied and rebuilt from every item in every given parcel with the shop
            // price multiplier; the cart list is then replaced wholesale, keeping the search
            // filter.
            cart.Empty();
            foreach (var parcel in parcels)
            {
                foreach (var parcelElement in parcel.ItemsInParcel)
                {
                    cart.AddItem(parcelElement.PriceData, parcelElement.Quantity, priceMultiplier);
                }
            }

            shoppingCartList.SetElements(cart.Items, searchField.text);
        }

        private void UpdateBuyButtonInteractability()
        {
            // Needs the normal cart state and a positive total; outside sandbox the total must
            // also be at most cash, e.g. cash 50 with a total of 50 is enabled.
            confirmButton.interactable = guiCart.CurrentState == GUIFastDeliveryCart.CartState.Normal && 
                                         cart.TotalValue > 0 && 
                                         (isSandboxMode || cart.TotalValue <= PlayerStats.Me.Cash);
        }
 
        /// <summary>
        /// Inspector data pairing a shop tab with its listed available items.
        /// </summary>
        [Serializable]
        private class TabAvailabilityData
        {
            [SerializeField] 
            private Configuration.PricesConfigurationData.ShopTab shopTab = default;
 
            [SerializeField] 
            private List<ItemAvailabilityData> availableItems = default;
 
            public Configuration.PricesConfigurationData.ShopTab ShopTab => shopTab;
            public IReadOnlyList<ItemAvailabilityData> AvailableItems => availableItems;
        }
 
        /// <summary>
        /// Inspector data naming one item by bundle type and id.
        /// </summary>
        [Serializable]
        private class ItemAvailabilityData
        {
            [SerializeField] 
            private AssetBundleType bundleType = default;
 
            [SerializeField] 
            private int id = default;
 
            public AssetBundleType BundleType => bundleType;
            public int Id => id;
        }
    }
 
}
