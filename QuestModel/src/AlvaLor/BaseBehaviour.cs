/*
 * Empty Awake, Start and LateUpdate hooks that Unity calls by name, for subclasses to override.
 */
using UnityEngine;

namespace AlvaLor
{
    public abstract class BaseBehaviour : MonoBehaviour
    {
        internal virtual void Awake()
        {
        }

        internal virtual void Start()
        {
        }

        internal virtual void LateUpdate()
        {
        }
    }
}
