/*
 * The one-time hints that Hintorial can raise.
 */
public enum HintorialType
{
    Start
}
