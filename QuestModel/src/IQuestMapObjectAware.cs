using UnityEngine;
using QuestModel;


/// <summary>
/// Implement on components that need the builder, quest and object before joining the scene.
/// </summary>
public interface IQuestMapObjectAware {

    /**
     * Called before adding object to QuestScene.
     */
    void BindQuestMapObject(QuestSceneBuilder questSceneBuilder, Quest quest, QuestMapObject questMapObject, Vector2Int tilePosition);

}
