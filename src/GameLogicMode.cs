/*
 * The rules a kitchen game follows: the baking rules or the normal ones.
 */
public enum GameLogicMode
{
    Normal,
    Baking
}
