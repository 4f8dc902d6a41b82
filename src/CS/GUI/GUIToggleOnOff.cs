/*
 * Lets the 0 key toggle the main menu canvas, but only outside gameplay and while the load screen
 * object is inactive.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIToggleOnOff : MonoBehaviour
    {
        private Canvas _mainGUI;

        [SerializeField] private GameObject _loadGUI;

        void Start()
        {
            _mainGUI = GUIMenu.Me.MainMenuUI.GetComponent<Canvas>();
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Alpha0))
            {
                if (_mainGUI != null && !GameManager.DuringGame && !_loadGUI.activeSelf)
                {
                    // An inactive menu object is activated with its canvas enabled. An active one
                    // keeps its GameObject on, and only the canvas's enabled flag flips, which
                    // hides or shows it without deactivating it.
                    if (!_mainGUI.gameObject.activeSelf)
                    {
                        _mainGUI.gameObject.SetActive(!_mainGUI.gameObject.activeSelf);
                        _mainGUI.enabled = _mainGUI.gameObject.activeSelf;
                    }
                    else
                    {
                        _mainGUI.enabled = !_mainGUI.enabled;
                    }
                }
            }
        }
    }
}
