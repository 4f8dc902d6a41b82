/*
 * The player's cash, fame, fame level and experience level, kept across scene loads.
 */
using System;
using LanleTix;

public class PlayerStats : Singleton<PlayerStats>
{
    public enum CashType
    {
        CREDIT,
        TRADE
    }

    public int fame;
    public int fameLevel;
    public int expLevel;

    public float Cash { get; private set; }

    public event Action<int> FameLevelChanged;

    public void ForceSetCash(float cash)
    {
        Cash = cash;
    }

    public void ChangeCash(float amount, CashType cashType)
    {
        Cash += amount;
    }

    /// <summary>
    /// A new game starts at fame level 0 with no fame and no experience.
    /// </summary>
    public void OnNewGameStart()
    {
        fame = 0;
        fameLevel = 0;
        expLevel = 0;
    }

    /// <summary>
    /// Moves to the level and the fame at which it begins.
    /// </summary>
    public void ChangeFameLevel(FameLevelInfo levelInfo, bool triggerEvent, bool setMaxFame)
    {
        fameLevel = levelInfo.level;
        fame = levelInfo.minFame;

        if (triggerEvent)
        {
            FameLevelChanged?.Invoke(fameLevel);
        }
    }
}
