/*
 * The scene-scoped singleton base under its other name; it adds nothing to
 * LanleTix.TemporalSingleton.
 */
namespace WIUtils
{
    public class TemporalSingleton<T> : LanleTix.TemporalSingleton<T> where T : UnityEngine.MonoBehaviour
    {
    }
}
