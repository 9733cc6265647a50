/*
 * Links a scene collectible to its model. When the RaycastInteraction reports a pick, the
 * collectible is collected into the quest's collectable bag.
 */
using UnityEngine;

public class QuestMapCollectibleTile : AbstractQuestMapObjectTile
{
    protected QuestModel.QuestMapCollectible questMapCollectible;

    protected override void OnQuestMapObjectBound()
    {
        base.OnQuestMapObjectBound();

        questMapCollectible = (QuestModel.QuestMapCollectible) questMapObject;

        this.GetComponent<RaycastInteraction>().onPicked.AddListener(Collect);
    }

    protected void Collect()
    {
        questMapCollectible.Collect(quest.GetCollectableBag());
    }
}
