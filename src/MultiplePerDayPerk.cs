/*
 * A perk that can be used a number of times each day; the uses come back when a new day starts.
 */
using UnityEngine;

public class MultiplePerDayPerk : BasicPerk
{
    [SerializeField]
    private int usesPerDay = 1;

    public int UsageLeft { get; private set; }

    public virtual bool CanBeUse => IsUnlock && UsageLeft > 0;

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
        }
    }

    public void ResetUsages()
    {
        UsageLeft = usesPerDay;
    }
}
