/*
 * One order template's button on the custom menu screen. A click moves it between the available
 * and the selected recipes (under their holder) and tells the menu; it shows the recipe's name and
 * whether the recipe uses the promoted product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza
{
    public class GUIPizzaCustomMenuRecipeButton : Button
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI recipeName;
        [SerializeField] private GameObject promotedMark;

        private GUIPizzaCustomMenu.KeyUIElements uiElements;

        public PizzaOrderTemplate OrderTemplate { get; private set; }

        public bool IsSelected { get; private set; }

        public Action<GUIPizzaCustomMenuRecipeButton, bool> RecipeSelected;

        public Action RecipeDeselected;

        public event Action<bool> StateChanged;

        protected override void Awake()
        {
            onClick.AddListener(ButtonClicked);
        }

        public void Set(PizzaOrderTemplate orderTemplate, GUIPizzaCustomMenu.KeyUIElements elements, bool isSelected)
        {
            OrderTemplate = orderTemplate;
            uiElements = elements;
            IsSelected = isSelected;
            recipeName.TextLocID = orderTemplate.LocalizationId;
            StateChanged?.Invoke(isSelected);
        }

        public void ButtonClicked()
        {
            IsSelected = !IsSelected;
            transform.SetParent(IsSelected ? uiElements.SelectedRecipesHolder : uiElements.AvailableRecipesHolder);
            StateChanged?.Invoke(IsSelected);
            RecipeSelected?.Invoke(this, IsSelected);

            if (!IsSelected)
            {
                RecipeDeselected?.Invoke();
            }
        }

        public void SetIsRecipePromoted(bool promoted)
        {
            promotedMark.SetActive(promoted);
        }

        public static List<ProductGroup> RetrieveRequiredIngredients(PizzaOrderTemplate orderTemplate)
        {
            return orderTemplate.IngredientsIDs.Distinct().Select(id => ProductsManager.Me.GetProductGroup(id)).Where(group => group != null).ToList();
        }
    }
}
