/*
 * Binds an island model to its scene object. After each Commander order the island's rounded scene
 * position is written back into the model. When the attached Trampoline deactivates, the island is
 * removed from the map and every character tile resyncs its own position and direction into the
 * model.
 */
using UnityEngine;

public class QuestMapIslandTile : AbstractQuestMapObjectTile
{
    protected QuestModel.QuestMapIsland questMapIsland;

    protected override void OnQuestMapObjectBound()
    {
        base.OnQuestMapObjectBound();

        questMapIsland = (QuestModel.QuestMapIsland) questMapObject;
        gameObject.GetComponent<Trampoline>().onDeactivate.AddListener(DestroyIsland);

        if ((GameObject.FindGameObjectWithTag("Commander") != null))
        {
            GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>().onOrderExecution.AddListener(SyncQuestModel);
        }    
    }

    private void SyncQuestModel()
    {
        var newGameObjectPosition = new Vector2Int(
            Mathf.RoundToInt(gameObject.transform.localPosition.x),
            Mathf.RoundToInt(gameObject.transform.localPosition.y)
        );

        // The model is moved only when the rounded cell has changed.
        if (newGameObjectPosition != questMapIsland.GetPosition())
        {
            questMapIsland.ForceMoveTo(newGameObjectPosition);
        }
    }

    private void DestroyIsland()
    {
        questMap.RemoveObject(questMapIsland);

        // All character tiles that Unity finds in the scene are resynced, not only those that were
        // on the island.
        QuestMapCharacterTile[] characterTiles = GameObject.FindObjectsOfType<QuestMapCharacterTile>();
        foreach (QuestMapCharacterTile characterTile in characterTiles)
        {
            characterTile.SyncQuestModel();
        }
    }
}
