/*
 * One label of the input hints panel: the action's text key and its icon, or several icons when
 * the action has several bindings. Show and Hide switch the label on and off.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CS.GUI
{
    public class GUIInputTutorial : MonoBehaviour
    {
        public string TextKey { get; private set; }
        public Sprite Icon { get; private set; }
        public bool Pressed { get; private set; }
        public List<Sprite> Icons { get; private set; } = new List<Sprite>();

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Without a label key the action's own key is shown.
        /// </summary>
        public void SetText(string actionName, string labelLocID)
        {
            TextKey = string.IsNullOrEmpty(labelLocID) ? InputManager.inputActionLocPrefix + actionName : labelLocID;
        }

        public void SetIcon(Sprite icon, bool pressed)
        {
            Icon = icon;
            Pressed = pressed;
        }

        public void SetManyIcons(List<Sprite> icons, List<string> actionNames, bool pressed)
        {
            Icons = new List<Sprite>(icons);
            Pressed = pressed;
        }
    }
}
