/*
 * How an event recipe changes scoring: the fame multipliers for a refunded and a successful dish,
 * whether component qualities are judged by a critic and weak component scores lowered, and how
 * much the refund threshold rises per fame level.
 */
using System;

[Serializable]
public class RecipeModifiers
{
    public float fameModifierFail = 1f;
    public float fameModifierSuccess = 1f;
    public bool modifyComponentsQualities;
    public bool modifyComponentsScore;
    public float minQualityModifier;
}
