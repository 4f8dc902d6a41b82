/*
 * Something that gives heat to a heat zone, such as a burner.
 */
public interface IHeater
{
    float Heat { get; }
}
