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

        /// <summary>
        /// True when the transform lies below the other one along the axis.
        /// </summary>
        public static bool IsBelow(this UnityEngine.Transform transform, UnityEngine.Transform other, UnityEngine.Vector3 axis)
        {
            return UnityEngine.Vector3.Dot(transform.position - other.position, axis) < 0f;
        }

        public static UnityEngine.Vector3 Abs(this UnityEngine.Vector3 vector)
        {
            return new UnityEngine.Vector3(UnityEngine.Mathf.Abs(vector.x), UnityEngine.Mathf.Abs(vector.y), UnityEngine.Mathf.Abs(vector.z));
        }

        /// <summary>
        /// The names from the root down to the object, joined by slashes.
        /// </summary>
        public static string GetGameObjectPath(this UnityEngine.GameObject gameObject)
        {
            string path = gameObject.name;
            for (UnityEngine.Transform parent = gameObject.transform.parent; parent != null; parent = parent.parent)
            {
                path = parent.name + "/" + path;
            }
            return path;
        }
    }
}
