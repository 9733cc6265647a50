/*
 * Mirrors a pickable object's completion into its RaycastInteraction and sprite. Picking puts the
 * object into the quest inventory, and leaving it drops it from the inventory back onto the map at
 * the given cell.
 */
using UnityEngine;

public class QuestMapPickableTile : AbstractQuestMapObjectTile
{
    protected QuestModel.QuestMapPickable questMapPickable;

    protected override void OnQuestMapObjectBound()
    {
        base.OnQuestMapObjectBound();

        questMapPickable = (QuestModel.QuestMapPickable) questMapObject;
        questMapPickable.onStateChanged.AddListener(Refresh);
        Refresh();

        this.GetComponent<RaycastInteraction>().onPicked.AddListener(Pick);
        // The interaction's second argument is ignored, and only the position is forwarded.
        this.GetComponent<RaycastInteraction>().onLeaved.AddListener((position, r) => Leave(position));
    }

    protected void Refresh()
    {
        gameObject.GetComponent<RaycastInteraction>().isCheckedOrPicked = questMapPickable.IsCompleted();
        gameObject.GetComponent<RaycastInteraction>().isPickable = !questMapPickable.IsCompleted();

        // A completed pickable shows ActivatedTexture and can no longer be picked, while an
        // uncompleted one shows DeactivatedTexture and stays pickable.
        gameObject.GetComponent<SpriteRenderer>().sprite = questMapPickable.IsCompleted() ? gameObject.GetComponent<RaycastInteraction>().ActivatedTexture : gameObject.GetComponent<RaycastInteraction>().DeactivatedTexture;
    }

    protected void Pick()
    {
        questMapPickable.Pick(quest.GetInventory());
    }

    protected void Leave(Vector2Int position)
    {
        questMapPickable.Leave(quest.GetInventory(), questMap, position);
    }
}
