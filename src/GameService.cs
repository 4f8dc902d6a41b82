/*
 * The base of the game mode services (classic, pizza, baking, shelter): each has its day flow and
 * time. Initializing a service first lets it set up what it owns for the kitchen, then creates the
 * kitchen objects it brings, from its prefab in Resources/Services when there is one, and then
 * initializes its time; deinitializing lets it let go of them.
 */
using System;
using UnityEngine;

public abstract class GameService : Initialization.IInitializable
{
    public bool Initialized { get; private set; }

    public abstract DayFlowManager DayFlow { get; }

    public abstract TimeManager Time { get; }

    public void Initialize(Action initialized)
    {
        OnInitialize();
        GameObject servicePrefab = Resources.Load<GameObject>("Services/" + GetType().Name);

        if (servicePrefab != null)
        {
            UnityEngine.Object.Instantiate(servicePrefab);
        }

        Action onTimeInitialized = () =>
        {
            Initialized = true;
            initialized?.Invoke();
        };

        if (Time != null)
        {
            Time.Initialize(onTimeInitialized);
        }
        else
        {
            onTimeInitialized();
        }
    }

    public void Deinitialize()
    {
        if (Initialized)
        {
            OnDeinitialize();
        }

        Initialized = false;
    }

    protected virtual void OnInitialize()
    {
    }

    protected virtual void OnDeinitialize()
    {
    }
}
