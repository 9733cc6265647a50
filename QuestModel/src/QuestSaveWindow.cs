/*
 * Lets the user save a given quest under an edited name, checking the name as it is typed and
 * asking before overwriting another stored quest of that name. Show fills the field from the quest
 * and resets the window, and each change re-checks length and name clashes to enable or disable
 * the save button. Saving goes through the quest repository from the service container. On success
 * the field is locked and a confirmation replaces the button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QuestSaveWindow : MonoBehaviour
{
	public QuestThumbnail questThumbnail;

	[Header("GUI")]
	public Button saveButton;
	public InputField questNameInputField;
	public Text errorLabel;
	public GameObject questSavedConfirmation;

	public ConfirmationDialogBox replaceExistingQuestConfirmation;

	protected QuestModel.Quest quest;

	protected void Start()
	{
		questNameInputField.onValidateInput += (string input, int charIndex, char addedChar) => ValidateQuestNameChar(input, charIndex, addedChar);
		questNameInputField.onValueChanged.AddListener(OnQuestNameInputFieldChanged);

		saveButton.onClick.AddListener(SaveQuestRequest);
	}

	public void Show(QuestModel.Quest quest)
	{
		this.quest = quest;
		questNameInputField.text = quest.GetName();
		OnQuestNameInputFieldChanged(quest.GetName());

		questThumbnail.SetQuest(quest);

		errorLabel.text = string.Empty;
		questNameInputField.readOnly = false;
		saveButton.gameObject.SetActive(true);
		questSavedConfirmation.SetActive(false);

		replaceExistingQuestConfirmation.Hide();

		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	protected void OnQuestNameInputFieldChanged(string questName)
	{
		questName = questName.Trim();
		errorLabel.text = string.Empty;

		// A name that is empty after trimming disables saving without a message; names of one or
		// two characters show the too-short error.
		if(questName.Length == 0)
		{
			errorLabel.text = string.Empty;
			saveButton.interactable = false;
			return;
		}

		if(questName.Length < 3)
		{
			errorLabel.text = I2.Loc.ScriptLocalization.Dojo_MainMenuScene_SaveQuestWindow.QuestNameTooShortError;
			saveButton.interactable = false;
			return;
		}

		// A clash only warns and leaves the button enabled; the overwrite prompt comes later, in
		// SaveQuestRequest.
		if(OtherQuestWithSameNameExists(questName))
		{
			errorLabel.text = I2.Loc.ScriptLocalization.Dojo_MainMenuScene_SaveQuestWindow.QuestNameAlreadyExistsWarning.Replace("{name}", questName);
		}

		saveButton.interactable = true;
	}

	protected char ValidateQuestNameChar(string input, int charIndex, char charToValidate)
	{
		List<char> specialCharacters = new List<char>(" -_=+,.?!@#$%^&*()[]{}<>".ToCharArray());

		if(char.IsLetterOrDigit(charToValidate))
		{
			return charToValidate;
		}

		// Listed punctuation and space are refused at index 0, so a name cannot start with them;
		// returning default(char) makes InputField drop the character.
		if(charIndex > 0 && specialCharacters.Contains(charToValidate))
		{
			return charToValidate;
		}

		return default(char);
	}

	protected QuestModel.QuestRepository GetQuestRepository()
	{
		return AlvaLor.Singleton<ServiceContainer>.instance.GetQuestRepository();
	}

	protected void SaveQuestRequest()
	{
		string questName = questNameInputField.text.Trim();

		if(OtherQuestWithSameNameExists(questName))
		{
			// Old listeners are removed first so accepting does not also save under a name from an
			// earlier prompt.
			replaceExistingQuestConfirmation.onAccept.RemoveAllListeners();
			replaceExistingQuestConfirmation.onAccept.AddListener(() => SaveQuest(questName));
			replaceExistingQuestConfirmation.Show();
			return;
		}

		SaveQuest(questName);
	}

	protected void SaveQuest(string questName)
	{
		try
		{
			// A too-many-quests failure and any other failure show different localized messages
			// and leave the window editable.
			GetQuestRepository().Save(quest, questName, false);
		}
		catch(QuestModel.QuestRepository.TooManyQuestsException)
		{
			errorLabel.text = I2.Loc.ScriptLocalization.Dojo_MainMenuScene_SaveQuestWindow.TooManyQuestsError;
			return;
		}
		catch(System.Exception)
		{
			errorLabel.text = I2.Loc.ScriptLocalization.Dojo_MainMenuScene_SaveQuestWindow.UnknownError;
			return;
		}

		questNameInputField.readOnly = true;
		saveButton.gameObject.SetActive(false);
		questSavedConfirmation.SetActive(true);
		errorLabel.text = string.Empty;
	}

	protected bool OtherQuestWithSameNameExists(string questName)
	{
		// The name is compared case-insensitively with the quest's own name, so keeping or
		// recasing the current name never counts as a clash; for example, quest "Maze" renamed
		// "maze" skips the repository lookup.
		return quest.GetName().ToLower().Equals(questName.ToLower()) ? false : GetQuestRepository().ExistsByName(questName);
	}
}
