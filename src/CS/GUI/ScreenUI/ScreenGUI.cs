/*
 * The screen interface shown over the kitchen, when the kitchen has one: whether it is shown, and
 * refreshing the screens that are open by enabling them anew.
 */
using UnityEngine;

namespace CS.GUI.ScreenUI
{
    public class ScreenGUI : MonoBehaviour
    {
        public static ScreenGUI Me { get; private set; }

        public bool IsActive => gameObject.activeInHierarchy;

        private void Awake()
        {
            Me = this;
        }

        private void OnDestroy()
        {
            if (Me == this)
            {
                Me = null;
            }
        }

        public void RefreshOpened()
        {
            foreach (Transform screen in transform)
            {
                if (screen.gameObject.activeSelf)
                {
                    screen.gameObject.SetActive(false);
                    screen.gameObject.SetActive(true);
                }
            }
        }
    }
}
