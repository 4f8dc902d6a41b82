/*
 * The kinds of visual effect that the quality manager serves.
 */
public enum VFXType
{
    None,
    LooseEjection
}
