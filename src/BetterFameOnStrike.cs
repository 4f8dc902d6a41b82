/*
 * The skill that raises the fame a good dish earns, more at each level.
 */
using UnityEngine;

public class BetterFameOnStrike : BasicSkill
{
    [SerializeField]
    private float multiplierPerLevel = 0.1f;

    public float GetMultipler()
    {
        return 1f + multiplierPerLevel * UpgradeLevel;
    }
}
