/*
 * The persistent object that drives the input manager: it calls the update it was handed once per
 * frame.
 */
using System;
using UnityEngine;

public class InputManagerUpdater : MonoBehaviour
{
    private Action customUpdate;

    public void Initialize(Action customUpdate)
    {
        this.customUpdate = customUpdate;
    }

    private void Update()
    {
        customUpdate?.Invoke();
    }
}
