/*
 * The kinds of kitchen utensils.
 */
public enum UtensilCategory
{
    Other,
    Pan,
    Pot,
    Knife,
    Board,
    Slicing
}
