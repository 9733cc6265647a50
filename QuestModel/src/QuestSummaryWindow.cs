/*
 * Shows the result of a run. SetQuest must come first, because it builds the solution from
 * commandList and the Translator singleton. Show then adds one progress group per rate that has
 * requirements, computes the rate, picks the win or lose header and event, and reveals the earned
 * stars one after another.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using AlvaLor;
using QuestModel;

public class QuestSummaryWindow : MonoBehaviour
{
    public CommandList commandList;

    [Header("GUI")]
    public GameObject questRatingRequirementContainer;
    public GameObject questRatingRequirementGroupPrefab;
    public GameObject winHeader;
    public GameObject loseHeader;

    public GameObject[] stars;

    [Header("Events")]
    public UnityEvent onWin;
    public UnityEvent onLose;

    protected Quest quest;
    protected IQuestSolution questSolution;

    public void SetQuest(Quest quest)
    {
        this.quest = quest;
        questSolution = new StandardQuestSolution(commandList, Singleton<Translator>.instance); 
    }

    public void Show()
    {
        foreach (QuestRequirements.Rate rate in System.Enum.GetValues(typeof(QuestRequirements.Rate)))
        {
            if (quest.GetRequirements().GetRequirements(rate).Count == 0) continue;

            GameObject instance = Instantiate(questRatingRequirementGroupPrefab, questRatingRequirementContainer.transform);
            instance.SetActive(true);
            // Passing true and the solution makes each group show progress against this run.
            instance.GetComponent<QuestRatingRequirementsGroup>().Init(quest, rate, true, questSolution);
        }

        // A null rate counts as no rate (0), a loss; anything at OneStar or above
        // is a win.
        QuestRequirements.Rate questRate = quest.GetRequirements().CalculateRate(questSolution) ?? (QuestRequirements.Rate)0;
        if (questRate >= QuestRequirements.Rate.OneStar)
        {
            winHeader.SetActive(true);
            onWin.Invoke();
        }
        else
        {
            loseHeader.SetActive(true);
            onLose.Invoke();
        }

        questRatingRequirementGroupPrefab.SetActive(false);

        gameObject.SetActive(true);

        // Schedules one ShowNextStar per earned star, 0.3 s apart; for example, a rate with value
        // 2 schedules calls at 0 s and 0.3 s.
        for (int i = 0; i < (int)questRate; ++i){
            Invoke("ShowNextStar", 0.3f * i);
        }
    }

    protected void ShowNextStar()
    {
        // Activates and animates the first inactive star among the first three, so each call
        // lights the next one; stars must hold at least three entries.
        for (int i = 0; i < 3; ++i)
        {
            if (stars[i].activeSelf) continue;
            stars[i].SetActive(true);
            stars[i].GetComponent<Animator>().SetTrigger("AnimateStar");
            break;
        }
    }
}
