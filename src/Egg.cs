/*
 * An egg, split into yolk and white by the yolk splitter.
 */
public class Egg : Movable
{
}
