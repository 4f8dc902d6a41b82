/*
 * The game's interface on its persistent GUI object: the loading screen, the fade background, the
 * pause-menu block, and the windows it opens from their views in Resources/UI/Windows.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIFacade : MonoBehaviour
{
    [SerializeField]
    private GameObject loadingScreen = null;

    [SerializeField]
    private GameObject fadeBackground = null;

    public bool PauseMenuBlocked { get; private set; }

    public bool FadeBackgroundIsLight { get; private set; }

    public bool LoadingScreenShown => loadingScreen.activeSelf;

    public void ShowLoadingScreen(bool instantLoad = false, bool isInMainMenu = false)
    {
        loadingScreen.SetActive(true);
    }

    public void HideLoadingScreen()
    {
        loadingScreen.SetActive(false);
    }

    public void BlockPauseMenu(bool block)
    {
        PauseMenuBlocked = block;
    }

    public void ChangeFadeBackgroundImageToLight()
    {
        FadeBackgroundIsLight = true;
    }

    public void EnableFadeBackgroundImage()
    {
        fadeBackground.SetActive(true);
    }

    public void OpenTimeConstraintSelection()
    {
        OpenWindow("TimeConstraintSelection");
    }

    /// <summary>
    /// Calls back once the tutorial window has been closed.
    /// </summary>
    public void ShowBakingInitialTutorials(Action onClosed)
    {
        GameObject window = OpenWindow("BakingInitialTutorials");
        StartCoroutine(CallbackWhenClosed(window, onClosed));
    }

    private IEnumerator CallbackWhenClosed(GameObject window, Action onClosed)
    {
        yield return new WaitWhile(() => window != null);
        onClosed?.Invoke();
    }

    private GameObject OpenWindow(string windowName)
    {
        GameObject view = Resources.Load<GameObject>("UI/Windows/" + windowName);

        if (view == null)
        {
            Debug.LogError($"No view for window {windowName}");
            return null;
        }

        return Instantiate(view, transform);
    }
}
