/*
 * The tooltip of the phone's launcher that names the app under the cursor.
 */
using TMPro;
using UnityEngine;

namespace Baking.GUI.PhoneUI
{
    public class AppButtonTooltip : MonoBehaviour
    {
        [SerializeField]
        private TMP_Text label;

        public void SetText(string text)
        {
            label.SetText(text);
        }

        public void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }
    }
}
