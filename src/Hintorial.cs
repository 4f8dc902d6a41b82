/*
 * Shows each tutorial hint at most once across sessions by keeping a flag in PlayerPrefs under
 * "Hintorial_" plus the hint type name. Each hint type has one listener action, which Raise
 * invokes, and a list of HintorialTrigger components that SetTrigger can switch on or off. When
 * raising is disabled by config, Raise does nothing and no flags are written.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanleTix;
using CS.Settings;

public class Hintorial : Singleton<Hintorial>
{
    /// <summary>
    /// Holds one action per type; registering again replaces the existing action.
    /// </summary>
    private Dictionary<HintorialType, Action<HintorialArgs>> events =
        new Dictionary<HintorialType, Action<HintorialArgs>>();

    private Dictionary<HintorialType, List<HintorialTrigger>> hintorialTriggers =
        new Dictionary<HintorialType, List<HintorialTrigger>>();

    public bool raisingEnabled;

    protected override void Init()
    {
        // Read from the "general" section of the INI config; defaults to enabled when the key is
        // missing.
        raisingEnabled = INI.GlobalConfig.GetBool("general", "hintTutorial", true);
        
        base.Init();
    }

    public void Register(HintorialType type, HintorialTrigger trigger)
    {
        if (!hintorialTriggers.ContainsKey(type))
        {
            hintorialTriggers.Add(type, new List<HintorialTrigger>());
        }

        hintorialTriggers[type].Add(trigger);
    }

    public void Deregister(HintorialType type, HintorialTrigger trigger)
    {
        if (!hintorialTriggers.ContainsKey(type))
        {
            return;
        }

        hintorialTriggers[type].Remove(trigger);
    }

    public void Register(HintorialType type, Action<HintorialArgs> action)
    {
        events[type] = action;
    }

    public void Deregister(HintorialType type, Action<HintorialArgs> action)
    {
        Action<HintorialArgs> eventListener = null;
        // Removes the entry only if it is still the same delegate, so a listener that registered
        // later for this type is left in place.
        if (events.TryGetValue(type, out eventListener) && eventListener == action)
        {
            events.Remove(type);
        }
    }

    public bool Raise(HintorialType type, HintorialArgs args)
    {
        if (!raisingEnabled)
            return false;

        // A type that has already been raised stays silent until Reset clears its flag.
        if (Raised(type))
            return false;

        // The flag is set before the listener lookup, so a hint raised while no listener is
        // registered still counts as shown.
        MarkRaised(type);

        if (events.TryGetValue(type, out var action))
        {
            action(args);
            return true;
        }


        return false;
    }

    public void Reset(HintorialType type)
    {
        // Writing 0 makes Raised return false, so the hint can show again.
        PlayerPrefs.SetInt("Hintorial_" + type.ToString(), 0);
    }

    public void ResetAll()
    {
        Array values = Enum.GetValues(typeof(HintorialType));

        foreach (HintorialType value in values)
        {
            Reset(value);
        }
    }

    public void SetTrigger(HintorialType type, bool enabled)
    {
        if (hintorialTriggers.TryGetValue(type, out var triggers))
        {
            triggers.ForEach(t => t.Enabled = enabled);
        }
    }

    public bool Raised(HintorialType type)
    {
        // A missing key reads as 0, so a type that was never raised counts as not raised.
        return PlayerPrefs.GetInt("Hintorial_" + type.ToString()) == 1;
    }

    public void MarkRaised(HintorialType type)
    {
        if (raisingEnabled)
            PlayerPrefs.SetInt("Hintorial_" + type.ToString(), 1);
    }
}
