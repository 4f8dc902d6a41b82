/*
 * Keeps a scroll view on the selected one of its elements under gamepad control: the scroll bar
 * is moved to the selected element's place in the list, the first element at the top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CS.GUI
{
    [Serializable]
    public class GUIJoystickScrollViewUpdater
    {
        [SerializeField] private Scrollbar scrollbar;

        public void Update(IEnumerable<GameObject> elements, bool onlyActive = true)
        {
            List<GameObject> shown = elements.Where(element => !onlyActive || element.activeInHierarchy).ToList();
            int index = shown.IndexOf(EventSystem.current.currentSelectedGameObject);

            if (scrollbar == null || index < 0)
            {
                return;
            }

            scrollbar.value = shown.Count > 1 ? 1f - (float)index / (shown.Count - 1) : 1f;
        }
    }
}
