/*
 * Manages one ingredient category on the filters screen as a pool of IngredientFilterElement
 * toggles. SetData grows the pool to match the data, fills and activates one element per
 * ingredient, prunes inactive extras, and sorts the elements alphabetically by localized name,
 * reordering them in the hierarchy to match. The search hides elements whose names do not match,
 * and the selected toggles are resolved into sliced product IDs. The GUISelectRedirector is kept
 * pointing at the first visible selectable child, and the list is sorted again whenever the
 * language changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Configuration;
using UnityEngine;
using UnityEngine.EventSystems;
using WIUtils;

namespace Pizza.GUI.PhoneUI
{
    public sealed class PizzaFiltersContentElement : UIBehaviour
    {
        [SerializeField] private List<IngredientFilterElement> ingredientFilterElements;
        [SerializeField] private AutoLocalizedTextMeshProUGUI ingredientsCategoryLabel;
        [SerializeField] private IngredientFilterElement ingredientElementPrefab;

        private GUISelectRedirector selectRedirector;

        public List<IngredientFilterElement> IngredientFilterElements { get { return ingredientFilterElements; } }
        /// <summary>
        /// Looked up once and then cached; it stays null when the object has no
        /// GUISelectRedirector.
        /// </summary>
        public GUISelectRedirector SelectRedirector { get { return selectRedirector ?? (selectRedirector = GetComponent<GUISelectRedirector>()); } }

        private void Awake()
        {
            Localization.OnLanguageChange += LocalizationOnLanguageChange;
        }

        private void OnDestroy()
        {
            Localization.OnLanguageChange -= LocalizationOnLanguageChange;
        }

        private void LocalizationOnLanguageChange(string s)
        {
            SortIngredients();
        }

        public void SetData(string categoryLabelText, List<SlicedProductDefinition> ingredientsData)
        {
            // An empty ingredient list hides the whole category.
            gameObject.SetActive(ingredientsData.Count > 0);

            // The pool is grown first so that the index loop below never goes past the end of the
            // element list.
            TryInitializeMissingIngredients(ingredientsData);

            for (int i = 0; i < ingredientsData.Count; i++)
            {
                var productGroup = TemporalSingleton<ProductsManager>.Me.GetProductGroup(ingredientsData[i].ProductID);

                ingredientFilterElements[i].SetData(productGroup);
                ingredientFilterElements[i].gameObject.SetActive(true);
            }

            // Pruning removes only elements whose objects are inactive. Elements filled above have
            // just been activated, so they are kept; the ones left over are deactivated first.
            if (ingredientsData.Count < ingredientFilterElements.Count)
            {
                for (int i = ingredientsData.Count; i < ingredientFilterElements.Count; i++)
                {
                    ingredientFilterElements[i].gameObject.SetActive(false);
                }

                DestroyUnnecessaryElements();
            }

            ingredientsCategoryLabel.text = categoryLabelText;

            // Sorting happens after SetData because the sort key is each element's localized name.
            SortIngredients();

            if(SelectRedirector != null)
                SetRedirection();
        }

        public void SetRedirection()
        {
            // Children are walked in sibling order, so this step must run after sorting has
            // reordered them. The first child that has a Selectable and is active in the hierarchy
            // becomes the target; if there is none, the target is set to null.
            var firstAvailableElement = transform.Cast<Transform>()
                .OrderBy(selectable => selectable.transform.GetSiblingIndex()).ToList()
                .FirstOrDefault(x => x.GetComponent<UnityEngine.UI.Selectable>()
                                                         && x.gameObject.activeInHierarchy);
            SelectRedirector.RedirectionTarget = firstAvailableElement?.gameObject;

        }

        private void DestroyUnnecessaryElements()
        {
            // The loop runs backwards so that removing an element does not skip the next one.
            for (int i = ingredientFilterElements.Count - 1; i >= 0; i--)
            {
                var element = ingredientFilterElements[i];

                if (element.gameObject.activeSelf) continue;

                ingredientFilterElements.Remove(element);
                Destroy(element.gameObject);
            }
        }

        /// <summary>
        /// For each toggled-on element, the method finds the definition with the same ProductID and
        /// collects the IDs of all its sliced products. For example, two selected ingredients with
        /// 2 and 3 sliced products give 5 IDs. A selected element with no matching definition adds
        /// nothing.
        /// </summary>
        public List<int> GetCategoryActiveIngredients(ReadOnlyCollection<SlicedProductDefinition> ingredients)
        {
            var activeProductRecipes = new List<int>();

            for (int i = 0; i < ingredientFilterElements.Count; i++)
            {
                if (!ingredientFilterElements[i].SelectionToggle.isOn) continue;

                var productSlicedRecipes = ingredients.FirstOrDefault(x => x.ProductID == ingredientFilterElements[i].IngredientID)?.SlicedProductData;

                if (productSlicedRecipes != null)
                {
                    for (int j = 0; j < productSlicedRecipes.Count; j++)
                    {
                        activeProductRecipes.Add(productSlicedRecipes[j].ProductID);
                    }
                }
            }

            return activeProductRecipes;
        }

        public void EnableSuitableIngredients(string enteredText)
        {
            for (int i = 0; i < ingredientFilterElements.Count; i++)
            {
                // Elements with a negative ID are left untouched by the search.
                if (ingredientFilterElements[i].IngredientID < 0) continue;

                // Matching is a case-insensitive substring test done through ToUpper. An empty
                // search string matches every element and shows them all again.
                var ingredientName = ingredientFilterElements[i].IngredientName.text.ToUpper();

                if (!ingredientName.Contains(enteredText.ToUpper()))
                {
                    ingredientFilterElements[i].gameObject.SetActive(false);
                }
                else if (!ingredientFilterElements[i].gameObject.activeSelf)
                {
                    ingredientFilterElements[i].gameObject.SetActive(true);
                }
            }
        }

        public void DeselectAllIngredients()
        {
            for (int i = 0; i < ingredientFilterElements.Count; i++)
            {
                ingredientFilterElements[i].SelectionToggle.isOn = false;
            }
        }

        private void TryInitializeMissingIngredients(List<SlicedProductDefinition> ingredientsData)
        {
            if (ingredientFilterElements.Count < ingredientsData.Count)
            {
                var numberOfMissedElements = ingredientsData.Count - ingredientFilterElements.Count;

                for (int i = 0; i < numberOfMissedElements; i++)
                {
                    var missingElement = Instantiate(ingredientElementPrefab, transform);
                    ingredientFilterElements.Add(missingElement);
                }
            }
        }

        private void SortIngredients()
        {
            // Sorted by translated name using the current culture and ignoring case.
            ingredientFilterElements.Sort((x, y) => 
                string.Compare(Localization.Get(x.IngredientName.TextLocID),
                Localization.Get(y.IngredientName.TextLocID),
                System.StringComparison.CurrentCultureIgnoreCase));

            foreach (var it in ingredientFilterElements)
            {
                // Each sibling index is the list position plus one, so the first child slot stays
                // ahead of the ingredient elements.
                it.transform.SetSiblingIndex(ingredientFilterElements.IndexOf(it) + 1);
            }
        }
    }
}
