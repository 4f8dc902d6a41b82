/*
 * The sponge for cleaning.
 */
public class Sponge : Movable
{
}
