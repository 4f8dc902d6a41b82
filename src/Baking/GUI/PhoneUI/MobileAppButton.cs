/*
 * A launcher button of the phone: it shows its app's icon and opens the app when clicked.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Baking.GUI.PhoneUI
{
    public class MobileAppButton : MonoBehaviour
    {
        public Button button;

        [SerializeField]
        private Image icon;

        public MobileApp ParentApp { get; private set; }

        public void SetData(MobileAppData appData, MobileApp app, UnityAction onClick)
        {
            ParentApp = app;
            icon.sprite = appData.icon;
            button.onClick.AddListener(onClick);
        }
    }
}
