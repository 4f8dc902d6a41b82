/*
 * The game's menu interface and its main menu window.
 */
using LanleTix;
using UnityEngine;

namespace CS.GUI
{
    public class GUIMenu : Singleton<GUIMenu>
    {
        [SerializeField]
        private MainMenuUI mainMenuUI = null;

        public MainMenuUI MainMenuUI => mainMenuUI;
    }
}
