/*
 * A perk that can be used a number of times each day; the uses come back when a new day starts.
 * Listeners are told of each use and reset, with whether the perk can still be used.
 */
using System;
using UnityEngine;

public class MultiplePerDayPerk : BasicPerk
{
    [SerializeField]
    private int usesPerDay = 1;

    public int UsageLeft { get; private set; }

    public virtual bool CanBeUse => IsUnlock && UsageLeft > 0;

    public event Action<bool> PerkUsed;

    public event Action<bool> PerkReset;

    private void Awake()
    {
        ResetUsages();
    }

    public override void Use()
    {
        if (CanBeUse)
        {
            UsageLeft--;
            base.Use();
            PerkUsed?.Invoke(CanBeUse);
        }
    }

    public void ResetUsages()
    {
        UsageLeft = usesPerDay;
        PerkReset?.Invoke(CanBeUse);
    }
}
