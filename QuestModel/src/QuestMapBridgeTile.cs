/*
 * Keeps a bridge tile's rotation in step with its model direction and forwards pick and leave
 * events to the model, along with the quest inventory and map.
 */
using UnityEngine;
using QuestModel;

/// <summary>
/// Bridge tile class.
/// </summary>
public class QuestMapBridgeTile : AbstractQuestMapObjectTile
{
    protected QuestMapBridge questMapBridge;

    protected override void OnQuestMapObjectBound()
    {
        base.OnQuestMapObjectBound();

        questMapBridge = questMapObject as QuestMapBridge;

        questMapBridge.onRotationChanged.AddListener(Refresh);

        Refresh();

        GetComponent<RaycastInteraction>().onPicked.AddListener(Pick);
        GetComponent<RaycastInteraction>().onLeaved.AddListener(Leave);
    }

    protected void Refresh()
    {
        // North or South turns the tile 90 degrees about z; every other direction resets the
        // rotation to 0.
        if (IsVertical())
            gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
        else
            gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    protected bool IsVertical()
    {
        return questMapBridge.GetDirection() == Utils.Direction.North || questMapBridge.GetDirection() == Utils.Direction.South;
    }

    protected void Pick()
    {
        questMapBridge.Pick(quest.GetInventory());
    }

    /// <summary>
    /// The direction must not be null, since casting a null Direction? throws
    /// InvalidOperationException.
    /// </summary>
    protected void Leave(Vector2Int position, Utils.Direction? direction)
    {
        questMapBridge.Leave(quest.GetInventory(), questMap, position, (Utils.Direction)direction);
    }
}
