/*
 * Keeps the editor scene's shared references as a singleton and switches the screen between menu
 * and editor by toggling two sets of objects. On wake it initializes the environment repository if
 * one is assigned, and either reuses the existing loading scene manager or adds one to this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using AlvaLor;
using SydaVikEditor;
using QuestModel;

public class DOJOManager : Singleton<DOJOManager>
{
    #region Holders and ScriptableObjects
    /// <summary>
    /// The requirements view reads the prefab for each block row from this configuration.
    /// </summary>
    public DOJOEditorConfiguration DOJOEditorConfiguration;
    public QuestEnvironmentRepository QuestEnvironmentRepository;
    public QuestEnvironment CurrentQuestSceneEnvironment;
    public Button ContinueButton;
    public List<GameObject> MenuItems;
    public List<GameObject> EditorItems;
    public DOJOEdytorView DOJOEditorView;
    public Vector2Int CurrentGridSize = Vector2Int.zero;
    #endregion
    public LoadingSceneManager LoadingSceneManager;
    #region Unity functions
    // Use this for initialization
    protected override void OnAwake()
    {
        base.OnAwake();
        if (QuestEnvironmentRepository != null)
        {
            QuestEnvironmentRepository.Initialize();
        }
        // Reusing the existing instance means only one loading scene manager is created.
        if (LoadingSceneManager.instance == null)
        {
            LoadingSceneManager = gameObject.AddComponent<LoadingSceneManager>();
        }
        else
        {
            LoadingSceneManager = LoadingSceneManager.instance;
        }
    }

    public new void Start()
    {
        base.Start();
    }
    void Update()
    {

    }
    #endregion
    

    #region UI Bindings
    /// <summary>
    /// Hides the continue button and menu objects and shows the editor objects; ComeBackToMenu does
    /// the reverse.
    /// </summary>
    public void ComeBackToEditor()
    {
        ContinueButton.gameObject.SetActive(false);
        MenuItems.ForEach(x =>
        {
            x.gameObject.SetActive(false);
        });
        EditorItems.ForEach(x =>
        {
            x.gameObject.SetActive(true);
        });
    }

    public void ComeBackToMenu()
    {
        ContinueButton.gameObject.SetActive(true);
        MenuItems.ForEach(x =>
        {
            x.gameObject.SetActive(true);
        });
        EditorItems.ForEach(x =>
        {
            x.gameObject.SetActive(false);
        });
    }

    public void ExitApplication()
    {
        Application.Quit();
    }
    #endregion
}
