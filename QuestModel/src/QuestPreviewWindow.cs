/*
 * Shows one quest at a time from a list supplied by the caller and offers play, edit, delete,
 * clone and QR code actions on it. SelectQuest is the single place that clamps the index and sets
 * the state of every button; Show, the arrows and UpdateQuestList all go through it. Play, edit
 * and QR requests are forwarded as events carrying the selected quest, while delete and clone act
 * on the repository directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class QuestPreviewWindow : MonoBehaviour
{
    [System.Serializable]
    public class QuestRelatedEvent : UnityEvent<QuestModel.Quest> { }

    public QuestThumbnail questThumbnail;

    [Header("GUI")]
    public ConfirmationDialogBox deleteQuestConfirmation;
    public Button prevButton;
    public Button nextButton;
    public Button playQuestButton;
    public Button editQuestButton;
    public Button removeQuestButton;
    public Button cloneQuestButton;
    public Button showQuestQRCodeButton;
    public GameObject noQuestExistsPanel;

    [Header("Windows")]
    public QuestSaveWindow questSaveWindow;

    [Header("Events")]
    public QuestRelatedEvent onPlaySelectedQuestRequest;
    public QuestRelatedEvent onEditSelectedQuestRequest;
    public QuestRelatedEvent onShowSelectedQuestQRCodeRequest;

    protected int selectedQuestIndex = 0;
    /// <summary>
    /// Held by reference, and replaced by UpdateQuestList while the window is active.
    /// </summary>
    protected List<QuestModel.Quest> quests;

    private void Awake()
    {
        prevButton.onClick.AddListener(SelectPrevQuest);
        nextButton.onClick.AddListener(SelectNextQuest);

        removeQuestButton.onClick.AddListener(() => { deleteQuestConfirmation.Show(); });
        deleteQuestConfirmation.onAccept.AddListener(RemoveSelectedQuest);

        cloneQuestButton.onClick.AddListener(() => { CloneSelectedQuest(); });

        playQuestButton.onClick.AddListener(() => { onPlaySelectedQuestRequest.Invoke(GetSelectedQuest()); });
        editQuestButton.onClick.AddListener(() => { onEditSelectedQuestRequest.Invoke(GetSelectedQuest()); });
        showQuestQRCodeButton.onClick.AddListener(() => { onShowSelectedQuestQRCodeRequest.Invoke(GetSelectedQuest()); });
    }

    public void Show(QuestModel.Quest quest, List<QuestModel.Quest> quests = null)
    {
        // Without a list the window browses only the given quest. A quest missing from the list
        // gives index -1, which SelectQuest clamps to 0.
        this.quests = quests ?? new List<QuestModel.Quest> { quest };
        SelectQuest(this.quests.IndexOf(quest));
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void UpdateQuestList(List<QuestModel.Quest> quests)
    {
        // While hidden, the new list is ignored and the next Show supplies a fresh one.
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Keeps the same quest selected if it is still present, otherwise keeps the old index.
        // Example: with B selected at 1 in [A, B, C], a new list [B, C] gives 0, while a new list
        // [A, C] keeps 1 and selects C.
        int questIndex = selectedQuestIndex != -1 && quests.IndexOf(GetSelectedQuest()) != -1 ? quests.IndexOf(GetSelectedQuest()) : selectedQuestIndex;
        this.quests = quests;
        SelectQuest(questIndex);
    }

    public void SelectPrevQuest()
    {
        SelectQuest(selectedQuestIndex - 1);
    }

    public void SelectNextQuest()
    {
        SelectQuest(selectedQuestIndex + 1);
    }

    protected void SelectQuest(int questIndex)
    {
        // With an empty list the upper bound is -1, so a non-negative index clamps to -1, meaning
        // no quest. With three quests, 5 clamps to 2 and -1 clamps to 0.
        selectedQuestIndex = Mathf.Clamp(questIndex, 0, GetQuests().Count - 1);

        bool questExists = selectedQuestIndex != -1;

        if (questExists)
        {
            questThumbnail.SetQuest(GetQuests()[selectedQuestIndex]);
        }

        questThumbnail.gameObject.SetActive(questExists);
        noQuestExistsPanel.SetActive(!questExists);

        if (!questExists)
        {
            questThumbnail.questNameLabel.text = string.Empty;
        }

        playQuestButton.interactable = questExists;
        editQuestButton.interactable = questExists;
        removeQuestButton.interactable = questExists;
        cloneQuestButton.interactable = questExists;
        showQuestQRCodeButton.interactable = questExists;

        // Arrows are disabled at the ends, so SelectPrevQuest and SelectNextQuest stay within
        // range.
        prevButton.interactable = questExists && selectedQuestIndex > 0;
        nextButton.interactable = questExists && selectedQuestIndex < GetQuests().Count - 1;
    }

    protected QuestModel.Quest GetSelectedQuest()
    {
        return GetQuests()[selectedQuestIndex];
    }

    protected void RemoveSelectedQuest()
    {
        GetQuestRepository().Remove(GetSelectedQuest());
        Hide();
    }

    protected void CloneSelectedQuest()
    {
        // The clone is handed to the save window instead of being shown here.
        QuestModel.Quest quest = GetQuestRepository().Clone(GetSelectedQuest(), true);
        questSaveWindow.Show(quest);
    }

    protected List<QuestModel.Quest> GetQuests()
    {
        return quests;
    }

    protected QuestModel.QuestRepository GetQuestRepository()
    {
        return ServiceContainer.instance.GetQuestRepository();
    }
}
