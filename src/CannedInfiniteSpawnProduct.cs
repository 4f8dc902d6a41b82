/*
 * A canned source that gives a product without end.
 */
public class CannedInfiniteSpawnProduct : Movable
{
}
