/*
 * A tab of the fast-delivery shop: which shop tab it shows and from which price-list tab, whether
 * it is selected (selecting it deselects its sibling tabs), and a badge for newly unlocked items.
 */
using System;
using Configuration;
using UnityEngine;

namespace Shelter.GUI
{
    public class GUIFastDeliveryTab : MonoBehaviour
    {
        [SerializeField] private ShelterShopTab tabType;
        [SerializeField] private PricesConfigurationData.ShopTab shopTab;
        [SerializeField] private GameObject newItemNotification;

        private bool isSelected;

        public event Action<GUIFastDeliveryTab, bool> SelectionChanged;

        public ShelterShopTab TabType => tabType;

        public PricesConfigurationData.ShopTab ShopTab => shopTab;

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value)
                {
                    return;
                }
                isSelected = value;
                if (value)
                {
                    foreach (GUIFastDeliveryTab sibling in transform.parent.GetComponentsInChildren<GUIFastDeliveryTab>())
                    {
                        if (sibling != this)
                        {
                            sibling.IsSelected = false;
                        }
                    }
                }
                SelectionChanged?.Invoke(this, value);
            }
        }

        public void Select()
        {
            IsSelected = true;
        }

        public void SetNewItemNotification(bool show)
        {
            newItemNotification.SetActive(show);
        }
    }
}
