/*
 * The base of the context strategies, named by their class.
 */
public class ContextStrategy
{
    public string Name => GetType().Name;
}
