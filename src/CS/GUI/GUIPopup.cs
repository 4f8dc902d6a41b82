/*
 * The kitchen's question popup: a title and message with a yes and a no button, each of which
 * hides the popup and calls its action. The trailing options of Show are display settings that this
 * popup does not use.
 */
using System;
using TMPro;
using UnityEngine;

namespace CS.GUI
{
    public class GUIPopup : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI titleLabel;
        [SerializeField] private TextMeshProUGUI messageLabel;
        [SerializeField] private TextMeshProUGUI yesLabel;
        [SerializeField] private TextMeshProUGUI noLabel;

        private Action onYes;
        private Action onNo;

        public void Show(string title, string message, string yesText, string noText, Action onYes, Action onNo, params object[] displayOptions)
        {
            titleLabel.text = title;
            messageLabel.text = message;
            yesLabel.text = yesText;
            noLabel.text = noText;
            this.onYes = onYes;
            this.onNo = onNo;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Yes()
        {
            Hide();
            onYes?.Invoke();
        }

        public void No()
        {
            Hide();
            onNo?.Invoke();
        }
    }
}
