/*
 * One fame level: its number, the fame at which it begins, and how long a dish may run over its
 * time and how fast its timing score drops meanwhile.
 */
using System;

[Serializable]
public class FameLevelInfo
{
    public int level;
    public int minFame;
    public float recipeBackupTime;
    public float realizationOverMultiplier;
}
