/*
 * Something with a price.
 */
public interface ICost
{
    float Cost { get; }
}
