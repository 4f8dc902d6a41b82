/*
 * Loads scenes asynchronously and keeps the handle of the latest load.
 */
using System;
using UnityEngine.SceneManagement;

public class SceneLoader
{
    public SceneLoadHandle CurrentSceneLoadHandle { get; private set; }

    public SceneLoadHandle LoadScene(string sceneName, Action onLoaded = null, LoadSceneMode mode = LoadSceneMode.Single)
    {
        SceneLoadHandle handle = new SceneLoadHandle();
        // Each call replaces the current handle, but an older handle is still marked complete when
        // its own load finishes.
        CurrentSceneLoadHandle = handle;
        SceneManager.LoadSceneAsync(sceneName, mode).completed += operation =>
        {
            // This is set before onLoaded runs, so the callback already sees the load as
            // completed.
            handle.Completed = true;
            onLoaded?.Invoke();
        };
        return handle;
    }
}
