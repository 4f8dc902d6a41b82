/*
 * Splits a held egg into yolk and white.
 */
namespace Baking
{
    public class YolkSplitter : Clickable
    {
    }
}
