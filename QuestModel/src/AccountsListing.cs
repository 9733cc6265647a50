/*
 * Teacher-mode list of account buttons for switching the active account. The buttons are rebuilt
 * each time the object is enabled and destroyed when it is disabled. Clicking one switches results
 * to that account, copies its label into accountNameField and hides this object, which in turn
 * clears the list.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;
using AlvaLor;

public class AccountsListing : MonoBehaviour {

    public GameObject NameButtonPrefab;

    public GameObject accountsList;
    public Text accountNameField;

	// Use this for initialization
	void Start () {
// If user is not a teacher destroy this widget
		if (!ResultsManager.instance.TeacherMode) {
            // Unity calls OnEnable before Start, so any buttons built on the first enable are
            // destroyed along with the object.
            Destroy(gameObject);
            return;
        }
	}

      private void OnEnable() {
        LoadAccountsNames();
    }

    private void OnDisable() {
        ClearContainer();
    }

    private void ClearContainer() {
        foreach (Transform item in accountsList.transform) {
            Destroy(item.gameObject);
        }
    }

    private void LoadAccountsNames() {
        foreach (var account in AccountsManager.instance.GetAccounts().accounts) {
            bool isTeacherAccount = AccountsManager.instance.CheckIfStringEqualsToTeacherNameInAnyLanguage(account.name, true);
            GameObject accountButton = Instantiate(NameButtonPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            accountButton.transform.SetParent(accountsList.transform, false);
            accountButton.name = "AccountButton_" + account.name;

            accountButton.GetComponentInChildren<Text>().text = isTeacherAccount ? ScriptLocalization.TeacherAccountName : account.name ;

            // The account already shown in accountNameField cannot be picked again.
            if (accountButton.GetComponentInChildren<Text>().text == accountNameField.text)
                accountButton.GetComponent<Button>().interactable = false;

            string closureAccountName = account.name;
            Button accountNameButton = accountButton.GetComponent<Button>();
            // Switches using the stored name, while the label may show the translated teacher name
            // instead.
            accountNameButton.onClick.AddListener(() => ResultsManager.instance.switchAccount(closureAccountName));
            accountNameButton.onClick.AddListener(() => GeneralAudio.instance.PlayButtonPop());
            accountNameButton.onClick.AddListener(() => accountNameField.text = accountButton.GetComponentInChildren<Text>().text);
            accountNameButton.onClick.AddListener(() => gameObject.SetActive(false));
        }
    }
}
