/*
 * One ingredient row of a pizza's details: its icon (tinted), its name and, for toppings, its
 * amount. Rows that stand for a randomly chosen ingredient show the category's icon and term.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class IngredientPanelSimple : MonoBehaviour
    {
        public class IngredientUIData
        {
            public Sprite Icon { get; set; }
            public string LocID { get; set; }
            public Color Color { get; set; } = Color.white;
            public float Amount { get; set; }

            public IngredientUIData(string locID, Sprite icon, Color color)
            {
                LocID = locID;
                Icon = icon;
                Color = color;
            }

            public IngredientUIData(PizzaRecipeBase recipe)
            {
            }

            public IngredientUIData(ProductGroup product, float amount)
            {
                Icon = product.icon;
                LocID = "product_" + product.id;
                Amount = amount;
            }
        }

        [SerializeField] private Image icon;
        [SerializeField] private AutoLocalizedTextMeshProUGUI ingredientName;
        [SerializeField] private AutoLocalizedTextMeshProUGUI amount;

        public Selectable Selectable => GetComponent<Selectable>();

        public void SetData(IngredientUIData data)
        {
            icon.sprite = data.Icon;
            icon.color = data.Color;
            ingredientName.TextLocID = data.LocID;

            if (amount != null)
            {
                amount.text = data.Amount > 0f ? data.Amount + "g" : string.Empty;
            }
        }
    }
}
