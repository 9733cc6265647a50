/*
 * Keeps one live instance per type T. A later copy destroys its own GameObject in Awake, and the
 * registered instance clears the static field when destroyed.
 */
using UnityEngine;

namespace AlvaLor
{
    public abstract class Singleton<T> : PowerBehaviour where T : class
    {
        public static T instance { get; private set; }

        public bool IsPersistent = false;

        protected override void OnAwake()
        {
            // The object cast makes this a reference comparison, because T is only constrained to
            // class.
            if (instance != null && (object)instance != this)
            {
                DestroyImmediate(gameObject);
                return;
            }

            base.OnAwake();

            instance = this as T;
            if(IsPersistent) DontDestroyOnLoad(gameObject);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (instance == (this as T))
            {
                instance = null;
            }
        }
    }
}
