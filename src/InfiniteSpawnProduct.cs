/*
 * A source that gives a product without end.
 */
public class InfiniteSpawnProduct : Movable
{
}
