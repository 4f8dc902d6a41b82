/*
 * The colours of the parts of an instruction's text.
 */
namespace RecipesComponentData
{
    public enum TextColor
    {
        Normal,
        Green,
        Orange
    }
}
