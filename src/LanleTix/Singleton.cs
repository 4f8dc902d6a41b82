/*
 * The game-long singleton base: a TemporalSingleton whose object survives scene loads;
 * SingletonClose runs when the instance is destroyed.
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

        protected override void OnSingletonDestroy()
        {
            SingletonClose();
        }

        protected virtual void SingletonClose()
        {
        }
    }
}
