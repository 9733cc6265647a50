/*
 * Builds the account selection list: one button per account, in GetAccounts order, with a teacher
 * account labelled by the translated teacher name. Start registers this panel as the manager's
 * capc, which lets AccountsManager rebuild the list after an account is created or deleted.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseAccountPanelController : MonoBehaviour
{

	[Header("GUI references")]
	public GameObject DeleteAccountConfirmPopUp;
	public GameObject AccountButtonPrefab;
	public Transform AccountsContainer;

	public void Start()
	{
		AccountsManager.instance.capc = this;
	}

	public void RefreshAccountsButtons()
	{
		foreach (Transform acc in AccountsContainer.transform)
		{
			Destroy(acc.gameObject);
		}


		foreach (Account acc in AccountsManager.instance.GetAccounts().accounts)
		{
			bool isTeacherAccount = AccountsManager.instance.CheckIfStringEqualsToTeacherNameInAnyLanguage(acc.name, true);
			GameObject newOption = Instantiate(AccountButtonPrefab, new Vector3(0, 0, 0), Quaternion.identity);
			newOption.transform.SetParent(AccountsContainer.transform, false);
			newOption.name = "AccountButton_" + acc.name;

			newOption.GetComponentInChildren<Text>().text = isTeacherAccount ? I2.Loc.ScriptLocalization.TeacherAccountName : acc.name ;

			// The prefab must contain at least two Buttons. The first selects the account; the
			// second only has its listeners cleared here.
			Button[] buttons = newOption.GetComponentsInChildren<Button>();
			buttons[0].onClick.RemoveAllListeners();
			buttons[1].onClick.RemoveAllListeners();

			string closureAccountName = acc.name; //It has to be here!!! FUTURE >> BUG!!!!!!
			// Listeners run in the order they are added, so currentAccountName is set before
			// ChooseAccount loads that account's results.
			buttons[0].onClick.AddListener(() => AccountsManager.instance.currentAccountName = closureAccountName);
			buttons[0].onClick.AddListener(() => GeneralAudio.instance.PlayButtonPop());
			buttons[0].onClick.AddListener(() => AccountsManager.instance.ChooseAccount(closureAccountName));


		}
	}

	public void ResetAccountsContainerPosition() {
        // Only the world y coordinate is reset; x and z are kept.
        Vector3 position = AccountsContainer.transform.position;
        position.y = 0f;
        AccountsContainer.transform.position = position;
    }

	public void DeleteAccount() {
		AccountsManager.instance.DeleteAccount();
	}
}
