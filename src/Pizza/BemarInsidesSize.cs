/*
 * The size of a cut product's pieces, which picks the small or normal decoration input.
 */
namespace Pizza
{
    public enum BemarInsidesSize
    {
        Normal,
        Small
    }
}
