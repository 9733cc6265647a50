/*
 * Keeps each account's game progress as per-module and per-level star results, stored in one
 * encrypted XML file per account under the persistent data path. ResultsManager picks the account
 * file (switchAccount, LoadResultsForAccount or CreateAccountProgressFile), holds the loaded
 * UserData in udata and the file in path, and SaveNewLevelResult writes back to that path, so one
 * of those must run first. The query methods read udata to decide which modules and levels are
 * unlocked and how many stars were earned. UserData handles the file format: it tries encrypted
 * XML, then plain XML, then a conversion from PlayerPrefs keys and an older progress file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using AlvaLor;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Progress of one module, written as XML attributes plus a LevelResults list; starCount is kept as
/// the running sum of its level results' stars by CreateProgressFile and SaveNewLevelResult.
/// </summary>
[System.Serializable]
public class ModuleResult
{
    [XmlAttribute("moduleNumber")]
    public int moduleNumber;

    [XmlAttribute("levelCount")]
    public int levelCount;

    [XmlAttribute("moduleCompleted")]
    public bool moduleCompleted;

    [XmlAttribute("starCount")]
    public int starCount;

    [XmlArray("LevelResults")]
    [XmlArrayItem("LevelResult")]
    public List<LevelResult> levelResults;

    /// <summary>
    /// Starts the module as not completed, with no stars and an empty level list; levels are added
    /// later.
    /// </summary>
    public ModuleResult(int moduleNumber, int levelCount)
    {
        this.moduleNumber = moduleNumber;
        this.levelCount = levelCount;
        this.moduleCompleted = false;
        this.starCount = 0;
        this.levelResults = new List<LevelResult>();
    }

    /// <summary>
    /// The parameterless constructor lets XmlSerializer create instances while reading, after which
    /// the fields are set from the attributes.
    /// </summary>
    public ModuleResult()
    {
        
    }
}

/// <summary>
/// One stored result for a level; ResultsManager matches levelName by string equality and parses
/// fixed character positions of it for the module and level numbers.
/// </summary>
[System.Serializable]
public class LevelResult
{
    [XmlAttribute("sceneIndex")]
    public int sceneIndex;
    
    [XmlAttribute("levelName")]
    public string levelName;

    [XmlAttribute("date")]
    public string date;

    [XmlAttribute("solution")]
    public string solution;

    [XmlAttribute("markersCount")]
    public int markersCount;

    [XmlAttribute("markersLineCount")]
    public int markersLineCount;

    [XmlAttribute("starCount")]
    public int starCount;

    public LevelResult(int sceneIndex, string levelName, string date, string solution, int markersCount, int markersLineCount, int starCount)
    {
        this.sceneIndex = sceneIndex;
        this.levelName = levelName;
        this.date = date;
        this.solution = solution;
        this.markersCount = markersCount;
        this.markersLineCount = markersLineCount;
        this.starCount = starCount;
    }

    public LevelResult()
    {
        
    }

}

public class ResultsManager : Singleton<ResultsManager>
{
    /// <summary>
    /// File the current account's UserData is saved to; set by the account methods and reused by
    /// SaveNewLevelResult.
    /// </summary>
    private string path = string.Empty;
    private string rootFolder = string.Empty;
    public string currentAccountName;

    [Header("User data")]
    public UserData udata;
    
    [Header("Modules configuration - levels count per module")]
    public int[] LevelCountInModules;

    //only teacher has this flag on. Mode depends on choosen account
    private bool teacherMode;
    /// <summary>
    /// Only LoadResultsForAccount sets this, copying udata.teacherUser; switchAccount and
    /// CreateProgressFile leave it as it was.
    /// </summary>
    public bool TeacherMode
    {
        get { return teacherMode; }
        private set { teacherMode = value; }
    }


#region system methods

    override protected void OnAwake()
    {
        base.OnAwake();
        rootFolder = UnityEngine.Application.persistentDataPath;

        // Each module's level count is the length of its configured entry array, e.g. modules with
        // 12 and 8 entries give [12, 8]; index 0 is module 1.
        List<int> modules = new List<int>();
        for (var i = 0; i < GameConfigManager.instance.GameConfig.ModulesConfiguration.Length; i++)
        {
            modules.Add(GameConfigManager.instance.GameConfig.ModulesConfiguration[i].module.Length);
        }
        LevelCountInModules = modules.ToArray();


    }

#endregion

   

#region initiation methods

    public void switchAccount(string name)
    {
        currentAccountName = name;
        // Builds the file name from the account name itself, unlike the other account methods,
        // which use the file stored for the account.
        path = Path.Combine(this.rootFolder, name+".xml");
        udata = UserData.Load(path, name);
    }

    public void LoadResultsForAccount(string accountName)
    {
        // List.Find returns null when no account has this name, so the .file access then throws
        // NullReferenceException.
        path = Path.Combine(this.rootFolder, AccountsManager.instance.accounts.accounts.Find(item => item.name == accountName).file);
        udata = UserData.Load(path, accountName);
        
        teacherMode = udata.teacherUser;
        currentAccountName = accountName;
    }

    public void CreateAccountProgressFile(string accountName, int modules)
    {
        path = Path.Combine(this.rootFolder, AccountsManager.instance.accounts.accounts.Find(item => item.name == accountName).file);

        //teacher has all beta modules opened and all levels with 3 stars, other accounts have 0
        if (AccountsManager.instance.CheckIfStringEqualsToTeacherNameInAnyLanguage(accountName, true))
        {
            // With 10, CreateProgressFile fills at most the first 10 configured modules, because
            // it fills only modules whose index is below this count.
            CreateProgressFile(accountName, 10, true);
        }
        else
        {
            CreateProgressFile(accountName, modules, false);
        }
    }

    private void CreateProgressFile(string accountName, int modules, bool allstars)
    {
        path = Path.Combine(this.rootFolder, AccountsManager.instance.accounts.accounts.Find(item => item.name == accountName).file);

        udata = new UserData();
        udata.CreateEmptyUserData();

        if (AccountsManager.instance.CheckIfStringEqualsToTeacherNameInAnyLanguage(accountName, true))
        {
            udata.teacherUser = true;
        }

                
        // Build indices are handed out in order across all filled levels. Example:
        // LevelCountInModules [5, 4, 6] with modules 2 gives module 1 scenes 3 to 7 and module 2
        // scenes 8 to 11, while module 3 gets no levels and stays not completed.
        int sceneIndex = 3; //build index of first level
        for (int i = 0; i < LevelCountInModules.Length; i++)
        {
            ModuleResult moduleResult = new ModuleResult(i + 1, LevelCountInModules[i]);
            if (i < modules)
            {
                for (int j = 0; j < moduleResult.levelCount; j++)
                {
                    // With allstars each level gets 3 stars, so module 1 in the example above
                    // totals 15.
                    int tempAllStars = allstars ? 3 : 0;

                    LevelResult lr = new LevelResult(sceneIndex, Utils.GetSceneName(i + 1, j + 1),
                        System.DateTime.Now.ToString(), "solution", 0, 0, tempAllStars);
                    moduleResult.levelResults.Add(lr);
                    moduleResult.starCount += lr.starCount;
                    sceneIndex++;
                }
                moduleResult.moduleCompleted = true;
            }
            else
            {
                moduleResult.moduleCompleted = false;
            }
            // Every configured module gets an entry, filled or not, so later lookups by
            // moduleNumber find one.
            udata.gameProgress.moduleResults.Add(moduleResult);
        }

        // Overwrites the account file with the freshly built progress now held in udata.
        udata.Save(path);
    }

    public void ResetProgressForAccount(string accountName)
    {
        Debug.Log("Reseting progress for account: " + accountName);
        string path = Path.Combine(this.rootFolder,
            AccountsManager.instance.accounts.accounts.Find(item => item.name == accountName).file);

        // Zero modules makes every module entry empty and not completed, and the teacher flag
        // still follows the account name; the save below writes the same data to the same file
        // again.
        CreateProgressFile(accountName, 0, false);
        udata.Save(path);
    }

    #endregion

#region get methods

    //method created to get star count for module info
    public List<int> GetLevelResultsForModuleNumber(int moduleNumber)
    {
        // Stars come in the list's stored order, which SaveNewLevelResult changes by moving
        // improved results to the end, padded with zeros up to levelCount; e.g. levelCount 5 with
        // results 3 and 1 gives [3, 1, 0, 0, 0]. An unknown module number throws
        // NullReferenceException.
        List<int> stars = new List<int>();

        ModuleResult tempModulesResult = udata.gameProgress.moduleResults.Find(item => item.moduleNumber == moduleNumber);
        foreach (var levelRes in tempModulesResult.levelResults)
        {
            stars.Add(levelRes.starCount);
        }

        while (stars.Count < tempModulesResult.levelCount)
        {
            stars.Add(0);
        }

        return stars;

    }

    public int GetStarCountForLevel(string levelName)
    {
        // Characters at index 1 and 2 of the name parse as the module number; int.Parse throws if
        // they are not digits, and a module with no entry makes the loop throw.
        int moduleNumber = int.Parse(levelName.Substring(1, 2));

        ModuleResult tempModulesResult = udata.gameProgress.moduleResults.Find(item => item.moduleNumber == moduleNumber);

        foreach (var level in tempModulesResult.levelResults)
        {
            if (level.levelName == levelName)
            {
                return level.starCount;
            }
        }

        //return 0 stars as default when not final level was passed
        return 0;

    }



    // =========================================================================================
    //Methods used for player access configuration.
    //=========================================================================================

    /// <summary>
    /// Checks if particular module is active for current account
    /// </summary>
    /// <param name="moduleNumber"></param>
    /// <returns></returns>
    public bool IsModuleActive(int moduleNumber)
    {
        // Module 1 is always active because the loop is empty; module 3 needs modules 1 and 2
        // completed, and a missing module entry throws.
        for (var i = 1; i < moduleNumber; i++)
        {
            if (!udata.gameProgress.moduleResults.Find(item => item.moduleNumber == i).moduleCompleted)
            {
                return false;
            }
        }

        return true;
    }

    public bool IsLastActiveModule(int moduleNumber)
    {
        ModuleResult previous = udata.gameProgress.moduleResults.Find(item => item.moduleNumber == (moduleNumber - 1));
        ModuleResult current = udata.gameProgress.moduleResults.Find(item => item.moduleNumber == moduleNumber);


        // Module 1 has no previous entry, so it is handled first and counts as the last active
        // module while it is not completed.
        if (moduleNumber == 1 && current.moduleCompleted == false)
        {
            return true;
        }

        // For later modules, the current one is the frontier when the previous one is completed
        // and it is not; a missing entry on either side gives false.
        if (previous != null && current != null)
        {
            if (previous.moduleCompleted && current.moduleCompleted == false)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsModuleFinished(int moduleNumber)
    {
        ModuleResult current = udata.gameProgress.moduleResults.Find(item => item.moduleNumber == moduleNumber);
        return current.moduleCompleted;
    }

    public bool IsFullFinished(int moduleNumber)
    {
        ModuleResult current = udata.gameProgress.moduleResults.Find(item => item.moduleNumber == moduleNumber);
        // Full finish needs three stars on every level, e.g. 6 levels need 18 stars.
        return current.moduleCompleted && current.starCount == (current.levelCount * 3);

    }

    /// <summary>
    /// Checks if single level is active for current account
    /// </summary>
    /// <param name="levelName"></param>
    /// <returns></returns>
    public bool IsLevelActive(string levelName)
    {
        // Level number comes from characters 8 to 9 and module number from characters 1 to 2; both
        // index the configuration, which holds for each level a string of prerequisite level
        // names.
        int levelNumber = int.Parse(levelName.Substring(8, 2));
        int moduleNumber = int.Parse(levelName.Substring(1, 2));

        string checkLevels = GameConfigManager.instance.GameConfig.ModulesConfiguration[moduleNumber - 1].module[levelNumber - 1];

        // An empty entry means the level has no prerequisites and is always active.
        if (checkLevels == string.Empty)
        {
            return true;
        }
        else
        {
            // Every semicolon-separated name must already have a result in its own module, and the
            // first missing one returns false at once.
            string[] searchedLevels = checkLevels.Split(';');

            foreach (var searchedLevel in searchedLevels)
            {
                int tempLevelNumber = int.Parse(searchedLevel.Substring(8, 2));
                int tempModuleNumber = int.Parse(searchedLevel.Substring(1, 2));
                // The name is rebuilt from its first eight characters and the parsed number
                // written with two digits, so a number 7 is matched as 07.
                string levelPrefix = searchedLevel.Substring(0, 8);
                ModuleResult module =
                    udata.gameProgress.moduleResults.Find(item => item.moduleNumber == tempModuleNumber);

                //custom level is inside a module but is bigger than all levels in this module
                if (tempLevelNumber > module.levelCount)
                {
                    Debug.LogWarning("Level number is bigger than level count in module " + tempModuleNumber);
                    return false;
                }

                if (module.levelResults.Find(item =>
                        item.levelName == levelPrefix + tempLevelNumber.ToString("D2")) == null)
                {
                    return false;
                }
            }
            return true;
        }
    }

#endregion

    //just a simple save method, no checks on prev level results
    public void SaveNewLevelResult(LevelResult levelResult)
    {
        int moduleNumber = int.Parse (levelResult.levelName.Substring(1, 2));

        int levelNumber = int.Parse(levelResult.levelName.Substring(8, 2));


        // Runs only while teacher mode is on and this manager's account differs from the one
        // AccountsManager holds as current.
        if (teacherMode && currentAccountName != AccountsManager.instance.currentAccountName)
        {
            //this is a teacher with changed account, let's jump to previously locked level to show that teacher has access to them
            Debug.Log("Results Manager Teacher Mode settings previous results for account " + currentAccountName);

            for (var i = 1; i <= LevelCountInModules.Length; i++)
            {
                ModuleResult result = udata.gameProgress.moduleResults.Find(item => item.moduleNumber == i);
                for (var j = 1; j <= LevelCountInModules[i - 1]; j++)
                {
                    // Targets every level before the saved one: all levels of earlier modules and
                    // lower-numbered levels of the same module. Example: saving module 2 level 3
                    // backfills all of module 1 and levels 1 and 2 of module 2.
                    if (i < moduleNumber || (i == moduleNumber && j < levelNumber))
                    {
                        {
                            string levelName = Utils.GetSceneName(i, j);
                            LevelResult prevLevelResult =
                                result.levelResults.Find(item => item.levelName == levelName);

                            // Only missing levels get a zero-star placeholder carrying the current
                            // scene's build index, so module star totals do not change.
                            if (prevLevelResult == null)
                            {
                                prevLevelResult = new LevelResult(SceneManager.GetActiveScene().buildIndex, levelName,
                                    System.DateTime.Now.ToString(), string.Empty, 0,
                                    0, 0);
                                result.levelResults.Add(prevLevelResult);
                                // A module is marked completed here only when its last level was
                                // one of the missing ones; with the range above, only earlier
                                // modules can reach this.
                                if (j == LevelCountInModules[i - 1])
                                {
                                    result.moduleCompleted = true;
                                }
                            }
                        }
                    }
                }
            }
        }


        ModuleResult tempModulesResult =
            udata.gameProgress.moduleResults.Find(item => item.moduleNumber == moduleNumber);

        LevelResult tempLevelResult = null;
        // If the name appears more than once, the last match is used.
        foreach (LevelResult lr in tempModulesResult.levelResults)
        {
            if (lr.levelName == levelResult.levelName)
            {
                tempLevelResult = lr;
            }
        }

        if (tempLevelResult != null)
        {
            //here we have prev result
            if (tempLevelResult.starCount < levelResult.starCount)
            {
                tempModulesResult.levelResults.Remove(tempLevelResult);
                tempModulesResult.levelResults.Add(levelResult);

                tempModulesResult.starCount += levelResult.starCount - tempLevelResult.starCount;
            }
        }
        else
        {
            //this is first try, results can't be worse than that
            tempModulesResult.levelResults.Add(levelResult);
            // The module counts as completed once it holds as many results as its levelCount, e.g.
            // the sixth distinct result of a 6-level module.
            tempModulesResult.starCount += levelResult.starCount;
            tempModulesResult.moduleCompleted =
                (tempModulesResult.levelResults.Count == tempModulesResult.levelCount) == true ? true : false;
        }


        // Saves even when nothing changed, to the path chosen by the last account method.
        udata.Save(path);
    }
}


/// <summary>
/// Root of the account file; only the three public instance fields are written, and the static
/// members are not.
/// </summary>
[System.Serializable]
[XmlRoot("UserData")]
public class UserData
{
		#region Fields

		[XmlArray("UserPreferences")]
		[XmlArrayItem("Preference")]
		public List<UserPreference> userPrefs = new List<UserPreference>();

		[XmlElement("GameProgress")]
		public GameProgress gameProgress;

		[XmlElement("TeacherAccount")]
		public bool teacherUser;

		/// <summary>
		/// Names of per-account preferences: FillUserPrefsWithDefaultValues creates one preference
		/// per name, and ConvertFromOldSystem reads each as a PlayerPrefs int under accountName +
		/// "_" + key.
		/// </summary>
		[XmlIgnore]
		public static readonly List<string> userRegistryKeys = new List<string>(new []
			{
				"ActivateTutorial",
				"BeaverMoveTutorial",
				"BeaverPushTutorial",
				"BeaverStepAndMoveTutorial",
				"BeaverTurnTutorial",
				"BeaverTutorial",
				"DrawTutorial",
				"ElseIfTutorial",
				"ElseTutorial",
				"FunctionsTutorial",
				"IfTutorial",
				"JumpTutorial",
				"MakePhotoTutorial",
				"MathTutorial",
				"MoveBackTutorial",
				"NestedLoopsTutorial",
				"NumbersTutorial",
				"PickTutorial",
				"RepeatNotAllTutorial",
				"RepeatTutorial",
				"RepeatUntilDifferentConditionTutorial",
				"RepeatUntilTutorial",
				"TurnTutorial",
				"VariablesTutorial",
				"WoodenLogTutorial",
				"VideoTutorial",
				"LabMakePhotoTutorial",
				"LabMoveTutorial",
				"LabNumbersTutorial",
				"LabTurnTutorial",
				"LabExitTutorial",
				"LabMoveBackTutorial",
				"LabTeleportTutorial",
				"LabTeleportAndTurnTutorial",
				"LabMultiTeleportsTutorial",
				"LabPickTutorial",
				"LabLoopTutorial",
				"LabVideoTutorial",
				"IntroPlayed",
				"ScanButtonsPositionsIndex"
			});

		/// <summary>
		/// Shared algorithm instance used with the static Key and IV for both encryption and
		/// decryption, so files written by Save can be read by Load.
		/// </summary>
		[XmlIgnore]
		private static readonly System.Security.Cryptography.RijndaelManaged RMCrypto = new System.Security.Cryptography.RijndaelManaged();
		
		[XmlIgnore]
		private static readonly byte[] Key = System.Text.Encoding.ASCII.GetBytes("KEY_PLACEHOLDER!");

		[XmlIgnore]
		private static readonly byte[] IV  = System.Text.Encoding.ASCII.GetBytes("IV_PLACEHOLDER!!");

		#endregion


		#region Methods


		public void CreateEmptyUserData()
		{
				// Defaults must be filled first so the VideoTutorial preference exists for Find;
				// new accounts then start with that tutorial set to not shown.
				FillUserPrefsWithDefaultValues(this);
				userPrefs.Find(x => x.key == "VideoTutorial").value = Tutorial.DONT_SHOW_TUTORIAL;
				gameProgress = new GameProgress();
				teacherUser = false;
		}

		public static UserData Load(string path, string accountName)
		{
				// Tries three formats in order: encrypted XML, plain XML, then the older format
				// handled by ConvertFromOldSystem.
				try
				{
						return DecryptAndDeserialize(path, RMCrypto);
				}
				catch (Exception xe) when (xe is XmlException || xe is InvalidOperationException)
				{
						// Convert from standard XML to encrypted XML
						try 
						{
								// Reached when the decrypted content is not valid XML; a plain XML
								// file is returned as read and becomes encrypted only when Save
								// writes it later.
								XmlSerializer ser = new XmlSerializer(typeof(UserData));
								Encoding       encoding = Encoding.GetEncoding("UTF-8");
								using (StreamReader sr = new StreamReader(path, encoding))
								using (XmlReader reader = XmlReader.Create(sr, CreateSafeReaderSettings()))
								{
										return ser.Deserialize(reader) as UserData;
								} 
						}
						catch (InvalidOperationException ioe)
						{
								// Convert from old system to this one
								return ConvertFromOldSystem(path, accountName);
						}
				}
				catch (InvalidOperationException ioe)
				{
						// Convert from old system to this one
						return ConvertFromOldSystem(path, accountName);
				}
		}

		private static UserData ConvertFromOldSystem(string path, string accountName)
		{
				// Any earlier backup is removed first because File.Copy throws when the target
				// file exists.
				if(System.IO.File.Exists(path + ".backup"))
				{
					System.IO.File.Delete(path + ".backup");
				}

				// Copy old account file to a backup file
				System.IO.File.Copy(path, path + ".backup");
				
				// Delete keys
				if (PlayerPrefs.HasKey("keys")){
						PlayerPrefs.DeleteKey("keys");
				}

				UserData result = new UserData();
				
				FillUserPrefsWithDefaultValues(result);
				foreach (string key in userRegistryKeys)
				{
						// Each stored value is moved into the matching preference, which exists
						// because defaults were filled first, and then deleted from PlayerPrefs;
						// keys never stored keep their default.
						string playerPrefKey = accountName + "_" + key;
						if (PlayerPrefs.HasKey(playerPrefKey))
						{
								result.userPrefs.Find(item => item.key == key).value = PlayerPrefs.GetInt(playerPrefKey);
								PlayerPrefs.DeleteKey(playerPrefKey);
						}
				}
				// Writes the PlayerPrefs deletions to disk.
				PlayerPrefs.Save();
				result.gameProgress = GameProgress.Load(path);
				// Teacher status comes from comparing the account name with the localized teacher
				// account name.
				result.teacherUser = accountName == I2.Loc.ScriptLocalization.TeacherAccountName ? true : false;
				
				// Overwrites the old file in the encrypted format, so later loads succeed on the
				// first attempt; the original remains in the .backup copy.
				result.Save(path);

		    return result;
		}

		private static void FillUserPrefsWithDefaultValues(UserData udata)
		{
				udata.userPrefs = new List<UserPreference>();
				foreach (string key in userRegistryKeys)
				{
						// Keys containing "Tutorial" start as SHOW_TUTORIAL; the other two,
						// IntroPlayed and ScanButtonsPositionsIndex, start at 0.
						udata.userPrefs.Add(new UserPreference(key, key.Contains("Tutorial") ? Tutorial.SHOW_TUTORIAL : 0));
				}
		}

		private static XmlReaderSettings CreateSafeReaderSettings()
		{
				XmlReaderSettings settings = new XmlReaderSettings();
				// A document with a DTD makes the reader throw XmlException, which Load treats as
				// a format mismatch, and no external resources are resolved.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				return settings;
		}

		/// <summary>
		/// Writes an instance of the user data to a file
		/// </summary>
		/// <param name="path">File path</param>
		/// 
		public void Save(string path)
		{
				// The key bytes come from the static Key and IV fields; the argument only supplies
				// the algorithm.
				EncryptAndSerialize(path, RMCrypto);
		}
			
		public void EncryptAndSerialize(string filename, System.Security.Cryptography.SymmetricAlgorithm key)
		{
				// FileMode.Create truncates an existing file, and disposing the CryptoStream
				// writes the final padded block, so the file is complete only after the using
				// blocks end.
				using (FileStream   fStream = System.IO.File.Open(filename, System.IO.FileMode.Create))
				using (CryptoStream sStream = new CryptoStream(fStream, key.CreateEncryptor(Key, IV), CryptoStreamMode.Write))
				{
						XmlSerializer serializer = new XmlSerializer(typeof(UserData));

						serializer.Serialize(sStream, this);
				}

		}

		public static UserData DecryptAndDeserialize(string filename, System.Security.Cryptography.SymmetricAlgorithm key)
		{
				using (FileStream   fStream = System.IO.File.Open(filename, System.IO.FileMode.Open))
				using (CryptoStream sStream = new CryptoStream(fStream, key.CreateDecryptor(Key, IV), CryptoStreamMode.Read))
				using (XmlReader    reader  = XmlReader.Create(sStream, CreateSafeReaderSettings()))
				{
						// XmlSerializer reports bad content as InvalidOperationException, which
						// Load catches to try the other formats.
						XmlSerializer serializer = new XmlSerializer(typeof(UserData));

						return serializer.Deserialize(reader) as UserData;
				}
		}


		#endregion

		#region Nested types

		/// <summary>
		/// One key and integer value pair, written as child elements of a Preference element.
		/// </summary>
		[System.Serializable]
		public class UserPreference
		{
				public string key;
				public int    value;

				private UserPreference()
				{
				}

				public UserPreference(string key, int value)
				{
						this.key = key;
						this.value = value;
				}
		}

		#endregion
}
