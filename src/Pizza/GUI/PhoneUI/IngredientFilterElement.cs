/*
 * One ingredient's toggle among the pizza filters: the product it stands for and its name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class IngredientFilterElement : MonoBehaviour
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI ingredientName;
        [SerializeField] private Toggle selectionToggle;

        public int IngredientID { get; private set; } = -1;

        public AutoLocalizedTextMeshProUGUI IngredientName => ingredientName;

        public Toggle SelectionToggle => selectionToggle;

        public void SetData(ProductGroup product)
        {
            IngredientID = product.id;
            ingredientName.TextLocID = "product_" + product.id;
        }
    }
}
