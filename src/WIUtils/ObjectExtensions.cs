/*
 * Engine object helpers: whether an object, or a movable, is missing or destroyed.
 */
namespace WIUtils
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this UnityEngine.Object value)
        {
            return value == null;
        }

        public static bool IsNull(this Movable value)
        {
            return value == null;
        }

        /// <summary>
        /// True for null and for a destroyed engine object behind an interface.
        /// </summary>
        public static bool IsNull(this IMovable value)
        {
            return value == null || (value is UnityEngine.Object engineObject && engineObject == null);
        }
    }
}
