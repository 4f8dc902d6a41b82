/*
 * The game's interface on its persistent GUI object: the loading screen, the fade background and
 * fading out and back in, the
 * pause-menu block, and the windows it opens from their views in Resources/UI/Windows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CS.GUI;
using Recipes;
using UnityEngine;

public class UIFacade : MonoBehaviour
{
    [SerializeField]
    private GameObject loadingScreen = null;

    [SerializeField]
    private GameObject fadeBackground = null;

    private readonly Dictionary<string, GameObject> windows = new Dictionary<string, GameObject>();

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

    /// <summary>
    /// Fades the background in or out over duration seconds of real time, then calls back.
    /// </summary>
    public void ToggleFade(bool fadeIn, float duration, Action onEnd)
    {
        StartCoroutine(Fade(fadeIn, duration, onEnd));
    }

    private IEnumerator Fade(bool fadeIn, float duration, Action onEnd)
    {
        yield return new WaitForSecondsRealtime(duration);
        fadeBackground.SetActive(fadeIn);
        onEnd?.Invoke();
    }

    /// <summary>
    /// Fades out over duration seconds, calls onFadedOut behind the fade, fades back in over the
    /// same time and then calls onEnd.
    /// </summary>
    public void FadeOutIn(Action onFadedOut = null, Action onEnd = null, float duration = 1f)
    {
        ToggleFade(true, duration, () =>
        {
            onFadedOut?.Invoke();
            ToggleFade(false, duration, onEnd);
        });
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
        yield return new WaitWhile(() => window != null && window.activeSelf);
        onClosed?.Invoke();
    }

    public void ShowBakingTutorialsWindow(Action onClosed)
    {
        GameObject window = OpenWindow("BakingTutorials");
        StartCoroutine(CallbackWhenClosed(window, onClosed));
    }

    /// <summary>
    /// Calls back once the skill window has been closed, at once when it cannot be shown.
    /// </summary>
    public void ShowSkillScreen(Action onClosed)
    {
        GameObject window = OpenWindow("SkillScreen");
        StartCoroutine(CallbackWhenClosed(window, onClosed));
    }

    public void OpenFastDelivery()
    {
        OpenWindow("FastDelivery");
    }

    public void OpenSlicingWindow()
    {
        OpenWindow("SlicingWindow");
    }

    public void ShowTimer(KitchenTimer timer)
    {
        GetWindow("Timer").GetComponent<GUITimer>().ShowForTimer(timer);
    }

    /// <summary>
    /// The results view holds one dish, so each dish gets a new one.
    /// </summary>
    public void ShowLeaderboardsSummary(RecipeScoreData scoreData, Recipe recipe, int points, int personalBest = -1)
    {
        if (windows.TryGetValue("LeaderboardsSummary", out GameObject shown) && shown != null)
        {
            Destroy(shown);
            windows.Remove("LeaderboardsSummary");
        }
        GetWindow("LeaderboardsSummary").GetComponent<GUILeaderboardsSummary>().OpenWindow(scoreData, recipe, points, personalBest);
    }

    /// <summary>
    /// A window's view is created the first time it is asked for and kept afterwards.
    /// </summary>
    private GameObject GetWindow(string windowName)
    {
        if (!windows.TryGetValue(windowName, out GameObject window) || window == null)
        {
            GameObject view = Resources.Load<GameObject>("UI/Windows/" + windowName);

            if (view == null)
            {
                Debug.LogError($"No view for window {windowName}");
                return null;
            }

            window = Instantiate(view, transform);
            windows[windowName] = window;
        }

        return window;
    }

    private GameObject OpenWindow(string windowName)
    {
        GameObject window = GetWindow(windowName);

        if (window == null)
        {
            return null;
        }

        GUIGenericWindow genericWindow = window.GetComponent<GUIGenericWindow>();

        if (genericWindow != null)
        {
            genericWindow.OpenWindow();
        }
        else
        {
            window.SetActive(true);
        }

        return window;
    }
}
