/*
 * Shows a custom menu element's selected look while its button is selected.
 */
using UnityEngine;

namespace Pizza
{
    public class GUIPizzaUIElementsPropertiesHandler : MonoBehaviour
    {
        [SerializeField] private GameObject selectedLook;

        public void OnStateChanged(bool selected)
        {
            selectedLook.SetActive(selected);
        }
    }
}
