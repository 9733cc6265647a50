// The start program: does the engine's part of a run and no more. It opens StartingScene, the first scene,
// with the game's persistent singletons, registers what the game's code looks up in the loading screen and
// the main menu, and runs the frame loop; the game does the rest.
// Settings come from the environment (EngineHost: ENGINE_DATA_DIR, ENGINE_CAMERA_DIR, ENGINE_RESOURCES_DIR,
// ENGINE_HOSTS); the server hosts default to the server stand-ins on 127.0.0.1:5001 (cloud), 5002 (licence), 5003 (updates).
// Usage: Player [seconds]   (runs until Application.Quit when no time is given)
using System;
using System.Globalization;
using System.IO;
using QuestModel;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public const string LicenceHost = "licence-server.example";

    public static void Main(string[] args)
    {
        Directory.CreateDirectory(EngineHost.CameraFolder);
        // The hosts the code names point at the server stand-ins on this machine unless ENGINE_HOSTS says otherwise.
        string[] hosts = { "portal.quest-cloud.example", LicenceHost, "updates.example" };
        for (int i = 0; i < hosts.Length; i++)
            if (!EngineHost.Hosts.ContainsKey(hosts[i]))
                EngineHost.Hosts[hosts[i]] = "http://127.0.0.1:" + (5001 + i);
        SceneManager.sceneLoaded += (scene, mode) => Debug.Log("Scene loaded: " + scene.name);
        SceneManager.sceneUnloaded += scene => Debug.Log("Scene unloaded: " + scene.name);
        OpenStartingScene();
        EngineHost.Run(args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : float.PositiveInfinity, 1f / 60, true);
    }

    /// <summary>Registers the written scenes (StartingScene is build scene 0) and opens StartingScene.</summary>
    public static void OpenStartingScene()
    {
        EngineHost.RegisterScene(LoadingSceneManager.STARTING_SCENE_NAME, BuildStartingScene);
        EngineHost.RegisterScene(LoadingSceneManager.LOADING_SCENE_NAME, BuildLoadingScreen);
        EngineHost.RegisterScene(LoadingSceneManager.MAIN_MENU_SCENE_NAME, BuildMainMenu);
        EngineHost.OpenScene(LoadingSceneManager.STARTING_SCENE_NAME);
    }

    // One object a persistent singleton, inspector fields from the shipped settings, in wake order.
    static void BuildStartingScene()
    {
        var config = Singleton<GameConfigManager>();
        config.GameConfig = Resources.Load<GameConfig>("GameConfig");
        config.LanguageConfig = Resources.Load<LanguagesConfig>("LanguagesConfig");
        config.BlockConfig = Resources.Load<BlockLocalizeConfig>("BlockLocalizeConfig");
        Singleton<LoadingSceneManager>();
        Singleton<Translator>();
        Singleton<PreferenceManager>();
        Singleton<ResultsManager>();
        Singleton<AccountsManager>();
        var music = Singleton<BackgroundAudio>();
        WithAudioSources(music, 2);
        // Blank placeholder clips: one per module of the shipped GameConfig, and for 5, which the world map's task popup plays.
        int modules = Math.Max(config.GameConfig.ModulesConfiguration.Length, 5);
        music.modulesBackgroundAudio = BlankClips(modules);
        music.modulesAmbienceAudio = BlankClips(modules);
        WithAudioSources(Singleton<GeneralAudio>(), 3);
        Singleton<ServiceContainer>().questEnvironmentRepository = Resources.Load<QuestEnvironmentRepository>("QuestEnvironmentRepository");
    }

    static T Singleton<T>() where T : AlvaLor.Singleton<T>
    {
        var singleton = new GameObject(typeof(T).Name).AddComponent<T>();
        singleton.IsPersistent = true;
        return singleton;
    }

    static void WithAudioSources(Component owner, int count)
    {
        for (int i = 0; i < count; i++)
            owner.gameObject.AddComponent<AudioSource>();
    }

    static AudioClip[] BlankClips(int count)
    {
        var clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
            clips[i] = new AudioClip { name = "Blank" };
        return clips;
    }

    static GameObject Child(string name, GameObject parent, bool active = true)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.SetActive(active);
        return child;
    }

    /// <summary>Only what the licence check and the opening of its popup look up: the canvas tagged "Canvas" with
    /// MainPanel/ActivateButton and its ActivateButtonController, the activation popup, and LicenceManager, built
    /// once: it outlives the menu for later scenes.</summary>
    public static void BuildMainMenu()
    {
        var canvas = new GameObject("Canvas", typeof(Canvas)) { tag = "Canvas" };
        var activateButton = Child("ActivateButton", Child("MainPanel", canvas));
        var activateController = activateButton.AddComponent<ActivateButtonController>();
        activateButton.AddComponent<Image>(); // with the Button, what the controller's disable and fade read
        activateButton.AddComponent<Button>().onClick.AddListener(activateController.ShowActivationPopup);

        var popup = Child("ActivationPopup", canvas, false).AddComponent<LicenceActivationPopupController>();
        popup.gameObject.AddComponent<CanvasGroup>();
        popup.Popup1 = Child("Popup1", popup.gameObject);
        popup.Popup2 = Child("Popup2", popup.gameObject);
        popup.Popup1MainText = Child("MainText", popup.Popup1).AddComponent<Text>();
        popup.Popup1AdditionalText = Child("AdditionalText", popup.Popup1).AddComponent<Text>();
        popup.ErrorText = Child("LicenceCodeErrorText", popup.gameObject).AddComponent<Text>();
        popup.OKText = Child("LicenceCodeOKText", popup.gameObject).AddComponent<Text>();
        popup.EduActivationBoxes = Child("EduBoxes", popup.gameObject);
        popup.HomeActivationBoxes = Child("HomeBoxes", popup.gameObject);
        popup.LabActivationBoxes = Child("LabBoxes", popup.gameObject);

        if (LicenceManager.instance != null)
            return;
        var licence = Singleton<LicenceManager>();
        licence.BlockModulesWhenNotActivated = true;
        licence.ActivationButton = activateButton;
    }

    // Only what LoadingSceneManager looks up there.
    static void BuildLoadingScreen()
    {
        var panel = new GameObject("Panel");
        panel.transform.SetParent(new GameObject("Canvas").transform);
        new GameObject("ARWarningText").AddComponent<Text>().transform.SetParent(panel.transform);
        new GameObject("ProgressBar").AddComponent<Image>().transform.SetParent(panel.transform);
    }
}
