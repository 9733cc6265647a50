/*
 * Defines concrete UnityEvent subclasses carrying a Vector2Int, int, string or float argument, for
 * use as event fields.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace SydaVikEditor
{
    [System.Serializable]
    public class EventVector2Int : UnityEvent<Vector2Int> { }

    public class EventInt : UnityEvent<int> { }

    public class EventString : UnityEvent<string> { }

    public class EventFloat : UnityEvent<float> { }
}
