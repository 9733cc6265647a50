/*
 * UnityEvent carrying the QuestMapObject affected by a map change.
 */
using UnityEngine;
using UnityEngine.Events;

namespace QuestModel
{
    public class QuestMapObjectEvent : UnityEvent<QuestMapObject>
    {
    }
}
