/*
 * Builds the requirement list shown for one star rating. Init sets the header to one star per unit
 * of the rate's integer value. It then adds a single row for the nearest lower rate that has
 * requirements, carried by FakedPassPreviousRequirements, whose pass state is fixed when it is
 * built. A row follows for each requirement of the rate itself. With showProgress, each
 * requirement is processed against the given solution before its row is made. The lower-rate row
 * is marked passed only if every requirement of that rate passes. The star and row prefabs are
 * hidden at the end.
 */
using UnityEngine;
using QuestModel;

public class FakedPassPreviousRequirements : QuestRequirement
{
    protected QuestRequirements.Rate previousRate;
    protected bool isPassed;

    public FakedPassPreviousRequirements(QuestRequirements.Rate previousRate, bool isPassed = false)
    {
        this.isPassed = isPassed;
        this.previousRate = previousRate;
    }

    public QuestRequirements.Rate GetPreviousRate()
    {
        return previousRate;
    }

    override public bool IsPassed()
    {
        return isPassed;
    }

    /// <summary>
    /// It never reports itself as empty.
    /// </summary>
    override public bool IsEmpty()
    {
        return false;
    }
}

public class QuestRatingRequirementsGroup : MonoBehaviour
{
    [HeaderAttribute ("GUI")]
    public GameObject header;
    public GameObject starPrefab;

    public GameObject ratingRequirementsContainer;
    public GameObject ratingRequirementsRowPrefab;

    protected QuestModel.Quest quest;
    protected QuestModel.IQuestSolution questSolution;
    protected QuestModel.QuestRequirements.Rate rate;

    protected bool showProgress;

    public void Init(QuestModel.Quest quest, QuestModel.QuestRequirements.Rate rate, bool showProgress = false, IQuestSolution questSolution = null)
    {
        this.rate = rate;
        this.quest = quest;
        this.questSolution = questSolution;
        this.showProgress = showProgress;

        ProcessHeader();
        ProcessRatingRequirements();
    }

    protected void ProcessHeader()
    {
        for (int i = 0 ; i < (int) rate ; i++)
        {
            GameObject thumbnail = Instantiate(starPrefab, header.transform);
            thumbnail.SetActive(true);
        }

        // The star prefab is hidden after cloning, so only the instances show.
        starPrefab.SetActive(false);
    }

    protected void ProcessRatingRequirements()
    {
        if ((int) rate > 1)
        {
            // Walks down from one below the rate to 1 and stops at the first rate with
            // requirements. For example, a rate of value 3 checks 2 and then 1. Rate value 0 is
            // never checked.
            for (int i = (int) rate - 1 ; i > 0 ; i--)
            {
                if (!quest.GetRequirements().HasRequirements((QuestModel.QuestRequirements.Rate) i, true))
                {
                    continue;
                }

                // Without showProgress the lower-rate row always shows as not passed.
                bool isPreviousRatePassed = showProgress && quest.GetRequirements().HasPassedAllRequirementsForRate((QuestModel.QuestRequirements.Rate) i, questSolution);

                GameObject thumbnail = Instantiate(
                    ratingRequirementsRowPrefab, ratingRequirementsContainer.transform);
                thumbnail.GetComponent<QuestRatingRequirementsRow>()
                    .Init(quest, new FakedPassPreviousRequirements((QuestModel.QuestRequirements.Rate) i, isPreviousRatePassed), showProgress);
                thumbnail.SetActive(true);
                
                break;
            }
        }
        
        foreach (QuestModel.QuestRequirement questRequirement in quest.GetRequirements().GetRequirements(rate))
        {
            if (showProgress)
            {
                // Processing comes before Init so that the row reflects this solution's result.
                questRequirement.Process(quest, questSolution);
            }

            GameObject thumbnail = Instantiate(
                ratingRequirementsRowPrefab, ratingRequirementsContainer.transform);
            thumbnail.GetComponent<QuestRatingRequirementsRow>()
                .Init(quest, questRequirement, showProgress);
            thumbnail.SetActive(true);
        }

        ratingRequirementsRowPrefab.SetActive(false);
    }
}
