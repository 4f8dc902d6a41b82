/*
 * Runs coroutines for code that has no MonoBehaviour of its own, on a persistent object: a routine,
 * or an action after the next frame or after some seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class Coroutines : MonoBehaviour
{
    public Coroutine StartWaitForNextFrame(Action action)
    {
        return StartCoroutine(WaitForNextFrameRoutine(action));
    }

    public Coroutine StartWaitForSeconds(Action action, float seconds)
    {
        return StartCoroutine(WaitForSecondsRoutine(action, seconds));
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
