/*
 * The popup that asks to confirm a fast-delivery purchase, showing its delivery time in hours and
 * its total value.
 */
using System;
using TMPro;
using UnityEngine;

namespace Shelter.GUI
{
    /// <summary>
    /// Show stores both callbacks and fills the labels. Confirm and Cancel hide the popup before
    /// calling back, so a callback can open it again.
    /// </summary>
    public class GUIFastDeliveryConfirmPopup : MonoBehaviour
    {
        [SerializeField] private TMP_Text deliveryTimeLabel;
        [SerializeField] private TMP_Text totalValueLabel;

        private Action onConfirm;
        private Action onCancel;

        public bool IsActive => gameObject.activeSelf;

        public void Show(Action onConfirm, Action onCancel, float deliveryTime, float totalValue)
        {
            this.onConfirm = onConfirm;
            this.onCancel = onCancel;
            // "0.#" shows at most one decimal, so 3 prints "3" and 2.5 prints "2.5"; the total
            // prints rounded to a whole number.
            deliveryTimeLabel.text = deliveryTime.ToString("0.#");
            totalValueLabel.text = totalValue.ToString("0");
            gameObject.SetActive(true);
        }

        public void Confirm()
        {
            gameObject.SetActive(false);
            onConfirm?.Invoke();
        }

        public void Cancel()
        {
            gameObject.SetActive(false);
            onCancel?.Invoke();
        }

        public void HandleInput()
        {
            // Accept is checked first, so it wins when both inputs are pressed in the same frame.
            if (Game.Input.UIAccept.GetButtonDown())
            {
                Confirm();
            }
            else if (Game.Input.UICancel.GetButtonDown())
            {
                Cancel();
            }
        }
    }
}
