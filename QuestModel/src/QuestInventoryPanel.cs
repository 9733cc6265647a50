/*
 * Keeps a row of inventory thumbnails in step with the quest inventory. SetQuest subscribes
 * Refresh to the inventory's onChange. Each refresh destroys the old thumbnails and makes one new
 * thumbnail for each distinct object type among the items. The panel hides itself when the
 * inventory holds no items.
 */
using System.Collections.Generic;
using UnityEngine;
using QuestModel;

public class QuestInventoryPanel : MonoBehaviour
{
    public GameObject thumbnailPrefab;

    protected QuestModel.Quest quest;

    public void SetQuest(QuestModel.Quest quest)
    {
        this.quest = quest;

        quest.GetInventory().onChange.AddListener(Refresh);
        Refresh();
    }

    protected void Refresh()
    {
        Clear();

        bool showObjectsClassTilte = false;

        // Because types come from a set, two items of the same type share one thumbnail that shows
        // their count.
        foreach (QuestMapObjectType questMapObjectType in FindInventoryObjectTypes())
        {
            GameObject thumbnail = Instantiate(thumbnailPrefab, transform);
            thumbnail.GetComponent<QuestInventoryObjectThumbnail>().Init(quest, questMapObjectType);
            thumbnail.SetActive(true);

            showObjectsClassTilte = true;
        }

        // The panel is deactivated when no thumbnail was made, which happens when the inventory is
        // empty.
        gameObject.SetActive(showObjectsClassTilte);
    }

    private void Clear()
    {
        foreach (Transform transform in transform)
        {
            // The prefab object is kept and every other child is destroyed, so a prefab that sits
            // under this transform survives the clear.
            if (transform.gameObject != thumbnailPrefab)
            {
                Destroy(transform.gameObject);                
            }
        }
    }

    protected HashSet<QuestMapObjectType> FindInventoryObjectTypes()
    {
        HashSet<QuestMapObjectType> questMapObjectTypes = new HashSet<QuestMapObjectType>();
        foreach (QuestModel.QuestMapObject questMapObject in quest.GetInventory().GetAllItems())
        {
            // Duplicates, as judged by the equality of QuestMapObjectType, collapse into one
            // entry.
            questMapObjectTypes.Add(questMapObject.GetObjectType());
        }

        return questMapObjectTypes;
    }
}
