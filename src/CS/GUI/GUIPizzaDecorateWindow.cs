/*
 * The decoration window's hover: it shows the hovered decoration source's name, icon and amounts
 * until the hover ends.
 */
using Pizza.Decoration;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIPizzaDecorateWindow : MonoBehaviour
    {
        [SerializeField] private Text nameText;
        [SerializeField] private Image icon;
        [SerializeField] private Text inBemarText;
        [SerializeField] private Text capacityText;
        [SerializeField] private Text inHandText;

        /// <summary>
        /// The element whose values are on show, or null after HideHover; the labels keep their
        /// last text either way.
        /// </summary>
        public IUIPizzaDecorateElement Hovered { get; private set; }

        /// <summary>
        /// Fills each label from the element's own values, and only the name goes through
        /// localization. The element must not be null, since every field is read from it.
        /// </summary>
        public void Hover(IUIPizzaDecorateElement element)
        {
            Hovered = element;
            nameText.text = Localization.Get(element.DecorateNameKey);
            icon.sprite = element.DecorateIcon;
            icon.color = element.DecorateIconColor;
            inBemarText.text = element.DecorateInBemarValue;
            capacityText.text = element.DecorateBemarCapacity;
            inHandText.text = element.DecorateInHandValue;
        }

        /// <summary>
        /// Clears only Hovered, leaving the labels, the icon and the window's active state as they
        /// are.
        /// </summary>
        public void HideHover()
        {
            Hovered = null;
        }
    }
}
