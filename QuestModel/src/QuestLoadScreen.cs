/*
 * Shows the repository's quests as a grid of thumbnails that the user can sort and filter, and
 * opens the preview window on click. The thumbnail dictionary is the screen's own copy of the
 * quest set. SyncQuestThumbnailsWithRepo brings it in line with the repository, SortAndFilter
 * turns its keys into visibility and sibling order, and the preview window receives the same
 * sorted, filtered list. While shown, the screen listens to the repository's change event so the
 * grid follows adds and removals; Hide drops that listener.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using QuestModel;

public class QuestLoadScreen : MonoBehaviour
{
    [System.Serializable]
    public class QuestRelatedEvent : UnityEvent<Quest> { }

    [Header("GUI")]
    public GameObject targetContainer;
    public GameObject questThumbnailPrefab;
    public GameObject noQuestExistsPanel;
    public GameObject noQuestsWithFilters;
    public Toggle questRequirementsFilter;
    public Toggle questInventoryFilter;
    public Dropdown questSortOption;
    public QuestPreviewWindow questPreviewWindow;

    /// <summary>
    /// Keys are the Quest objects that currently have a thumbnail, and every other list here is
    /// derived from them.
    /// </summary>
    protected Dictionary<Quest, GameObject> questThumbnail = new Dictionary<Quest, GameObject>();

    private void Start()
    {
        // The prefab object is a template kept inactive; each clone is activated in AddThumbnail.
        questThumbnailPrefab.SetActive(false);

        // Changing either filter toggle or the sort option rebuilds order and visibility. The new
        // value is read back from the controls, not from the argument.
        questRequirementsFilter.onValueChanged.AddListener((bool dummy) => { SortAndFilter(); });
        questInventoryFilter.onValueChanged.AddListener((bool dummy) => { SortAndFilter(); });
        questSortOption.onValueChanged.AddListener((int dummy) => { SortAndFilter(); });
    }

    public void Show()
    {
        SyncQuestThumbnailsWithRepo();
        GetQuestRepository().onChange.AddListener(SyncQuestThumbnailsWithRepo);
        gameObject.SetActive(true);

        // Uses the sorted and filtered count, so this panel also appears when filters hide every
        // quest.
        noQuestExistsPanel.SetActive(GetQuests(true, true).Count == 0);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        GetQuestRepository().onChange.RemoveListener(SyncQuestThumbnailsWithRepo);
    }

    protected List<Quest> GetQuests(bool sort = true, bool filter = true)
    {
        List<Quest> quests = questThumbnail.Keys.ToList();

        if (sort)
        {
            quests = SortQuestList(quests);
        }

        if (filter)
        {
            quests = FilterQuestList(quests);
        }

        return quests;
    }

    protected List<string> GetQuestIds(bool sort = true, bool filter = true)
    {
        List<string> ids = new List<string>();

        foreach (Quest quest in GetQuests(sort, filter))
        {
            ids.Add(quest.GetId());
        }

        return ids;
    }

    protected QuestRepository GetQuestRepository()
    {
        return ServiceContainer.instance.GetQuestRepository();
    }

    protected void PreviewQuest(Quest quest)
    {
        // Passes the current sorted, filtered list so the preview's previous and next buttons walk
        // the grid's order.
        questPreviewWindow.Show(quest, GetQuests());
    }

    protected void SyncQuestThumbnailsWithRepo()
    {
        List<Quest> allQuests = GetQuestRepository().GetAll();
        // Snapshot taken before the loops, so thumbnails removed below don't disturb the
        // iteration.
        List<Quest> currentQuests = new List<Quest>(GetQuests(false, false));

        List<string> currentQuestsIds = GetQuestIds(false, false);

        foreach (Quest quest in allQuests)
        {
            // Matching is by id: a repository quest whose id already has a thumbnail keeps the
            // existing Quest object as its key.
            if (!currentQuestsIds.Contains(quest.GetId()))
            {
                AddThumbnail(quest);
            }
        }

        foreach (Quest quest in currentQuests)
        {
            if (!GetQuestRepository().ExistsById(quest.GetId()))
            {
                RemoveThumbnail(quest);
            }
        }

        SortAndFilter();
        questPreviewWindow.UpdateQuestList(GetQuests());

        if (GetQuests().Count == 0)
        {
            questPreviewWindow.Hide();
            noQuestExistsPanel.SetActive(true);
        }
    }

    protected void SortAndFilter()
    {
        List<Quest> quests = SortQuestList(GetQuests(false, false));
        List<Quest> filteredQuests = SortQuestList(GetQuests());

        foreach (Quest quest in quests)
        {
            GameObject thumbnail = questThumbnail[quest];
            thumbnail.SetActive(filteredQuests.Contains(quest));
            // Visible thumbnails are placed in filtered order, so their sibling index follows the
            // chosen sort.
            thumbnail.transform.SetSiblingIndex(filteredQuests.IndexOf(quest));
        }

        noQuestsWithFilters.SetActive(filteredQuests.Count == 0);
    }

    protected void AddThumbnail(Quest quest)
    {
        GameObject thumbnail = Instantiate(questThumbnailPrefab, targetContainer.transform);
        thumbnail.SetActive(true);
        thumbnail.GetComponent<QuestThumbnail>().SetQuest(quest);

        // The click lambda captures this quest, so the thumbnail previews it for its whole life.
        thumbnail.GetComponent<Button>().onClick.AddListener(() => { PreviewQuest(quest); });

        questThumbnail[quest] = thumbnail;
    }

    protected void RemoveThumbnail(Quest quest)
    {
        Destroy(questThumbnail[quest]);
        questThumbnail.Remove(quest);
    }

    protected List<Quest> FilterQuestList(List<Quest> quests)
    {
        // Copies first so RemoveAll doesn't change the caller's list. With both toggles on, a
        // quest must have an inventory item and advanced requirements to stay.
        quests = quests.ToList();

        if (questInventoryFilter.isOn)
        {
            quests.RemoveAll(q => !q.GetInventory().HasAnyItem());
        }

        if (questRequirementsFilter.isOn)
        {
            quests.RemoveAll(q => !q.GetRequirements().HasAdvancedRequirements());
        }

        return quests;
    }

    protected List<Quest> SortQuestList(List<Quest> quests)
    {
        // 0 sorts newest update first, 1 oldest first, 2 by name ascending and 3 by name
        // descending; any other value keeps the input order.
        if (questSortOption.value == 0)
        {
            quests = quests
              .OrderByDescending(o => o.GetLastUpdatedDate())
              .ToList()
            ;
        }

        if (questSortOption.value == 1)
        {
            quests = quests
              .OrderBy(o => o.GetLastUpdatedDate())
              .ToList()
            ;
        }

        if (questSortOption.value == 2)
        {
            quests = quests
              .OrderBy(o => o.GetName())
              .ToList()
            ;
        }

        if (questSortOption.value == 3)
        {
            quests = quests
              .OrderByDescending(o => o.GetName())
              .ToList()
            ;
        }

        return quests;
    }
}
