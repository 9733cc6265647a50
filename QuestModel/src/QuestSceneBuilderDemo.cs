/*
 * Builds a fixed demo quest and exposes public actions that edit it while it is shown. Start
 * creates the quest, hands it to the scene builder, and only then gives it to the requirements
 * builder and the panel, so every map object is placed before the requirement listeners are
 * attached. The other actions change terrain, checkpoints, positions, the conveyor or the
 * environment through the quest model. SwitchEnvironment and BuildQuest call BuildAll directly.
 * The window actions pass the current quest to the window manager for QR display, scanning or
 * saving.
 */
using System.Collections.Generic;
using UnityEngine;
using QuestModel;

public class QuestSceneBuilderDemo : MonoBehaviour
{

    /// <summary>
    /// Cycled by SwitchEnvironment; it must be non-empty, since its count is the modulus.
    /// </summary>
    public List<QuestEnvironment> environments;

    public QuestSceneBuilder questSceneBuilder;
    public QuestRequirementsBuilder questRequirementsBuilder;
    public QuestSceneBuilder questSceneBuilderSecond;
    public QuestWindowsManager questWindowsManager;

    public QuestRequirementsPanel questRequirementsPanel;

    protected Quest quest;

    /// <summary>
    /// Target of the move and rotate actions. CreateQuest leaves it on the main character.
    /// </summary>
    protected QuestMapObject moveableObject;

    /// <summary>
    /// The conveyor moved by RotateConveyor; it is linked to an activator.
    /// </summary>
    protected QuestMapConveyor testConveyor;

    protected QuestMapCharacter scottie;

    private void CreateQuest()
    {
        // Create quest

        var questMap = new QuestMap(10, 14);

        // Add some terrain

        questMap.SetTerrainTile(new Vector2Int(1, 5), new QuestMapTerrainWater(QuestMapTerrainWater.Slot.Primary));
        questMap.FillTerrainArea(new RectInt(6, 1, 2, 2), new QuestMapTerrainWater(QuestMapTerrainWater.Slot.Primary));
        questMap.FillTerrainArea(new RectInt(9, 1, 2, 2), new QuestMapTerrainWater(QuestMapTerrainWater.Slot.Secondary));
        questMap.FillTerrainArea(new RectInt(1, 9, 3, 1), new QuestMapTerrainWater(QuestMapTerrainWater.Slot.Primary));
        questMap.FillTerrainArea(new RectInt(5, 8, 2, 1), new QuestMapTerrainHill(QuestMapTerrainHill.Slot.Primary));
        questMap.FillTerrainArea(new RectInt(1, 3, 10, 1), new QuestMapTerrainPlain(QuestMapTerrainPlain.Slot.Path));
        questMap.FillTerrainArea(new RectInt(6, 0, 2, 1), new QuestMapTerrainPlain(QuestMapTerrainPlain.Slot.Jetty));

        // Add some objects

        questMap.AddObject(new Vector2Int(7, 1), new QuestMapIsland(QuestMapIsland.Slot.A));
        questMap.AddObject(new Vector2Int(10, 1), new QuestMapIsland(QuestMapIsland.Slot.A));

        questMap.AddObject(new Vector2Int(4, 1), new QuestMapObstacle(QuestMapObstacle.Slot.A));
        questMap.AddObject(new Vector2Int(4, 5), new QuestMapObstacle(QuestMapObstacle.Slot.B));

        questMap.AddObject(new Vector2Int(10, 7), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Path, true));
        questMap.AddObject(new Vector2Int(11, 7), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Path));
        questMap.AddObject(new Vector2Int(12, 7), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Path));
        questMap.AddObject(new Vector2Int(13, 7), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Path));        
        questMap.AddObject(new Vector2Int(11, 8), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Path));
        questMap.AddObject(new Vector2Int(12, 8), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Path));
        questMap.AddObject(new Vector2Int(13, 8), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Path));        
        questMap.AddObject(new Vector2Int(11, 9), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Path));
        questMap.AddObject(new Vector2Int(12, 9), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Path));
        questMap.AddObject(new Vector2Int(13, 9), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Path));
        questMap.AddObject(new Vector2Int(3, 6), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Road));
        questMap.AddObject(new Vector2Int(4, 6), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Road));
        questMap.AddObject(new Vector2Int(4, 7), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Road));
        questMap.AddObject(new Vector2Int(5, 7), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Road));
        questMap.AddObject(new Vector2Int(6, 7), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.Road));

        // Held in a field so it can become the moveable object at the end of CreateQuest.
        scottie = new QuestMapCharacter(QuestMapCharacter.Slot.Main, Utils.Direction.East);
        questMap.AddObject(new Vector2Int(6, 2), new QuestMapCharacter(QuestMapCharacter.Slot.A, Utils.Direction.East));
        questMap.AddObject(new Vector2Int(4, 3), scottie);

        questMap.AddObject(new Vector2Int(11, 0), new QuestMapTrack(QuestMapTrack.Slot.A, Utils.Direction.North, 3, 5));
        questMap.AddObject(new Vector2Int(0, 0), new QuestMapConveyor(QuestMapConveyor.Slot.A, Utils.Direction.North, 3, null));

        var activator = new QuestMapActivator(QuestMapActivator.Slot.A, false);
        // This conveyor gets the activator placed at (3, 3), while the conveyor at (0, 0) gets
        // null.
        testConveyor = new QuestMapConveyor(QuestMapConveyor.Slot.A, Utils.Direction.East, 3, activator, true);
        questMap.AddObject(new Vector2Int(11, 6), testConveyor);
        questMap.AddObject(new Vector2Int(3, 3), activator);

        moveableObject = new QuestMapBridge(QuestMapBridge.Slot.A, Utils.Direction.North);
        questMap.AddObject(new Vector2Int(2, 4), moveableObject);

        questMap.AddObject(new Vector2Int(8, 2), new QuestMapPickable(QuestMapPickable.Slot.A, false));
        questMap.AddObject(new Vector2Int(9, 4), new QuestMapDropZone(QuestMapPickable.Slot.A));
        questMap.AddObject(new Vector2Int(10, 4), new QuestMapDropZone(QuestMapPickable.Slot.A));

        // Build and set quest

        quest = new Quest(questMap);
        // These inventory items are separate instances from the bridge and pickable on the map.
        quest.GetInventory().AddItem(new QuestMapBridge(QuestMapBridge.Slot.A, Utils.Direction.North));
        quest.GetInventory().AddItem(new QuestMapPickable(QuestMapPickable.Slot.A, false));

        // Replaces the bridge assigned above, so the move and rotate actions act on the main
        // character, not the bridge at (2, 4).
        moveableObject = scottie;
    }

    void Start()
    {
        CreateQuest();
        BuildQuest(quest);
        // Called after every object is placed, so those objects were added before its listeners
        // existed; it still adds the destination requirement.
        questRequirementsBuilder.SetQuest(quest);
        questRequirementsPanel.SetQuest(quest);
    }

    public void SwitchEnvironment()
    {
        // Build quest with another environment
        var index = (environments.IndexOf(questSceneBuilder.GetQuestEnvironment()) + 1) % environments.Count;
        quest.SetQuestEnvironment(environments[index]);
        questSceneBuilder.BuildAll();
    }

    public void CreateLake()
    {
        // Fills the same 3-by-2 area from (1, 7) that DeleteLake resets.
        quest.GetQuestMap().FillTerrainArea(new RectInt(1, 7, 3, 2), new QuestMapTerrainWater(QuestMapTerrainWater.Slot.Primary));
    }

    public void DeleteLake()
    {
        // Sets the area to primary plain terrain, whatever it held before CreateLake.
        quest.GetQuestMap().FillTerrainArea(new RectInt(1, 7, 3, 2), new QuestMapTerrainPlain(QuestMapTerrainPlain.Slot.Primary));
    }

    public void AddXCheckpoint()
    {
        // Clearing first leaves a single checkpoint on (4, 7): the Road checkpoint that
        // CreateQuest placed there is replaced by an X checkpoint.
        DeleteXCheckpoint();
        quest.GetQuestMap().AddObject(new Vector2Int(4, 7), new QuestMapCheckpoint(QuestMapCheckpoint.Slot.X));
    }

    public void DeleteXCheckpoint()
    {
        foreach (QuestMapObject obj in quest.GetQuestMap().GetObjectsAt(new Vector2Int(4, 7)))
        {
            // Every checkpoint on (4, 7) is removed, whatever its slot.
            if (obj is QuestMapCheckpoint)
            {
                quest.GetQuestMap().RemoveObject(obj);
            }
        }
    }

    public void MoveHorizontal(int offset)
    {
        // The move is tested first, so a blocked move only prints a message and leaves the object
        // where it was.
        if (!moveableObject.CanMoveBy(new Vector2Int(offset, 0)))
        {
            print("Cannot move object");
            return;
        }
        moveableObject.MoveBy(new Vector2Int(offset, 0));
    }

    public void MoveVertical(int offset)
    {
        if (!moveableObject.CanMoveBy(new Vector2Int(0, offset)))
        {
            print("Cannot move object");
            return;
        }
        moveableObject.MoveBy(new Vector2Int(0, offset));
    }

    public void RotateRight()
    {
        // An object that is not a RotateableQuestMapObject, or that refuses the turn, only prints
        // a message.
        if (moveableObject is RotateableQuestMapObject && ((RotateableQuestMapObject)moveableObject).CanRotateRight())
        {
            ((RotateableQuestMapObject)moveableObject).RotateRight();
        }
        else
        {
            print("Cannot rotate object");
        }
    }

    public void RotateLeft()
    {
        if (moveableObject is RotateableQuestMapObject && ((RotateableQuestMapObject)moveableObject).CanRotateLeft())
        {
            ((RotateableQuestMapObject)moveableObject).RotateLeft();
        }
        else
        {
            print("Cannot rotate object");
        }
    }

    public void RotateConveyor()
    {
        var conveyor = testConveyor;
        // The new start is the current start moved by Dir2Vec of the right-rotated direction,
        // scaled by the conveyor length, which is 3 for the test conveyor.
        var startPos = conveyor.GetStartPosition() + Utilities.Dir2Vec(Utilities.RotateRight(conveyor.GetDirection())) * conveyor.GetLength();

        // Positions change only after CanUpdatePositions accepts the current position and the new
        // start.
        if (!conveyor.CanUpdatePositions(conveyor.GetPosition(), startPos))
        {
            print("Cannot rotate conveyor");
            return;
        }

        conveyor.UpdatePositions(conveyor.GetPosition(), startPos);
    }

    public void DisplayQRCode()
    {
        questWindowsManager.ShowQuestQRCode(quest);
    }

    public void RunQRCodeScanner()
    {
        questWindowsManager.ShowQuestQRScanner();
    }

    public void BuildQuest(Quest quest)
    {
        this.quest = quest;
        // The quest is stored first, so the window actions use the quest being shown.
        questSceneBuilder.SetQuest(quest, true);
        questSceneBuilder.BuildAll();
    }

    public void SaveQuest()
    {
        questWindowsManager.ShowQuestSaveAsWindow(quest);
    }
}
