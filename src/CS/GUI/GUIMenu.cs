/*
 * The game's menu interface, its main menu window and its game modes screen.
 */
using LanleTix;
using UnityEngine;

namespace CS.GUI
{
    public class GUIMenu : Singleton<GUIMenu>
    {
        [SerializeField]
        private MainMenuUI mainMenuUI = null;

        [SerializeField]
        private GameModesUI gameModesUI = null;

        public MainMenuUI MainMenuUI => mainMenuUI;

        public GameModesUI GameModesUI => gameModesUI;
    }
}
