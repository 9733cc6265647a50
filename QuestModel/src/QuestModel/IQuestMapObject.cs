using System;
using UnityEngine;
using TerrainLevel = QuestModel.QuestMapTerrainTile.TerrainLevel;

namespace QuestModel
{
    /// <summary>
    /// The part of QuestMapObject that the capability interfaces below reach.
    /// </summary>
    public interface IQuestMapObject : QuestMapElement
    {
        Vector2Int GetPosition();

        TerrainLevel GetTerrainLevel();

        bool IsInstanceOf(Type requiredQuestMapObjectClass, Enum requiredQuestMapObjectSlot = null);
    }
}
