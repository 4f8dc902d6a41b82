/*
 * An item that decorates a cake.
 */
public interface IDecorationItem
{
}
