/*
 * The custom menu's first question: whether the player takes part in making a menu. Either answer
 * closes it and is handed to OnParticipateDecision.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza
{
    public class GUIPizzaCustomMenuParticipationView : MonoBehaviour
    {
        [SerializeField] private Button acceptButton;
        [SerializeField] private Button declineButton;

        public Action<bool> OnParticipateDecision;

        private void Awake()
        {
            acceptButton.onClick.AddListener(() => Decide(true));
            declineButton.onClick.AddListener(() => Decide(false));
        }

        public void OpenWindow()
        {
            gameObject.SetActive(true);
        }

        public void CloseWindow()
        {
            gameObject.SetActive(false);
        }

        private void Decide(bool participate)
        {
            CloseWindow();
            OnParticipateDecision?.Invoke(participate);
        }
    }
}
