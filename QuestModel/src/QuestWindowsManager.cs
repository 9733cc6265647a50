/*
 * Routes quest actions between the menu windows and scene loading: it opens the save, QR code and
 * scanner windows and loads the quest, editor or main menu scenes through the loading manager. In
 * Awake it forwards the scanner's play and edit events to its own events and sends the scanner's
 * save request to the save window.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

using QuestModel;

public class QuestWindowsManager : MonoBehaviour
{
	[System.Serializable]public class QuestRelatedEvent : UnityEngine.Events.UnityEvent<Quest> {}

	public QuestSaveWindow questSaveWindow;
	public QuestQRCodeGenerator questQRCodeGenerator;
	public QuestQRCodeScanner questQRCodeScanner;

	public QuestRelatedEvent onPlayQuestRequest;
	public QuestRelatedEvent onEditQuestRequest;

	protected void Awake()
	{
		if(questQRCodeScanner != null)
		{
			questQRCodeScanner.onPlayDecodedQuestRequest.AddListener(onPlayQuestRequest.Invoke);
			questQRCodeScanner.onEditDecodedQuestRequest.AddListener(onEditQuestRequest.Invoke);
			questQRCodeScanner.onSaveDecodedQuestRequest.AddListener(ShowQuestSaveAsWindow);
		}
	}

	public void ShowQuestQRCode(Quest quest)
	{
		questQRCodeGenerator.Show(quest);
	}

	public void ShowQuestSaveAsWindow(Quest quest)
	{
		questSaveWindow.Show(quest);
	}

	public void ShowQuestQRScanner()
	{
		questQRCodeScanner.Show();
	}

	public void LoadQuestScene(Quest quest)
	{
		AlvaLor.Singleton<LoadingSceneManager>.instance.LoadQuest(quest);
	}

	public void LoadQuestEditorScene(Quest quest)
	{
		AlvaLor.Singleton<LoadingSceneManager>.instance.LoadQuestEditor(quest);
	}

	public void LoadMainMenuScene()
	{
		AlvaLor.Singleton<LoadingSceneManager>.instance.LoadMainMenu(0f);
	}
}
