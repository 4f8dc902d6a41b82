/*
 * One fame level: its number and the fame at which it begins.
 */
using System;

[Serializable]
public class FameLevelInfo
{
    public int level;
    public int minFame;
}
