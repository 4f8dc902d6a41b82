/*
 * A product that comes in a can.
 */
public class CannedProduct : Product
{
}
