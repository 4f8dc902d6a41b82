/*
 * How the contents of a tray are cut: whole pieces, slices, grated, or a sauce; None when empty.
 */
namespace Pizza
{
    public enum BemarInsidesType
    {
        None,
        Whole,
        Sliced,
        Grated,
        Sauce
    }
}
