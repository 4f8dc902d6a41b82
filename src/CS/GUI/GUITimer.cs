/*
 * Shows and edits a kitchen timer. ShowForTimer opens the window, sets the arrows and tooltips for
 * the current controller, stores the timer and subscribes to controller changes. Hide closes the
 * window and unsubscribes, so the two calls are meant as a pair. Every frame, the minutes and
 * seconds are redrawn as two-digit text, and the add and subtract actions pass straight to the
 * timer.
 */
using Rewired;
using TMPro;
using UnityEngine;

namespace CS.GUI
{
    public class GUITimer : GUIGenericWindow
    {
        [SerializeField] private TextMeshProUGUI minutesText;

        [SerializeField] private TextMeshProUGUI secondsText;

        [SerializeField] private KitchenTimer timer;

        [SerializeField] private GameObject arrowsParentObject;
        [SerializeField] private GameObject tooltipsParentObject;

        public void ShowForTimer(KitchenTimer timer)
        {
            OpenWindow();

            OnControllerChanged(Game.Input.CurrentControllerType);
            
            this.timer = timer;

            Game.Input.OnControllerChanged += OnControllerChanged;
        }

        /// <summary>
        /// The arrows and tooltip hints stay visible for every controller type except a joystick.
        /// </summary>
        private void OnControllerChanged(ControllerType controllerType)
        {
            ChangeVisibleOfAdditionalUiControls(controllerType != ControllerType.Joystick);
        }
        
        private void ChangeVisibleOfAdditionalUiControls(bool value)
        {
            arrowsParentObject.SetActive(value);
            tooltipsParentObject.SetActive(value);
        }

        public void Hide()
        {
            CloseWindow();
            
            Game.Input.OnControllerChanged -= OnControllerChanged;
        }

        void Update()
        {
            // Pads single digits with a leading zero, so 5 minutes shows "05" and 12 shows "12".
            minutesText.text = (timer.Minutes < 10 ? "0" : "") + timer.Minutes.ToString();
            secondsText.text = (timer.Seconds < 10 ? "0" : "") + timer.Seconds.ToString();
        }

        public virtual void AddMinutesAction()
        {
            timer.AddMinutes();
        }

        public virtual void SubstractMinutesAction()
        {
            timer.SubtractMinutes();
        }

        public virtual void AddSecondsAction()
        {
            timer.AddSeconds();
        }

        public virtual void SubstractSecondsAction()
        {
            timer.SubtractSeconds();
        }
    }
}
