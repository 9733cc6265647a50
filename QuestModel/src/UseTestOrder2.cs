/*
 * Carries out the USE order against activable checkpoints by looking on the tiles ahead, to the
 * left and to the right of the main character for QuestMapActivableCheckpoint objects on its
 * terrain level. Execute finds each checkpoint's scene object through the scene builder, calls Use
 * on its RaycastInteraction, and schedules the next order after one second. Unlike UseTestOrder,
 * it makes no raycasts and no character interactions.
 */
using System.Collections.Generic;
using UnityEngine;
using QuestModel;
using BlocksGrammarTranslator;

public class UseTestOrder2 : OrderComponent, IQuestMapObjectAware
{
    protected QuestSceneBuilder questSceneBuilder;
    protected Quest quest;
    protected QuestMap questMap;
    protected QuestMapCharacter mainCharacter;

    public void BindQuestMapObject(QuestSceneBuilder questSceneBuilder, Quest quest, QuestMapObject questMapObject, Vector2Int tilePosition) {
        this.questSceneBuilder = questSceneBuilder;
        this.quest = quest;
        this.questMap = quest.GetQuestMap();
        this.mainCharacter = (QuestMapCharacter)questMapObject;
    }

    public override bool CheckType(Orders? order) {
        return order == Orders.USE;
    }

    public override bool CanExecute(Orders? parameter) {
        return FindActivables().Count > 0;
    }

    public override void Execute(Orders? parameter) {
        foreach (var activable in FindActivables()) {
            IList<GameObject> questMapGOs = questSceneBuilder.FindQuestMapObjectGOs(activable);
            // Only the first scene object of each checkpoint is used; the list must be non-empty
            // and that object must carry a RaycastInteraction.
            GameObject questMapGO = questMapGOs[0];
            RaycastInteraction ri = questMapGO.GetComponent<RaycastInteraction>();
            ri.Use();
        }
        ExecuteNextOrderAfterDelay(1f);
    }

    protected List<QuestMapActivableCheckpoint> FindActivables() {
        List<QuestMapActivableCheckpoint> result = new List<QuestMapActivableCheckpoint>();
        foreach(Vector2Int areaPosition in this.FindAreaPositions()) {
            QuestMapActivableCheckpoint activable = (QuestMapActivableCheckpoint)questMap.FindOneAtPosition(areaPosition, typeof(QuestMapActivableCheckpoint));
            if (activable == null) continue;
            if (activable.GetTerrainLevel() != mainCharacter.GetTerrainLevel()) continue;
            result.Add(activable);
        }
        return result;
    }

    /// <summary>
    /// The same three tiles as UseTestOrder, ahead, left and right, minus any off-map tile.
    /// </summary>
    protected List<Vector2Int> FindAreaPositions() {
        List<Vector2Int> result = new List<Vector2Int>();
        result.Add(mainCharacter.GetPosition() + Utilities.Dir2Vec(mainCharacter.GetDirection()));
        result.Add(mainCharacter.GetPosition() + Utilities.Dir2Vec(Utilities.RotateLeft(mainCharacter.GetDirection())));
        result.Add(mainCharacter.GetPosition() + Utilities.Dir2Vec(Utilities.RotateRight(mainCharacter.GetDirection())));
        result.RemoveAll(possibility => !questMap.CheckPosition(possibility));
        return result;
    }
}
