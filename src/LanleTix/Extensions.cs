/*
 * Extension methods shared by the game's code.
 */
namespace LanleTix
{
    public static class Extensions
    {
        /// <summary>
        /// True for null and for a destroyed engine object.
        /// </summary>
        public static bool IsNull(this object value)
        {
            return value == null || (value is UnityEngine.Object engineObject && engineObject == null);
        }

        public static bool IsNotNull(this object value)
        {
            return !value.IsNull();
        }

        /// <summary>
        /// True when the transform is the given one or lies under it.
        /// </summary>
        public static bool HasParent(this UnityEngine.Transform transform, UnityEngine.Transform parent)
        {
            for (UnityEngine.Transform current = transform; current != null; current = current.parent)
            {
                if (current == parent)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
