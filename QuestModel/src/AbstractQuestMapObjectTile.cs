/*
 * Binds a scene tile to one quest map object and stores the tile's grid position as an offset from
 * that object's position, so the tile follows the object when it moves. BindQuestMapObject must
 * run before the position getters are used, and subclasses react through the OnQuestMapObjectBound
 * hook, which runs only after every field is set.
 */
using UnityEngine;
using QuestModel;
using UnityEngine.Events;

public abstract class AbstractQuestMapObjectTile : MonoBehaviour, IQuestMapObjectAware
{

    protected QuestSceneBuilder questSceneBuilder;
    protected Quest quest;
    protected QuestMap questMap;
    protected QuestMapObject questMapObject;
    protected Vector2Int tileOffset = Vector2Int.zero;

    protected AbstractQuestMapObjectTile() { }

    public void BindQuestMapObject(QuestSceneBuilder questSceneBuilder, Quest quest, QuestMapObject questMapObject, Vector2Int tilePosition)
    {
        this.questSceneBuilder = questSceneBuilder;
        this.quest = quest;
        this.questMap = quest.GetQuestMap();
        this.questMapObject = questMapObject;
        // Example: an object at (3,4) bound to a tile at (4,4) gives an offset of (1,0); if the
        // object later moves to (5,2), GetTilePosition returns (6,2).
        this.tileOffset = tilePosition - this.questMapObject.GetPosition();

        OnQuestMapObjectBound();
    }

    public Vector2Int GetTileOffset()
    {
        return this.tileOffset;
    }

    public Vector2Int GetTilePosition()
    {
        return this.questMapObject.GetPosition() + this.tileOffset;
    }

    public QuestMapObject GetQuestMapObject()
    {
        return this.questMapObject;
    }

    protected virtual void OnQuestMapObjectBound()
    {
        return;
    }
}
