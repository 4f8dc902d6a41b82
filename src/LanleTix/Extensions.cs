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
        /// True when no item matches.
        /// </summary>
        public static bool None<T>(this System.Collections.Generic.IEnumerable<T> items, System.Func<T, bool> predicate)
        {
            return !System.Linq.Enumerable.Any(items, predicate);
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

        /// <summary>
        /// True when the position, seen from above, lies to the right of the edge walked from start
        /// to end, or on it when the edge itself counts.
        /// </summary>
        public static bool IsOnTheRightSideOfEdge(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Vector3 position, bool includeEdge)
        {
            float side = (position.x - start.x) * (end.z - start.z) - (position.z - start.z) * (end.x - start.x);
            return includeEdge ? side >= 0f : side > 0f;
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

        /// <summary>
        /// Links the selectables in their order, each going up (or left) to the one before and down
        /// (or right) to the one after, the ends wrapping around when asked.
        /// </summary>
        public static void SetAutoNavigation(this System.Collections.Generic.IEnumerable<UnityEngine.UI.Selectable> selectables, bool vertical, bool wrapAround)
        {
            UnityEngine.UI.Selectable[] items = System.Linq.Enumerable.ToArray(selectables);
            for (int i = 0; i < items.Length; i++)
            {
                UnityEngine.UI.Selectable previous = i > 0 ? items[i - 1] : wrapAround ? items[items.Length - 1] : null;
                UnityEngine.UI.Selectable next = i < items.Length - 1 ? items[i + 1] : wrapAround ? items[0] : null;
                UnityEngine.UI.Navigation navigation = new UnityEngine.UI.Navigation { mode = UnityEngine.UI.Navigation.Mode.Explicit };
                if (vertical)
                {
                    navigation.selectOnUp = previous;
                    navigation.selectOnDown = next;
                }
                else
                {
                    navigation.selectOnLeft = previous;
                    navigation.selectOnRight = next;
                }
                items[i].navigation = navigation;
            }
        }
    }
}
