/*
 * Handles the leave order, which drops an item from the character's inventory onto a chosen tile.
 * The item is either a pickable placed on a drop zone at the character's own terrain level, or a
 * bridge placed wherever the quest map allows it along the facing axis. BindQuestMapObject must
 * run before CanExecute to supply the map and the character model, and Start fetches the Scottie
 * whose inventory Execute draws from. Execute hands the item to its RaycastInteraction, removes it
 * from the inventory and continues with the next order after one second.
 */
using UnityEngine;

using QuestModel;
using TerrainLevel = QuestModel.QuestMapTerrainTile.TerrainLevel;
using BlocksGrammarTranslator;

public class LeaveTestOrder : OrderComponent, IQuestMapObjectAware
{
    protected QuestSceneBuilder questSceneBuilder;
    protected Quest quest;
    protected QuestMap questMap;
    protected QuestMapCharacter mainCharacter;
    /// <summary>
    /// Scene-side character; its inventory list holds GameObjects and is separate from the quest
    /// model inventory checked in CanExecute.
    /// </summary>
    private Scottie character;

    public LeaveTestOrder() { }

    public void BindQuestMapObject(QuestSceneBuilder questSceneBuilder, Quest quest, QuestMapObject questMapObject, Vector2Int tilePosition)
    {
        this.questSceneBuilder = questSceneBuilder;
        this.quest = quest;
        questMap = quest.GetQuestMap();
        mainCharacter = (QuestMapCharacter)questMapObject;
    }

    private void Start()
    {
        character = gameObject.GetComponent<Scottie>();
    }

    public override bool CheckType(Orders? order) {
        return (order == Orders.LEAVE);
    }

    public override bool CanExecute(Orders? parameter) {
        Vector2Int position = GetTargetPosition(parameter);

        if (!questMap.CheckPosition(position))
        {
            return false;
        }

        TerrainLevel level = questMap.GetTerrainTileAt(position).GetLevel();

        // Requiring equal levels means a pickable cannot be placed on a drop zone on a hill from a
        // normal tile, or the other way round.
        if (IsDropZoneOnPosition(position) && HasPickableInInventory() && level == mainCharacter.GetTerrainLevel())
        {
            return true;
        }

        // if there is not dropzone on this position, check if its possible to drop the halfed bridge on this position
        if (quest.GetInventory().FindOne(typeof(QuestMapBridge)) is QuestMapBridge bridge)
        {
            // CanExecute rotates the inventory bridge as a side effect: the bridge is first turned
            // to lie along the facing axis, and on success it stays in the orientation that fit,
            // which Execute then uses.
            if (!Utilities.AreParallel(mainCharacter.GetDirection(), bridge.GetDirection()))
            {
                bridge.RotateRight();
            }

            // Can be placed?
            if (questMap.CanBePlacedAt(position, bridge)){
                return true;
            }

            // Try opposite direction.
            bridge.RotateRight();
            bridge.RotateRight();
            if (questMap.CanBePlacedAt(position, bridge)){
                return true;
            }
            // Neither orientation fits, so two more turns restore the orientation from the first
            // step before refusing.
            bridge.RotateRight();
            bridge.RotateRight();
        }

        return false;
    }

    public override void Execute(Orders? parameter) {

        QuestMapObjectType objectType;
        // The target decides the type just as in CanExecute: a drop zone there means a pickable,
        // otherwise a bridge, and both use Slot A.
        if (IsDropZoneOnPosition(GetTargetPosition(parameter)))
        {
            objectType = new QuestMapObjectType(typeof(QuestMapPickable), QuestMapPickable.Slot.A);
        }
        else
        {
            objectType = new QuestMapObjectType(typeof(QuestMapBridge), QuestMapBridge.Slot.A);
        }

        AbstractQuestMapObjectTile instanceOfObjectType = null;

        // The first inventory item whose quest map object matches the type is used; items without
        // an AbstractQuestMapObjectTile are skipped.
        foreach (GameObject inventoryItem in character.inventory)
        {
            if (inventoryItem.GetComponent<AbstractQuestMapObjectTile>() == null)
            {
                continue; // inventory item is not a quest map object
            }
            if (!inventoryItem.GetComponent<AbstractQuestMapObjectTile>().GetQuestMapObject().IsInstanceOf(objectType))
            {
                continue; // QuestMapObject IS not instance of objectType
            }
            instanceOfObjectType = inventoryItem.GetComponent<AbstractQuestMapObjectTile>();
            break;
        }

        RaycastInteraction raycastInteraction = instanceOfObjectType.GetComponent<RaycastInteraction>();
        raycastInteraction.Leave(character, parameter);
        character.inventory.Remove(raycastInteraction.gameObject);

        character.GetComponent<Animator>().SetTrigger("activate");

        // The one-second delay leaves time for the activate animation before the next order
        // starts.
        ExecuteNextOrderAfterDelay(1f);

    }

    protected Vector2Int GetTargetPosition(Orders? parameter)
    {
        // FRONT targets the tile ahead and BACK the tile behind, as in Leave; any other order
        // targets the character's own tile.
        if (parameter == Orders.FRONT){
            return mainCharacter.GetPosition() + Utilities.Dir2Vec(mainCharacter.GetDirection()) * 1;
        } else if (parameter == Orders.BACK){
            return mainCharacter.GetPosition() + Utilities.Dir2Vec(mainCharacter.GetDirection()) * -1;
        } else if (parameter == Orders.LEFT){
            // LEFT and RIGHT step one tile along the direction that Utilities.RotateLeft or
            // Utilities.RotateRight returns for the facing direction.
            return mainCharacter.GetPosition() + Utilities.Dir2Vec(Utilities.RotateLeft(mainCharacter.GetDirection())) * 1;
        } else if (parameter == Orders.RIGHT){
            return mainCharacter.GetPosition() + Utilities.Dir2Vec(Utilities.RotateRight(mainCharacter.GetDirection())) * 1;
        }

        return mainCharacter.GetPosition();
    }

    protected bool IsDropZoneOnPosition(Vector2Int position)
    {
        return questMap.FindOneAtPosition(position, typeof(QuestMapDropZone)) != null;
    }

    protected bool HasPickableInInventory()
    {
        return quest.GetInventory().FindOne(typeof(QuestMapPickable)) != null;
    }
}
