/*
 * Holds the tray object that players click, hover and place, and that feeds the pizza-topping step
 * when it sits in a decoration stand. Awake wires the child contents component to the visuals
 * through its events. Start then places the tray into the drawer slot remembered from a save. The
 * tray state flags (in a stand, stand ready with a pizza) are cached, and CheckDecorationStand
 * refreshes them on hover, on placement and on reads of CanEnterDecoration. The Decorate*
 * properties turn the contents into the text and icon that the decoration window shows. The tray
 * is saved by name with its components' saves, which a load hands back to its components.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using Pizza.Decoration;
using UnityEngine;

namespace Pizza
{
    public class BemarBase : DummyMovable, IPizzaDecorationInputProvider, IUIPizzaDecorateElement, ISaveable
    {
        public bool SaveInDefaultSave => false;

        public int SavePriority => 0;

        /// <summary>
        /// Largest tilt, in degrees, between the tray's up axis and world up that still counts as
        /// upright. For example, a tray tipped 45° is not upright, so it refuses held parts and
        /// stock fills.
        /// </summary>
        [SerializeField] private float properPositionTresholdAngle = 30f;
        [Header("BemarBase")]
        [SerializeField] private Transform pizzaSauceLadleTransform;

        /// <summary>
        /// Every IBemarComponent under this object, collected in Awake.
        /// </summary>
        public List<IBemarComponent> Components = new List<IBemarComponent>();
        /// <summary>
        /// Resolved in Start and used for the virtual drawer in AttachToVirtualDrawer and Update.
        /// </summary>
        private BemarsFrame bemarsFrame;
        
        /// <summary>
        /// Cached result of the stand's CanEnterFromBemar check. It is only meaningful while
        /// IsInDecorationStand is true, and CheckDecorationStand clears both together.
        /// </summary>
        private bool isInDecorationStandWithPizza;

        [SerializeField] private SpawnPoint takeProductPartSpawnPoint;
        public BemarVisualComponent BemarVisuals { get; private set; }
        public BemarContainsComponent BemarContains { get; private set; }

        public bool IsEmpty => BemarContains.IsEmpty;
        public bool IsFull => BemarContains.IsFull;
        public bool IsInDecorationStand { get; private set; }
        public bool IsRememberedByDecorationStand => true;
        /// <summary>
        /// Re-checks the stand on every read, so the value never lags behind the tray's placement.
        /// </summary>
        public bool CanEnterDecoration { get { CheckDecorationStand(); return isInDecorationStandWithPizza; } }

        public BemarDrawerComponent BemarDarwer { get; private set; }

        public Transform PizzaSauceLadleTransform => pizzaSauceLadleTransform;

        public int DecorationProductId => BemarContains.CurrentContainsIDToCreate;

        public bool IsInDecorationStandReady => IsInDecorationStand;

        /// <summary>
        /// Checks the same conditions OnLeftClick needs before it enters decoration, so the UI and
        /// the click agree.
        /// </summary>
        public bool IsInDecorationStandReadyToEnterDecoration => IsInDecorationStandReady && !IsEmpty
            && Player.Me.ActiveMovable == null && isInDecorationStandWithPizza && TryFindStandInSpawnpoint(out _);

        public bool IsPositionedProperly => Vector3.Angle(transform.up, Vector3.up) < properPositionTresholdAngle;
        
        public bool DecorateEnabled => IsInDecorationStandReady && !IsEmpty && CanEnterDecoration;
        
        public string DecorateNameKey
        {
            get
            {
                // Sauce uses the localization key from its stats. Other contents use "product_"
                // plus the ID of the product they create, not the stored ID.
                if (BemarContains.PizzaSauceStats != null) return BemarContains.PizzaSauceStats.LocalizationKey;

                return "product_" + BemarContains.CurrentContainsIDToCreate;
            }
        }

        public Sprite DecorateIcon
        {
            get
            {
                if (BemarContains.PizzaSauceStats != null)
                {
                    var pizzaSauceRecipe = Services.GetService<PizzaService>().RecipesManager.GetRecipe(PizzaRecipeType.SauceRecipe, BemarContains.PizzaSauceStats.RecipeID);
                    // Null when no sauce recipe matches the stats' RecipeID. That case is the one
                    // DecorateUseCustomIcon reports.
                    return pizzaSauceRecipe ? pizzaSauceRecipe.RecipeIcon : null;
                }
                
                // Non-sauce icons come from the stored ID's product group, not from the created
                // product.
                var productData = ProductsManager.Me.GetProductGroup(BemarContains.CurrentContainsID);
                return productData ? productData.icon : null;
            }
        }

        public bool DecorateUseCustomIcon
        {
            get
            {
                // True only for a sauce that has no matching recipe. The window then tints a
                // generic icon with DecorateIconColor.
                if (BemarContains.PizzaSauceStats != null && Services.GetService<PizzaService>().RecipesManager.GetRecipe(PizzaRecipeType.SauceRecipe, BemarContains.PizzaSauceStats.RecipeID) == null)
                    return true;
                return false;
            }
        }

        public Color DecorateIconColor
        {
            get
            {
                if (BemarContains.PizzaSauceStats != null && Services.GetService<PizzaService>().RecipesManager.GetRecipe(PizzaRecipeType.SauceRecipe, BemarContains.PizzaSauceStats.RecipeID) == null)
                    return BemarContains.PizzaSauceStats.GetColor();
                return Color.white;
            }
        }

        public string DecorateInBemarValue
        {
            get
            {
                // Sauce amounts are formatted straight from grams; other products are formatted
                // through their product group.
                if (BemarContains.PizzaSauceStats != null)
                    return PresentationUtils.GetProductCountString(BemarContains.CurrentGramsWeight, true);

                if (!BemarContains.IsEmpty)
                {
                    var productData = ProductsManager.Me.GetProductGroup(BemarContains.CurrentContainsID);
                    if (productData != null)
                        return PresentationUtils.GetProductCountString(productData, BemarContains.CurrentGramsWeight);
                }

                // An empty tray, or one whose product group is unknown, shows "-".
                return "-";
            }
        }
        
        public string DecorateBemarCapacity
        {
            get
            {
                if (BemarContains.PizzaSauceStats != null)
                    return PresentationUtils.GetProductCountString(BemarContains.CurrentContainsMaximumGramsWeight, true);

                if (!BemarContains.IsEmpty)
                {
                    var productData = ProductsManager.Me.GetProductGroup(BemarContains.CurrentContainsID);
                    if (productData != null)
                        return PresentationUtils.GetProductCountString(productData, BemarContains.CurrentContainsMaximumGramsWeight);
                }

                return "-";
            }
        }
        
        public string DecorateInHandValue
        {
            get
            {
                // Sauce and empty trays have no per-scoop amount to show.
                if (BemarContains.PizzaSauceStats != null || BemarContains.IsEmpty)
                    return "-";

                // Topping-style input puts many pieces per stroke, so the amount is a prediction.
                // For example, a unit quantity of 5 with 12 predicted instances shows about 60,
                // prefixed with "~".
                if (PizzaDecorationToppingComponent.IsPizzaDecorationToppingValidForSystemType(GetInputType()))
                {
                    var flowManager = Game.KitchenServices?.ObjectContainer?.GetObject<PizzaDecorationFlowManager>();
                    if (flowManager != null)
                    {
                        var component = flowManager.PizzaDecorationViewController?.GetInputSystem<PizzaDecorationToppingComponent>();
                        if (component != null)
                        {
                            var productToProduce = ProductsManager.Me.GetProductGroup(BemarContains.CurrentContainsIDToCreate);
                            if (productToProduce != null)
                                return "~" + PresentationUtils.GetProductCountString(productToProduce, productToProduce.stats.quantity * component.FakedToppingDecorationTool.PredictedInstancesCount);
                        }
                    }

                    return "-";
                }
                
                // Every other input type takes one unit of the created product at a time.
                var productData = ProductsManager.Me.GetProductGroup(BemarContains.CurrentContainsIDToCreate);
                
                if (productData != null)
                    return PresentationUtils.GetProductCountString(productData, productData.stats.quantity);

                return "-";
            }
        }

        public override void Awake()
        {
            base.Awake();
            Components = GetComponentsInChildren<IBemarComponent>().ToList();
            BemarVisuals = GetComponentInChildren<BemarVisualComponent>();
            BemarContains = GetComponentInChildren<BemarContainsComponent>();
            BemarDarwer = GetComponentInChildren<BemarDrawerComponent>();

            // Init runs before the handlers below are subscribed, so this initial empty state
            // never reaches the visuals. Only later contents changes are forwarded to them.
            BemarContains.Init();

            BemarContains.OnContainsSet += BemarVisuals.Setup;
            BemarContains.OnQuantityChanged += BemarVisuals.UpdateVisualQuantity;
            BemarContains.OnCleared += BemarVisuals.ClearVisuals;
            Game.SaveLoadManager.RegisterToSave(this);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Game.SaveLoadManager.UnregisterFromSave(this);
        }

        public ISavePack SaveYourself()
        {
            return new BemarPack { name = name, bemar = (BemarSave)SaveMovable() };
        }

        public class BemarPack : ISavePack
        {
            public string name;
            public BemarSave bemar;

            public void AfterLoad()
            {
                BemarBase tray = GameObject.Find(name).GetComponent<BemarBase>();
                foreach (IBemarComponent component in tray.Components)
                {
                    bemar.ComponentsSaves.ForEach(component.LoadData);
                }
            }
        }

        public override void Start()
        {
            base.Start();
            // The frame is looked up in Start, so the object container is queried after every
            // Awake has run.
            bemarsFrame = Game.KitchenServices?.ObjectContainer?.GetObject<BemarsFrame>();
            AttachToVirtualDrawer();
        }

        public override MovableSave SaveMovable()
        {
            return new BemarSave().Set(this);
        }

        public override void OnLeftClick()
        {
            // Inside a stand a click can only start decoration, and never picks the tray up.
            if (IsInDecorationStand)
            {
                if (!IsEmpty && Player.Me.ActiveMovable == null && isInDecorationStandWithPizza && TryFindStandInSpawnpoint(out var standInSp))
                    standInSp.FlowManager.EnterDecorationFromInputProvider(this);
                
                return;
            }
            
            // Dropping a held part into the tray takes priority over picking up or other context
            // actions.
            if (TryAddProductPart())
                return;
            
            if (Player.Me.ActiveMovable == null && cantPickup
                || Player.Me.ActiveMovable != null && BlockContextsExceptPick)
                return;

            var data = gameObject.GetComponent<ContextObjectData>();

            if (data != null)
            {
                // With empty hands the context strategy runs with no source; otherwise the held
                // object's context data is the source.
                if (Player.Me.ActiveMovable == null)
                {
                    ContextStrategyController.Me.Execute(null, data);
                }
                else
                {
                    var heldData = Player.Me.ActiveMovable.gameObject.GetComponent<ContextObjectData>();
                    ContextStrategyController.Me.Execute(heldData, data);
                }
            }
        }

        private void AttachToVirtualDrawer()
        {
            // The flag is a nullable bool, so both null and false mean the tray is not in a
            // drawer.
            if (BemarDarwer.IsAttachedToDrawer != true)
                return;
            
            // Registers the saved slot. If the drawer currently shows another preset, the tray is
            // detached from its parent and deactivated; otherwise it goes into its slot.
            bemarsFrame.VirtualDrawer.RegisterToSpawnPoint(BemarDarwer.DrawerSpotID);
            if (bemarsFrame.VirtualDrawer.CurrentPresetID != BemarDarwer.DrawerPresetID)
            {
                transform.SetParent(null);
                gameObject.SetActive(false);
            }
            else
            {
                ActionsManager.Me.Move(this, bemarsFrame.GetComponentInChildren<BemarsDrawer>().GetComponentsInChildren<SpawnPoint>()[BemarDarwer.DrawerSpotID]);
            }
        }
        
        private bool TryAddProductPart()
        {
            // A tilted tray takes nothing, which matches the check used for filling from stock.
            if (!IsPositionedProperly)
                return false;
            
            var activePart = Player.Me.ActivePart;
            
            if (activePart == null)
                return false;

            // Garnish parts never go into a tray.
            if (activePart.stats.type == ProductType.Garnish)
                return false;

            if (BemarContains.CanAddProduct(activePart.ID, activePart.Quantity, BemarInsidesType.Whole))
            {
                // The held part is dropped at the tray's spawn point. The tray only tests whether
                // the part fits as a Whole ingredient.
                ActionsManager.Me.Drop(takeProductPartSpawnPoint);
                return true;
            }
            return false;
        }

        public override void OnHover(bool over, bool beforeClick, bool LookForRange = true)
        {
            // Inactive trays, such as those hidden by a different drawer preset, ignore hover.
            if (!gameObject.activeSelf)
                return;

            base.OnHover(over, beforeClick, LookForRange);
            if (over)
                CheckDecorationStand();
        }

        protected override void sendInfoToHoverWindow() 
        {
            // A tray in the decoration stand uses the decoration window's hover. Elsewhere the
            // generic window is shown, unless the tray hangs on the movable in hand.
            switch (Stand.LockedStand)
            {
                case PizzaDecorationStand _: 
                    GUIKitchen.Me.pizzaDecorateWindow.Hover(this); 
                    break;
                default:
                    if (!IsAttachedToMovableInHand)
                        GUIKitchen.Me.hoverWindow.Show(this);
                    break;
            }
        }
        
        protected override void hideHoverWindow()
        {
            base.hideHoverWindow();
            if (Stand.LockedStand is PizzaDecorationStand) GUIKitchen.Me.pizzaDecorateWindow.HideHover();
        }

        private bool CanEnterDecorationProcess()
        {
            // Needs contents, a stand, and a flow manager that reports at least one pizza. A
            // missing flow manager counts as no pizza.
            if (IsEmpty)
                return false;

            if (!IsInDecorationStand)
                CheckDecorationStand();
            
            if (IsInDecorationStand)
            {
                return PizzaDecorationStand.GetFlowManager()?.HasAnyPizza ?? false;
            }

            return false;
        }
        
        public override void Update()
        {
            // While hovered in a stand, this branch replaces base.Update entirely, including when
            // the player is not locked into the stand.
            if (IsHovered && IsInDecorationStand)
            {
                if (!(Stand.LockedStand is PizzaDecorationStand))
                    return;

                // Drawer input is handled only while the player is working at the stand and
                // hovering this tray.
                bemarsFrame.VirtualDrawer.ProcessInput();
                
                if (Player.Me.ActiveMovable == null)
                {
                    if (Game.Input.SpecialAction.GetButtonDown(true, "tut_pickup"))
                        TryPick();
                    
                    if (!IsEmpty && isInDecorationStandWithPizza)
                    {
                        // The stand-enter button is queried with its label here. The entry itself
                        // happens in OnLeftClick.
                        Game.Input.LeftClick.GetButtonDown(true, PizzaDecorationStand.standEnterLocID);
                    }
                }
            }
            else
            {
                base.Update();
            }
        }
        
        private bool TryFindStandInSpawnpoint(out PizzaDecorationStand decorationStand)
        {
            decorationStand = null;
            
            if (OwnerSpawnPoint != null) 
            {
                // The stand is searched among the parents of the spawn point that owns the tray.
                decorationStand = OwnerSpawnPoint.GetComponentInParent<PizzaDecorationStand>();
                if (decorationStand != null)
                    return true;
            }

            return false;
        }

        protected override void OnSpawnPointChanged()
        {
            // Flags are refreshed before re-parenting, because the choice of parent depends on
            // IsInDecorationStand.
            CheckDecorationStand();
            // In a stand the tray follows the spawn point's transform; elsewhere it moves to the
            // scene root.
            transform.SetParent(IsInDecorationStand ? OwnerSpawnPoint.transform : null);
            base.OnSpawnPointChanged();
        }

        
        public void CheckDecorationStand()
        {
            if (TryFindStandInSpawnpoint(out var foundStandInSpawnPoint))
            {
                IsInDecorationStand = true;
                isInDecorationStandWithPizza = CheckIfDecorationstandIsReady(foundStandInSpawnPoint);
            }
            else
            {
                isInDecorationStandWithPizza = false;
                IsInDecorationStand = false;
            }
        }
        
        private bool CheckIfDecorationstandIsReady(PizzaDecorationStand stand)
        {
            return stand.FlowManager.CanEnterFromBemar;
        }

        public void ShouldHighlightInsides(bool activeState)
        {
            // Highlighting reuses the hover path with beforeClick false, so it also shows the
            // hover window and refreshes the stand flags.
            OnHover(activeState, false);
        }
        

        public void DebugFillWithIngredient(int id, BemarInsidesType productCuttingMode)
        {
            // Default capacity. For sliced, grated or whole products it is replaced by the
            // product's configured tray maximum when a config exists.
            float capacity = PizzaBemarsConstants.BemarsVolumeCapacity;
            switch (productCuttingMode)
            {
                case BemarInsidesType.Sliced:
                case BemarInsidesType.Grated:
                case BemarInsidesType.Whole:
                    var validConfig = Game.Configurations.Pizza.SlicedProducts.TryFindSlicedProductData(id, productCuttingMode, out var slicedProductData);
                    if (validConfig)
                        capacity = slicedProductData.BemarMaximumGramsWeight;
                    BemarContains.TryAddIngredient(id, capacity, productCuttingMode, out _, BemarContainsComponent.AddType.Debug);
                    break;
                case BemarInsidesType.Sauce:
                    // Builds sauce stats with a fixed composition, using the given ID as recipe
                    // ID, and fills the tray to the default capacity.
                    var sauceStats = new PizzaSauceStats(new Dictionary<int, float> { { 4011, 10 } }, id, false);
                    BemarContains.TryAddIngredient(sauceStats.RecipeID, sauceStats, capacity, productCuttingMode, BemarContainsComponent.AddType.Debug);
                    break;
            }
        }

        public PizzaDecorationInputSystemType GetInputType()
        {
            var slicedProducts = Game.Configurations.Pizza.SlicedProducts;
            var id = BemarContains.CurrentContainsID;
            var type = BemarContains.CurrentInsidesType;
            slicedProducts.TryFindSlicedProductData(id, type, out var slicedProductData);

            // Sauce maps to sauce input and grated to topping. Whole and sliced pick the small or
            // normal variant from the configured product size, and any other type falls back to
            // slice input.
            switch (BemarContains.CurrentInsidesType)
            {
                case BemarInsidesType.Sauce:
                    return PizzaDecorationInputSystemType.Sauce;
                case BemarInsidesType.Grated:
                    return PizzaDecorationInputSystemType.Topping;
                case BemarInsidesType.Whole:
                    return slicedProductData.ProductSize == BemarInsidesSize.Small ? PizzaDecorationInputSystemType.SmallSizeWhole : PizzaDecorationInputSystemType.NormalSizeWhole;
                case BemarInsidesType.Sliced:
                default:
                    return slicedProductData.ProductSize == BemarInsidesSize.Small ? PizzaDecorationInputSystemType.SmallSizeSlice : PizzaDecorationInputSystemType.NormalSizeSlice;
            }
        }

        public void AfterOnPizzaPlace()
        {
            // Removes one configured portion after a piece is placed on the pizza. Nothing is
            // removed when there is no product config, as with sauce.
            if (Game.Configurations.Pizza.SlicedProducts.TryFindSlicedProductData(BemarContains.CurrentContainsID, BemarContains.CurrentInsidesType, out var config))
            {
                BemarContains.TakeOutIngredient(config.GramsWeight, out _);
            }
        }
    }
}
