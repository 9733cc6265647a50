/*
 * Switches scenes through a loading screen. Each Load method starts two coroutines:
 * ShowLoadingScreen loads LoadingScreen alone, fills its warning text and waits the delay;
 * LoadScenes waits for that, then loads each requested scene additively. The per-scene coroutines
 * all add to the shared loadingProgress, and at 1 the first listed scene is made active and the
 * loading screen unloaded. isSceneLoading drops LoadMap, LoadQuest and LoadQuestEditor calls while
 * such a load runs; the other Load methods do not check it. currentQuest and questBackToEditor are
 * static, so they keep their values across the change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using AlvaLor;

public class LoadingSceneManager : Singleton<LoadingSceneManager>
{
    /// <summary>
    /// True when a quest is loaded from QuestEditor, false from MainMenu; other scenes leave it
    /// unchanged.
    /// </summary>
    public static bool questBackToEditor;

    private Text progressText;
    private Text arWarningText;
    private Image progressBar;

    public const string STARTING_SCENE_NAME = "StartingScene";
    public const string MAIN_MENU_SCENE_NAME = "MainMenu";
    public const string WORLD_MAP_SCENE_NAME = "WorldMap";
    public const string LEVEL_UI_SCENE_NAME = "LevelUI";
    public const string INTRO_SCENE_NAME = "Intro";
    public const string OUTRO_SCENE_NAME = "Outro";
    public const string LOADING_SCENE_NAME = "LoadingScreen";

    private float numberOfScenes;
    /// <summary>
    /// Sum of all per-scene progress shares; LoadScenes proceeds once it reaches 1.
    /// </summary>
    private float loadingProgress;
    private bool isSceneLoading = false;
    /// <summary>
    /// Set by ShowLoadingScreen after its delay; LoadScenes waits on it.
    /// </summary>
    private bool isLoadingFinished;

    public string ScenePathEDU = "ProgrammingGame/Scenes/EDU/";

    public string ScenePathHOME = "ProgrammingGame/Scenes/HOME/";
    public string ScenePathLABYRINTH = "ProgrammingGame/Scenes/LABYRINTH/";
    public string ScenePathDOJO = "ProgrammingGame/Scenes/DOJO/";

    private string scenesPath = string.Empty;

    public static QuestModel.Quest currentQuest = null;

    public float StartingDelay = 5f; // seconds

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    protected override void OnStart()
    {
        base.OnStart();

        // On start-up, the main menu loads after StartingDelay seconds on the loading screen.
        if (SceneManager.GetActiveScene().name.Equals(STARTING_SCENE_NAME))
        {
                LoadMainMenu(StartingDelay);
        }
    }

    public void LoadWorldMap()
    {
        StartCoroutine(ShowLoadingScreen(0f));
        string[] scenes = new string[] { WORLD_MAP_SCENE_NAME };
        StartCoroutine(LoadScenes(scenes));
    }

    public void LoadMainMenu(float delay)
    {
        StartCoroutine(ShowLoadingScreen(delay));
        string[] scenes = new string[] { MAIN_MENU_SCENE_NAME };
        StartCoroutine(LoadScenes(scenes));
    }

    public void LoadIntro()
    {
        StartCoroutine(ShowLoadingScreen(0f));
        string[] scenes = new string[] { INTRO_SCENE_NAME };
        StartCoroutine(LoadScenes(scenes));
    }

    public void LoadOutro()
    {
        StartCoroutine(ShowLoadingScreen(0f));
        string[] scenes = new string[] { OUTRO_SCENE_NAME };
        StartCoroutine(LoadScenes(scenes));
    }

    public void LoadMap(string scene)
    {
        if (isSceneLoading)
            return;

        isSceneLoading = true;

        StartCoroutine(ShowLoadingScreen(0f));
        string[] scenes = new string[] { scene, LEVEL_UI_SCENE_NAME };
        StartCoroutine(LoadScenes(scenes));
    }

    public void LoadQuest(QuestModel.Quest quest)
    {
        if (SceneManager.GetActiveScene().name == MAIN_MENU_SCENE_NAME)
        {
            questBackToEditor = false;
        }

        if (SceneManager.GetActiveScene().name == "QuestEditor")
        {
            questBackToEditor = true;
        }

        // The editor flag above is set even when this call is then dropped as busy.
        if (isSceneLoading)
            return;

        currentQuest = quest;

        isSceneLoading = true;

        StartCoroutine(ShowLoadingScreen(0f));
        string[] scenes = new string[] { "QuestScene" };
        StartCoroutine(LoadScenes(scenes));
    }

    public void LoadQuestEditor(QuestModel.Quest quest = null)
    {
        if (isSceneLoading)
            return;

        currentQuest = quest;

        isSceneLoading = true;

        StartCoroutine(ShowLoadingScreen(0f));
        string[] scenes = new string[] { "QuestEditor" };
        StartCoroutine(LoadScenes(scenes));
    }

    IEnumerator ShowLoadingScreen(float delay)
    {
        // Reset first so LoadScenes waits for this screen, not a flag left by the previous load.
        isLoadingFinished = false;
        loadingProgress = 0f;

        SceneManager.LoadScene(LOADING_SCENE_NAME, LoadSceneMode.Single);
        // A Single-mode load completes on the next frame, so one frame passes before the scene is
        // made active.
        yield return null;
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(LOADING_SCENE_NAME));

        arWarningText = GameObject.Find("Canvas/Panel/ARWarningText").GetComponent<Text>();
        progressBar = GameObject.Find("Canvas/Panel/ProgressBar").GetComponent<Image>();

        // If the localized text or config lookup throws, the warning is left empty.
        try
        {
            arWarningText.text = I2.Loc.ScriptLocalization.LoadingScreen.ARWarning2 + " " + (AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.EDU ? I2.Loc.ScriptLocalization.LoadingScreen.ARWarning1Edu : I2.Loc.ScriptLocalization.LoadingScreen.ARWarning1);
        }
        catch
        {
            arWarningText.text = string.Empty;
        }

        // Holds the screen at least this long before loading starts, e.g. 5 seconds at start-up.
        yield return new WaitForSeconds(delay);
        isLoadingFinished = true;
    }

    IEnumerator LoadScenes(string[] scenes)
    {
        // Taken before the additive loads so this scene can be unloaded afterwards.
        Scene loadScreenScene = SceneManager.GetSceneByName(LOADING_SCENE_NAME);

        //wait until loading screen is displayed
        yield return new WaitUntil(() => {
            return isLoadingFinished;
        });

        numberOfScenes = scenes.Length;

        // All loads start together and run concurrently.
        for (int i = 0; i < numberOfScenes; i++)
        {
            StartCoroutine(LoadSceneCoroutine(scenes[i]));
        }

        yield return new WaitUntil(() => {
            return loadingProgress >= 1f;
        });

        // The first scene listed stays active: a level's scripts read the level from its name, not LevelUI's.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(scenes[0]));
        SceneManager.UnloadSceneAsync(loadScreenScene);
        isSceneLoading = false;
    }

    IEnumerator LoadSceneCoroutine(string scene)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);

        float previousProgress = 0f;

        while (!async.isDone)
        {
            // Each scene is worth up to 1/numberOfScenes, and only the change since last frame is
            // added; with two scenes at 0.5, 0.25 is counted.
            float currentProgress = async.progress / numberOfScenes;
            loadingProgress += (currentProgress - previousProgress);
            previousProgress = currentProgress;

            progressBar.fillAmount = loadingProgress;
            // Yielding a plain value waits one frame.
            yield return async.isDone;
        }

        // Each scene is made active as it finishes, so with several the first listed is the first made
        // active after the loading screen.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(scene));
        // Tops this scene up to 0.9/numberOfScenes, then adds a flat 0.1, so n finished scenes
        // give 0.9 + 0.1n, at least 1.
        loadingProgress += (0.9f / numberOfScenes - previousProgress);
        loadingProgress += 0.1f;

        yield return null;
    }
}
