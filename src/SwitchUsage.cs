/*
 * How a switch is used.
 */
public enum SwitchUsage
{
    Switch,
    Press,
    PressForInfinity
}
