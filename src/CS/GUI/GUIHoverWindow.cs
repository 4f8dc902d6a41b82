/*
 * The window that tells about the hovered object. A hovered product part or whole product is
 * described by the product hover panel, made from its view in Resources/UI/Hovers as a kitchen
 * loads; an additive object, such as a held pipette, is shown beside it.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIHoverWindow : GUIGenericWindow
    {
        private Shelter.GUI.Hovers.ProductHover productHover;

        public Clickable Shown { get; private set; }

        public Clickable Additive { get; private set; }

        public void Show(Clickable clickable)
        {
            Shown = clickable;

            if (clickable is ProductPart part)
            {
                ShowProductHover().Show(part);
            }
            else if (clickable is Product product)
            {
                ShowProductHover().Show(product);
            }
        }

        public Shelter.GUI.Hovers.ProductHover ShowProductHover()
        {
            if (productHover == null)
            {
                productHover = Instantiate(Resources.Load<GameObject>("UI/Hovers/ProductHover"), transform).GetComponent<Shelter.GUI.Hovers.ProductHover>();
            }
            productHover.gameObject.SetActive(true);
            return productHover;
        }

        public void ShowAdditive(Clickable clickable, Transform anchor)
        {
            Additive = clickable;
        }
    }
}
