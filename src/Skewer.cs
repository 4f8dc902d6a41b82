/*
 * A skewer that products are put on.
 */
public class Skewer : Movable
{
}
