/*
 * Builds a new default quest from a chosen map size and environment, shows it in a thumbnail and
 * passes it on when the user accepts. Start creates one toggle per configured size and switches on
 * the first. The environment buttons cycle through the environment repository with wrap-around.
 * Every change rebuilds the quest from scratch, so the accept event receives the most recently
 * built quest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using QuestModel;

public class QuestWizardWindow : MonoBehaviour
{
	[System.Serializable]
	public class QuestRelatedEvent : UnityEngine.Events.UnityEvent<Quest> {}

	[Header("GUI")]
	public Button prevEnvironmentButton;
	public Button nextEnvironmentButton;
	public Button acceptSettingsButton;

	public ToggleGroup questMapSizeToggleGroup;
	public Toggle questMapSizeTogglePrefab;
	public QuestThumbnail questThumbnail;

	[Header("Events")]
	public QuestRelatedEvent onCreateQuestRequest;

	[Header("Configuration")]
	public List<Vector2Int> questMapSizes = new List<Vector2Int>()
	{
		new Vector2Int(){ x = 8, y = 6 },
		new Vector2Int(){ x = 12 , y = 8 },
		new Vector2Int(){ x = 14 , y = 10 },
	};

	protected Quest quest;
	protected Vector2Int questSize;
	protected int questEnvironmentIndex;

	protected void Awake()
	{
		prevEnvironmentButton.onClick.AddListener(SelectPrevEnvironment);
		nextEnvironmentButton.onClick.AddListener(SelectNextEnvironment);
		acceptSettingsButton.onClick.AddListener(() => onCreateQuestRequest.Invoke(quest));
	}

	protected void Start()
	{
		foreach(Vector2Int size in questMapSizes)
		{
			GameObject toggleObject = Instantiate(questMapSizeTogglePrefab.gameObject, questMapSizeToggleGroup.gameObject.transform);
			Toggle toggle = toggleObject.GetComponent<Toggle>();
			toggle.GetComponentInChildren<Text>().text = size.x + " x " + size.y;
			toggle.onValueChanged.AddListener(isOn => { if(isOn){ ChangeQuestMapSize(size); } });

			// Switching on the first size fires onValueChanged, so the first quest is built here
			// rather than waiting for Show.
			if(size == questMapSizes[0])
			{
				toggle.isOn = true;
			}
		}

		// The template toggle is hidden once it has been cloned for each size.
		questMapSizeTogglePrefab.gameObject.SetActive(false);
	}

	public void Show()
	{
		this.gameObject.SetActive(true);

		// questSize stays zero until a size toggle fires, so Show does not build a zero-sized
		// quest.
		if(questSize != Vector2Int.zero)
			UpdateThumbnail();
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	protected void ChangeQuestMapSize(Vector2Int newSize)
	{
		questSize = newSize;
		UpdateThumbnail();
	}

	protected void SelectNextEnvironment()
	{
		questEnvironmentIndex++;
		if(questEnvironmentIndex > GetQuestEnvironments().Count - 1)
		{
			questEnvironmentIndex = 0;
		}

		UpdateThumbnail();
	}

	protected void SelectPrevEnvironment()
	{
		questEnvironmentIndex--;
		if(questEnvironmentIndex < 0)
		{
			questEnvironmentIndex = GetQuestEnvironments().Count - 1;
		}

		UpdateThumbnail();
	}

	protected void UpdateThumbnail()
	{
		// Clamping keeps a stored index inside the current list of environments.
		questEnvironmentIndex = Mathf.Clamp(questEnvironmentIndex, 0, GetQuestEnvironments().Count - 1);
		QuestEnvironment environment = GetQuestEnvironments()[questEnvironmentIndex];

		// filling empty map by default
		QuestMapCheckpoint checkpoint = new QuestMapCheckpoint(QuestMapCheckpoint.Slot.X, false);
		// Height is passed before width here.
		quest = new Quest(questSize.y, questSize.x, environment);

		// On the middle row, the main character is placed one cell right of centre facing west and
		// the checkpoint two cells left of centre; for 8 x 6 these are (5,3) and (2,3). The
		// one-star requirement asks for 1 completed object of the checkpoint's type.
		quest.GetQuestMap().AddObject(new Vector2Int(questSize.x / 2 + 1, questSize.y / 2), new QuestMapCharacter(QuestMapCharacter.Slot.Main, Utils.Direction.West), false);
		quest.GetQuestMap().AddObject(new Vector2Int(questSize.x / 2 - 2, questSize.y / 2), checkpoint, false);
		quest.GetRequirements().AddRequirement(QuestRequirements.Rate.OneStar, new QuestRequirementObjectCompletion(quest, checkpoint.GetObjectType(), 1));

		questThumbnail.SetQuest(quest);
	}

	protected System.Collections.ObjectModel.ReadOnlyCollection<QuestEnvironment> GetQuestEnvironments()
	{
		return QuestEnvironmentRepository.GetInstance().GetAll();
	}
}
