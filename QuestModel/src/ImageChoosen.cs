/*
 * Themes a level screen by module. Init takes a module index from the active scene name and maps
 * it through the table for the current game version. It uses the index to set the camera colour,
 * the optional panel colour, the frame sprite and the character icon. The icon is loaded again
 * through localization on every language change, using the index Init last stored; until Init
 * runs, that index is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using I2.Loc;
using AlvaLor;

[ExecuteInEditMode()]
public class ImageChoosen : MonoBehaviour
{
    [Header("Game versions UI configurations")]
    public string[] frames;
    public string[] characters;
    public Color[] backgroundColor;

    [Header("GUI references")]
    public Image GuiFrame;
    public Image GuiBgColor;
    public Image GuiCharacterIcon;

    /// <summary>
    /// Each entry is a one-based module number for the zero-based position parsed from the scene
    /// name.
    /// </summary>
    [Header("Game versions mappings")] public int[] HomeMapping = new int[] { 1, 3, 4, 5, 6, 9, 7 };
    public int[] EduMapping = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
    public int[] LabMapping = new int[] { 11 };
    [Header("Default module number")]
    public int DefaultModuleNumber = 1;

    [Header("Camera reference")]
    public Camera mainCamera;

    private int moduleNumber;

    void Awake()
    {
        LocalizationManager.OnLocalizeEvent += SetupCharacter;
    }

    void OnDestroy()
    {
        LocalizationManager.OnLocalizeEvent -= SetupCharacter;
    }

    public void Init()
    {
        string sceneName = SceneManager.GetActiveScene().name;

        int number = DefaultModuleNumber - 1;

        if (sceneName.Contains("level"))
        {
            // Characters 1 and 2 of the scene name hold the module number. For example, "03" gives
            // index 2; HOME maps it to HomeMapping[2]=4, which is index 3, and EDU maps it to 3,
            // which is index 2. Positions past the end of a table stay unmapped.
            number = int.Parse(sceneName.Substring(1, 2));
            number -= 1;

            if (GameConfigManager.instance != null)
            {
                if (GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.EDU)
                {
                    if (number < EduMapping.Length)
                    {
                        number = EduMapping[number] - 1;
                    }
                }
                else if (GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.HOME)
                {
                    if (number < HomeMapping.Length)
                    {
                        number = HomeMapping[number] - 1;
                    }
                }
                else if (GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH)
                {
                    if (number < LabMapping.Length)
                    {
                        number = LabMapping[number] - 1;
                    }
                }
            }
        }

        moduleNumber = number;

        mainCamera.backgroundColor = backgroundColor[number];

        if (GuiBgColor != null)
        {
            GuiBgColor.color = backgroundColor[number];
        }

        GuiFrame.sprite = Resources.Load<Sprite>(frames[number]);

        SetupCharacter();
    }

    void SetupCharacter()
    {
        GuiCharacterIcon.sprite = Resources.Load<Sprite>(ScriptLocalization.Get(characters[moduleNumber]));
    }
}
