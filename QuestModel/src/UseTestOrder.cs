/*
 * Carries out the USE order for the main character by looking on the tiles ahead, to the left and
 * to the right for activable map objects on the character's terrain level. For each such object,
 * Execute uses every actionable RaycastInteraction found by a cast at its tile. It then lets the
 * character interact with whatever is hit at its own tile and schedules the next order after one
 * second. BindQuestMapObject must run before CanExecute or Execute, and Start must run before
 * Execute.
 */
using System.Collections.Generic;
using UnityEngine;
using QuestModel;
using BlocksGrammarTranslator;

public class UseTestOrder : OrderComponent, IQuestMapObjectAware
{
    protected QuestSceneBuilder questSceneBuilder;
    protected Quest quest;
    protected QuestMap questMap;
    protected QuestMapCharacter mainCharacter;
    private Vector3[] directions = {new Vector3(0,-1, 0), new Vector3(-1, 0, 0), 
        new Vector3(0, 1, 0), new Vector3(1, 0, 0)};
    private Scottie character;

    public void BindQuestMapObject(QuestSceneBuilder questSceneBuilder, Quest quest, QuestMapObject questMapObject, Vector2Int tilePosition) {
        this.questSceneBuilder = questSceneBuilder;
        this.quest = quest;
        this.questMap = quest.GetQuestMap();
        this.mainCharacter = (QuestMapCharacter)questMapObject;
    }

    void Start() {
        this.character = gameObject.GetComponent<Scottie>();
    }

    public override bool CheckType(Orders? order) {
        return order == Orders.USE;
    }

    /// <summary>
    /// Executable only when at least one activable is in range, so a USE facing nothing is refused.
    /// </summary>
    public override bool CanExecute(Orders? parameter) {
        return FindActivables().Count > 0;
    }

    public override void Execute(Orders? parameter) {
        foreach (var activable in FindActivables()) {
            foreach (var hit in GetRaycastHits(activable.GetPosition())) {
                RaycastInteraction ri = hit.collider.GetComponent<RaycastInteraction>();
                if (ri != null && ri.isActionable) {
                    ri.Use();
                }
            }
        }

        // Runs once per order, after the activables, even when none were used.
        character.doInteractions(GetRaycastHits(this.mainCharacter.GetPosition()));

        ExecuteNextOrderAfterDelay(1f);
    }

    /// <summary>
    /// Returns every Physics2D hit from a cast built at the given tile position.
    /// </summary>
    private RaycastHit2D[] GetRaycastHits(Vector2 position) {
        Vector3 origin = new Vector3(position.x, position.y, -10f);
        Vector3 direction = new Vector3(0, 0, 1);
        return Physics2D.RaycastAll(origin, direction);
    }

    protected List<ActivableQuestMapObject> FindActivables() {
        List<ActivableQuestMapObject> result = new List<ActivableQuestMapObject>();
        foreach(Vector2Int possiblePosition in this.GetInRangePositions()) {
            ActivableQuestMapObject activable = (ActivableQuestMapObject)questMap.FindOneAtPosition(possiblePosition, typeof(ActivableQuestMapObject));
            if (activable == null) continue;
            if (activable.GetTerrainLevel() != mainCharacter.GetTerrainLevel()) continue;
            result.Add(activable);
        }
        return result;
    }

    /// <summary>
    /// Tiles one step ahead, left and right, never behind: at (2,2) facing North these are (2,3),
    /// (1,2) and (3,2). Off-map tiles are dropped by CheckPosition.
    /// </summary>
    protected List<Vector2Int> GetInRangePositions() {
        List<Vector2Int> result = new List<Vector2Int>();
        result.Add(mainCharacter.GetPosition() + Utilities.Dir2Vec(mainCharacter.GetDirection()));
        result.Add(mainCharacter.GetPosition() + Utilities.Dir2Vec(Utilities.RotateLeft(mainCharacter.GetDirection())));
        result.Add(mainCharacter.GetPosition() + Utilities.Dir2Vec(Utilities.RotateRight(mainCharacter.GetDirection())));
        result.RemoveAll(possibility => !questMap.CheckPosition(possibility));
        return result;
    }
}
