/*
 * The game-long singleton base: a TemporalSingleton whose object survives scene loads.
 */
namespace LanleTix
{
    public class Singleton<T> : TemporalSingleton<T> where T : UnityEngine.MonoBehaviour
    {
        protected override void Awake()
        {
            DontDestroyOnLoad(gameObject);
            base.Awake();
        }
    }
}
