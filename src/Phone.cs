/*
 * The kitchen phone handset, put back on its base to order food.
 */
public class Phone : Movable
{
}
