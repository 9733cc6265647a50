/*
 * Wires a delete button to mark its account for deletion, open the confirm popup and play a sound.
 * The deletion itself runs later, through AccountsManager.DeleteAccount.
 */
using UnityEngine;
using UnityEngine.UI;
using AlvaLor;

public class DeleteAccountButton : MonoBehaviour {

  public Button button;
  public Text accountNameText;

  private string accountName = string.Empty;

  // Use this for initialization
  void Start() {

    accountName = accountNameText.text;
    // The label shows the teacher name in the current language, so the stored name is looked up to
    // match the list entry.
    if(AccountsManager.instance.CheckIfStringEqualsToTeacherNameInAnyLanguage(accountName, true)){
      accountName = AccountsManager.instance.GetTeacherAccountNameInLanguageItWasCreated();
    }

    button.onClick.RemoveAllListeners();
    button.onClick.AddListener(() => AccountsManager.instance.SetAccountNameToDelete(accountName));
    button.onClick.AddListener(() => AccountsManager.instance.capc.DeleteAccountConfirmPopUp.SetActive(true));
    button.onClick.AddListener(() => GeneralAudio.instance.PlayButtonPop());

    if (GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH)
      gameObject.GetComponent<Button>().onClick.AddListener(() => GameObject.Find("ChooseAccountPanel").SetActive(false));
  }
}
