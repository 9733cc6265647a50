/*
 * Drives one level button on the map. On enable it builds the level's scene name from its module
 * and level numbers, wires the click, and shows the lock state and earned stars from
 * ResultsManager. A click plays a sound, hides the button's grandparent panel, and then either
 * loads the level or, if the licence refuses it, shows the activation popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AlvaLor;

public class LevelButton : MonoBehaviour, System.IComparable<LevelButton>
{
    [Header("GUI references")]
    public Sprite inactiveLevel;
    public Sprite activeMap;
    public Sprite winMap;
    public Button Button;
    public Image LevelButtonImage;

    [Header("Config")]
    string levelName;
    public int moduleNumber;
    public int levelNumber;

    void OnEnable()
    {
        levelName = Utils.GetSceneName(moduleNumber, levelNumber);

        // Listeners run in the order they were added, so the panel is hidden before the level load
        // or the popup starts.
        Button.onClick.AddListener(() => { AlvaLor.Singleton<GeneralAudio>.instance.PlayButtonPop();});
        Button.onClick.AddListener(() => { transform.parent.parent.gameObject.SetActive(false); });
        Button.onClick.AddListener(() => { CheckLicenceAndOpenTask(); });

        if (!ResultsManager.instance.IsLevelActive(levelName))
        {
            LevelButtonImage.sprite = inactiveLevel;
            Button.interactable = false;
            setActiveStars(0);
        }
        else
        {
            Button.interactable = true;
            int starCount = ResultsManager.instance.GetStarCountForLevel(levelName);
            setActiveStars(starCount);
            // Three stars show the win sprite; one or two stars and zero stars all show the active
            // map sprite.
            if (starCount == 3)
            {
                LevelButtonImage.sprite = winMap;
            }
            else if (starCount > 0)
            {
                LevelButtonImage.sprite = activeMap;
            }
            else
            {
                LevelButtonImage.sprite = activeMap;
            }
        }
    }

    void CheckLicenceAndOpenTask()
    {
        if (LicenceManager.instance.AllowOpenModuleOrLevel(moduleNumber, levelNumber))
        {
            LoadLevelByName();
        }
        else
        {
            LicenceManager.instance.ShowActivationPopup("LevelButton", moduleNumber, levelNumber);
        }
    }

    void LoadLevelByName()
    {
        if (levelName != null && levelName != string.Empty)
        {
            AlvaLor.Singleton<LoadingSceneManager>.instance.LoadMap(levelName);
            BackgroundAudio.instance.EnableAmbience();
        }
    }

    public int CompareTo(LevelButton other)
    {
        return levelName.CompareTo(other.levelName);
    }

    /// <summary>
    /// Expects the children "Stars" and "Stars/Star1" to "Star3". For example, 2 shows Star1 and
    /// Star2 and hides Star3, while 0 hides the whole group.
    /// </summary>
    public void setActiveStars(int stars)
    {
        transform.Find("Stars").gameObject.SetActive((stars > 0) ? true : false);
        for (int i = 1; i <= 3; i++)
        {
            transform.Find("Stars/Star" + i).gameObject.SetActive((i <= stars) ? true : false);
        }
    }
}
