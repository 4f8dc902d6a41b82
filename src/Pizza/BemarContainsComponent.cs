/*
 * Keeps a tray's contents: one product ID with a cut type, the current grams and a maximum. It
 * also keeps optional sauce stats. Every add path (held parts, trigger entry, virtual fluid
 * spheres, loading, debug) goes through TryAddIngredient and CanAddProduct. Every removal goes
 * through TakeOutIngredient and ChangeGramsWeight. Emptying clears the tray back to the
 * Int32.MinValue sentinel. When the infinite-tray perk is unlocked, every change forces the grams
 * back to the maximum. Listeners learn of changes through OnContainsSet, OnQuantityChanged,
 * OnCleared and the static ProductAdded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pizza
{
    public class BemarContainsComponent : MonoBehaviour, IBemarComponent, IVirtualSphereHitHandler
    {
        private BemarBase bemarBase;
        [SerializeField] private List<Collider> virtualSphereHitValidColliders;
        /// <summary>
        /// Event handler called when a ingredient has been succesfully added to a Bemar.<br />
        /// Parameters passed are:<br />
        /// (BemarBase, ProductID, AddType, volume)
        /// </summary>
        public static event Action<BemarBase, int, AddType, float> ProductAdded;
        public event Action<BemarBase, int, BemarInsidesType, float> OnContainsSet;
        public event Action<BemarInsidesType, float> OnQuantityChanged;
        public event Action OnCleared;
        /// <summary>
        /// Instance IDs of parts already added through the trigger, so a part is counted at most
        /// once even if its trigger fires again before Destroy takes effect.
        /// </summary>
        private HashSet<int> AddedProductPartsInstanceIDs { get; set; } = new HashSet<int>(); 

        public Type SaveType => typeof(BemarContainsComponentSave);

        public PizzaSauceStats PizzaSauceStats { get; private set; }
        
        public int CurrentContainsIDToCreate
        {
            get
            {
                var slicedProducts = Game.Configurations.Pizza.SlicedProducts;
                // Maps the stored ID through the cut-product config to the product that a portion
                // creates. Empty trays and contents without a config, such as sauce, return the
                // stored ID.
                if (CurrentContainsID != Int32.MinValue && slicedProducts.TryFindSlicedProductData(CurrentContainsID, CurrentInsidesType, out var slicedProperty))
                {
                    return slicedProperty.ProductID;
                }

                return CurrentContainsID;
            }
        }

        public float CurrentGramsWeight { get; private set; }
        public float CurrentContainsMaximumGramsWeight { get; private set; }
        /// <summary>
        /// Never negative: when overflow has pushed the weight past the maximum (120 grams in a
        /// 100-gram tray), it returns 0.
        /// </summary>
        public float GramsWeightCanTake => Mathf.Clamp(CurrentContainsMaximumGramsWeight - CurrentGramsWeight, 0, CurrentContainsMaximumGramsWeight);
        public int CurrentContainsID { get; private set; }
        public BemarInsidesType CurrentInsidesType { get; private set; }

        /// <summary>
        /// Int32.MinValue is the empty sentinel, set both by Init's default and by ClearContains.
        /// </summary>
        public bool IsEmpty => CurrentContainsID == Int32.MinValue;
        public bool IsFull => CurrentGramsWeight >= CurrentContainsMaximumGramsWeight;
        public bool ProductVolumeOverflowEnabled { get; private set; }

        private void Awake()
        {
            bemarBase = GetComponentInParent<BemarBase>();
        }


        /// <summary>
        /// Called with no arguments to make an empty tray. Capacity starts at the shared constant,
        /// and for cut products it is replaced by the product's configured maximum.
        /// </summary>
        public void Init(int containsID = Int32.MinValue, float gramsWeight = 0, BemarInsidesType insidesType = BemarInsidesType.None)
        {
            CurrentContainsID = containsID;
            CurrentInsidesType = insidesType;
            CurrentGramsWeight = gramsWeight;
            CurrentContainsMaximumGramsWeight = PizzaBemarsConstants.BemarsVolumeCapacity;
            
            if (insidesType == BemarInsidesType.Sliced || insidesType == BemarInsidesType.Grated || insidesType == BemarInsidesType.Whole)
            {
                var slicedProducts = Game.Configurations.Pizza.SlicedProducts;
                if (slicedProducts.TryFindSlicedProductData(CurrentContainsID, insidesType, out var slicedProductData))
                {
                    CurrentContainsMaximumGramsWeight = slicedProductData.BemarMaximumGramsWeight;
                }
            }

            // With the perk unlocked, any non-empty start is filled to the maximum, whatever
            // weight was given.
            if (containsID != Int32.MinValue)
            {
                 if (SkillSystem.TryGetPerkStatic<InfiniteBemarPizzaPerk>(out var perk))
                     if (perk.IsUnlock)
                         CurrentGramsWeight = CurrentContainsMaximumGramsWeight;
            }

            // OnContainsSet gets the weight as passed in, while OnQuantityChanged gets the weight
            // after the perk adjustment.
            OnContainsSet?.Invoke(bemarBase, containsID, insidesType, gramsWeight);
            OnQuantityChanged?.Invoke(CurrentInsidesType, CurrentGramsWeight);
        }

        public void ClearContains()
        {
            CurrentGramsWeight = 0;
            CurrentContainsID = Int32.MinValue;
            CurrentInsidesType = BemarInsidesType.None;
            PizzaSauceStats = null;
            OnCleared?.Invoke();
        }

        public bool CanAddProduct(int productID, float gramsWeight, BemarInsidesType insidesType)
        {
            // Non-sauce products need a config for the requested cut type, or they are refused
            // even when the tray is empty.
            if (insidesType != BemarInsidesType.Sauce && Game.Configurations.Pizza.SlicedProducts.TryFindSlicedProductData(productID, insidesType, out _) == false)
                return false;

            // An empty tray accepts any configured product at any weight; capacity only limits
            // later additions.
            if (IsEmpty)
                return true;

            // A filled tray only accepts more of the same product with the same cut type.
            if (productID != CurrentContainsID || CurrentInsidesType != insidesType)
                return false;

            if (ProductVolumeOverflowEnabled)
                return CurrentGramsWeight <= CurrentContainsMaximumGramsWeight;
            
            return CurrentGramsWeight + gramsWeight <= CurrentContainsMaximumGramsWeight;
        }

        public void SetProductVolumeOverflowEnabled(bool productVolumeOverflowEnabled)
        {
            ProductVolumeOverflowEnabled = productVolumeOverflowEnabled;
        }

        public bool TryAddIngredient(int productID, PizzaSauceStats pizzaSauceStats, float gramsWeight, BemarInsidesType insidesType, AddType addType)
        {
            if (CanAddProduct(productID, gramsWeight, insidesType))
                PizzaSauceStats = pizzaSauceStats;
            return TryAddIngredient(productID, gramsWeight, insidesType, out _, addType);
        }
        
        /// <summary>
        /// Adds ingredient to a bemar<br/>
        /// If bemar is empty it fills it to the maximum volume
        /// </summary>
        /// <param name="productID">Product ID</param>
        /// <param name="gramsWeight">weight in grams</param>
        /// <param name="insidesType">Type how producta are cut <see cref="BemarInsidesType"/></param>
        /// <param name="addType">How Product was added <see cref="AddType"/></param>
        /// <returns>Whether add was succesfull</returns>
        public bool TryAddIngredient(int productID, float gramsWeight, BemarInsidesType insidesType, AddType addType)
        {
            return TryAddIngredient(productID, gramsWeight, insidesType, out _, addType);
        }
        
        /// <summary>
        /// Adds ingredient to a bemar<br/>
        /// If bemar is empty it fills it to the maximum volume
        /// </summary>
        /// <param name="productID">Product ID</param>
        /// <param name="gramsWeight">weight in grams</param>
        /// <param name="insidesType">Type how producta are cut <see cref="BemarInsidesType"/></param>
        /// <param name="addedGramsWeight">out value for exact weight of added product</param>
        /// <param name="addType">How Product was added <see cref="AddType"/></param>
        /// <returns>Whether add was succesfull</returns>
        public bool TryAddIngredient(int productID, float gramsWeight, BemarInsidesType insidesType, out float addedGramsWeight, AddType addType)
        {
            addedGramsWeight = 0;
            if (!CanAddProduct(productID, gramsWeight, insidesType))
                return false;

            // The first add sets the contents through Init with the given weight. Later adds go
            // through ChangeGramsWeight, which may add less than asked.
            if (IsEmpty)
            {
                addedGramsWeight = gramsWeight;
                Init(productID, gramsWeight, insidesType);
            }
            else
            {
                if (SkillSystem.TryGetPerkStatic<InfiniteBemarPizzaPerk>(out var perk))
                    if (perk.IsUnlock)
                        gramsWeight = CurrentContainsMaximumGramsWeight;
                
                addedGramsWeight = ChangeGramsWeight(gramsWeight);
            }

            ProductAdded?.Invoke(bemarBase, productID, addType, addedGramsWeight);
            return true;
        }
        
        /// <summary>
        /// Takes out a fixed volume of ingredient
        /// </summary>
        /// <param name="gramsWeight">volume in grams</param>
        /// <param name="takenProductID">out parameter of id of product</param>
        /// <returns>how much volume was taken out</returns>
        public float TakeOutIngredient(float gramsWeight, out int takenProductID)
        {
            takenProductID = int.MinValue;
            if (IsEmpty)
                return 0;
            takenProductID = CurrentContainsID;
            
            // With the perk unlocked nothing is removed and the asked weight is reported as taken,
            // while the weight is reset to the maximum.
            if (SkillSystem.TryGetPerkStatic<InfiniteBemarPizzaPerk>(out var perk))
                if (perk.IsUnlock)
                {
                    ChangeGramsWeight(0);
                    return gramsWeight;
                }
            
            // The delta is negated to remove, and the signed result is turned back into a positive
            // amount taken. For example, asking for 30 grams from a tray holding 20 returns 20 and
            // empties the tray.
            return Mathf.Abs(ChangeGramsWeight(-gramsWeight));
        }

        public BemarComponentSave SaveYourself()
        {
            return new BemarContainsComponentSave().Set(this);
        }

        public void LoadData(BemarComponentSave saveData)
        {
            if (saveData is BemarContainsComponentSave containsComponentSave)
            {
                // Restoring uses the normal add path with AddType.Load, so ProductAdded also fires
                // for loaded contents.
                TryAddIngredient(containsComponentSave.ContainsID, containsComponentSave.PizzaSauceStats,
                    containsComponentSave.ContainsVolume, containsComponentSave.ContainsType, AddType.Load);
            }
        }

        public void OnVirtualProductSphereHit(VirtualProductSphereTrigger sphere)
        {
            foreach (var spawnedProductStatsKVP in sphere.virtualProducts)
            {
                // A mixture is split into its fluid ingredients, each added as a whole product
                // with its own weight.
                if (spawnedProductStatsKVP.Key.productID == Constants.Me.fluidInfos.MixtureID)
                {
                    foreach (var ingrKVP in spawnedProductStatsKVP.Key.GetFluidIngredients(sphere.quantity))
                    {
                        TryAddIngredient(ingrKVP.Key, ingrKVP.Value, BemarInsidesType.Whole, AddType.ByHand);
                    }
                }
                else
                {
                    // The weight is the per-unit value times the sphere's quantity; for example, 2
                    // per unit with a quantity of 5 adds 10 grams.
                    TryAddIngredient(spawnedProductStatsKVP.Key.productID, spawnedProductStatsKVP.Value * sphere.quantity, BemarInsidesType.Whole, AddType.ByHand);
                }
            }
        }

        public bool IsSphereHitColliderValid(Collider collider)
        {
            return virtualSphereHitValidColliders.Contains(collider);
        }

        /// <summary>
        /// Changes current product volume<br/>
        /// if you want to add add a value if you want to take out add a negative value
        /// </summary>
        /// <param name="gramsWeight">volume in grams</param>
        /// <returns>how mutch volume was taken or added</returns>
        private float ChangeGramsWeight(float gramsWeight)
        {
            if (gramsWeight < 0)
            {
                // Removal is limited to what is present, so the weight cannot go below zero
                // through this step.
                gramsWeight = -Mathf.Min(CurrentGramsWeight, Mathf.Abs(gramsWeight));
            }
            else
            {
                // Without overflow, an add is cut to the remaining room. For example, 50 grams
                // into a tray holding 80 of 100 becomes 20.
                if (CurrentGramsWeight + gramsWeight > CurrentContainsMaximumGramsWeight && ProductVolumeOverflowEnabled == false)
                    gramsWeight = CurrentContainsMaximumGramsWeight - CurrentGramsWeight;
            }

            CurrentGramsWeight += gramsWeight;


            // With overflow on, the upper clamp bound equals the current weight, so only the lower
            // bound of 0 applies.
            var maxGrams = ProductVolumeOverflowEnabled
                ? CurrentGramsWeight
                : CurrentContainsMaximumGramsWeight;
            CurrentGramsWeight = Mathf.Clamp(CurrentGramsWeight, 0, maxGrams);
            
            if (SkillSystem.TryGetPerkStatic<InfiniteBemarPizzaPerk>(out var perk))
                if (perk.IsUnlock)
                    CurrentGramsWeight = CurrentContainsMaximumGramsWeight;
            
            OnQuantityChanged?.Invoke(CurrentInsidesType, CurrentGramsWeight);

            // Listeners get the zero quantity first, and then the tray is cleared.
            if (CurrentGramsWeight <= 0)
            {
                ClearContains();
            }

            // Returns the delta after the room and stock limits but before the clamp and the perk
            // override, so it can differ from the real change in weight.
            return gramsWeight;
        }

        private void CheckIsEmpty()
        {
            if (CurrentGramsWeight <= 0)
                ClearContains();
        }

        protected virtual void OnTriggerEnter(Collider collider)
        {
            var productPart = MovableBackup.TryGetComponent<ProductPart>(collider.gameObject, true);

            if (productPart == null || productPart.gameObject == null)
                return;

            if (AddedProductPartsInstanceIDs.Contains(productPart.gameObject.GetInstanceID()))
                return;
            
            // The part's full Quantity must fit into the remaining room. The fit check itself uses
            // the product's unit quantity.
            if (productPart.stats.type != ProductType.Garnish
                && CanAddProduct(productPart.ID, productPart.stats.quantity, BemarInsidesType.Whole)
                && GramsWeightCanTake >= productPart.Quantity)
            {
                TryAddIngredient(productPart.ID, productPart.Quantity, BemarInsidesType.Whole, AddType.ByHand);
                AddedProductPartsInstanceIDs.Add(productPart.gameObject.GetInstanceID());
                // The part is consumed by the tray: its instance ID is recorded, it leaves its spawn
                // point and its object is destroyed.
                productPart.OwnerSpawnPoint?.UnregisterMovable(productPart);
                Destroy(productPart.gameObject);
            }
        }

        /// <summary>
        /// Tells ProductAdded listeners where an addition came from; the numbers are given
        /// explicitly.
        /// </summary>
        public enum AddType
        {
            FromCutter = 0,
            Load = 1,
            ByHand = 2,
            Debug = 3,
            FromSauceMachine = 4,
            FromTutorial = 5
        }
    }
}
