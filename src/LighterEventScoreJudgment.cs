/*
 * The skill that makes event judges lighter on weak components, more at each level.
 */
using UnityEngine;

public class LighterEventScoreJudgment : BasicSkill
{
    [SerializeField]
    private float multiplierPerLevel = -0.05f;

    public float GetMultipler()
    {
        return 1f + multiplierPerLevel * UpgradeLevel;
    }
}
