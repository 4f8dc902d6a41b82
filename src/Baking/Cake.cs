/*
 * Models a cake that is baked from layers inside a form, then decorated and stacked with other
 * cakes. Initialize stores the form-derived dimensions and creates the layer stack. Every pushed
 * layer is wired so that a change in its volume recalculates MillilitersVolume and
 * BakingParameters, and height, portions and baking checks all depend on those two values.
 * ModifyBakePoints accumulates baking progress. The cost, score, hashtag and ingredient queries
 * either recurse into the stacked cake or iterate the whole stack. ApplySave restores state by
 * calling Initialize, then loading layers and component saves, while input and physics calls are
 * forwarded to the cake components. A cake registers with the save manager; its pack holds its
 * save and the spawn point or form it lies in, and loading creates the cake anew there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CS.GUI;
using UnityEngine;
using WIUtils;
using Baking.Cream;

namespace Baking
{
    /// <summary>
    /// Main file handling cake object with all necessary functions to handle it
    /// </summary>
    public class Cake : DummyMovable, IBakeable, IBoundable, IDecorable, IRangeMultiSelectable,
        IPhysicsObject, IDecorationTool, IIgnoreRaycast, ISaveable
    {
        #region Events

        public event Action<DecorationPhase> DecorationPhaseChanged;
        public event Action BakePointsChanged;
        public event Action MillilitersVolumeChanged;
        public event Action<bool> IsInFormChanged;

        #endregion

        protected override bool ShowUIHover => true;

        #region Properties

        /// <summary>
        /// For a stack, this is the volume-weighted average of each cake's own score. For example,
        /// cakes of 600 ml scoring 80 and 400 ml scoring 50 give 80 * 0.6 + 50 * 0.4 = 68. Without
        /// a stacking component, only this cake's score is used.
        /// </summary>
        public float Score
        {
            get
            {
                if (StackingComponent != null)
                {
                    var cakes = StackingComponent.GetWholeStackCakes();
                    float totalWeightedScore = 0f;
                    // The sum is taken once, so each cake's weight is its share of the whole stack
                    // volume, and the weights add up to 1.
                    float totalVolume = cakes.Sum((cake) => cake.MillilitersVolume);

                    for (int i = 0; i < cakes.Count; i++)
                    {
                        totalWeightedScore += CakeHelpers.CalculateCakeScore(cakes[i]) * (cakes[i].MillilitersVolume / totalVolume);
                    }

                    return totalWeightedScore;
                }
                else
                {
                    return CakeHelpers.CalculateCakeScore(this);
                }
            }
        }

        /// <summary>
        /// Only grows, through ModifyBakePoints, or is set from a save. It is compared against
        /// BakingParameters.MinimumBakePoints to decide whether the cake is baked.
        /// </summary>
        public float BakePoints { get; private set; }

        public float TemperaturePenetration { get; private set; }

        public float MillilitersVolume { get; private set; }

        public float FormDerivedPrefferedTime { get; private set; }

        public bool AddingDecorationIsBlocked { get; set; }

        public float FormDerrivedMaxHeight { get; private set; }

        public float BaseAreaCentimetersWidth { get; private set; }
        public string FormDerivedTag { get; private set; }
        public float BaseAreaCentimetersDepth { get; private set; }

        public float BaseAreaSquareCentimeters => BaseAreaCentimetersWidth * BaseAreaCentimetersDepth;
        /// <summary>
        /// Milliliters equal cubic centimeters, so volume divided by base area gives height in
        /// centimeters; for example, 1000 ml over a 20 x 20 cm base is 2.5 cm.
        /// </summary>
        public float CentimetersHeight => MillilitersVolume / BaseAreaSquareCentimeters;

        public bool MinBakePointsReached => BakePoints >= BakingParameters.MinimumBakePoints;

        public bool IsInForm => Slot != null;
        public bool InteractionEnabled { get; private set; } = true;
        public BakingFormDoughSlot Slot { get; private set; }

        // How many portions cake weighs
        public float MaxPortionCount => maxPortionCount;

        /// <summary>
        /// Scales maxPortionCount by the fill height relative to the form's maximum height, rounds
        /// to hundredths, then subtracts the remainder modulo 0.25 so the result drops to a whole
        /// quarter portion. For example, 8 portions at 2.9 of 4 cm gives 5.8, minus 0.05, which is
        /// 5.75.
        /// </summary>
        public float CurrentPortionCount =>
            Mathf.RoundToInt(maxPortionCount * (CentimetersHeight / FormDerrivedMaxHeight) * 100) / 100f -
            Mathf.RoundToInt(maxPortionCount * (CentimetersHeight / FormDerrivedMaxHeight) * 100) / 100f % 0.25f;

        /// <summary>
        /// For display on overview. Will return value rounded to whole portions above threshold
        /// </summary>
        public float CurrentRoundedPortionCount
        {
            get
            {
                // Below the configured threshold the quarter-portion value is kept; at or above
                // it, the value is rounded to whole portions, so with a threshold of 4, 3.75 stays
                // 3.75 and 5.75 becomes 6.
                return CurrentPortionCount < Game.Configurations.Baking.Common.CheckoutAttributes.CakeFunctionScoreTreshold
                    ? CurrentPortionCount
                    : Mathf.RoundToInt(CurrentPortionCount);
            }
        }

        public float WholeStackCurrentPortionCount
        {
            get
            {
                float portionCount = 0;
                // Adds up the unrounded quarter-portion counts of every cake in the stack, this
                // one included.
                stackingComponent.GetWholeStackCakes().ForEach(x => portionCount += x.CurrentPortionCount);
                return portionCount;
            }
        }

        /// <summary>
        /// For display on overview. Will return value rounded to whole portions above threshold
        /// </summary>
        public float WholeStackCurrentRoundedPortionCount
        {
            get
            {
                float portionCount = 0;
                // Each cake is rounded on its own before summing, so this can differ from rounding
                // WholeStackCurrentPortionCount.
                stackingComponent.GetWholeStackCakes().ForEach(x => portionCount += x.CurrentRoundedPortionCount);
                return portionCount;
            }
        }
        
        /// <summary>
        /// This property is used to check if cake has any filling, like jam, buttercream etc.
        /// </summary>
        public int FillingProductID { get; set; } = -1;

        /// <summary>
        /// A FillingProductID of -1 is the marker for no filling; any other value counts as filled.
        /// </summary>
        public bool IsFilling => FillingProductID != -1;

        // Components
        public CakeStackingComponent StackingComponent => stackingComponent;

        public CakePhysicsComponent PhysicsComponent => physicsComponent;
        public CakeDecorationComponent DecorationComponent => decorationComponent;
        public CakeInputComponent InputComponent => inputComponent;

        public ICakeLayers Layers { get; private set; }
        public BakingParameters BakingParameters { get; private set; }
        public Bounds OverallBounds => PhysicsController.CurrentMesh.bounds;
        public CakeBakeState BakeState => CakeHelpers.EvaluateBakeState(this);

        /// <summary>
        /// Recomputed on every read from the current stack, so it reflects the latest decoration
        /// and stacking state.
        /// </summary>
        public DecorationPhase DecorationPhase => GetDecorationPhases();
        public DecorationPhase AssignDecorationPhase => DecorationPhase.Stacking;

        public List<CakeComponent> CakeComponents => cakeComponents;
        public override bool CanDump => true;

        /// <summary>
        /// Returns true when cake portion count reaches the normal cake threshold
        /// </summary>
        public bool IsNormalCake => CurrentPortionCount >= Game.Configurations.Baking.Common.CheckoutAttributes.PortionCakeTypeThreshold;

        #endregion


        /// <summary>
        /// Backing field for FillingValue; it is restored from and written to CakeSave under the
        /// name FillingValueCap.
        /// </summary>
        private float fillingValueCap;

        /// <summary>
        /// Value of the filling on the cake. Used for calculating hashtags.
        /// </summary>
        public float FillingValue
        {
            get => this.fillingValueCap;
            set => this.fillingValueCap = value;
        }


        #region Editor Fields

        [Header("Cake")]
        [SerializeField]
        private List<CakeComponent> cakeComponents = new List<CakeComponent>();

        [SerializeField]
        private CakeStackingComponent stackingComponent;

        [SerializeField]
        private CakePhysicsComponent physicsComponent;

        [SerializeField]
        private CakeDecorationComponent decorationComponent;

        [SerializeField]
        private CakeInputComponent inputComponent;

        /// <summary>
        /// Set again by Initialize from its portionCount argument, so the serialized value is
        /// replaced whenever the cake is initialized.
        /// </summary>
        [SerializeField]
        private float maxPortionCount;


        private int gatheredReactionPoints;
        private ContextObjectData contextObjectData;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the cost of the drawn product ingredients on the cake
        /// </summary>
        /// <param name="id"> Id of rendered product on cake - looked up in the products list</param>
        /// <param name="quantity">How many product quantity units you want to have the cost calculated for?</param>
        protected float GetProductPartialPrice(float id, float quantity)
        {
            // If no product has this id, the method returns 0 instead of failing.
            ProductGroup product =
                Game.Configurations.Common.Products.AllProducts.FirstOrDefault(elem => elem.id == id);
            if (product != null)
            {
                // For product-type entries, quantity is a count of units, so it is first expanded
                // by the unit size; the multiplier then becomes the unit count again. For example,
                // 2 units of size 500 give 1000 / 500 = 2 times the price.
                if (product.type.IsProduct())
                {
                    quantity = quantity * product.stats.quantity;
                }

                // For other types, quantity is in the same units as stats.quantity; for example,
                // 250 of a 500 pack gives a multiplier of 0.5.
                float priceMultiplier = quantity / product.stats.quantity;
                float price = Game.Configurations.Common.Prices.GetPrice(product.id, AssetBundleType.PRODUCTS);
                return (priceMultiplier * price);
            }

            return 0;
        }

        public bool CheckIfMatchesRecipe()
        {
            return Game.Configurations.Baking.Recipes.CakeMatchesRecipe(this);
        }

        protected float CalculateIngredientsCost()
        {
            var cost = 0f;
            // Only dough layers add to the cost; each ingredient volume is converted to a quantity
            // share of its product and priced from that.
            foreach (CakeLayer layer in Layers.Layers)
            {
                if (layer is CakeDoughLayer doughLayer)
                {
                    foreach (var ingredient in doughLayer.IngredientsMillilitersVolumes)
                    {
                        var percentage              = BakingProductStats.GetProductQuantityPercentageFromVolume(ingredient.Key, ingredient.Value);
                        var ingredientCost          = BakingProductStats.GetProductPartialPrice(ingredient.Key, percentage);
                        cost                        += ingredientCost;
                    }
                }
            }
            return cost;
        }

        protected float CalculateDecorationCost()
        {
            return (DecorationComponent != null) ? DecorationComponent.GetCost() : 0;
        }

        /// <summary>
        /// Adds the ingredient and decoration cost of this cake, then recurses through StackedCake,
        /// so the total covers this cake and every cake reachable through that chain.
        /// </summary>
        public float GetCost()
        {
            float totalPrice = CalculateIngredientsCost();
            totalPrice += CalculateDecorationCost();
            if (StackingComponent.StackedCake != null)
            {
                totalPrice += StackingComponent.StackedCake.GetCost();
            }

            return totalPrice;
        }

        /// <summary>
        /// Top hashtags for outer cake callers
        /// </summary>
        public Dictionary<string, float> GetTopHashtags() =>
            BakingHashtag.CalculateTopHashtags(GetAllHashtags());
        
        /// <summary>
        /// Sums decoration interaction points along the same StackedCake chain as GetCost;
        /// GetCakeComplexity turns this total into a hashtag.
        /// </summary>
        public float GetInteractionPoints()
        {
            float points = 0;
            if (DecorationComponent != null)
            {
                points += DecorationComponent.CalculateInteractionPoints();
            }

            if (StackingComponent.StackedCake != null)
            {
                points += StackingComponent.StackedCake.GetInteractionPoints();
            }

            return points;
        }

        /// <summary>
        /// Returns coverings from all stacked cakes
        /// </summary>
        public List<string> GetAllCakeCoveringsNames()
        {
            List<string> allCakeCoverings = new List<string>();

            if (DecorationComponent != null)
            {
                allCakeCoverings.AddRange(DecorationComponent.GetCoveringsNames());
            }

            if (StackingComponent != null && StackingComponent.StackedCake != null)
            {
                allCakeCoverings.AddRange(StackingComponent.StackedCake.GetAllCakeCoveringsNames());
            }

            return allCakeCoverings;
        }

        /// <summary>
        /// Returns all product IDs used on cake
        /// </summary>
        public List<int> GetAllCakeIngredientsIDs(bool includeStack = true, bool includeDecorations = true)
        {
            List<int> allCakeLayerProductIDs = new List<int>();
            foreach (var layer in Layers.Layers)
            {
                if (layer is CakeDoughLayer doughLayer)
                {
                    allCakeLayerProductIDs.AddRange(doughLayer.IngredientsMillilitersVolumes.Keys);
                }
            }

            if (includeDecorations && DecorationComponent != null)
            {
                if (DecorationComponent.HasAnyTopping)
                {
                    foreach (var toppingType in DecorationComponent.Topping.ToppingTypes)
                    {
                        allCakeLayerProductIDs.Add(toppingType.ID);
                    }
                }

                var decorationItems = DecorationComponent.Decorations.AttachedItemsCollection;
                foreach (var functionDecoration in decorationItems)
                {
                    // Only attached decorations that are product decorations contribute an id;
                    // other decoration items are skipped.
                    if (functionDecoration is IProductDecorationItem productDecoration)
                    {
                        allCakeLayerProductIDs.Add(productDecoration.ID);
                    }
                }
            }

            if (includeStack && StackingComponent.StackedCake != null)
            {
                allCakeLayerProductIDs.AddRange(StackingComponent.StackedCake.GetAllCakeIngredientsIDs(true, includeDecorations));
            }

            return allCakeLayerProductIDs;
        }

        /// <summary>
        /// Returns IDs of the doughs on all layers of the cake. There might be several ids in case of cake filled with some filling.
        /// </summary>
        /// <returns>All different doughs used on the cake</returns>
        public List<int> GetCakeDoughLayersIDs()
        {
            List<int> ids = new List<int>();
            foreach (var layer in Layers.Layers)
            {
                if (layer is CakeDoughLayer doughLayer)
                {
                    // Each dough layer's ingredient volumes are matched against the known dough
                    // recipes, and only distinct dough ids are kept.
                    var id = Game.Configurations.Baking.DoughDefinitions.EvaluateDoughWithKnownRecipes(doughLayer
                        .IngredientsMillilitersVolumes);
                    if (!ids.Contains(id))
                        ids.Add(id);
                }
            }

            return ids;
        }

        /// <summary>
        /// Returns all tags and theit values from the cake
        /// </summary>
        public Dictionary<string, float> GetAllHashtags()
        {
            var hashes = new Dictionary<string, float>();
            // The dictionary from the decoration component becomes the base, and filling, layer
            // and stacked-cake hashtags are merged into it.
            hashes = DecorationComponent.DecorationHashtags(this.id);

            // get filling hashes
            GetFillingHashtags(ref hashes);

            // Check for cake dough
            foreach (CakeLayer layer in Layers.Layers)
            {
                hashes.Add(layer.GetHashtags());
            }

            // Check for stacked cake hashes
            hashes.Add(StackingComponent.StackedCake?.GetAllHashtags());

            return hashes;
        }

        /// <summary>
        /// Adds the filling's hashtags to output, summing values when a tag is already present
        /// instead of replacing them; nothing is added without a filling or product stats.
        /// </summary>
        private void GetFillingHashtags(ref Dictionary<string, float> output)
        {
            var bakingProductStats = BakingProductStats.GetBakingProductStats(this.FillingProductID, this.FillingValue);

            if (this.IsFilling && bakingProductStats != null)
            {
                var fillingHashtags = DoughStats.CalculateHashtags(bakingProductStats);

                foreach (var tag in fillingHashtags)
                {
                    if (output.ContainsKey(tag.Key))
                    {
                        output[tag.Key] += (tag.Value);
                    }
                    else
                    {
                        output.Add(tag.Key, tag.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Returns cake complexity as a hashtag
        /// </summary>
        public string GetCakeComplexity() =>
            Game.Configurations.Baking.HashtagsConfiguration.GetCakeComplexity(GetInteractionPoints());

        /// <summary>
        /// Gets cake's binary Hashtags based
        /// </summary>
        /// <returns>List of Hashtags</returns>
        public List<string> GetBinaryHashtags() =>
            Game.Configurations.Baking.HashtagsConfiguration.GetCakeBinaryHashtags(this);

        /// <summary>
        /// Returns all cakes and their stacked cakes Tags. 
        /// </summary>
        /// <returns>List of Tags</returns>
        public List<string> GetCakeFormHashtags()
        {
            List<string> hashtags = new List<string>();

            // Check for self
            if (!String.IsNullOrEmpty(FormDerivedTag))
            {
                hashtags.Add(FormDerivedTag);
            }

            // Check for stacked cake
            if (StackingComponent != null && StackingComponent.StackedCake != null)
            {
                hashtags.AddRange(StackingComponent.StackedCake.GetCakeFormHashtags());
            }

            // Distinct keeps a form tag once even when several stacked cakes come from the same
            // form.
            return hashtags.Distinct().ToList();
        }

        /// <summary>
        /// Merges both BinaryHashtags and NumericHashtags
        /// </summary>
        public List<BakingHashtag> GetAllBakingHashtags(bool includeBinary = true)
        {
            List<BakingHashtag> productHashes = GetAllHashtags().Select(x => new BakingHashtag(x.Key, x.Value)).ToList();
            if (includeBinary)
            {
                // Binary hashtags have no numeric strength, so each is given a value of 1.
                productHashes.AddRange(GetBinaryHashtags().Select(x => new BakingHashtag(x, 1f)).ToList());
            }

            return productHashes;
        }

        /// <summary>
        /// Must run before most other members are used, because it creates Layers, and the first
        /// layer push sets BakingParameters. It is also called from ApplySave, so anything it
        /// resets has to be restored after it.
        /// </summary>
        public void Initialize(float width, float depth, float formMaxH, float formPrefferedTime, string formTag, float portionCount = 1.0f)
        {
            BaseAreaCentimetersWidth = width;
            BaseAreaCentimetersDepth = depth;
            FormDerrivedMaxHeight = formMaxH;
            FormDerivedPrefferedTime = formPrefferedTime;
            FormDerivedTag = formTag;
            maxPortionCount = portionCount;

            Layers = new CakeLayers(false);
            // The handlers are subscribed before the first push so that the initial dough layer
            // gets its volume handler and triggers the first volume and parameter calculation.
            Layers.LayerPushed += HandleOnLayerPushed;
            Layers.LayerPopped += HandleOnLayerPopped;
            

            Layers.PushLayer(new CakeDoughLayer());

            // Owners are assigned to all components in a separate pass before any Initialize runs,
            // so every component already has its owner when initialization starts.
            cakeComponents.ForEach(cakeComponent => cakeComponent.SetOwnerCake(this));
            cakeComponents.ForEach(cakeComponent => cakeComponent.Initialize(this));
        }

        /// <summary>
        /// Coroutine that re-enables clicking after a delay; WaitForSecondsRealtime counts unscaled
        /// time, so pausing or slowing Time.timeScale does not stretch the delay.
        /// </summary>
        private IEnumerator enableClick(float time)
        {
            yield return new WaitForSecondsRealtime(time);
            CanBeClicked = true;
        }

        #region Serialization

        /// <summary>
        /// Bake points, temperature penetration and filling values are set before Initialize, since
        /// Initialize does not reset them. Layer loading, state recalculation, AfterInitialized and
        /// component saves then follow in that order.
        /// </summary>
        public void ApplySave(CakeSave cakeSave)
        {
            BakePoints = cakeSave.bakePoints;
            TemperaturePenetration = cakeSave.temperaturePenetration;
            FillingProductID = cakeSave.FillingProductID;
            FillingValue = cakeSave.FillingValueCap;

            Initialize(cakeSave.formDerrivedWidth, cakeSave.formDerrivedDepth, cakeSave.formDerrivedMaxHeight,
                cakeSave.formDerivedPrefferedTime,
                cakeSave.Tag, cakeSave.MaxPortionCount);

            if (!cakeSave.interactionEnabled)
            {
                DeactivateAnyInteraction();
            }
            else
            {
                ActivateInteraction();
            }

            // First throws on an empty list, so a save must hold at least one layer save. It fills
            // the dough layer that Initialize already pushed, instead of pushing a new bottom
            // layer.
            var bottomLayerSave = cakeSave.layersSaves.First();
            Layers.BottomLayer.Load(bottomLayerSave);
            // The remaining saves are created as new layer instances and pushed in save order,
            // each one hooked up through HandleOnLayerPushed.
            for (var i = 1; i < cakeSave.layersSaves.Count; i++)
            {
                var layerSave = cakeSave.layersSaves[i];
                var layer = layerSave.CreateLayerInstance();
                layer.Load(layerSave);
                Layers.PushLayer(layer);
            }

            // Recalculates volume and baking parameters once all layers are loaded, before
            // components run AfterInitialized and apply their own saves.
            UpdateStateAfterInternalChange();
            cakeComponents.ForEach(cakeComponent => cakeComponent.AfterInitialized(this));
            cakeSave.componentsSaves.ForEach(componentSave => componentSave.ApplySaveData(this));
        }
        
        /// <summary>
        /// Skips a null save and any null component entries.
        /// </summary>
        public void ApplyBinarySave(CakeSave.CakeBinarySave cakeBinarySave)
        {
            if (cakeBinarySave != null)
            {
                foreach (CakeSave.CakeComponentBinarySave cakeComponentBinarySave in cakeBinarySave
                             .cakeComponentBinarySaves)
                {
                    if (cakeComponentBinarySave != null)
                    {
                        cakeComponentBinarySave.ApplySaveData(this);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Removes the handlers added in Initialize and HandleOnLayerPushed, then deinitializes
        /// every component; it is safe to call before Initialize because Layers is checked for
        /// null.
        /// </summary>
        public void Deinitialize()
        {
            if (Layers != null)
            {
                Layers.LayerPushed -= HandleOnLayerPushed;
                Layers.LayerPopped -= HandleOnLayerPopped;

                foreach (var layer in Layers.Layers)
                {
                    layer.VolumeChanged -= UpdateStateAfterInternalChange;
                }
            }

            cakeComponents.ForEach(cakeComponent => cakeComponent.Deinitialize());
        }

        /// <summary>
        /// IMovable method
        /// </summary>
        /// <returns>MovableSave</returns>
        public override MovableSave SaveMovable()
        {
            return new CakeSave().Set(this);
        }

        /// <summary>
        /// Builds a flag set. Filling and Frosting are checked across the whole stack, while the
        /// other phases are read from the top cake. Stacking is added when the top cake has a
        /// stacked cake, or when it carries a topping, whipped cream or additional objects on a
        /// stack of more than one cake.
        /// </summary>
        private DecorationPhase GetDecorationPhases()
        {
            var result = DecorationPhase.None;

            var topCake = StackingComponent.StackTopCake;

            if (StackingComponent.GetWholeStackCakes().Any((value) => value.IsFilling))
            {
                result |= DecorationPhase.Filling;
            }

            if (StackingComponent.GetWholeStackCakes().Any((value) => value.DecorationComponent.HasAnyFrosting))
            {
                result |= DecorationPhase.Frosting;
            }

            if (topCake.StackingComponent.StackedCake != null)
            {
                result |= DecorationPhase.Stacking;
            }

            if (topCake.DecorationComponent.HasAnyTopping)
            {
                result |= DecorationPhase.Topping;

                if (topCake.StackingComponent.GetStackSize() > 1)
                {
                    result |= DecorationPhase.Stacking;
                }
            }

            if (topCake.DecorationComponent.HasWhippedCream)
            {
                result |= DecorationPhase.WhippedCream;

                if (topCake.StackingComponent.GetStackSize() > 1)
                {
                    result |= DecorationPhase.Stacking;
                }
            }

            if (topCake.DecorationComponent.HasAdditionalObjects)
            {
                result |= DecorationPhase.AdditionalObjects;

                if (topCake.StackingComponent.GetStackSize() > 1)
                {
                    result |= DecorationPhase.Stacking;
                }
            }

            return result;
        }

        /// <summary>
        /// The physics setters apply to every cake in the stack, so a stack moves or rests as one
        /// body.
        /// </summary>
        public void SetUseGravity(bool useGravity)
        {
            foreach (var cake in StackingComponent.GetWholeStackCakes())
            {
                cake.PhysicsComponent.SetUseGravity(useGravity);
            }
        }

        public void SetIsKinematic(bool isKinematic)
        {
            foreach (var cake in StackingComponent.GetWholeStackCakes())
            {
                cake.PhysicsComponent.SetIsKinematic(isKinematic);
            }
        }

        public void SetDetectCollisions(bool detectCollisions)
        {
            foreach (var cake in StackingComponent.GetWholeStackCakes())
            {
                cake.PhysicsComponent.SetDetectCollisions(detectCollisions);
            }
        }

        /// <summary>
        /// Returns the first component assignable to T, or null when none matches.
        /// </summary>
        public T GetCakeComponent<T>() where T : CakeComponent
        {
            foreach (var component in CakeComponents)
            {
                if (component is T t)
                {
                    return t;
                }
            }

            // fail
            return default;
        }

        #region Click

        /// <summary>
        /// IMovable method
        /// </summary>
        public override void OnLeftClick()
        {
            InputComponent.OnLeftClick();
        }

        /// <summary>
        /// IMovable method
        /// </summary>
        /// <param name="over"> Is hovering over this movable</param>
        /// <param name="beforeClick">Called before click is performed</param>
        /// <param name="lookForRange">Search for components for higher cast range</param>
        public override void OnHover(bool over, bool beforeClick, bool lookForRange = true)
        {
            // Hover is reported to the baking service before any other check, even when the cake
            // then ignores the hover.
            Game.Services.GetService<BakingService>()?.CakeEvents?.NotifyCakeHovered(this);

            // With no input component, or while the cake is attached to the movable in hand, the
            // base hover is cleared instead of shown.
            if (InputComponent == null || this.IsAttachedToMovableInHand)
            {
                base.OnHover(false, false, false);
                return;
            }
            
            // The base hover runs only when the input component does not handle the hover itself.
            if (!InputComponent.OnHover(over, beforeClick, lookForRange))
                base.OnHover(over, beforeClick, true);
        }

        #endregion

        #endregion

        /// <summary>
        /// BakePoints grows by temperature times elapsed time times the stand tick modifier.
        /// Penetration grows by the same product, divided by 3600 and scaled by
        /// TemperatureVulnerability. For example, 180 for 1 second with a modifier of 1 adds 180
        /// points and 0.05 times the vulnerability. BakingParameters must already be set by
        /// Initialize.
        /// </summary>
        public void ModifyBakePoints(float temperature, float deltaTime)
        {
            this.BakePoints += temperature * deltaTime * Game.KitchenServices.Stands.simTickTimeMod;
            this.TemperaturePenetration += temperature * deltaTime / 3600.0f *
                                           this.BakingParameters.TemperatureVulnerability;

            BakePointsChanged?.Invoke();
        }

        /// <summary>
        /// Clears the interaction flag and turns off physics; ActivateInteraction reverses both,
        /// and ApplySave picks one of them from the saved flag.
        /// </summary>
        public void DeactivateAnyInteraction()
        {
            InteractionEnabled = false;
            PhysicsComponent?.DeactivatePhysics();
        }

        public void ActivateInteraction()
        {
            InteractionEnabled = true;
            PhysicsComponent?.ActivatePhysics();
        }

        /// <summary>
        /// Gives to player control of this movable item
        /// </summary>
        /// <param name="where">Custom Spawnpoint on GameObject</param>
        public override SpawnPoint OnPick(SpawnPoint where)
        {
            // A cake still in a form is first released from its slot before the base pick takes
            // it.
            if (IsInForm)
            {
                Slot.PickCurrentCake();
            }

            return base.OnPick(where);
        }

        /// <summary>
        /// Passing null takes the cake out of a form; IsInFormChanged is raised on every call, even
        /// when the state does not change.
        /// </summary>
        public void SetIsInForm(BakingFormDoughSlot newSlot)
        {
            Slot = newSlot;

            IsInFormChanged?.Invoke(IsInForm);
        }

        /// <summary>
        /// Range multi-selection is allowed only while the player holds an active container.
        /// </summary>
        public bool CanRangeMultiSelectStateWise(IMovable otherMovable = null)
        {
            return Player.Me.ActiveContainer != null;
        }

        public bool CanRangeMultiSelectTypeWise(IMovable otherMovable = null)
        {
            return true;
        }

        public override void OnMoveEnd(SpawnPoint to, Vector3 offset)
        {
            base.OnMoveEnd(to, offset);

            var inHand = to.InHand;

            // Chooses the controller's kinematic setting for in hand or on table according to
            // where the move ended.
            this.PhysicsController.MoveRigidbody.IsKinematicExtended(inHand ? this.PhysicsController
                .kinematicInHand : this.PhysicsController.kinematicOnTable);
        }

        public bool IsBaked()
        {
            return BakePoints >= BakingParameters.MinimumBakePoints;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.Deinitialize();
            Game.SaveLoadManager.UnregisterFromSave(this);
        }

        public bool SaveInDefaultSave => false;

        /// <summary>
        /// A stack is saved bottom first, so a stacked cake loads onto the cake already created
        /// below it.
        /// </summary>
        public int SavePriority => -StackingComponent.GetWholeStackCakes().IndexOf(this);

        public override void Awake()
        {
            base.Awake();
            Game.SaveLoadManager.RegisterToSave(this);
        }

        public ISavePack SaveYourself()
        {
            string spawnPoint = null;
            for (Transform point = OwnerSpawnPoint?.transform; point != null; point = point.parent)
            {
                spawnPoint = spawnPoint == null ? point.name : point.name + "/" + spawnPoint;
            }
            string formSlot = IsInForm ? Slot.transform.parent.name + "/" + Slot.name : null;
            return new CakePack { cake = (CakeSave)SaveMovable(), spawnPoint = spawnPoint, formSlot = formSlot };
        }

        /// <summary>
        /// A cake in a form is created again in the slot of that form's name (forms are not
        /// saved, so they are back in their places). Any other loaded cake comes from the cake
        /// prefab of the kitchen's forms.
        /// </summary>
        public class CakePack : ISavePack
        {
            public CakeSave cake;
            public string spawnPoint;
            public string formSlot;

            public void AfterLoad()
            {
                if (formSlot != null)
                {
                    FindObjectsOfType<BakingFormDoughSlot>().First(slot => slot.transform.parent.name + "/" + slot.name == formSlot).LoadCake(cake);
                    return;
                }
                if (spawnPoint == null)
                {
                    return;
                }
                Cake loaded = Instantiate(FindObjectOfType<BakingFormDoughSlot>().CakePrefab);
                loaded.ApplySave(cake);
                GameObject.Find(spawnPoint).GetComponent<SpawnPoint>().RegisterMovable(loaded, false, false, false, true);
            }
        }

        protected override void TryDisplayHint()
        {
            base.TryDisplayHint();
            if (IsHovered)
            {
                var activeMovable = Player.Me.ActiveMovable;
                if (activeMovable.IsNull()) return;

                // Shows a hint only for a filling tool or a pastry syringe held over this cake.
                if (activeMovable is FillingDecorationTool) Game.Input.LeftClick.ShowUIHint("tut_fill_filling");

                if (activeMovable is PastrySyringeTool) Game.Input.LeftClick.ShowUIHint("tut_cream");
            }
        }

        private void HandleOnLayerPushed(CakeLayer cakeLayer)
        {
            cakeLayer.VolumeChanged += UpdateStateAfterInternalChange;
            UpdateStateAfterInternalChange();
        }

        private void HandleOnLayerPopped(CakeLayer cakeLayer)
        {
            cakeLayer.VolumeChanged -= UpdateStateAfterInternalChange;
            UpdateStateAfterInternalChange();
        }

        /// <summary>
        /// Every layer change passes through here, so volume and baking parameters stay in step
        /// with the layers.
        /// </summary>
        private void UpdateStateAfterInternalChange()
        {
            RecalculateVolume();
            BakingParameters = CakeHelpers.CalculateCakeBakingParameters(this);
        }

        /// <summary>
        /// Sums all layer volumes from scratch and raises MillilitersVolumeChanged only when the
        /// total differs exactly from the previous value.
        /// </summary>
        private void RecalculateVolume()
        {
            var oldMillilitersVolume = MillilitersVolume;
            MillilitersVolume = 0.0f;

            foreach (var layer in Layers.FindLayersTopDown<CakeLayer>())
            {
                MillilitersVolume += layer.MillilitersVolume;
            }

            if (MillilitersVolume != oldMillilitersVolume)
            {
                this.MillilitersVolumeChanged?.Invoke();
            }
        }

        /// <summary>
        /// Scales the slot's maximum volume by how full the form is in height, then by the
        /// configured multiplier. For example, a 2000 ml form filled 3 of 6 cm gives 1000 times the
        /// multiplier.
        /// </summary>
        public float CalculateFillingValue(BakingFormDoughSlot bakingFormDoughSlot)
        {
            return bakingFormDoughSlot.FormMaxVolume * (this.CentimetersHeight / bakingFormDoughSlot.FormMaximumHeightCentimeters) * Game.Configurations.Baking.Common.FillingValueMultipler;
        }

        protected override void sendInfoToHoverWindow()
        {
            GUIKitchen.Me.hoverWindow.Show(this);
        }

        /// <summary>
        /// The ContextMenu methods below are editor inspection helpers that only write to the log.
        /// </summary>
        [ContextMenu("Test temperature")]
        private void TestTemperature()
        {
            Debug.Log(BakingParameters.PreferredCelsiusTemperature);
        }

        [ContextMenu("Test time")]
        private void TestTime()
        {
            Debug.Log(BakingParameters.PreferredSecondsTime);
        }

        [ContextMenu("Test score")]
        private void TestCake()
        {
            Debug.Log(BakePoints);
            Debug.Log(Score);
        }

        [ContextMenu("Top Hashtags")]
        private void PrintTopHashes()
        {
            var Hashtags = GetTopHashtags();
            var text = "Top Hashtags\n";
            foreach (var Hashtag in Hashtags)
            {
                text += $"Name: {Hashtag.Key} | Value: {Hashtag.Value} | Category: {Game.Configurations.Baking.HashtagsConfiguration.GetHashtagCategory(Hashtag.Key)}\n";
            }     

            Debug.Log(text);
        }

        [ContextMenu("All Hashtags")]
        private void PrintAllHashes()
        {
            var Hashtags = GetAllHashtags();
            var text = "Hashtags+\n";
            // Each hashtag's share is its value divided by the sum of all values.
            float sum = Hashtags.Values.Sum();
            foreach (var Hashtag in Hashtags.OrderByDescending(hash => hash.Value))
            {
                text +=
                    $"Name: {Hashtag.Key} | Value: {Hashtag.Value}" +
                    $"| Percentage: {Hashtag.Value / sum} | Category: {Game.Configurations.Baking.HashtagsConfiguration.GetHashtagCategory(Hashtag.Key)}\n";
            }

            Debug.Log(text);
        }

        [ContextMenu("Binary Hashtags")]
        private void PrintBinaryHashtags()
        {
            foreach (var Hashtag in GetBinaryHashtags())
            {
                Debug.LogFormat("Name: {0} | Category: {1}", Hashtag,
                    Game.Configurations.Baking.HashtagsConfiguration.GetHashtagCategory(Hashtag));
            }
        }

        [ContextMenu("Cake cost")]
        private void PrintCost()
        {
            Debug.Log("Cake cost: " + GetCost());
        }

        [ContextMenu("Cake interaction points")]
        private void PrintInteractionPoints()
        {
            Debug.Log("Cake interaction points: " + GetInteractionPoints());
        }

        [ContextMenu("Ingredients by layer")]
        private void PrintLayersIngredients()
        {
            StringBuilder builder = new StringBuilder();
            for(int i = 0; i < this.Layers.Layers.Count; i++)
            {
                CakeLayer layer = this.Layers.Layers[i];
                builder.Clear();
                builder.AppendLine($"Layer {i}:");
                if (layer is CakeDoughLayer doughLayer)
                {
                    var dough = Game.Configurations.Baking.DoughDefinitions.EvaluateDoughWithKnownRecipes(doughLayer
                        .IngredientsMillilitersVolumes);
                    builder.AppendLine($"Dough id: {dough}");
                    builder.AppendLine("Dough name: " +
                                       Game.Configurations.Baking.DoughDefinitions
                                           .FindDoughDefinition(dough).DoughName);

                    // The per-ingredient ratio is the ingredient volume divided by the layer's
                    // total ingredient volume.
                    var volume = doughLayer.IngredientsMillilitersVolumes.Sum((pair) => pair.Value);

                    foreach (var ingredient in doughLayer.IngredientsMillilitersVolumes)
                    {
                        builder.AppendLine(
                            $"{Localization.Get("product_" + ingredient.Key)}: {ingredient.Value} | {ingredient.Value / volume}%");
                    }
                }

                Debug.Log(builder);
            }
        }

        #region IIgnoreRaycast

        /// <summary>
        /// Returns true unless this cake is attached to the player's active container.
        /// </summary>
        public bool CanMakeExceptionForIgnoreRaycast()
        {
            return this.AttachedMovable == null || !this.AttachedMovable.Equals(Player.Me.ActiveContainer);
        }

        #endregion
    }
}
