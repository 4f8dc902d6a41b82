/*
 * A skewer for the grill.
 */
public class GrillSkewer : Movable
{
}
