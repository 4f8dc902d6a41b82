/*
 * The main menu's window.
 */
using UnityEngine;

namespace CS.GUI
{
    public class MainMenuUI : MonoBehaviour
    {
        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
