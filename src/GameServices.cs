/*
 * Holds one instance of each game service and which of them is current. Switching deinitializes
 * the previous service; a service is created the first time it is asked for and kept afterwards.
 */
using System;
using System.Collections.Generic;

public class GameServices
{
    private readonly Dictionary<Type, GameService> services = new Dictionary<Type, GameService>();

    public GameService Current { get; private set; }

    public T GetService<T>() where T : GameService, new()
    {
        if (!services.TryGetValue(typeof(T), out GameService service))
        {
            service = new T();
            services.Add(typeof(T), service);
        }

        return (T)service;
    }

    public bool TryGetService<T>(out T service) where T : GameService
    {
        service = services.TryGetValue(typeof(T), out GameService found) ? (T)found : null;
        return service != null;
    }

    public void SwitchCurrentService<T>() where T : GameService, new()
    {
        SwitchCurrentServiceToNone();
        Current = GetService<T>();
    }

    public void SwitchCurrentServiceToNone()
    {
        Current?.Deinitialize();
        Current = null;
    }

    public void InitializeCurrentService(Action initialized)
    {
        Current.Initialize(initialized);
    }
}
