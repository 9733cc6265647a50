/*
 * Shows one inventory object type as an icon plus a count. Init stores the quest and the type,
 * then Refresh looks up the sprite for the type's class and slot in the quest environment. The
 * count comes from how many inventory items match that class and slot.
 */
using UnityEngine;
using UnityEngine.UI;
using QuestModel;

public class QuestInventoryObjectThumbnail : MonoBehaviour
{
    [HeaderAttribute ("GUI")]
    public Image image;

    public NumberView numberView;

    protected QuestModel.Quest quest;
    protected QuestMapObjectType questMapObjectType;

    public void Init(QuestModel.Quest quest, QuestMapObjectType questMapObjectType)
    {
        this.quest = quest;
        this.questMapObjectType = questMapObjectType;
        Refresh();
    }

    protected void Refresh()
    {
        // The slot is passed as its string name, because the environment lookup is keyed that way.
        image.sprite = quest.GetQuestEnvironment().GetSpriteForQuestMapElement(
            questMapObjectType.objectClass, 
            questMapObjectType.objectSlot.ToString()
        );
        numberView.setText(CountInstances().ToString());
    }

    protected int CountInstances()
    {
        // The count is recomputed from the inventory on each Refresh, not cached.
        return quest.GetInventory().FindObjectsOfClass(questMapObjectType.objectClass, questMapObjectType.objectSlot).Count;
    }
}
