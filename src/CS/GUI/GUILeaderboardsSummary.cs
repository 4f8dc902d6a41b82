/*
 * Builds the end-of-round results window for a recipe. It shows the dish picture, a star fill,
 * elapsed time, points, personal best, four per-category tab scores and a ranked list of
 * per-product scores. OpenWindow fills the static labels, flattens each weighted component's
 * product details into allProductsScores, spawns one list button per detail, and then calls
 * ShowTab(0) to rank and show products for the first category. Changing tabs reruns that ranking
 * over the same collected details and rebuilds gamepad navigation one frame later. The personal
 * best comes either from the caller or, when the caller passes -1, from an asynchronous platform
 * leaderboard request whose callback fills the label.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BC.GamingPlatforms;
using Recipes.Scoring;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WIUtils;

namespace CS.GUI
{
    /// <summary>
    /// Opened through OpenWindow. Awake must already have run, because it caches the
    /// animatedSummary that SetScore plays.
    /// </summary>
    public class GUILeaderboardsSummary : GUIGenericWindow
    {
        [SerializeField]
        private Image dishIcon;

        [SerializeField]
        private AutoLocalizedText dishName;

        /// <summary>
        /// Its fillAmount shows the final score as a partial row of stars.
        /// </summary>
        [SerializeField]
        private Image starsMask;

        [SerializeField]
        private TextMeshProUGUI timeValue;

        [SerializeField]
        private TextMeshProUGUI scoreValue;

        [SerializeField]
        private TextMeshProUGUI bestScoreValue;

        [SerializeField]
        private GUIButtonGroup tabs;

        [SerializeField]
        private GUIButtonGroup productsGroup;

        [SerializeField]
        private TextMeshProUGUI tasteTabScoreLabel;

        [SerializeField]
        private TextMeshProUGUI thermalTabScoreLabel;

        [SerializeField]
        private TextMeshProUGUI temperatureTabScoreLabel;

        [SerializeField]
        private TextMeshProUGUI techniqueTabScoreLabel;

        [SerializeField]
        private GUIStylesheet colorStylesheet;

        /// <summary>
        /// Cloned once for every collected product detail, under contentParent.
        /// </summary>
        [SerializeField]
        private GUILeaderboardsSummaryProductButton productPrefab;

        [SerializeField]
        private RectTransform contentParent;

        /// <summary>
        /// Shown only when the platform's leaderboards support a native UI.
        /// </summary>
        [SerializeField]
        private GameObject nativeLeaderboardsBtn;

        [SerializeField]
        private GUILeaderboardsSummaryProductDetails productDetails;

        /// <summary>
        /// A tab score at or above this ratio gets normalColor. A score from averageScoreThreshold
        /// up to this one gets highlightColor, and anything lower gets errorColor.
        /// </summary>
        [SerializeField]
        [Range(0f, 1f)]
        private float goodScoreThreshold = 0.75f;

        [SerializeField]
        [Range(0f, 1f)]
        private float averageScoreThreshold = 0.5f;

        /// <summary>
        /// Holds every button cloned by InstantiateProductsElements, which replaces those of an
        /// earlier opening. Buttons are reused by position for each tab, and the surplus is hidden
        /// rather than destroyed.
        /// </summary>
        private List<GUILeaderboardsSummaryProductButton> spawnedElements =
            new List<GUILeaderboardsSummaryProductButton>();

        /// <summary>
        /// Flat list of product details from every component with non-zero weight. The same
        /// ProductID can appear several times, and the tab views group those entries together.
        /// </summary>
        private List<ProductDetailedScore> allProductsScores = new List<ProductDetailedScore>();

        /// <summary>
        /// The clamped index last passed to ShowTab: 0 is taste, 1 thermal, 2 technical, and any
        /// other value temperature.
        /// </summary>
        private int currentTab;

        private GUILeaderboardsAnimatedSummary animatedSummary;

        private void Awake()
        {
            // Any tab click reruns ShowTab with the group's currently selected index.
            tabs.AddListenerToButtons(() => { ShowTab(tabs.SelectedIndex); });
            // The true argument also searches inactive children, so the summary is found even
            // while it is disabled.
            animatedSummary = GetComponentInChildren<GUILeaderboardsAnimatedSummary>(true);
        }

        private void Update()
        {
            // The shortcuts below are read only while a joystick drives the UI.
            if (!Game.Input.JoystickControl)
            {
                return;
            }

            // The else-if chain fires at most one action per frame, in priority order:
            // leaderboard, then menu, then restart. When native UI is unsupported, UIAccept2 is
            // ignored and the cancel buttons are checked instead.
            if (BC.GamingPlatforms.GamingPlatformManager.Leaderboards.SupportsNativeUi &&
                Game.Input.UIAccept2.GetButtonDown())
            {
                ShowLeaderboards();
            }
            else if (Game.Input.UICancel.GetButtonDown())
            {
                BackToMenu();
            }
            else if (Game.Input.UICancel2.GetButtonDown())
            {
                Restart();
            }
        }

        public void OpenWindow(Recipes.RecipeScoreData recipeHistory, Recipe recipe, int points, int personalBest = -1)
        {
            // Set before base.OpenWindow, so the button already has the right visibility when the
            // window appears.
            nativeLeaderboardsBtn.gameObject.SetActive(BC.GamingPlatforms.GamingPlatformManager.Leaderboards
                .SupportsNativeUi);
            base.OpenWindow();
            FillViewWithData(recipeHistory, recipe, points, personalBest);

            if (Game.Input.JoystickControl)
            {
                // Waits a frame so the spawned buttons exist and are active before the EventSystem
                // selects the first one, or the selected tab when there is none.
                Game.Coroutines.StartWaitForNextFrame(() =>
                {
                    EventSystem.current.SetSelectedGameObject(spawnedElements.FirstOrDefault()?.gameObject ?? tabs.SelectedItem);
                });
            }

            // Must run after FillViewWithData, because ranking needs both allProductsScores and
            // spawnedElements filled.
            ShowTab(0);
        }

        public override void CloseWindow()
        {
            base.CloseWindow();
        }

        /// <summary>
        /// Fills the header labels and collects product details. It then spawns buttons, whose
        /// contents are assigned later by ShowTab.
        /// </summary>
        private void FillViewWithData(Recipes.RecipeScoreData recipeScoreData, Recipe recipe, int points,
            int personalBest = -1)
        {
            SetDishIcon(recipe);
            SetDishName(recipe);
            SetDishOverallScore(recipeScoreData.finalScore);
            SetTime(LeaderboardsManager.GameTime);
            SetScore(points, personalBest);
            allProductsScores.Clear();
            foreach (var component in recipeScoreData.dishComponentsScores)
            {
                // Components with zero weight are skipped entirely, so their products appear in no
                // tab.
                if (component.ComponentWeight != 0)
                {
                    allProductsScores.AddRange(component.productsDetails);
                }
            }

            SetTabsScore(recipeScoreData);
            // Buttons are created only after the details are collected. One button per detail is
            // always at least as many as the distinct products any tab can show.
            InstantiateProductsElements();
        }

        private void ShowTab(int index)
        {
            // Clamps into range: with 4 tabs, index 7 becomes 3. With 0 tabs, the index ends at -1
            // and the second check returns without changing anything.
            if (index < 0)
            {
                index = 0;
            }

            if (index >= tabs.ButtonsCount)
            {
                index = tabs.ButtonsCount - 1;
            }

            if (index < 0)
            {
                return;
            }

            currentTab = index;
            UpdateProductsElements(currentTab);
            UpdateNavigation();
        }

        private void InstantiateProductsElements()
        {
            spawnedElements.ForEach(element => Destroy(element.gameObject));
            spawnedElements.Clear();
            foreach (var productScore in allProductsScores)
            {
                var newProduct = Instantiate(productPrefab, contentParent);
                spawnedElements.Add(newProduct);
            }

            // The first spawned button, if any, is passed as the group's default item.
            productsGroup.InitDynamically(spawnedElements.Select(x => x.gameObject).ToList(),
                spawnedElements.FirstOrDefault()?.gameObject);
        }

        private void UpdateProductsElements(int tabIndex)
        {
            // Groups details by ProductID and keeps a product if any of its details has a positive
            // ScoreWeight for this tab. Products are ordered by the average Score01 of all their
            // details. Example: product 5 with taste scores 0.9 and 0.7 averages 0.8 and ranks
            // above product 8 at 0.75.
            var productsToShow =
                allProductsScores.GroupBy(detail => detail.ProductID)
                    .Where(scoreinfo => scoreinfo.Any(specificDetail =>
                        GetProductDetailScore(specificDetail, tabIndex, false) > 0))
                    .OrderByDescending(scoreinfo => scoreinfo.Average(specificDetail =>
                        GetProductDetailScore(specificDetail, tabIndex))).ToList();
            // Button i shows the i-th ranked product; buttons past the ranked count are hidden.
            for (var i = 0; i < spawnedElements.Count; i++)
            {
                if (i < productsToShow.Count)
                {
                    // Copying i gives each lambda its own index; the shared loop variable would
                    // hold its final value by the time the handler runs.
                    var productIndex = i;
                    spawnedElements[i].gameObject.SetActive(true);
                    // When every detail of the product has zero quantity, the details panel is
                    // hidden instead of filled.
                    var productExists = productsToShow[productIndex].Any(detail => detail.ProductQuantity != 0);

                    spawnedElements[i].OnSelect = () =>
                    {
                        productDetails.HandleVisibility(productExists);
                        if (productExists)
                        {
                            productDetails.ShowDetailedWindow(tabIndex, productsToShow[productIndex].ToList());
                        }
                    };
                    var productScore = productsToShow[i].First();

                    // The label uses GetProductsAverageScore, which can differ from the ranking
                    // average on the technical tab because of its quantity scaling.
                    spawnedElements[i].SetData(productScore.ProductID,
                        GetProductsAverageScore(productScore.ProductID, tabIndex));
                }
                else
                {
                    spawnedElements[i].gameObject.SetActive(false);
                }
            }

            // The top-ranked product's details are shown right away to match the default
            // selection. When no product qualifies, the panel is hidden.
            if (productsToShow.Count > 0)
            {
                productDetails.HandleVisibility(productsToShow[0].Any(detail => detail.ProductQuantity != 0));
                productDetails.ShowDetailedWindow(tabIndex, productsToShow[0].ToList());
            }
            else
            {
                productDetails.HandleVisibility(false);
            }
        }

        /// <summary>
        /// Averages Score01 across every detail with this ProductID. It returns -1 when the product
        /// has no details or every detail score is negative.
        /// </summary>
        private float GetProductsAverageScore(int productsID, int tabIndex)
        {
            var finalProducts = allProductsScores.Where(product => product.ProductID == productsID);
            if (finalProducts.Count() > 0 && finalProducts.Any(specificDetail =>
                GetProductDetailScore(specificDetail, tabIndex) >= 0))
            {
                var average = finalProducts.Average(specificDetail => GetProductDetailScore(specificDetail, tabIndex));
                var baseProduct = allProductsScores.FirstOrDefault(product => product.ProductID == productsID);

                // Applies only when the detail object for this tab is the technical score type,
                // which GetDetailedType returns for index 2.
                if (baseProduct != null && GetDetailedType(baseProduct, tabIndex) is ProductDetailedTechnicalScore)
                {
                    // The two branches always divide the smaller of the accumulated and expected
                    // amounts by the larger. For positive amounts the factor is therefore at most
                    // one, and it lowers the score for both too little and too much of the
                    // product.
                    var totalAcumulated = finalProducts.Sum(product => product.ProductQuantity);
                    if (totalAcumulated > baseProduct.TechnicalDetails.ExpectedAmountOfProductTypeInComponent)
                    {
                        average *= baseProduct.TechnicalDetails.ExpectedAmountOfProductTypeInComponent /
                                   totalAcumulated;
                    }
                    else
                    {
                        average *= totalAcumulated / baseProduct.TechnicalDetails.ExpectedAmountOfProductTypeInComponent;
                    }
                }

                return average;
            }

            return -1f;
        }

        private void UpdateNavigation()
        {
            // Deferred a frame so the active states set by UpdateProductsElements are settled.
            // Auto-navigation is then applied across the tabs followed by the product buttons.
            Game.Coroutines.StartWaitForNextFrame(() =>
            {
                var selectables = new List<Selectable>();
                selectables.AddRange(tabs.Selectables);
                selectables.AddRange(spawnedElements.Select(x => x.GetComponent<Selectable>()));
                selectables.ToArray().SetAutoNavigation();
                // Points "up" from the first product button to the selected tab, so leaving the
                // list returns to the current category.
                if (spawnedElements.Count > 0)
                {
                    var firstProductSelectable = spawnedElements[0].GetComponent<Selectable>();
                    var nav = firstProductSelectable.navigation;
                    nav.selectOnUp = tabs.SelectedItem.GetComponent<Selectable>();
                    firstProductSelectable.navigation = nav;
                }
            });
        }

        private void SetDishIcon(Recipe recipe)
        {
            SetDishIcon(recipe.image);
        }

        private void SetDishIcon(Sprite sprite)
        {
            dishIcon.sprite = sprite;
            // The image is disabled when there is no sprite, so a null sprite does not draw an
            // empty rectangle.
            dishIcon.enabled = sprite != null;
        }

        private void SetDishName(Recipe r)
        {
            // Assigns the key string recipe_ followed by the ID; recipe 12 gives recipe_12.
            SetDishName($"recipe_{r.ID}");
        }

        private void SetDishName(string locID)
        {
            dishName.text = locID;
        }

        private void SetDishOverallScore(float finalScore)
        {
            // fillAmount is clamped to 0–1 by Unity, so a score of 0.6 fills 60% of the star mask.
            starsMask.fillAmount = finalScore;
        }

        /// <summary>
        /// Example: 125.5 seconds gives minutes "2", seconds 5 padded to "05", and hundredths 12550
        /// % 100 = "50", shown as 2:05.50.
        /// </summary>
        private void SetTime(float timeInSeconds)
        {
            string minutes = Mathf.FloorToInt(timeInSeconds / 60F).ToString();
            string seconds = Mathf.FloorToInt(timeInSeconds % 60).ToString();
            string milliseconds = Mathf.FloorToInt((timeInSeconds * 100) % 100).ToString("00");
            if (seconds.Length == 1)
            {
                seconds = "0" + seconds;
            }

            // The hundredths are drawn at fontSize minus 10 (36 becomes 26), and the negative
            // cspace tightens the dot.
            timeValue.text = string.Format("{0}:{1}<cspace=-0.04em>.<size={2:F0}>{3}", minutes, seconds,
                (timeValue.fontSize - 10f).ToString(), milliseconds);
        }

        /// <summary>
        /// A personalBest of -1 means the caller does not know it, so it is fetched from the
        /// platform leaderboard.
        /// </summary>
        protected void SetScore(int points, int personalBest = -1)
        {
            SetScore(points);
            if (personalBest == -1)
            {
                animatedSummary.PlayAnimation(true);
                // Subscribing before the request means a response raised during RequestLeaderboard
                // still reaches the handler.
                BC.GamingPlatforms.GamingPlatformManager.Leaderboards.LeaderboardRequested +=
                    RefreshBestScoreLabel;
                // The id combines the prefix with LeaderboardsManager.Me.CurrentRecipe, not the
                // recipe passed to OpenWindow, and queries all-time default scores.
                BC.GamingPlatforms.GamingPlatformManager.Leaderboards.RequestLeaderboard(
                    new GPLeaderboardRequest()
                    {
                        LeaderboardId = string.Format("{0}{1}", LeaderboardsManager.recipeLeaderboardPrefix,
                            LeaderboardsManager.Me.CurrentRecipe.ID.ToString()),
                        LeaderboardRequestCollectionType = GPLeaderboardCollectionType.Default,
                        LeaderboardRequestTimeSpan = GPLeaderboardTimeSpan.AllTime
                    });
            }
            else
            {
                animatedSummary.PlayAnimation(false);
                RefreshBestScoreLabel(personalBest);
            }
        }

        private void SetScore(int score)
        {
            scoreValue.text = $"{score}";
        }

        /// <summary>
        /// Takes the highest entry's score, or -1 for an empty board. The handler unsubscribes
        /// after its first response, so later leaderboard requests do not rewrite the label.
        /// </summary>
        private void RefreshBestScoreLabel(GPLeaderboard data)
        {
            if (data.Scores.Count > 0)
            {
                RefreshBestScoreLabel((int)data.Scores.Max(x => x.Score));
            }
            else
            {
                RefreshBestScoreLabel(-1);
            }

            BC.GamingPlatforms.GamingPlatformManager.Leaderboards.LeaderboardRequested -=
                RefreshBestScoreLabel;
        }

        /// <summary>
        /// -1 leaves the label untouched; it is activated only when a real score exists.
        /// </summary>
        private void RefreshBestScoreLabel(int bestScore)
        {
            if (bestScore == -1)
            {
                return;
            }

            bestScoreValue.gameObject.SetActive(true);
            float originalSize = bestScoreValue.fontSize;
            // With fontSize 36, newSize is 43 and factor = 1 − 36/43 ≈ 0.16. The prefix is raised
            // by that many em so it lines up with the larger number.
            float newSize = originalSize + 7f;
            float factor = 1f - (originalSize / newSize);

            bestScoreValue.text = $"<voffset={factor.ToString(CultureInfo.InvariantCulture)}em>{Localization.Get("lb_pbest")}: </voffset>" +
                                  $"<size={newSize.ToString(CultureInfo.InvariantCulture)}>{bestScore}";
        }

        /// <summary>
        /// Returns Score01 for every detail that has a positive weight on this tab, or an empty
        /// list when none do.
        /// </summary>
        private List<float> GetTabAverageScore(int tabIndex)
        {
            var productsOfTab = allProductsScores
                .Where(scoreInfo => GetProductDetailScore(scoreInfo, tabIndex,false) > 0)
                .ToList();

            if (!productsOfTab.Any())
            {
                return new List<float>();
            }

            return productsOfTab
                .Select(x => GetProductDetailScore(x, tabIndex))
                .ToList();
        }

        /// <summary>
        /// scoreType selects the category through GetDetailedType. score true returns Score01,
        /// while false returns ScoreWeight, which callers use to test whether a detail counts in a
        /// tab.
        /// </summary>
        private float GetProductDetailScore(ProductDetailedScore productScore, int scoreType, bool score = true)
        {
            if (scoreType == 0)
            {
                return score
                    ? GetDetailedType(productScore, scoreType).Score01
                    : GetDetailedType(productScore, scoreType).ScoreWeight;
            }
            else if (scoreType == 1)
            {
                return score
                    ? GetDetailedType(productScore, scoreType).Score01
                    : GetDetailedType(productScore, scoreType).ScoreWeight;
            }
            else if (scoreType == 2)
            {
                return score
                    ? GetDetailedType(productScore, scoreType).Score01
                    : GetDetailedType(productScore, scoreType).ScoreWeight;
            }
            else
            {
                return score
                    ? GetDetailedType(productScore, scoreType).Score01
                    : GetDetailedType(productScore, scoreType).ScoreWeight;
            }
        }

        /// <summary>
        /// 0 gives taste, 1 thermal, 2 technical, and any other index temperature.
        /// </summary>
        private ProductDetailedScoreBase GetDetailedType(ProductDetailedScore productScore, int index)
        {
            if (index == 0)
            {
                return productScore.TasteDetails;
            }
            else if (index == 1)
            {
                return productScore.ThermalDetails;
            }
            else if (index == 2)
            {
                return productScore.TechnicalDetails;
            }
            else
            {
                return productScore.TemperatureDetails;
            }
        }

        /// <summary>
        /// Tab labels average component-level final scores, not product details. Only components
        /// with positive weight in that category count, and -1 marks a category with none.
        /// </summary>
        private void SetTabsScore(Recipes.RecipeScoreData recipeScoreData)
        {
            var tasteComponents = recipeScoreData.dishComponentsScores
                .Where(component => component.ComponentBasicData.tasteScoreWeight > 0);
            var tasteAverage = tasteComponents.Count() > 0
                ? tasteComponents.Average(component => component.ComponentBasicData.finalTasteScore)
                : -1f;

            var thermalComponents = recipeScoreData.dishComponentsScores
                .Where(component => component.ComponentBasicData.thermalScoreWeight > 0);
            var thermalAverage = thermalComponents.Count() > 0
                ? thermalComponents.Average(component => component.ComponentBasicData.finalThermalScore)
                : -1f;

            var technicalComponents = recipeScoreData.dishComponentsScores
                .Where(component => component.ComponentBasicData.technicalScoreWeight > 0);
            var technicalAverage = technicalComponents.Count() > 0
                ? technicalComponents.Average(component => component.ComponentBasicData.finalTechnicalScore)
                : -1f;

            var temperatureComponents = recipeScoreData.dishComponentsScores
                .Where(component => component.ComponentBasicData.temperatureScoreWeight > 0);
            var temperatureAverage = temperatureComponents.Count() > 0
                ? temperatureComponents.Average(component => component.ComponentBasicData.finalTemperatureScore)
                : -1f;

            // P0 shows a whole percentage, so 0.82 becomes 82 with a culture-specific percent
            // sign. -1 shows "-" and falls through to errorColor.
            tasteTabScoreLabel.text = tasteAverage != -1f ? tasteAverage.ToString("P0") : "-";
            tasteTabScoreLabel.color = ColorForScore(tasteAverage);

            thermalTabScoreLabel.text = thermalAverage != -1f ? thermalAverage.ToString("P0") : "-";
            thermalTabScoreLabel.color = ColorForScore(thermalAverage);

            techniqueTabScoreLabel.text = technicalAverage != -1f ? technicalAverage.ToString("P0") : "-";
            techniqueTabScoreLabel.color = ColorForScore(technicalAverage);

            temperatureTabScoreLabel.text = temperatureAverage != -1f ? temperatureAverage.ToString("P0") : "-";
            temperatureTabScoreLabel.color = ColorForScore(temperatureAverage);
        }

        /// <summary>
        /// Thresholds are checked highest first. With the defaults, 0.8 gets normalColor, 0.6
        /// highlightColor, and 0.3 or -1 errorColor.
        /// </summary>
        private Color ColorForScore(float score)
        {
            if (score >= goodScoreThreshold)
            {
                return colorStylesheet.normalColor;
            }

            if (score >= averageScoreThreshold)
            {
                return colorStylesheet.highlightColor;
            }

            return colorStylesheet.errorColor;
        }

        /// <summary>
        /// Returns the mean, or -1 for a null or empty list.
        /// </summary>
        private float AverageScore(List<float> scores)
        {
            if (scores != null && scores.Count > 0)
            {
                return scores.Average();
            }

            return -1f;
        }

        /// <summary>
        /// Asks for confirmation first. On yes, it closes the window and reopens the main menu on a
        /// mode screen, hiding the main menu panel.
        /// </summary>
        public void BackToMenu()
        {
            GUIKitchen.Me.defaultPopup.Show("", Localization.Get("lb_exit_confirm"), Localization.Get("menu_yes"),
                Localization.Get("menu_no"),
                () =>
                {
                    CloseWindow();
                    // When the game state carries the Leaderboards flag, the leaderboards screen
                    // reopens; otherwise the GallarixMode screen does.
                    if (GameManager.Me.GameState.HasFlag(GameState.Leaderboards))
                    {
                        GameManager.Me.OpenMainMenu(() =>
                        {
                            GUIMenu.Me.GameModesUI.Leaderboards();
                            GUIMenu.Me.MainMenuUI.Hide();
                        });
                        return;
                    }

                    GameManager.Me.OpenMainMenu(() =>
                    {
                        GUIMenu.Me.GameModesUI.GallarixMode();
                        GUIMenu.Me.MainMenuUI.Hide();
                    });
                }, () => { GUIKitchen.Me.defaultPopup.Hide(); }, "", "", "", "", true, true, true, true);
        }

        /// <summary>
        /// On confirmation, the window closes even if LeaderboardsManager.Me is null, in which case
        /// no restart happens.
        /// </summary>
        public void Restart()
        {
            GUIKitchen.Me.defaultPopup.Show("", Localization.Get("lb_restart_confirm"), Localization.Get("menu_yes"),
                Localization.Get("menu_no"),
                () =>
                {
                    CloseWindow();
                    LeaderboardsManager.Me?.RestartGame();
                }, () => { GUIKitchen.Me.defaultPopup.Hide(); }, "", "", "", "", true, true, true, true);
        }

        public void ShowLeaderboards()
        {
            // Uses the same prefix-plus-CurrentRecipe id as the personal-best request.
            BC.GamingPlatforms.GamingPlatformManager.Leaderboards.ShowNativeLeaderboardUi(
                LeaderboardsManager.recipeLeaderboardPrefix + LeaderboardsManager.Me.CurrentRecipe.ID.ToString());
        }

        /// <summary>
        /// Returns "ml" for the mixture product ID and "g" for every other product.
        /// </summary>
        public static string GetProductSuffix(int productID)
        {
            if (productID == Constants.Me.fluidInfos.MixtureID) return "ml";
            return "g";
        }
    }
}
