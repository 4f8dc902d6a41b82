/*
 * A product the kitchen never runs out of.
 */
public class InfiniteProduct : Movable
{
}
