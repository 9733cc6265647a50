/*
 * Drives the end-of-level result panels: the win panel with stars and sound, the lose panel with a
 * one-line message, and the buttons that restart, advance or leave the level. Navigation reads
 * module and level numbers from fixed positions in the active scene name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class GameResultPanelController : MonoBehaviour {

    //win
    [Header("Win")]
    public GameObject winPanel;
    public Text winMessage;
    public GameObject[] stars;
	public StarsAnimation starsAnimation;

    //lose
    [Header("Lose")]
    public GameObject losePanel;
    public Text loseMessage;
    public GameObject loseRunAgainButton;

    private string sceneName;

    public void ShowWinWindow(string message, int numberOfStars) {
        winMessage.text = message;
        // Stars are only switched on here, never off, and numberOfStars must not exceed
        // stars.Length.
        for (int i = 0; i < numberOfStars; i++) {
            stars[i].SetActive(true);
        }
        winPanel.SetActive(true);
        GeneralAudio.instance.PlayResultWin();
		starsAnimation.SetStartPositionsAndRunAnimation(numberOfStars);
    }

    public void ShowLoseWindow(string message, bool playResultLoseSound, bool showRunGameAgainButton = false) {
        
        // Only the text before the first line break is shown, so "Too slow\nTry again" displays as
        // "Too slow".
        int pos = message.IndexOf("\n");

        if (pos == -1)
        {
            loseMessage.text = message;
        }
        else
        {
            loseMessage.text = message.Substring(0, pos);
        }

        losePanel.gameObject.SetActive(true);
        if (playResultLoseSound)
        {
            GeneralAudio.instance.PlayResultLose();
        }

        loseRunAgainButton.SetActive(showRunGameAgainButton);
    }

    public void RestartMap()
    {
        sceneName = SceneManager.GetActiveScene().name;
        LoadingSceneManager.instance.LoadMap(sceneName);

        winPanel.SetActive(false);
        losePanel.SetActive(false);
    }

    public void NextMap()
    {
        sceneName = SceneManager.GetActiveScene().name;
        // Scene names are read as fixed-width fields: module from characters 1–2 and level from
        // 8–9. For "m01level02" this gives module 1, level 2, and next level 3.
        int nextLevelNumberInModuule = Int32.Parse(sceneName.Substring(8, 2)) + 1;
        int module = Int32.Parse(sceneName.Substring(1, 2));
        // LevelCountInModules is zero-based, hence module - 1. A locked next level opens the
        // activation popup, and an inactive one returns to the world map.
        if (nextLevelNumberInModuule <= ResultsManager.instance.LevelCountInModules[module - 1]) // if next level exist in module
        {
            if (LicenceManager.instance.AllowOpenModuleOrLevel(module, nextLevelNumberInModuule))
            {
                string sceneForLoading = Utils.GetSceneName(module, nextLevelNumberInModuule);
                if (ResultsManager.instance.IsLevelActive(sceneForLoading))
                {
                    LoadingSceneManager.instance.LoadMap(sceneForLoading);
                } else
                {
                    BackToMainMenu();
                }
            } else
            {
                LicenceManager.instance.ShowActivationPopup("GameResultPanelController", module, nextLevelNumberInModuule);
            }
        }
        else if (module == ResultsManager.instance.LevelCountInModules.Length || (module == 1 && GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH)) //last module
        {
            // Past the end of a module, the last module (or module 1 in the labyrinth version)
            // leads to the outro; any other module returns to the world map.
            LoadingSceneManager.instance.LoadOutro();
        }
        else
        {
            LoadingSceneManager.instance.LoadWorldMap();
        }
    }

    public void BackToMainMenu()
    {
        sceneName = SceneManager.GetActiveScene().name;
        WorldButtons.worldNumber = Int32.Parse(sceneName.Substring(1, 2));
        WorldButtons.taskNumber = Int32.Parse(sceneName.Substring(8, 2));

        LoadingSceneManager.instance.LoadWorldMap();
    }

    // restarts program
    public void ReplayProgram()
    {
        Translator.instance.RestartProgram();

        RestartMap();
    }
}
