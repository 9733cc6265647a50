/*
 * Keeps a checkpoint's model state and its RaycastInteraction in step. Model state changes refresh
 * the checked flag. The interaction's onChecked event marks the model checkpoint as checked.
 */
using UnityEngine;

public class QuestMapCheckpointTile : AbstractQuestMapObjectTile
{
    protected QuestModel.QuestMapCheckpoint questMapCheckpoint;

    protected override void OnQuestMapObjectBound()
    {
        base.OnQuestMapObjectBound();

        questMapCheckpoint = (QuestModel.QuestMapCheckpoint) questMapObject;
        questMapCheckpoint.onStateChanged.AddListener(Refresh);
        Refresh();

        this.GetComponent<RaycastInteraction>().onChecked.AddListener(MarkAsChecked);
    }

    protected void Refresh()
    {
        gameObject.GetComponent<RaycastInteraction>().SetCheckedOrPicked(questMapCheckpoint.IsChecked());
    }

    protected void MarkAsChecked()
    {
        questMapCheckpoint.MarkAsChecked();
    }
}
