/*
 * A caravan trade list: it spawns one row per data item from its row template, shows only the rows
 * whose name contains the search text, keeps the selected row, acts on a row unless actions are
 * locked or the quantity popup is open, and tells its listeners about selection, removal and
 * interactability changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Shelter.GUI.CaravanTrade
{
    /// <summary>
    /// Rows are cloned from the template under content, each bound to its data and told about this
    /// list. SetElements swaps every row for a new set, while AddElement and RemoveElement change
    /// one row at a time. Every row passes through Filter when it is added and again on each
    /// FilterItems call. Selection lives only here, and rows read and write it through their
    /// IsSelected. Initialize must run before any row is clicked, because PerformAction reads the
    /// popup it stores.
    /// </summary>
    public class GUICaravanTradeWindowList : MonoBehaviour
    {
        [SerializeField] private GUICaravanTradeListElement elementTemplate;
        [SerializeField] private Transform content;

        /// <summary>
        /// Set only by Initialize; PerformAction reads IsActive on it with no null check.
        /// </summary>
        private GUICaravanTradeQuantityPopup quantityPopup;
        private GUICaravanTradeListElement selectedElement;
        /// <summary>
        /// Kept as a field as well as on the buttons, so that rows spawned later start with the
        /// same interactability.
        /// </summary>
        private bool actionLocked;

        public event Action<GUICaravanTradeWindowList, GUICaravanTradeListElement> SelectedElementChanged;
        public event Action<GUICaravanTradeWindowList, GUICaravanTradeListElement> BeforeRemoveElement;
        public event Action<GUICaravanTradeWindowList> ElementsInteractableChanged;

        public List<GUICaravanTradeListElement> SpawnedElements { get; } = new List<GUICaravanTradeListElement>();

        public bool AnyElementActive => SpawnedElements.Any(element => element.gameObject.activeSelf);

        public GUICaravanTradeListElement SelectedElement
        {
            get => selectedElement;
            set
            {
                // Setting the row that is already selected fires no event, so listeners see
                // changes only.
                if (selectedElement == value)
                {
                    return;
                }
                selectedElement = value;
                SelectedElementChanged?.Invoke(this, value);
            }
        }

        public void Initialize(GUICaravanTradeQuantityPopup popup)
        {
            quantityPopup = popup;
        }

        public void SetElements(IEnumerable<GUICaravanTradeListElementData> elements, string search)
        {
            // A copy is iterated because Remove deletes from SpawnedElements, and changing the
            // live list inside foreach would throw.
            foreach (GUICaravanTradeListElement element in SpawnedElements.ToList())
            {
                Remove(element);
            }
            foreach (GUICaravanTradeListElementData data in elements)
            {
                AddElement(data, search);
            }
        }

        public void AddElement(GUICaravanTradeListElementData data, string search)
        {
            GUICaravanTradeListElement element = Instantiate(elementTemplate, content);
            // The clone copies the template's active state, so it is switched on here; the Filter
            // call at the end may hide it again.
            element.gameObject.SetActive(true);
            element.Initialize(this, data);
            element.Button.interactable = !actionLocked;
            SpawnedElements.Add(element);
            Filter(element, search);
        }

        public void RemoveElement(GUICaravanTradeListElementData data)
        {
            // Data is matched by reference, and only the first matching row goes; unknown data
            // leaves the list unchanged.
            GUICaravanTradeListElement element = SpawnedElements.FirstOrDefault(spawned => spawned.Data == data);
            if (element != null)
            {
                Remove(element);
            }
        }

        private void Remove(GUICaravanTradeListElement element)
        {
            // Listeners get the row while it is still spawned and possibly selected; a selected
            // row then fires SelectedElementChanged with null before it is destroyed.
            BeforeRemoveElement?.Invoke(this, element);
            if (selectedElement == element)
            {
                SelectedElement = null;
            }
            SpawnedElements.Remove(element);
            Destroy(element.gameObject);
        }

        public void FilterItems(string search)
        {
            SpawnedElements.ForEach(element => Filter(element, search));
        }

        private static void Filter(GUICaravanTradeListElement element, string search)
        {
            // A null or empty search shows every row; otherwise the match is a case-insensitive
            // substring, so "can" shows "Canned beans".
            element.gameObject.SetActive(string.IsNullOrEmpty(search) || element.Data.Name.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public void SortItems()
        {
            // The ordinal comparison puts uppercase before lowercase, so "Zinc" sorts ahead of
            // "apple"; sibling indices then make the hierarchy match the list.
            SpawnedElements.Sort((a, b) => string.Compare(a.Data.Name, b.Data.Name, StringComparison.Ordinal));
            for (int i = 0; i < SpawnedElements.Count; i++)
            {
                SpawnedElements[i].transform.SetSiblingIndex(i);
            }
        }

        public GUICaravanTradeListElement FindFirstActiveElement()
        {
            // Returns null when the search hides every row.
            return SpawnedElements.FirstOrDefault(element => element.gameObject.activeSelf);
        }

        public void PerformActionOnSelectedElement()
        {
            if (selectedElement != null)
            {
                PerformAction(selectedElement);
            }
        }

        public void PerformAction(GUICaravanTradeListElement element)
        {
            // While the quantity popup is open, clicks do nothing, so a second count cannot start
            // behind it.
            if (!actionLocked && !quantityPopup.IsActive)
            {
                element.Data.PerformAction();
            }
        }

        public void SetActionLock(bool locked)
        {
            actionLocked = locked;
            // The buttons change as well as the flag, and listeners are told afterwards.
            SpawnedElements.ForEach(element => element.Button.interactable = !locked);
            ElementsInteractableChanged?.Invoke(this);
        }
    }
}
