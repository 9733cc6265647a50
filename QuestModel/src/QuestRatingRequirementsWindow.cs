/*
 * Lists a quest's rating requirements without progress: Show removes earlier group instances, adds
 * one group per rate that has requirements, and then shows the window. The group template lives
 * inside the container, so Clear skips it and Show deactivates it after cloning.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using QuestModel;

public class QuestRatingRequirementsWindow : MonoBehaviour
{
    [Header("GUI")]
    public GameObject questRatingRequirementContainer;
    public GameObject questRatingRequirementGroupPrefab;

    protected Quest quest;

    public void SetQuest(Quest quest)
    {
        this.quest = quest;
    }

    public void Show()
    {
        Clear();

        foreach (QuestRequirements.Rate rate in System.Enum.GetValues(typeof(QuestRequirements.Rate)))
        {
            // Rates with no requirements get no group.
            if (quest.GetRequirements().GetRequirements(rate).Count == 0) continue;

            GameObject instance = Instantiate(questRatingRequirementGroupPrefab, questRatingRequirementContainer.transform);
            instance.SetActive(true);
            // Passing false and null means no progress is shown and no solution is rated.
            instance.GetComponent<QuestRatingRequirementsGroup>().Init(quest, rate, false, null);
        }

        questRatingRequirementGroupPrefab.SetActive(false);

        gameObject.SetActive(true);
    }

    protected void Clear()
    {
        foreach (Transform childTransform in questRatingRequirementContainer.transform)
        {
            if (childTransform.gameObject != questRatingRequirementGroupPrefab)
            {
                // Destroy takes effect at the end of the frame, so removing children while
                // iterating over the transform works.
                Destroy(childTransform.gameObject);
            }
        }
    }
}
