/*
 * Drives a tabbed compendium panel: tabs and content hold matching children, and the 1-based
 * currentTabNumber picks the pair that is highlighted and shown. Start shows the first pair unless
 * the game runs as LABYRINTH, OpenCompendiumTab swaps pairs, and OpenTutorial hands off to the
 * tagged Tutorial and hides this panel.
 */
using I2.Loc;

using UnityEngine;
using UnityEngine.UI;

public class Compendium : MonoBehaviour
{
    [Header("GUI references")]
    public GameObject tabs;
    public GameObject content;

    // Program must possess compendiums in Editor Inspector in order these compendiums to follow game version.
    public GameConfig.GameVersions CompendiumVersion;

    private int currentTabNumber = 1;
    private void Start()
    {
        if (AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion != GameConfig.GameVersions.LABYRINTH)
        {

            tabs.transform.GetChild(currentTabNumber - 1).GetComponent<Image>().color = new Color(0.965f, 0.882f, 0.48f);
            content.transform.GetChild(currentTabNumber - 1).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// number is 1-based and must run from 1 to the child count; the old pair is reset to white and
    /// hidden before the new one is lit and shown.
    /// </summary>
    public void OpenCompendiumTab(int number)
    {
        tabs.transform.GetChild(currentTabNumber - 1).GetComponent<Image>().color = new Color(1f, 1f, 1f);
        content.transform.GetChild(currentTabNumber - 1).gameObject.SetActive(false);
        currentTabNumber = number;
        tabs.transform.GetChild(currentTabNumber - 1).GetComponent<Image>().color = new Color(0.965f, 0.882f, 0.48f);
        content.transform.GetChild(currentTabNumber - 1).gameObject.SetActive(true);
    }

    public void OpenTutorial(string name)
    {
        GameObject go = GameObject.FindGameObjectWithTag("TutorialContainer");
        Tutorial script = go.GetComponent<Tutorial>();
        script.LoadTutorialByResName(name);
        gameObject.SetActive(false);
    }
}
