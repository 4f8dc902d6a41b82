/*
 * A burnt piece of food.
 */
public class BurnPart : Movable
{
}
