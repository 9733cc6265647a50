/*
 * Drives the scene Conveyor of one conveyor tile from the quest model, rerunning Refresh on every
 * model state change. Refresh copies the direction and the initial activation flag to the Conveyor
 * and then reruns its validation. When the conveyor has an activator, it registers this tile's
 * DumpObserver with an Observable on the activator's first scene object, adding the Observable if
 * it is missing. It then puts the activator's marker sprite on one corner tile of the conveyor,
 * chosen by the activator slot, and keeps that marker upright.
 */
using UnityEngine;

public class QuestMapConveyorTile : AbstractQuestMapObjectTile
{
    protected QuestModel.QuestMapConveyor questMapConveyor;

    public SpriteRenderer linkedActivatorMarker;

    protected override void OnQuestMapObjectBound()
    {
        base.OnQuestMapObjectBound();

        questMapConveyor = (QuestModel.QuestMapConveyor) questMapObject;
        questMapConveyor.onStateChanged.AddListener(Refresh);
        Refresh();
    }

    /// <summary>
    /// This runs again on every state change; the conveyor is added to the activator's observers
    /// only once.
    /// </summary>
    protected void Refresh()
    {
        Conveyor conveyor = gameObject.GetComponent<Conveyor>();
        conveyor.direction = questMapConveyor.GetDirection();
        // isEnabled is set from the initial activation state each time, not from any later state.
        conveyor.isEnabled = questMapConveyor.IsInitiallyActivated();

        // Need to call it here instead of Awake method.
        // Below is a trick to get the conveyor to instantiate the
        // correct number of requirements according to the number of rows.
        conveyor.SendMessage("OnValidate");

        // Attach conveyor to an activator's observers.
        if (questMapConveyor.HasActivator())
        {
            // The first scene object created for the activator is the one that is observed.
            var q = questSceneBuilder.FindQuestMapObjectGOs(questMapConveyor.GetActivator())[0];
            var observable = q.GetComponent<Observable>() ?? q.AddComponent<Observable>();
            var observer = gameObject.GetComponent<DumpObserver>();
            if (!observable.observers.Contains(observer))
            {
                observable.observers.Add(observer);
            }
        }

        if (questMapConveyor.HasActivator() && GetTileOffset() == Vector2Int.zero)
        {
            linkedActivatorMarker.sprite = quest.GetQuestEnvironment().GetActivatorMarkerSprite(questMapConveyor.GetActivator().GetSlot());
        }
        else
        {
            linkedActivatorMarker.sprite = null;
        }

        // Clearing here means every tile that is not the chosen corner ends with no marker.
        linkedActivatorMarker.sprite = null;
        
        if (questMapConveyor.HasActivator())
        {
            QuestModel.QuestMapActivator questMapActivator = questMapConveyor.GetActivator();
            if (questMapActivator.GetSlot().Equals(QuestModel.QuestMapActivator.Slot.A))
            {
                // Slot A marks the tile at (xMax - 1, yMin), for example boundaries with xMin 2,
                // xMax 5 and yMin 1 give tile (4, 1). B uses (xMin, yMin), C uses (xMax - 1, yMax
                // - 1) and D uses (xMin, yMax - 1).
                if (GetTilePosition() == new Vector2Int(questMapConveyor.GetBoundaries().xMax - 1, questMapConveyor.GetBoundaries().yMin))
                {
                    linkedActivatorMarker.sprite = quest.GetQuestEnvironment().GetActivatorMarkerSprite(questMapActivator.GetSlot());
                }
            }
            if (questMapActivator.GetSlot().Equals(QuestModel.QuestMapActivator.Slot.B))
            {
                if (GetTilePosition() == new Vector2Int(questMapConveyor.GetBoundaries().xMin, questMapConveyor.GetBoundaries().yMin))
                {
                    linkedActivatorMarker.sprite = quest.GetQuestEnvironment().GetActivatorMarkerSprite(questMapActivator.GetSlot());
                }
            }
            if (questMapActivator.GetSlot().Equals(QuestModel.QuestMapActivator.Slot.C))
            {
                if (GetTilePosition() == new Vector2Int(questMapConveyor.GetBoundaries().xMax - 1, questMapConveyor.GetBoundaries().yMax - 1))
                {
                    linkedActivatorMarker.sprite = quest.GetQuestEnvironment().GetActivatorMarkerSprite(questMapActivator.GetSlot());
                }
            }
            if (questMapActivator.GetSlot().Equals(QuestModel.QuestMapActivator.Slot.D))
            {
                if (GetTilePosition() == new Vector2Int(questMapConveyor.GetBoundaries().xMin, questMapConveyor.GetBoundaries().yMax - 1))
                {
                    linkedActivatorMarker.sprite = quest.GetQuestEnvironment().GetActivatorMarkerSprite(questMapActivator.GetSlot());
                }
            }
        }


        // Counter-rotating by the tile's own z angle keeps the marker upright however the conveyor
        // is turned.
        linkedActivatorMarker.gameObject.transform.localEulerAngles = new Vector3(0, 0, -gameObject.transform.localEulerAngles.z);
    }
}
