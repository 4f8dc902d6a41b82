/*
 * The game-long singleton base under its other name; it adds nothing to LanleTix.Singleton.
 */
namespace WIUtils
{
    public class Singleton<T> : LanleTix.Singleton<T> where T : UnityEngine.MonoBehaviour
    {
    }
}
