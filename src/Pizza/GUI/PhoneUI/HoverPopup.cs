/*
 * A pop-up with a title and a text, both localization keys, shown while something is hovered.
 */
using TMPro;
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    public class HoverPopup : MonoBehaviour
    {
        [SerializeField] private TMP_Text title;
        [SerializeField] private TMP_Text body;

        public void Show(string titleKey, string bodyKey)
        {
            title.SetText(Localization.Get(titleKey));
            body.SetText(Localization.Get(bodyKey));
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
