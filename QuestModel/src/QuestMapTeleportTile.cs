/*
 * Links a pair of teleports that share a slot. Each one gets the other's transform as its
 * destination.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestMapTeleportTile : AbstractQuestMapObjectTile
{
    protected QuestModel.QuestMapTeleport questMapTeleport;

    protected override void OnQuestMapObjectBound()
    {
        base.OnQuestMapObjectBound();

        questMapTeleport = (QuestModel.QuestMapTeleport) questMapObject;
        Refresh();
    }

    protected void Refresh()
    {
        // This holds every teleport on the map with the same slot as this one.
        List<QuestModel.QuestMapObject> computers = questMap.FindObjectsOfClass(
            typeof(QuestModel.QuestMapTeleport), 
            questMapTeleport.GetSlot()
        );

        // Linking happens only when exactly two teleports share the slot. Because each tile
        // refreshes as it binds, the later of the two to bind can find both scene objects.
        if (computers.Count == 2)
        {
            // Both model objects must already have scene objects before linking.
            if (questSceneBuilder.FindQuestMapObjectGOs(computers[0]) != null && questSceneBuilder.FindQuestMapObjectGOs(computers[1]) != null) {
                Teleport a = questSceneBuilder.FindQuestMapObjectGOs(computers[0])[0].GetComponent<Teleport>();
                Teleport b = questSceneBuilder.FindQuestMapObjectGOs(computers[1])[0].GetComponent<Teleport>();
                a.teleportDestination = b.transform;
                b.teleportDestination = a.transform;
            }
        }
    }
}
