/*
 * Lets a character carry out a PICK order. CanExecute checks the quest map model at the main
 * character's tile, and Execute works on the Unity scene, picking each pickable collider under the
 * character and adding it to the cached Scottie inventory. BindQuestMapObject must run before
 * CanExecute, because it supplies the map and the character. Start must run before Execute,
 * because it caches the Scottie component.
 */
using BlocksGrammarTranslator;
using UnityEngine;
using QuestModel;

public class PickTestOrder : OrderComponent, IQuestMapObjectAware
{
    protected QuestSceneBuilder questSceneBuilder;
    protected Quest quest;
    protected QuestMap questMap;
    protected QuestMapCharacter mainCharacter;

    private Scottie character;

    public void BindQuestMapObject(QuestSceneBuilder questSceneBuilder, Quest quest, QuestMapObject questMapObject, Vector2Int tilePosition)
    {
        this.questSceneBuilder = questSceneBuilder;
        this.quest = quest;
        this.questMap = quest.GetQuestMap();
        this.mainCharacter = (QuestMapCharacter)questMapObject;
    }

    private void Start() {
        character = gameObject.GetComponent<Scottie>();
    }

    public override bool CheckType(Orders? order) {
        // Orders.PICK already rules out null, so the null test adds nothing to the result.
        return order == Orders.PICK && order != null;
    }

    public override bool CanExecute(Orders? parameter) 
    {
        Vector2Int pos = mainCharacter.GetPosition();
        QuestMapObject collectible = null;
        QuestMapObject pickable = null;

        collectible = questMap.FindOneAtPosition(pos, typeof(QuestMapCollectible));
        // Pickables are searched only when no collectible is on the tile, so at most one of the
        // two is non-null below.
        if (collectible == null){
            pickable = questMap.FindOneAtPosition(pos, typeof(QuestMapPickable));
        }

        //Collectible
        if ((collectible != null || pickable != null)
            && (collectible == null || collectible.GetTerrainLevel() == mainCharacter.GetTerrainLevel())
            && (pickable == null || pickable.GetTerrainLevel() == mainCharacter.GetTerrainLevel()))   
        {
            // Reached when the single object found shares the character's terrain level; a
            // collectible on level 1 with the character on level 0 falls through to the bridge
            // check.
            return true;
        }

        //Bridge
        QuestMapBridge bridge = (QuestMapBridge)questMap.FindOneAtPosition(mainCharacter.GetPosition(), typeof(QuestMapBridge));
        // A bridge allows the order unless it is an actual bridge and the character stands on its
        // middle. With no bridge and no matching object, the result is false.
        if (bridge != null) {
            if (!bridge.IsActualBridge()) {
                return true;
            }
            if (!bridge.IsMiddle(mainCharacter.GetPosition())) {
                return true;
            }
        }
        return false;
    }

    public override void Execute(Orders? parameter)
    {
        foreach(RaycastHit2D hit in GetRaycastHits()) {
            RaycastInteraction obj = hit.collider.GetComponent<RaycastInteraction>();
            if (obj != null && obj.isPickable) {
                obj.Pick();
                character.inventory.Add(obj.gameObject);
            }
        }

        character.GetComponent<Animator>().SetTrigger("activate");
        // The trigger and the one-unit delay run even when nothing was picked.
        ExecuteNextOrderAfterDelay(1);
    }

    private RaycastHit2D[] GetRaycastHits() {
        Vector3 position = new Vector3(character.transform.position.x, character.transform.position.y, -10);
        Vector3 direction = new Vector3(0, 0, 1);
        return Physics2D.RaycastAll(position, direction);
    }
}
