/*
 * Fills one pizza order row with its name, dough and sauce icons, up to ingredientImages.Length
 * topping icons, and an action button. An order that accepts more than one dough or sauce, or that
 * has no fixed ingredients, shows grey category icons looked up by name in
 * RandomProductCategoryNameIconPairs. InitializeOrderElement does all of this and ignores repeated
 * calls for the same order ID. It uses CanAssignValues to check the service and the slot count and
 * to get the first acceptable dough and sauce recipes, and it uses RetrieveRequiredIngredients to
 * resolve topping IDs to product data.
 */
using Pizza.Configuration;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class PizzaOrderListElement : Selectable
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI recipeName;
        [SerializeField] private Image[] ingredientImages;
        [SerializeField] private Button actionButton;
        [SerializeField] private Image doughImage;
        [SerializeField] private Image sauceImage;
        [SerializeField] private GameObject customMenuOrderBackground;

        private PizzaOrdersConfiguration ordersConfig;
        private PizzaOrderTemplate currentRecipeTemplate;
        private bool isCustomMenuRecipe = false;
        public PizzaOrderTemplate CurrentRecipeTemplate { get { return currentRecipeTemplate; } }

        /// <summary>
        /// Grey tint that marks an icon as a category placeholder rather than a specific product.
        /// </summary>
        private readonly Color RANDOM_ICON_COLOR = new Color(0.48f, 0.48f, 0.48f);

        protected override void Awake()
        {
            if (ordersConfig == null)
                ordersConfig = Game.Configurations.Pizza.Orders;

            base.Awake();
        }

        protected override void OnDestroy()
        {
            actionButton.onClick.RemoveAllListeners();
        }

        public void SetAsCustomMenuOrder(bool isCustomMenuRecipe)
        {
            customMenuOrderBackground.SetActive(isCustomMenuRecipe);
        }

        public void InitializeOrderElement(PizzaOrderTemplate sourceOrderTemplate, UnityAction onButtonClicked)
        {
            // A null template, or one with the same OrderID as the current one, changes nothing,
            // including the button listener.
            if (sourceOrderTemplate == null || (currentRecipeTemplate != null && currentRecipeTemplate.OrderID == sourceOrderTemplate.OrderID))
                return;

            // Existing listeners are cleared first so that a reused row calls only the new order's
            // action.
            actionButton.onClick.RemoveAllListeners();
            actionButton.onClick.AddListener(onButtonClicked);

            // The template, name and listener are set before the icon checks. The icons below are
            // updated only if CanAssignValues succeeds; otherwise the template is dropped again, so
            // a later call for the same order retries them.
            currentRecipeTemplate = sourceOrderTemplate;

            recipeName.text = sourceOrderTemplate.LocalizationId;

            var imagesCount = ingredientImages.Length;
            var ingredientsCount = sourceOrderTemplate.IngredientsIDs.Count;

            if (!CanAssignValues(imagesCount, ingredientsCount, sourceOrderTemplate, out var dough, out var sauce))
            {
                currentRecipeTemplate = null;
                return;
            }

            if (ordersConfig == null)
                ordersConfig = Game.Configurations.Pizza.Orders;

            // With more than one acceptable dough, the generic grey "Dough" icon is shown;
            // otherwise the recipe's own icon is shown in white. If no category entry matches, the
            // sprite is set to null.
            if (sourceOrderTemplate.AcceptableDoughRecipes.Count > 1)
            {
                doughImage.sprite = ordersConfig.RandomProductCategoryNameIconPairs.FirstOrDefault(x => x.CategoryName.Equals("Dough"))?.CategoryIcon;
                doughImage.color = RANDOM_ICON_COLOR;
            }
            else
            {
                doughImage.sprite = dough.RecipeIcon;
                doughImage.color = Color.white;
            }

            doughImage.gameObject.SetActive(true);

            if (sourceOrderTemplate.AcceptableSauceRecipes.Count > 1)
            {
                sauceImage.sprite = ordersConfig.RandomProductCategoryNameIconPairs.FirstOrDefault(x => x.CategoryName.Equals("Sauce"))?.CategoryIcon;
                sauceImage.color = RANDOM_ICON_COLOR;
            }
            else
            {
                sauceImage.sprite = sauce.RecipeIcon;
                sauceImage.color = Color.white;
            }

            sauceImage.gameObject.SetActive(true);

            var requiredIngredients = RetrieveRequiredIngredients(sourceOrderTemplate, ingredientsCount);
            var productCategoriesMasks = sourceOrderTemplate.IngredientsCategoriesMasks;

            // This loop has two modes. With no fixed ingredients, each slot shows a grey icon for
            // the category whose name contains the matching mask; for example, 5 slots and 3 masks
            // give grey icons in slots 0–2 and hide slots 3–4. Otherwise, each slot up to the
            // ingredient count shows that product's icon in white, and the remaining slots are
            // hidden.
            for (int i = 0; i < imagesCount; i++)
            {
                if (ingredientsCount == 0)
                {
                    bool shouldBeEnabled = i < productCategoriesMasks.Count;
                    ingredientImages[i].gameObject.SetActive(shouldBeEnabled);

                    if (shouldBeEnabled)
                    {
                        ingredientImages[i].sprite = ordersConfig.RandomProductCategoryNameIconPairs.FirstOrDefault(x => x.CategoryName.Contains(productCategoriesMasks[i]))?.CategoryIcon;
                        ingredientImages[i].color = RANDOM_ICON_COLOR;
                    }
                }
                else
                {
                    bool shouldBeEnabled = i < ingredientsCount;
                    ingredientImages[i].gameObject.SetActive(shouldBeEnabled);
                    ingredientImages[i].color = Color.white;

                    if (shouldBeEnabled)
                    {
                        ingredientImages[i].sprite = requiredIngredients[i].icon;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false, leaving dough and sauce null, when PizzaService or its recipe manager is
        /// missing, or when there are more ingredients than icon slots.
        /// </summary>
        private bool CanAssignValues(int numberOfFreeImages, int ingredientsCount, PizzaOrderTemplate sourceTargetTemplate, out PizzaRecipeBase dough, out PizzaRecipeBase sauce)
        {
            dough = null;
            sauce = null;

            if (!Game.Services.TryGetService(out PizzaService pizzaService) || pizzaService.RecipesManager == null)
                return false;

            if (ingredientsCount > numberOfFreeImages)
            {
                Debug.LogWarning("Too few available icon slots to display all ingredients, early return");
                return false;
            }

            // Only the first acceptable recipe ID of each kind is looked up. FirstOrDefault gives
            // the default ID when the list is empty.
            dough = pizzaService.RecipesManager.GetRecipe(PizzaRecipeType.DoughRecipe, sourceTargetTemplate.AcceptableDoughRecipes.FirstOrDefault());
            sauce = pizzaService.RecipesManager.GetRecipe(PizzaRecipeType.SauceRecipe, sourceTargetTemplate.AcceptableSauceRecipes.FirstOrDefault());

            return true;
        }

        /// <summary>
        /// Resolves each ingredient ID through the common products configuration, keeping the order
        /// so that array index i matches icon slot i.
        /// </summary>
        private ProductGroup[] RetrieveRequiredIngredients(PizzaOrderTemplate localTargetTemplate, int ingredientsCount)
        {
            var availableIngredientsData = new ProductGroup[ingredientsCount];

            for (int i = 0; i < ingredientsCount; i++)
            {
                availableIngredientsData[i] = Game.Configurations.Common.Products.GetProductByID(localTargetTemplate.IngredientsIDs[i]);
            }

            return availableIngredientsData;
        }
    }
}
