/*
 * The scene-scoped singleton base: the live instance registers itself in Awake and runs Init, and
 * unregisters in OnDestroy after OnSingletonDestroy. Me returns the live instance; when there is none
 * and T can be created, it creates one on a new GameObject of the current scene.
 */
using UnityEngine;

namespace LanleTix
{
    public class TemporalSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Me
        {
            get
            {
                if (instance == null && !typeof(T).IsAbstract)
                {
                    new GameObject(typeof(T).Name).AddComponent<T>();
                }

                return instance;
            }
        }

        protected virtual void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(this);
                return;
            }

            instance = this as T;
            Init();
        }

        protected virtual void Init()
        {
        }

        protected virtual void OnSingletonDestroy()
        {
        }

        protected virtual void OnDestroy()
        {
            if (instance == this)
            {
                OnSingletonDestroy();
                instance = null;
            }
        }
    }
}
