/*
 * Sets up the play scene for a quest. Awake takes the quest handed over by the loading manager, or
 * the first stored quest if there is none, works on a repository clone of it, reorders its star
 * requirements and has the scene builder build it. Start then announces the loaded quest and
 * initializes win conditions, orders, the commander and the screen colours and sprites taken from
 * the quest environment. The public methods leave or reload the scene through the loading manager.
 */
using UnityEngine;

using QuestModel;

public class QuestSceneLoader : MonoBehaviour
{
	[System.Serializable]
	public class QuestRelatedEvent : UnityEngine.Events.UnityEvent<Quest> {}

	public QuestSceneBuilder questSceneBuilder;
	public GameObject levelUI;

	[Header("Events")]
	public QuestRelatedEvent onQuestLoaded;

	[Header("GUI references")]
	public UnityEngine.UI.Button showRequirementsButton;
	protected Quest quest;

	protected void Awake()
	{
		quest = LoadingSceneManager.currentQuest;
		quest = LoadingSceneManager.currentQuest ?? AlvaLor.Singleton<ServiceContainer>.instance.GetQuestRepository().GetAll()[0];
		// Later steps work on the clone returned by the repository, not on the instance that was
		// handed over.
		quest = AlvaLor.Singleton<ServiceContainer>.instance.GetQuestRepository().Clone(quest, false);

		SortOutRequirements();

		questSceneBuilder.SetQuest(quest, false);
		questSceneBuilder.BuildAll();
	}

	protected void Start()
	{
		// Runs in Start, after every Awake, so listeners and the Init calls below see the built
		// scene.
		onQuestLoaded.Invoke(quest);
		InitalizeUI();
	}

	protected void InitalizeUI()
	{
		levelUI.SetActive(true);

		FindObjectOfType<WinConditions>().Init();

		OrderController[] ordersToFill = FindObjectsOfType<OrderController>();
		foreach(OrderController order in ordersToFill)
		{
			order.Init();
		}

		Commander commander = GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>();
		commander.Init();

		ImageChoosen imageChoosen = FindObjectOfType<ImageChoosen>();

		imageChoosen.mainCamera.backgroundColor = questSceneBuilder.GetQuestEnvironment().screenBackgroundColor;

		imageChoosen.GuiBgColor.color = questSceneBuilder.GetQuestEnvironment().screenBackgroundColor;
		imageChoosen.GuiFrame.sprite = questSceneBuilder.GetQuestEnvironment().screenFrameSprite;
		imageChoosen.GuiCharacterIcon.sprite = questSceneBuilder.GetQuestEnvironment().screenCharacterIconSprite;

		if(showRequirementsButton != null)
			showRequirementsButton.interactable = quest.GetRequirements().HasAnyRequirements();
	}

	public void ExitQuest()
	{
		// Returns to the editor with LoadingSceneManager.currentQuest, not with the cloned,
		// reordered copy.
		if(LoadingSceneManager.questBackToEditor)
		{
			AlvaLor.Singleton<LoadingSceneManager>.instance.LoadQuestEditor(LoadingSceneManager.currentQuest);
		}
		else
		{
			AlvaLor.Singleton<LoadingSceneManager>.instance.LoadMainMenu(0f);
		}

		AlvaLor.Singleton<BackgroundAudio>.instance.DisableAmbience();
	}

	public void RestartMap()
	{
		AlvaLor.Singleton<LoadingSceneManager>.instance.LoadQuest(LoadingSceneManager.currentQuest);
	}

	public void ReplayProgram()
	{
		AlvaLor.Singleton<Translator>.instance.RestartProgram();
		RestartMap();
	}

	protected void SortOutRequirements()
	{
		QuestRequirements requirements = quest.GetRequirements();

		// Empty requirements are first removed from every rate so the checks below see only real
		// ones.
		foreach(QuestRequirements.Rate rate in System.Enum.GetValues(typeof(QuestRequirements.Rate)))
		{
			requirements.GetRequirements(rate).RemoveAll(item => item.IsEmpty());
		}

		// Requirements move up to the highest tier that has none. For example, one-star {A} with
		// the other tiers empty moves to two stars, and then, since three stars is empty, on to
		// three stars.
		if(!requirements.HasRequirements(QuestRequirements.Rate.TwoStars, onlyNonEmpty: true))
		{
			requirements.GetRequirements(QuestRequirements.Rate.TwoStars).AddRange(requirements.GetRequirements(QuestRequirements.Rate.OneStar));
			requirements.GetRequirements(QuestRequirements.Rate.OneStar).Clear();
		}

		if(!requirements.HasRequirements(QuestRequirements.Rate.ThreeStars, onlyNonEmpty: true))
		{
			requirements.GetRequirements(QuestRequirements.Rate.ThreeStars).AddRange(requirements.GetRequirements(QuestRequirements.Rate.TwoStars));
			requirements.GetRequirements(QuestRequirements.Rate.TwoStars).Clear();
		}
	}
}
