/*
 * The null check of the shared extensions, under this namespace for its users.
 */
namespace WIUtils
{
    public static class NullExtensions
    {
        public static bool IsNull(this object value)
        {
            return LanleTix.Extensions.IsNull(value);
        }
    }
}
