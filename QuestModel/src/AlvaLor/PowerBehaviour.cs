/*
 * Seals Unity's Awake and Start so subclasses hook in through OnAwake and OnStart instead. It
 * caches the Transform before OnAwake runs and creates PowerCoroutine wrappers bound to this
 * behaviour.
 */
using System.Collections;
using UnityEngine;

namespace AlvaLor
{
    public class PowerBehaviour : BaseBehaviour
    {
        public Transform transform { get; internal set; }

        protected virtual void OnAwake()
        {

        }

        protected virtual void OnStart()
        {

        }

        protected virtual void OnDestroy()
        {

        }

        protected virtual void OnLateUpdate()
        {

        }

        internal sealed override void Awake()
        {
            // Cached before OnAwake so that overrides can already use the property.
            transform = GetComponent<Transform>();
            OnAwake();
        }

        internal sealed override void Start()
        {
            OnStart();
        }

        public PowerCoroutine CreatePowerCoroutine(IEnumerator coroutine)
        {
            return new PowerCoroutine(this, coroutine);
        }
    }
}
