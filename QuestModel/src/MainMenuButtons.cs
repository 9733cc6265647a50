/*
 * Handles menu and in-level buttons: leaving a level, returning to the main menu, quitting,
 * showing the intro or outro, and pausing or resuming the Commander found by its tag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AlvaLor;

public class MainMenuButtons : MonoBehaviour
{
    public void Exit()
    {
        // In teacher mode, when the two account names differ, results are switched back to the
        // account that AccountsManager has selected before the level is left.
        if (ResultsManager.instance.TeacherMode &&
            AccountsManager.instance.currentAccountName != ResultsManager.instance.currentAccountName)
        {
            ResultsManager.instance.switchAccount(AccountsManager.instance.currentAccountName);
        }

        // The active scene name must hold two-digit world and task numbers at characters 1-2 and
        // 8-9. They are stored in WorldButtons before the world map loads, so the map can read
        // them.
        int worldNumber = int.Parse(SceneManager.GetActiveScene().name.Substring(1, 2));
        int taskNumber = int.Parse(SceneManager.GetActiveScene().name.Substring(8, 2));

        WorldButtons.worldNumber = worldNumber;
        WorldButtons.taskNumber = taskNumber;

        AlvaLor.Singleton<LoadingSceneManager>.instance.LoadWorldMap();
        BackgroundAudio.instance.DisableAmbience();
    }

    public void LoadMainMenu()
    {
        AlvaLor.Singleton<LoadingSceneManager>.instance.LoadMainMenu(0f);
        BackgroundAudio.instance.GetComponent<BackgroundAudio>().DisableAmbience();
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void PauseProgram()
    {
        GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>().isPaused = true;
    }

    public void ResumeProgram()
    {
        GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>().isPaused = false;
    }

    public void showIntro()
    {
        AlvaLor.Singleton<LoadingSceneManager>.instance.LoadIntro();
    }

    public void ShowOutro()
    {
        AlvaLor.Singleton<LoadingSceneManager>.instance.LoadOutro();
    }
}
