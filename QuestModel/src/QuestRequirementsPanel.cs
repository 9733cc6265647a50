/*
 * Keeps a panel of object-completion requirement thumbnails up to date. SetQuest subscribes
 * Refresh to requirement changes and to any map object state change, then refreshes once. Each
 * refresh destroys the old thumbnails and makes one for each object-completion requirement at the
 * lowest rate that has requirements. If that produces none, the panel deactivates itself.
 */
using UnityEngine;
using QuestModel;

public class QuestRequirementsPanel : MonoBehaviour
{
    public GameObject thumbnailPrefab;

    protected QuestModel.Quest quest;
    protected QuestModel.QuestRequirements questRequirements;

    public void SetQuest(Quest quest)
    {
        this.quest = quest;
        this.questRequirements = quest.GetRequirements();
        quest.GetRequirements().onChanged.AddListener(Refresh);

        // Every object state change on the map rebuilds the whole panel.
        quest.GetQuestMap().onObjectStateChanged.AddListener((qmo) => {
            Refresh();
        });

        
        // The added and changed requirement events only write to the log here.
        quest.GetRequirements().onRequirementAdded.AddListener((q) => {
            Debug.Log("New requirement added: " + q);
        });

        quest.GetRequirements().onRequirementChanged.AddListener((q) => {
            Debug.Log("New requirement changed: " + q);
        });

        Refresh();
    }


    protected void Refresh()
    {
        Clear();

        bool showRequirements = false;
        // The foreach casts each found requirement to QuestRequirementObjectCompletion.
        foreach (QuestRequirementObjectCompletion questRequirement in
            questRequirements.FindRequirementsByType(GetCompletionRequiredRate(), typeof(QuestRequirementObjectCompletion)))
        {
            GameObject thumbnail = Instantiate(thumbnailPrefab, transform);
            thumbnail.GetComponent<QuestRequiredObjectThumbnail>().Init(quest, questRequirement);
            thumbnail.SetActive(true);

            showRequirements = true;
        }

        // The panel is only ever deactivated here, and nothing in this method turns it back on.
        if (!showRequirements)
        {
            gameObject.SetActive(false);
        }
    }

    private void Clear()
    {
        foreach (Transform transform in transform)
        {
            // The prefab object is kept and every other child is destroyed.
            if (transform.gameObject != thumbnailPrefab)
            {
                Destroy(transform.gameObject);                
            }
        }
    }

    protected QuestRequirements.Rate GetCompletionRequiredRate()
    {
        // Returns OneStar if it has requirements, otherwise TwoStars if that does, otherwise
        // ThreeStars without checking it.
        if (questRequirements.HasRequirements(QuestRequirements.Rate.OneStar, true))
        {
            return QuestRequirements.Rate.OneStar;
        }
        else if (questRequirements.HasRequirements(QuestRequirements.Rate.TwoStars, true))
        {
            return QuestRequirements.Rate.TwoStars;
        }

        return QuestRequirements.Rate.ThreeStars;
    }
}
