/*
 * The popup that asks how many of an item to take: the quantity runs from 1 up to the maximum it
 * was shown with, and confirming hands the quantity to the caller and hides the popup.
 */
using System;
using TMPro;
using UnityEngine;

namespace Shelter.GUI.CaravanTrade
{
    public class GUICaravanTradeQuantityPopup : MonoBehaviour
    {
        [SerializeField] private TMP_Text titleLabel;
        [SerializeField] private TMP_Text quantityLabel;

        private int maxQuantity;
        private Action<int> onConfirm;

        public event Action Hidden;

        public bool IsActive => gameObject.activeSelf;

        public int Quantity { get; private set; }

        public void Show(string titleKey, int maxQuantity, Action<int> onConfirm)
        {
            titleLabel.text = Localization.Get(titleKey);
            this.maxQuantity = maxQuantity;
            this.onConfirm = onConfirm;
            SetQuantity(1);
            gameObject.SetActive(true);
        }

        public void Increase()
        {
            SetQuantity(Quantity + 1);
        }

        public void Decrease()
        {
            SetQuantity(Quantity - 1);
        }

        private void SetQuantity(int quantity)
        {
            Quantity = Mathf.Clamp(quantity, 1, maxQuantity);
            quantityLabel.text = Quantity.ToString();
        }

        public void Confirm()
        {
            Hide();
            onConfirm?.Invoke(Quantity);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            Hidden?.Invoke();
        }

        public void HandleInput()
        {
            if (Game.Input.UIAccept.GetButtonDown())
            {
                Confirm();
            }
            else if (Game.Input.UICancel.GetButtonDown())
            {
                Hide();
            }
        }
    }
}
