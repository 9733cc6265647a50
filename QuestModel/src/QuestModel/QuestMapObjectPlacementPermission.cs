using UnityEngine;

namespace QuestModel
{
    /// <summary>
    /// A rule that may allow an object at a position; one granting permission is enough.
    /// </summary>
    public interface QuestMapObjectPlacementPermission
    {
        bool IsApplicableTo(QuestMapObject questMapObject);

        bool IsGranted(QuestMap questMap, Vector2Int position, QuestMapObject questMapObject, QuestMapObject ignoreExistenceOfObject = null);
    }
}
