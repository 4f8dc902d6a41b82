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
    }
}
