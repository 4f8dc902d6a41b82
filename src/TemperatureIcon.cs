/*
 * An IconsBank entry for a temperature range: minimum inclusive, maximum exclusive.
 */
using System;

[Serializable]
public class TemperatureIcon
{
    public float minTemperature;
    public float maxTemperature;
}
