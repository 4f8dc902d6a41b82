/*
 * A row of a product's icon, name and quantity, known by the ID of what it shows.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIProductIconNameQuantity : MonoBehaviour
    {
        [SerializeField] private Image icon;
        [SerializeField] private TMP_Text nameLabel;
        [SerializeField] private TMP_Text quantityLabel;

        public int itemID;

        public void SetData(ProductGroup group, float quantity, int id)
        {
            itemID = id;
            icon.sprite = group?.icon;
            nameLabel.text = Localization.Get("product_" + id);
            quantityLabel.text = PresentationUtils.ProductQuantityToString(quantity);
        }
    }
}
