/*
 * The recipes app's list: one row per pizza recipe (order template) of the player's tier that can
 * be made of the known doughs, sauces and ingredients, as the filters applied last allow. A row
 * opens the recipe's details, and the filter button opens the filters view.
 */
using System.Collections.Generic;
using System.Linq;
using Baking.GUI.PhoneUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class PizzaRecipesView : MobileAppView
    {
        [SerializeField] private PizzaOrderListElement rowTemplate;
        [SerializeField] private Button filtersButton;
        [SerializeField] private PizzaFiltersView filtersView;
        [SerializeField] private PizzaRecipeDetailsView detailsView;

        private readonly List<PizzaOrderListElement> rows = new List<PizzaOrderListElement>();

        private PizzaFilters.PizzaFilter filter = new PizzaFilters.PizzaFilter();

        public IReadOnlyList<PizzaOrderListElement> Rows => rows;

        protected override void InitView()
        {
            base.InitView();

            filtersButton.onClick.AddListener(() => filtersView.Show(true));
            filtersView.Filters.OnFiltersSelected += ApplyFilter;
        }

        protected override void OnShowView()
        {
            base.OnShowView();

            Refresh();
        }

        public override void Refresh()
        {
            base.Refresh();

            rows.ForEach(row => Destroy(row.gameObject));
            rows.Clear();

            foreach (PizzaOrderTemplate template in PizzaHelpers.GetKnownOrders().Where(Matches).OrderBy(template => Localization.Get(template.LocalizationId)))
            {
                PizzaOrderListElement row = Instantiate(rowTemplate, rowTemplate.transform.parent);
                row.gameObject.SetActive(true);
                row.InitializeOrderElement(template, () => OpenDetails(template));
                rows.Add(row);
            }

            if (Game.Input.JoystickControl && rows.Count > 0)
            {
                EventSystem.current.SetSelectedGameObject(rows[0].gameObject);
            }
        }

        /// <summary>
        /// A recipe passes when it accepts the filtered dough and sauce, if any, and holds at least
        /// one of the filtered ingredients, if any.
        /// </summary>
        private bool Matches(PizzaOrderTemplate template)
        {
            return (filter.DoughRecipe == null || template.AcceptableDoughRecipes.Contains(filter.DoughRecipe.ID)) &&
                (filter.SauceRecipe == null || template.AcceptableSauceRecipes.Contains(filter.SauceRecipe.ID)) &&
                (filter.IngredientIDs.Count == 0 || template.IngredientsIDs.Any(filter.IngredientIDs.Contains));
        }

        private void ApplyFilter(PizzaFilters.PizzaFilter selected)
        {
            filter = selected;
            Refresh();
        }

        private void OpenDetails(PizzaOrderTemplate template)
        {
            detailsView.PrepareViewData(template);
            detailsView.Show(true);
        }
    }
}
