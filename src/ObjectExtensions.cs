/*
 * Type checks written as extension methods.
 */
public static class ObjectExtensions
{
    public static bool IsNot<T>(this object value)
    {
        return !(value is T);
    }
}
