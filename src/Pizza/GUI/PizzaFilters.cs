/*
 * The pizza filters panel: one content element per pizza ingredient category, filled with that
 * category's ingredients when the panel is shown, and a search field that hides the ingredients
 * whose names do not match. Applying hands the selected ingredients' sliced product IDs on as a
 * filter; removing all filters deselects everything and hands on an empty filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configuration;
using Pizza.GUI.PhoneUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI
{
    /// <summary>
    /// Category elements are paired with the configured pizza categories by position each time Show
    /// runs, and searching, deselecting and collecting ingredients are all forwarded to every
    /// element. ApplyFilters and RemoveAllFilters both report through OnFiltersSelected; only Hide
    /// clears IsOpen and raises OnWindowClose.
    /// </summary>
    public class PizzaFilters : MonoBehaviour
    {
        public class PizzaFilter
        {
            public PizzaRecipeBase DoughRecipe { get; set; }
            public PizzaRecipeBase SauceRecipe { get; set; }
            public List<int> IngredientIDs { get; set; } = new List<int>();

            /// <summary>
            /// True when any of the three parts is set; ApplyFilters fills only IngredientIDs, so a
            /// filter it builds counts as filtering only when some ingredient was active.
            /// </summary>
            public bool IsFiltering => DoughRecipe != null || SauceRecipe != null || IngredientIDs.Count > 0;
        }

        private const string PIZZA_CONTENT_ID = "pizza";

        [SerializeField] private List<PizzaFiltersContentElement> categories = new List<PizzaFiltersContentElement>();
        [SerializeField] private TMP_InputField searchInput;
        [SerializeField] private Button applyButton;
        [SerializeField] private Button closeButton;

        public bool IsOpen { get; private set; }

        public event Action<PizzaFilter> OnFiltersSelected;
        public event Action OnFiltersReset;
        public event Action OnWindowClose;
        public Action AfterApplyFilterCallback;

        private void Awake()
        {
            applyButton.onClick.AddListener(ApplyFilters);
            closeButton?.onClick.AddListener(Hide);
            searchInput.onValueChanged.AddListener(SearchIngredients);
        }

        public void Show()
        {
            gameObject.SetActive(true);
            IsOpen = true;

            List<ProductCategory> pizzaCategories = Game.Configurations.Common.Products.GetProductsCategoriesByContentID(PIZZA_CONTENT_ID);
            // The loop stops at the shorter list: with 5 elements and 4 configured categories, the
            // fifth element keeps whatever it last showed.
            for (int i = 0; i < categories.Count && i < pizzaCategories.Count; i++)
            {
                // A sliced product joins a category when any one of its sliced entries has a
                // product ID in that category's list, so one with entries in two categories shows
                // in both.
                categories[i].SetData(Localization.Get(pizzaCategories[i].GroupName), SlicedProducts
                    .Where(product => product.SlicedProductData.Any(sliced => pizzaCategories[i].ProductsIDs.Contains(sliced.ProductID))).ToList());
            }
        }

        public void Hide()
        {
            IsOpen = false;
            gameObject.SetActive(false);
            OnWindowClose?.Invoke();
        }

        public void RemoveAllFilters()
        {
            categories.ForEach(category => category.DeselectAllIngredients());
            searchInput.text = string.Empty;
            // The empty filter goes out before OnFiltersReset, so selection listeners see
            // IsFiltering false first.
            OnFiltersSelected?.Invoke(new PizzaFilter());
            OnFiltersReset?.Invoke();
        }

        private List<SlicedProductDefinition> SlicedProducts => Game.Configurations.Pizza.SlicedProducts.SlicedProducts;

        private void SearchIngredients(string text)
        {
            categories.ForEach(category => category.EnableSuitableIngredients(text));
        }

        private void ApplyFilters()
        {
            PizzaFilter filter = new PizzaFilter();
            // IDs are appended in the order of the categories list; the panel stays open, and
            // AfterApplyFilterCallback runs only after OnFiltersSelected.
            categories.ForEach(category => filter.IngredientIDs.AddRange(category.GetCategoryActiveIngredients(Game.Configurations.Pizza.SlicedProducts.ReadOnlySlicedProductsCollection)));
            OnFiltersSelected?.Invoke(filter);
            AfterApplyFilterCallback?.Invoke();
        }
    }
}
