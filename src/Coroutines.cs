/*
 * Runs coroutines for code that has no MonoBehaviour of its own, on a persistent object: a routine,
 * or an action at the end of the frame, after the next frame or after some seconds of scaled or real
 * time.
 */
using System;
using System.Collections;
using UnityEngine;

public class Coroutines : MonoBehaviour
{
    /// <summary>
    /// Runs the action at the end of the current frame, on the game's coroutine runner.
    /// </summary>
    public static Coroutine StartWaitForEndOfFrame(Action action)
    {
        return Game.Coroutines.StartCoroutine(WaitForEndOfFrameRoutine(action));
    }

    private static IEnumerator WaitForEndOfFrameRoutine(Action action)
    {
        yield return new WaitForEndOfFrame();
        action?.Invoke();
    }

    public Coroutine StartWaitForNextFrame(Action action)
    {
        return StartCoroutine(WaitForNextFrameRoutine(action));
    }

    public Coroutine StartWaitForSeconds(Action action, float seconds)
    {
        return StartCoroutine(WaitForSecondsRoutine(action, seconds));
    }

    public Coroutine StartWaitForSecondsRealtime(Action action, float seconds)
    {
        return StartCoroutine(WaitForSecondsRealtimeRoutine(action, seconds));
    }

    private IEnumerator WaitForSecondsRealtimeRoutine(Action action, float seconds)
    {
        yield return new WaitForSecondsRealtime(seconds);
        action?.Invoke();
    }

    private IEnumerator WaitForNextFrameRoutine(Action action)
    {
        yield return null;
        action?.Invoke();
    }

    private IEnumerator WaitForSecondsRoutine(Action action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        action?.Invoke();
    }
}
