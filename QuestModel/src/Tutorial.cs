/*
 * Manages tutorial panels kept as children of this object. When not testing levels, Init shows the
 * first child whose preference is SHOW_TUTORIAL if no program exists yet, may load the video
 * tutorial once, and lights the exclamation mark when any tutorial exists. Panels loaded from
 * Resources are flagged for TutorialDestroyer, and the first child named Scene of a shown panel is
 * activated as its opening page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour
{
    public static int DONT_SHOW_TUTORIAL = 0;
    public static int SHOW_TUTORIAL = 1;

    public GameObject ExclMark;

    public void Init()
    {
        if (!TestAllLevels.isTesting)
        {
            if (Translator.instance != null && Translator.instance.Program == null)
            {
                ShowTutorial(true);
            }
            //show tutorial in level 1-1
            if (transform.childCount > 0)
            {
                // When tutorials are present on level m01level01, the video tutorial preference is
                // cleared so that the video will not load later.
                if (SceneManager.GetActiveScene().name == "m01level01")
                {
                    PreferenceManager.instance.SetAccountPref("VideoTutorial", DONT_SHOW_TUTORIAL);
                }
            }
            else
            {
                if (SceneManager.GetActiveScene().name != "WorldMap" && transform.childCount == 0 && PreferenceManager.instance.GetAccountPref("VideoTutorial") == SHOW_TUTORIAL)
                {
                    // Cleared before loading so the video appears only once per account. Because
                    // it is loaded as a child, childCount is no longer 0 at the check below.
                    PreferenceManager.instance.SetAccountPref("VideoTutorial", DONT_SHOW_TUTORIAL);
                    GameObject videoTutorial = LoadTutorialByResName("VideoTutorial");
                    // Overrides the true set in LoadTutorialByResName, so closing this video does
                    // not reopen the compendium.
                    videoTutorial.GetComponent<TutorialDestroyer>().LoadedFromCompendium = false;
                }
            }
            if (transform.childCount > 0)
            {
                ExclMark.SetActive(true);
            }
        }
    }

    public GameObject LoadTutorialByResName(string name)
    {
        GameObject loadedTutorial = Instantiate(Resources.Load<GameObject>(name));
        loadedTutorial.name = name;
        loadedTutorial.transform.SetParent(transform, false);
        loadedTutorial.transform.localPosition = Vector3.zero;
        loadedTutorial.GetComponent<TutorialDestroyer>().LoadedFromCompendium = true;
        loadedTutorial.SetActive(true);
        if (loadedTutorial.transform.childCount > 0 && loadedTutorial.transform.GetChild(0).name.StartsWith("Scene"))
        {
            loadedTutorial.transform.GetChild(0).gameObject.SetActive(true);
        }

        return loadedTutorial;
    }

    public void ShowTutorial(bool checkPlayerPrefs)
	{
        if (checkPlayerPrefs)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // Child names double as preference keys, and only the first child set to
                // SHOW_TUTORIAL is shown.
                bool showByPlayerPrefs = PreferenceManager.instance.GetAccountPref(transform.GetChild(i).name) == SHOW_TUTORIAL;

                if (showByPlayerPrefs)
                {
                    ShowTutorialByNumber(i);
                    break;
                }
            }
        }
        else {
            ShowTutorialByNumber(0);
        }
    }

    private void ShowTutorialByNumber(int index) {
        if (transform.childCount > index)
        {
            transform.GetChild(index).gameObject.SetActive(true);
            //show corresponding scene
            if (transform.GetChild(index).childCount > 0 && transform.GetChild(index).GetChild(0).name.StartsWith("Scene"))
            {
                transform.GetChild(index).GetChild(0).gameObject.SetActive(true);
            }
        }
    }
}
