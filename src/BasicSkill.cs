/*
 * A skill of the skill system, upgraded level by level up to SkillSystem.MAX_UPGRADE_LVL; each level
 * costs the skill points listed for it. It can be upgraded from the fame level MinimalFameLevel and
 * the experience level MinimalLvL on.
 */
using System;
using UnityEngine;

public class BasicSkill : MonoBehaviour
{
    [SerializeField]
    private int id;

    [SerializeField]
    private int minimalFameLevel;

    [SerializeField]
    private int minimalLvL;

    [SerializeField]
    private float[] skillPointsCost = new float[SkillSystem.MAX_UPGRADE_LVL];

    public int ID => id;
    public int MinimalFameLevel => minimalFameLevel;
    public int MinimalLvL => minimalLvL;
    public float[] SkillPointsCost => skillPointsCost;
    public int UpgradeLevel { get; private set; }
    public bool IsDisabled { get; private set; }
    public bool IsUnlock => !IsDisabled && UpgradeLevel > 0;

    public event Action<int> Upgraded;

    /// <summary>
    /// Pays the next level's cost from the skill system's points; nothing happens at the top
    /// level or when the points do not cover it.
    /// </summary>
    public void Upgrade()
    {
        SkillSystem skillSystem = LanleTix.TemporalSingleton<SkillSystem>.Me;

        if (UpgradeLevel < SkillSystem.MAX_UPGRADE_LVL && skillSystem.SkillPoints >= skillPointsCost[UpgradeLevel])
        {
            skillSystem.SkillPoints -= (int)skillPointsCost[UpgradeLevel];
            ForceSetUpgrade(UpgradeLevel + 1);
        }
    }

    public void ForceSetUpgrade(int level)
    {
        UpgradeLevel = level;
        Upgraded?.Invoke(level);
    }

    /// <summary>
    /// Switches the skill off: it no longer counts as unlocked, whatever its level.
    /// </summary>
    public void TryDisableSkill()
    {
        IsDisabled = true;
    }

    public void ClearUpgradeEvent()
    {
        Upgraded = null;
    }
}
