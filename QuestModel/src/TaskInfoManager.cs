/*
 * Writes the current task label, built from numbers parsed out of the active scene's name, into a
 * Text; Init is subscribed to localization changes in Awake and removed in OnDestroy so the label
 * is rebuilt in each new language.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using UnityEngine.SceneManagement;

public class TaskInfoManager : MonoBehaviour
{
    public Text text;

    void Awake()
    {
	    LocalizationManager.OnLocalizeEvent += Init;
    }

    void OnDestroy()
    {
        LocalizationManager.OnLocalizeEvent -= Init;
    }

    public void Init()
    {
        var nameWorld = SceneManager.GetActiveScene().name;

        // The scene name must hold a two-digit module number at characters 1–2 and a task number
        // at 8–9; e.g. "03" and "12" there give module 3, task 12, and int.Parse throws on
        // anything else.
        int moduleNo = int.Parse(nameWorld.Substring(1, 2));
        int taskNo = int.Parse(nameWorld.Substring(8, 2));

        if(GameConfigManager.instance != null)
        {
            if(GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH)
            {
                if(moduleNo == 2)
                {
                    // In LABYRINTH, module 2 scenes leave the text untouched.
                    return;
                }
            }
        }

        if (GameConfigManager.instance != null && GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.EDU)
        {
            text.text = ScriptLocalization.Map.ModuleNumber2.Replace("{moduleNo}", moduleNo.ToString()) + " "
                + ScriptLocalization.Map.TaskNumber2.Replace("{taskNo}", taskNo.ToString());
        }
        else
        {
            text.text = ScriptLocalization.Map.TaskNumber2.Replace("{taskNo}", taskNo.ToString());
        }
    }
}
