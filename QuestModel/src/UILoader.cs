using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Initializes scene texts once, on the first scene change that leaves the loading screen.
/// </summary>
public class UILoader : MonoBehaviour
{
    private void Awake()
    {
        // We want this method to be executed as soon as LoadingScene has ended
        SceneManager.activeSceneChanged += InitalizeUI;
    }

    private void InitalizeUI(Scene oldScene, Scene newScene)
    {
        // FindObjectOfType returns null when a component is missing, so each of these must exist
        // in the new scene or the call throws.
        if (oldScene.name == "LoadingScreen")
        {
            // Now we can set all texts in all scenes
            FindObjectOfType<TutorialManager>().SetTutorialAndMiniTutorial();
            FindObjectOfType<WinConditions>().Init();
            FindObjectOfType<TaskInfoManager>().Init();
            FindObjectOfType<ImageChoosen>().Init();
            FindObjectOfType<Tutorial>().Init();

            OrderController[] orderControllers = GameObject.FindObjectsOfType<OrderController>();
            foreach (var oc in orderControllers)
            {
                oc.Init();
            }

            // Init commander speech balloon
            GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>().Init();

            // Unsubscribes after the single run so later scene changes do not initialize again.
            SceneManager.activeSceneChanged -= InitalizeUI;
        }
    }
}
