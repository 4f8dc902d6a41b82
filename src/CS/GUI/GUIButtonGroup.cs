/*
 * A group of buttons of which one is selected, such as a window's tabs: a click selects its button
 * and calls the group's listeners. The buttons are set in the view or given at run time. Selecting
 * by index, or the next or previous button (wrapping around), changes the selection only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIButtonGroup : MonoBehaviour
    {
        [SerializeField] private List<Button> buttons = new List<Button>();

        private readonly List<Action> listeners = new List<Action>();

        public int SelectedIndex { get; private set; }

        public int ButtonsCount => buttons.Count;

        public IEnumerable<Selectable> Selectables => buttons;

        public GameObject SelectedItem => buttons[SelectedIndex].gameObject;

        private void Awake()
        {
            ListenToButtons();
        }

        public void AddListenerToButtons(Action listener)
        {
            listeners.Add(listener);
        }

        public void InitDynamically(List<GameObject> items, GameObject defaultItem)
        {
            buttons = items.Select(item => item.GetComponent<Button>()).ToList();
            SelectedIndex = Mathf.Max(0, items.IndexOf(defaultItem));
            ListenToButtons();
        }

        public void SelectIndex(int index)
        {
            SelectedIndex = index;
        }

        public void SelectNext()
        {
            SelectedIndex = (SelectedIndex + 1) % buttons.Count;
        }

        public void SelectPrevious()
        {
            SelectedIndex = (SelectedIndex + buttons.Count - 1) % buttons.Count;
        }

        private void ListenToButtons()
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                int index = i;
                buttons[i].onClick.AddListener(() =>
                {
                    SelectedIndex = index;
                    listeners.ForEach(listener => listener());
                });
            }
        }
    }
}
