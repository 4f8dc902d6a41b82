/*
 * Engine object helpers: whether an object is missing or destroyed.
 */
namespace WIUtils
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this UnityEngine.Object value)
        {
            return value == null;
        }
    }
}
