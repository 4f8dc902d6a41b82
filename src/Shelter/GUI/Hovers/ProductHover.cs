/*
 * A hover panel for the pointed-at product or product part that shows its name, weight, icon,
 * radiation, heat bar and a pooled list of spice rows. The three Show overloads fill the panel,
 * and Hide clears it unless a pipette context forces it to stay up. While shown, Update shows
 * input hints, scrolls the spice list, redraws heat every frame from the tracked parts, and hides
 * the panel once nothing is hovered. HoveredPart and hoveredProduct record which kind of target
 * was shown. trackedProductPart and otherTracked feed the heat and spice-panel toggles. The fold's
 * Refreshing event re-runs the spice list when the panel is folded open or shut.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Shelter.GUI.Hovers
{
    public class ProductHover : GUIObjectHover
    {
        /// <summary>
        /// Shown only while the tracked heat is above 0.01, both in SetHeat and in
        /// ToggleUIElements.
        /// </summary>
        [SerializeField] private GameObject heatAppliedIconsBlock;
        [SerializeField] private Image productIcon;
        [SerializeField] private TMPro.TMP_Text tmpName;
        [SerializeField] private TMPro.TMP_Text productWeight;
        [SerializeField] private TMPro.TMP_Text radiationValue;
        [SerializeField] private HoverFold fold;
        /// <summary>
        /// The part whose heat SetHeat and ToggleUIElements read; set through SetTrackedProductPart
        /// and cleared to null by Hide.
        /// </summary>
        ProductPart trackedProductPart;

        /// <summary>
        /// SetHeat moves anchorMax.x of this rect and the red one to draw the bar fill from 0 to 1.
        /// </summary>
        [SerializeField] private RectTransform greenFillParentRect;
        [SerializeField] private RectTransform redFillParentRect;

        [SerializeField] private GameObject togglePanel;
        [SerializeField] private GameObject blocksSeparator;
        [SerializeField] private GameObject productsLayoutGroup;
        [SerializeField] private GameObject placeholder;

        [SerializeField] private GUIHoverProductThermalState thermal;

        [SerializeField] private GameObject temperatureSliderGameobject;

        [SerializeField] private Transform contentTransform;
        [SerializeField] private GUIProductIconNameQuantity spiceTemplate;
        [SerializeField] private float scrollSpeed = 10;
        [SerializeField] private Scrollbar spiceScrollbar;
        /// <summary>
        /// Pool of spawned spice rows, reused across shows by matching itemID; rows are only ever
        /// deactivated, never destroyed.
        /// </summary>
        private List<GUIProductIconNameQuantity> spawnedSpices = new List<GUIProductIconNameQuantity>();

        [SerializeField] private GameObject spicesQuantityPerUsePanel;
        /// <summary>
        /// Labels are matched to the spice product's spawn quantity by their displayed text, so
        /// each label's text must read like "5g".
        /// </summary>
        [SerializeField] private TMPro.TMP_Text[] spicesQuantity;
        [SerializeField] private Color enabledColor;
        [SerializeField] private Color disabledColor;

        [SerializeField] private Image greenBlinkingBar;
        [SerializeField] private float blinkingOscillationTime;
        /// <summary>
        /// Non-null while a blink is running, so SetHeat never starts a second blink over it.
        /// </summary>
        private Coroutine blinkingRoutine;
        /// <summary>
        /// The Show overloads set exactly one of these two and null the other; when both are null,
        /// Update hides the panel.
        /// </summary>
        private Product hoveredProduct;
        private ProductPart HoveredPart { get; set; }


        /// <summary>
        /// True when the current context relation has an update strategy named
        /// PipetteContextStrategy; Hide then returns without hiding.
        /// </summary>
        public override bool ShouldForceVisible => WIUtils.Singleton<ContextStrategyController>.Me.CurrentContextRelation != null && WIUtils.Singleton<ContextStrategyController>.Me.CurrentContextRelation.UpdateStrategies.Where(x => x.Name.Equals(nameof(PipetteContextStrategy))).FirstOrDefault() != null;

        /// <summary>
        /// Puts the panel into its empty state, with the heat and spice blocks off and radiation at
        /// "0", before any Show fills it.
        /// </summary>
        private void Start()
        {
            temperatureSliderGameobject.SetActive(false);
            heatAppliedIconsBlock.SetActive(false);
            blocksSeparator.SetActive(false);
            placeholder.SetActive(false);

            productsLayoutGroup.SetActive(false);
            radiationValue.text = "0";

            fold.Refresh();
        }

        /// <summary>
        /// Heat is read on a 0–200 scale and mapped to two bars: green fills over 0–100, red over
        /// 100–200. For heat 150, normalized is 1.5, so green is 1 and red is 0.5. For heat 40,
        /// green is 0.4 and red is 0.
        /// </summary>
        private void SetHeat(float heat)
        {
            bool isHeatedUp = heat > 0.01f;
            heatAppliedIconsBlock.SetActive(isHeatedUp);
            temperatureSliderGameobject.SetActive(isHeatedUp);

            float normalizedHeat = heat * 0.01f;

            float fillGreen = Mathf.Clamp(normalizedHeat, 0f, 1f);
            float fillRed = Mathf.Clamp(normalizedHeat - 1f, 0f, 1f);

            // The blink starts only when the normalized heat equals exactly 1 and no blink is
            // already running.
            if (normalizedHeat == 1f && blinkingRoutine == null)
            {
                blinkingRoutine = StartCoroutine(BlinkingCoroutine());
            }

            greenFillParentRect.anchorMax = new Vector2(fillGreen, greenFillParentRect.anchorMax.y);
            redFillParentRect.anchorMax = new Vector2(fillRed, redFillParentRect.anchorMax.y);
        }

        /// <summary>
        /// Runs one blink of the green bar, then clears blinkingRoutine so SetHeat may start the
        /// next one. With blinkingOscillationTime 2, alpha rises over 1 s and falls over the next 1
        /// s. It then stays at 0 for another 1 s, because the second loop runs the full time but
        /// lerps over half of it, and Mathf.Lerp clamps t at 1.
        /// </summary>
        private IEnumerator BlinkingCoroutine()
        {
            float timeElapsed = 0;

            while (timeElapsed <= blinkingOscillationTime / 2)
            {
                Color newColor = greenBlinkingBar.color;
                newColor.a = Mathf.Lerp(0, 1, timeElapsed / (blinkingOscillationTime / 2));
                greenBlinkingBar.color = newColor;
                yield return null;
                timeElapsed += Time.deltaTime;
            }

            timeElapsed = 0;

            while (timeElapsed <= blinkingOscillationTime)
            {
                Color newColor = greenBlinkingBar.color;
                newColor.a = Mathf.Lerp(1, 0, timeElapsed / (blinkingOscillationTime / 2));
                greenBlinkingBar.color = newColor;
                yield return null;
                timeElapsed += Time.deltaTime;
            }

            // Ends fully transparent whatever alpha the last frame left.
            greenBlinkingBar.color = new Color(1, 1, 1, 0);
            blinkingRoutine = null;
        }

        /// <summary>
        /// Shows a whole product (not a part). It does not call SetTrackedProductPart, so heat
        /// drawing keeps whatever part was tracked before, and Hide resets that to null.
        /// </summary>
        public void Show(Product product)
        {
            // In the shelter with a weapon equipped, every Show overload returns before changing
            // anything.
            if (HideHoverDueToRifle())
            {
                return;
            }

            if (product == null)
            {
                Debug.LogError("Passed product is null, early return");
                return;
            }

            gameObject.SetActive(true);

            // Fold true is the expanded state; Update labels it "show less". A whole product has
            // no spices, so the fold handler a shown part attached is detached first.
            fold.Refreshing -= Fold_Refreshing;
            fold.Fold = true;
            fold.Refresh();

            HoveredPart = null;
            hoveredProduct = product;

            tmpName.text = Localization.Get("product_" + product.ID);
            productWeight.text = PresentationUtils.GetProductCountString(product, "");
            SetIcon(product.group.icon);
            SetContour(!product.group.type.Is(ProductType.Liquid));
            radiationValue.text = RadiationCalculator.GetProductRadioactivity(product.ID).ToString();

            if (product.group.type.Is(ProductType.Spice))
            {
                spicesQuantityPerUsePanel.SetActive(true);
                InfiniteSpiceProduct spiceProduct = product as InfiniteSpiceProduct;
                // Greys every per-use quantity label, then highlights the one whose text equals
                // the spice's spawn quantity. For OverriddenSpawnQuantity 5, only the label
                // reading "5g" gets enabledColor.
                for (int i = 0; i < spicesQuantity.Length; i++)
                {
                    spicesQuantity[i].color = disabledColor;

                    if (spicesQuantity[i].text.Equals($"{spiceProduct.OverriddenSpawnQuantity}g"))
                    {
                        spicesQuantity[i].color = enabledColor;
                    }
                }
            }
            else
            {
                spicesQuantityPerUsePanel.SetActive(false);
            }

            // With a pipette in hand, a fluid product also opens the pipette hover alongside this
            // one.
            if (product is InfiniteFluidProduct)
            {
                bool hasPipetteActiveMovable = Player.Me.ActiveMovable is Pipette;

                if (hasPipetteActiveMovable)
                {
                    Pipette pipette = Player.Me.ActiveMovable as Pipette;
                    GUIKitchen.Me.hoverWindow.ShowAdditive(pipette, transform);
                }
            }
            // A whole product has no spice list, so the rows and spice panels are switched off.
            HideSpices();
            ToggleUIElements(false);
        }

        /// <summary>
        /// Shows a single product part. The event is unsubscribed before subscribing, so repeated
        /// Show calls leave at most one Fold_Refreshing handler attached.
        /// </summary>
        public void Show(ProductPart pp)
        {
            if (HideHoverDueToRifle())
            {
                return;
            }

            thermal.SetTrackedProductPart(pp);
            HoveredPart = pp;
            hoveredProduct = null;
            fold.Refreshing -= Fold_Refreshing;
            fold.Refreshing += Fold_Refreshing;
            fold.Fold = true;
            fold.Refresh();

            tmpName.text = Localization.Get("product_" + pp.ID);
            productWeight.text = PresentationUtils.ProductQuantityToString(pp.stats.quantity);
            spicesQuantityPerUsePanel.SetActive(false);

            var group = WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(pp.stats.productID);
            if (group)
            {
                SetIcon(group.icon);
                SetContour(!group.type.Is(ProductType.Liquid));
                // This radiation value holds only when ShowSpices finds no spices; otherwise
                // ShowSpices overwrites it with the part's value plus each spice's.
                radiationValue.text = RadiationCalculator.GetProductRadioactivity(pp.ID).ToString();
            }
            else
            {
                // An unknown product group hides the icon and keeps the previous contour and
                // radiation text.
                SetIcon(null);
            }

            SetTrackedProductPart(pp);
            ShowSpices(pp);

            if (Player.Me.ActiveMovable is Pipette pipette)
            {
                GUIKitchen.Me.hoverWindow.ShowAdditive(pipette, transform);
            }
        }

        /// <summary>
        /// Shows a part together with others merged into it. Weight, spices and heat are combined
        /// across all of them.
        /// </summary>
        public void Show(ProductPart pp, List<ProductPart> others)
        {
            if (HideHoverDueToRifle())
            {
                return;
            }

            gameObject.SetActive(true);

            HoveredPart = pp;
            hoveredProduct = null;
            fold.Refreshing -= Fold_Refreshing;
            fold.Refreshing += Fold_Refreshing;
            fold.Fold = true;
            fold.Refresh();

            tmpName.text = Localization.Get("product_" + pp.ID);
            spicesQuantityPerUsePanel.SetActive(false);

            thermal.SetTrackedProductPart(pp, others);

            // Sums mass over the part and every non-null other, skipping the part itself if it
            // appears in others. For a part of 100 and others [part, 50], the total is 150.
            float massSum = pp.GetMass();

            if (others != null)
            {
                foreach (var spice in others)
                {
                    if (spice != null && spice != pp)
                    {
                        massSum += spice.GetMass();
                    }
                }
            }

            productWeight.text = PresentationUtils.GetProductCountString(WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(pp.stats.productID), massSum, "");

            var group = WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(pp.stats.productID);
            if (group)
            {
                SetIcon(group.icon);
                SetContour(!group.type.Is(ProductType.Liquid));
                radiationValue.text = RadiationCalculator.GetProductRadioactivity(pp.ID).ToString();
            }
            else
            {
                SetIcon(null);
            }

            SetTrackedProductPart(pp, others);
            ShowSpices(pp, others);

            if (Player.Me.ActiveMovable is Pipette pipette)
            {
                GUIKitchen.Me.hoverWindow.ShowAdditive(pipette, transform);
            }
        }

        /// <summary>
        /// True only in the shelter game state while a current weapon is equipped; a missing
        /// service or weapon manager counts as no weapon.
        /// </summary>
        private static bool HideHoverDueToRifle()
        {
            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Shelter) && Game.CurrentShelterGameService?.WeaponManager?.CurrentWeapon != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handler for the fold's Refreshing event; always passes atShow false, so the spice list
        /// is rebuilt.
        /// </summary>
        protected void Fold_Refreshing()
        {
            RefreshShowIngredients(false);
        }

        /// <summary>
        /// Expanded re-shows spices for HoveredPart merged with the tracked others (none for a single
        /// part), so a merged list stays merged. Folded hides all rows.
        /// </summary>
        protected void RefreshShowIngredients(bool atShow)
        {
            if (fold.Fold)
            {
                if (!atShow)
                    ShowSpices(HoveredPart, otherTracked);
            }
            else
            {
                HideSpices();
            }
        }

        /// <summary>
        /// A null sprite hides the icon object instead of showing an empty image.
        /// </summary>
        void SetIcon(Sprite s)
        {
            if (s != null)
            {
                productIcon.gameObject.SetActive(true);
                productIcon.sprite = s;
            }
            else
            {
                productIcon.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Lists the part's spices, reusing a pooled row whose itemID matches the spice group's id
        /// and instantiating a new one otherwise. Radiation becomes the part's own value plus one
        /// value per listed spice.
        /// </summary>
        void ShowSpices(ProductPart pp)
        {
            var spices = pp.virtualProductPartStats.Select(x => new GroupQuantityPair<ProductGroup, float>(WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(x.productID), x.quantity)).ToList();
            bool hasIngredients = spices.Count > 0;
            // All rows are hidden first, so rows left from an earlier product stay hidden unless
            // this product has that spice.
            HideSpices();

            if (hasIngredients)
            {
                contentTransform.gameObject.SetActive(true);

                int radioactivity = RadiationCalculator.GetProductRadioactivity(pp.ID);

                for (int i = 0; i < spices.Count; i++)
                {
                    var iconNameQuantity = spawnedSpices.FirstOrDefault(x => x.itemID == spices[i].group.id);
                    if (iconNameQuantity == null)
                    {
                        iconNameQuantity = Instantiate(spiceTemplate, contentTransform);
                        spawnedSpices.Add(iconNameQuantity);
                    }
                    else
                    {
                        iconNameQuantity.gameObject.SetActive(true);
                    }
                    iconNameQuantity.SetData(spices[i].group, spices[i].quantity, spices[i].group.id);

                    radioactivity += RadiationCalculator.GetProductRadioactivity(spices[i].group.id);
                }

                radiationValue.text = radioactivity.ToString();
            }

            ToggleUIElements(hasIngredients);
        }

        /// <summary>
        /// Turns the spice-related panels on or off as a group. The heat slider and heat icons
        /// follow the tracked part's heat above 0.01. With no tracked part, the slider is hidden
        /// but the heat icons keep their current state.
        /// </summary>
        void ToggleUIElements(bool spiced)
        {
            togglePanel.SetActive(spiced);
            blocksSeparator.SetActive(spiced);
            productsLayoutGroup.SetActive(spiced);

            if (trackedProductPart != null && trackedProductPart.GetSummarizedHeat() > 0.01)
            {
                temperatureSliderGameobject.SetActive(true);
            }
            else
            {
                temperatureSliderGameobject.SetActive(false);
            }

            placeholder.SetActive(spiced);

            if (trackedProductPart != null)
            {
                heatAppliedIconsBlock.SetActive(trackedProductPart.GetSummarizedHeat() > 0.01f);
            }
        }

        /// <summary>
        /// Merges the part's spices with those of every non-null entry in others other than the part
        /// itself, adding quantities for matching ids. For a part with salt 2 and another with salt 3
        /// and pepper 1, the list becomes salt 5 and pepper 1.
        /// </summary>
        void ShowSpices(ProductPart pp, List<ProductPart> others)
        {
            var spices = pp.virtualProductPartStats.Select(x => new SpicePart { spiceId = x.productID, quantity = x.quantity }).ToList();

            if (others != null)
            {
                foreach (var other in others.Where(x => x != null && x != pp))
                {
                    var otherSpices = other.virtualProductPartStats.Select(x => new SpicePart { spiceId = x.productID, quantity = x.quantity }).ToList();

                    foreach (var otherSpice in otherSpices)
                    {
                        // SpicePart is a class, so raising targetSpice.quantity changes the entry
                        // already in the list.
                        if (spices.Any(x => x.spiceId == otherSpice.spiceId))
                        {
                            var targetSpice = spices.Where(x => x.spiceId == otherSpice.spiceId).FirstOrDefault();
                            targetSpice.quantity += otherSpice.quantity;
                        }
                        else
                        {
                            spices.Add(otherSpice);
                        }
                    }
                }
            }

            bool hasIngredients = spices.Count > 0;
            HideSpices();

            if (hasIngredients)
            {
                contentTransform.gameObject.SetActive(true);
                productsLayoutGroup.SetActive(true);

                int radioactivity = RadiationCalculator.GetProductRadioactivity(pp.ID);

                for (int i = 0; i < spices.Count; i++)
                {
                    var iconNameQuantity = spawnedSpices.FirstOrDefault(x => x.itemID == spices[i].spiceId);
                    if (iconNameQuantity == null)
                    {
                        iconNameQuantity = Instantiate(spiceTemplate, contentTransform);
                        spawnedSpices.Add(iconNameQuantity);
                    }
                    else
                    {
                        iconNameQuantity.gameObject.SetActive(true);
                    }
                    iconNameQuantity.SetData(WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(spices[i].spiceId), spices[i].quantity, spices[i].spiceId);

                    radioactivity += RadiationCalculator.GetProductRadioactivity(spices[i].spiceId);
                }

                radiationValue.text = radioactivity.ToString();
            }

            ToggleUIElements(hasIngredients);
        }

        /// <summary>
        /// Only deactivates the pooled rows; spawnedSpices keeps them for reuse.
        /// </summary>
        void HideSpices()
        {
            foreach (var item in spawnedSpices)
            {
                item.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Each frame it shows the pickup hint and routes scroll input. It shows the fold hint
        /// while spice rows are active or the panel is folded shut. It hides the panel when nothing
        /// is hovered, then redraws the heat bar.
        /// </summary>
        protected override void Update()
        {
            base.Update();

            if (Player.Me.ActiveMovable == null)
            {
                // The pickup hint shows only with empty hands over a product part, infinite
                // product or canned product.
                if (Game.KitchenServices.KitchenInput.CurrentHovered is ProductPart || Game.KitchenServices.KitchenInput.CurrentHovered is InfiniteProduct || Game.KitchenServices.KitchenInput.CurrentHovered is CannedProduct)
                {
                    Game.Input.LeftClick.ShowUIHint("tut_pickup");
                }
            }

            if (spiceScrollbar.isActiveAndEnabled)
            {
                FakeCanvasPointer.ControlVerticalScroll(spiceScrollbar, scrollSpeed);
            }

            // The fold toggle and its hint are offered only when there is something to fold:
            // active spice rows, or a folded-shut panel.
            if (spawnedSpices.Any(x => x.gameObject.activeInHierarchy) || !fold.Fold)
            {
                // Folded shut offers "show more"; expanded offers "show less". Controllers show
                // the hint on the left shoulder button, other input on the pick-mode action.
                var text = !fold.Fold ? "DLC_Pizza_hover_show_more" : "DLC_Pizza_hover_show_less";

                HandleHoverContentInput(fold.ChangeFold);

                if (Game.Input.JoystickControl)
                {
                    Game.Input.LeftShoulderButton.ShowUIHint(text);
                }
                else
                {
                    Game.Input.ChangePickMode.ShowUIHint(text);
                }
            }

            if (HoveredPart == null && hoveredProduct == null)
                Hide();

            if (trackedProductPart)
            {
                // Null others means a single part, whose heat is drawn directly.
                if (otherTracked == null)
                {
                    SetHeat(trackedProductPart.GetSummarizedHeat());
                    return;
                }

                // Heat of merged parts is a mass-weighted average. For 100 at heat 80 and 50 at
                // heat 20, the result is (8000 + 1000) / 150 = 60. With zero total mass, heatSum
                // stays at the unweighted product, which is 0.
                float massSum = trackedProductPart.GetMass();
                float heatSum = trackedProductPart.GetSummarizedHeat() * massSum;

                foreach (var spice in otherTracked)
                {
                    if (spice != null)
                    {
                        var mass = spice.GetMass();
                        massSum += mass;
                        heatSum += spice.GetSummarizedHeat() * mass;
                    }
                }

                if (massSum > 0)
                {
                    heatSum = heatSum / massSum;
                }

                SetHeat(heatSum);
            }
        }

        /// <summary>
        /// Skipped entirely while a pipette context forces the panel visible. Otherwise, when
        /// shown, it clears tracking, hides spice rows and heat icons, and detaches the fold
        /// handler so a hidden panel stops rebuilding spices.
        /// </summary>
        public override void Hide()
        {
            if (ShouldForceVisible)
            {
                return;
            }

            if (IsShown)
            {
                base.Hide();
                SetTrackedProductPart(null);
                thermal.SetTrackedProductPart(null);
                HideSpices();
                fold.Refreshing -= Fold_Refreshing;
                heatAppliedIconsBlock.SetActive(false);
                blocksSeparator.SetActive(false);
            }
        }

        /// <summary>
        /// Others defaults to null, which Update reads as the single-part case; an empty list gives
        /// the same heat through the weighted path.
        /// </summary>
        void SetTrackedProductPart(ProductPart pp, List<ProductPart> others = null)
        {
            trackedProductPart = pp;
            otherTracked = others;
        }

        /// <summary>
        /// Enables or disables every Outline on the icon; the Show methods turn outlines off for
        /// liquids.
        /// </summary>
        void SetContour(bool visible)
        {
            var outlines = productIcon.GetComponents<Outline>();

            foreach (var o in outlines)
            {
                o.enabled = visible;
            }
        }

        /// <summary>
        /// Starts as an empty list, but SetTrackedProductPart replaces it, often with null.
        /// </summary>
        List<ProductPart> otherTracked = new List<ProductPart>();

        /// <summary>
        /// A reference type, so the merge in ShowSpices can change quantities in place.
        /// </summary>
        private class SpicePart
        {
            public int spiceId;
            public float quantity;
        }
    }
}
