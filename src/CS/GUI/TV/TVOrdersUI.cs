/*
 * The orders panel of a kitchen TV, with the buttons that enhance or reset a dish's time.
 */
using UnityEngine;

namespace CS.GUI.TV
{
    public class TVOrdersUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject enhanceButton = null;

        [SerializeField]
        private GameObject resetButton = null;

        public void DeactivateEnhanceButton()
        {
            enhanceButton.SetActive(false);
        }

        public void DeactivateResetButton()
        {
            resetButton.SetActive(false);
        }
    }
}
