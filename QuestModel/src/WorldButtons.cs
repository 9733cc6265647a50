/*
 * Reopens the remembered world's window when the scene loads and clears that memory on return to
 * the main menu. The static worldNumber outlives scene loads: 0 means no world, while n selects
 * the n-th child of worldsContainer and activates that child's last child.
 */
using UnityEngine;

public class WorldButtons : MonoBehaviour
{
    public static int worldNumber = 0;
    public static int taskNumber;
    public GameObject worldsContainer;

    void Awake()
    {
        if (worldsContainer != null)
        {
            if (worldNumber != 0)
            {
                Transform world = worldsContainer.transform.GetChild(worldNumber - 1);

                if (world == null)
                {
                    Debug.LogWarning("World is null");
                }

                GameObject window = world.GetChild(world.transform.childCount-1).gameObject;

                if (window == null)
                {
                    Debug.LogWarning("Window is null");
                }
                window.SetActive(true);
            }
        }
        else if(GameConfigManager.instance.GameConfig.GameVersion != GameConfig.GameVersions.LABYRINTH)
        {
            Debug.LogWarning("WorldsContainer is null!");
        }
    }

    public void loadMainMenu()
    {
        // Both statics are cleared before loading, so the next load of this scene opens no window.
        worldNumber = 0;
        taskNumber = 0;
        LoadingSceneManager.instance.LoadMainMenu(0f);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
