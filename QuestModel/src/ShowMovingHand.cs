/*
 * Hides this object at startup once module 1 is finished or level m01level02 is active, so it
 * shows only before that.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShowMovingHand : MonoBehaviour
{
    void Awake()
    {
        if (ResultsManager.instance.IsModuleFinished(1))
        {
            gameObject.SetActive(false);
            return;
        }

        if (ResultsManager.instance.IsLevelActive("m01level02"))
        {
            gameObject.SetActive(false);
            return;
        }
    }
}
