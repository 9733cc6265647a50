/*
 * Keeps the loaded account list, reads it from accounts.xml in the persistent data folder at
 * start, and writes it back after each create or delete. A teacher account is recognised by
 * trimming a fixed game-version suffix from its name and comparing the rest with every translation
 * of the TeacherAccountName term. Deletion takes two calls: SetAccountNameToDelete stores the
 * name, then DeleteAccount removes the data file, its backup, the list entry and the prefs. Create
 * and delete refresh the buttons through capc, which ChooseAccountPanelController sets in its
 * Start.
 */
using UnityEngine;
using AlvaLor;
using System.IO;
using System.Collections.Generic;
using UnityEngine.Profiling;
using I2.Loc;
using System;

public class AccountsManager : Singleton<AccountsManager> {

	private string path = string.Empty;
	private string rootFolder = string.Empty;
	private string accountNameToDelete;

	public ChooseAccountPanelController capc;

	public string currentAccountName = string.Empty;
	
	[Header("Loaded accounts")]
	public Accounts accounts;

	[HideInInspector]
	public string specialTeacherUnlockCode = string.Empty;

	[HideInInspector]
	public string secondPartOfPassword {
		get {
			return (GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.CRAWLING) ? "<PASSWORD_SUFFIX_A>" : "<PASSWORD_SUFFIX_B>";
		}
	}

	protected override void OnStart () {
		base.OnStart();

		accounts = new Accounts();

		rootFolder = Application.persistentDataPath; 
		path = Path.Combine(rootFolder, "accounts.xml");

		if (File.Exists(path))
			accounts = Accounts.Load(path);
	}

	public void CreateNewAccount(string name, int modules)
	{
		// Stored names and file names never carry the suffix: name plus suffix is stored as name,
		// with file name + ".xml".
		name = TrimSecondPartOfAccountString(name);
		Account newAccount = new Account(name, name + ".xml"); 

	accounts.accounts.Add(newAccount);	
		accounts.Save(path);
		capc.RefreshAccountsButtons();
		Debug.Log("Created new account: " + name);

    ResultsManager.instance.CreateAccountProgressFile(name, modules);
	}

	/// <summary>
	/// Case-insensitive match against every language's translation, so a teacher account created in
	/// one language is still found after a language switch.
	/// </summary>
	public bool CheckIfStringEqualsToTeacherNameInAnyLanguage(string input, bool trim) {
		if (trim)
			input = TrimSecondPartOfAccountString(input);
		TermData termData = LocalizationManager.Sources[0].GetTermData("TeacherAccountName");
		for (int i = 0; i < termData.Languages.Length; ++i) {
			if (input.Equals(termData.GetTranslation(i), StringComparison.OrdinalIgnoreCase)) return true;
		}
		return false;
	}

	private string TrimSecondPartOfAccountString(string input) {
		if (input.EndsWith(secondPartOfPassword, StringComparison.OrdinalIgnoreCase))
			input = input.Substring(0, input.Length - secondPartOfPassword.Length);
		return input;
	}

	public string GetTeacherAccountNameInLanguageItWasCreated() {
		foreach (var account in accounts.accounts) {
			if (CheckIfStringEqualsToTeacherNameInAnyLanguage(account.name, true)) return account.name;
		}
		return null;
	}

	/// <summary>
	/// All teacher names count as one name, so once any teacher account exists, a teacher name in
	/// any language is refused. Other names clash only on a case-insensitive exact match.
	/// </summary>
	public bool CheckIfNameIsAvailable(string name)
	{
		bool isTeacherName = CheckIfStringEqualsToTeacherNameInAnyLanguage(name, true);
		foreach (Account acc in accounts.accounts)
		{
			if (isTeacherName) {
				if (CheckIfStringEqualsToTeacherNameInAnyLanguage(acc.name, true)) return false;
			} else if (acc.name.Equals(name, StringComparison.OrdinalIgnoreCase)) return false;
		}
		return true;
	}

	public void ChooseAccount(string name) {
		Debug.Log("AM Choose account " + name);
		ResultsManager.instance.LoadResultsForAccount(name);
		// Results are loaded before the account's IntroPlayed pref is read; 0 marks the first
		// visit, which plays the intro once.
		if (PreferenceManager.instance.GetAccountPref("IntroPlayed") == 0) {
			PreferenceManager.instance.SetAccountPref("IntroPlayed", 1);
			LoadingSceneManager.instance.LoadIntro();
		} else {
			BackgroundAudio.instance.ChangeBackgroundAudioToWorldMap();
			LoadingSceneManager.instance.LoadWorldMap();
		}
	}

	public void SetAccountNameToDelete(string accountName) {
		accountNameToDelete = accountName;
	}

	public void DeleteAccount()
	{
		// A null or empty name means SetAccountNameToDelete was not called, so nothing happens.
		if (accountNameToDelete != null && accountNameToDelete != string.Empty)
		{
			Account account = accounts.accounts.Find(item => item.name == accountNameToDelete);

			string accountFilePath = GetPathInsideRootFolder(account.file);
			if (accountFilePath != null && File.Exists(accountFilePath))
				File.Delete(accountFilePath);

			string backupFilePath = GetPathInsideRootFolder(account.file + ".backup");
			if (backupFilePath != null && File.Exists(backupFilePath))
				File.Delete(backupFilePath);

			accounts.accounts.Remove(account);
			accounts.Save(path);

			// Remove progress from device
			foreach (var key in UserData.userRegistryKeys) {
				// Per-account PlayerPrefs keys take the form accountName_key.
				string fullKey = accountNameToDelete + "_" + key;
				if (PlayerPrefs.HasKey(fullKey))
					PlayerPrefs.DeleteKey(fullKey);
			}
			capc.RefreshAccountsButtons();
			capc.ResetAccountsContainerPosition();
			accountNameToDelete = null;
		}
	}

	/// <summary>
	/// Resolves fileName against the root folder and returns it only if the result stays inside
	/// that folder. A name such as "../other.xml" gives null, as does null or empty input.
	/// </summary>
	private string GetPathInsideRootFolder(string fileName)
	{
		if (string.IsNullOrEmpty(fileName)) return null;
		string root = Path.GetFullPath(string.IsNullOrEmpty(rootFolder) ? "." : rootFolder);
		// The trailing separator stops a sibling folder whose name begins with the root's name
		// from passing the prefix test.
		string rootWithSeparator = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
		string fullPath = Path.GetFullPath(Path.Combine(root, fileName));
		return fullPath.StartsWith(rootWithSeparator, StringComparison.Ordinal) ? fullPath : null;
	}

	public Accounts GetAccounts()
	{
      // Sorts the shared list in place on every call, so callers get the same instance in display
      // order.
      accounts.accounts.Sort((Account a1, Account a2) => {
           // Teacher accounts sort by the label they are shown with in the current language, not
           // by their stored name.
           string acc1Name = CheckIfStringEqualsToTeacherNameInAnyLanguage(a1.name, true) ? ScriptLocalization.TeacherAccountName : a1.name;
           string acc2Name = CheckIfStringEqualsToTeacherNameInAnyLanguage(a2.name, true) ? ScriptLocalization.TeacherAccountName : a2.name;
           return acc1Name.CompareTo(acc2Name);
        } );

        return accounts;
	}
}
