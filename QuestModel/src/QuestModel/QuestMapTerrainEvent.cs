/*
 * UnityEvent carrying the grid position of a changed terrain tile.
 */
using UnityEngine;
using UnityEngine.Events;

namespace QuestModel
{
    public class QuestMapTerrainEvent : UnityEvent<Vector2Int>
    {
    }
}
