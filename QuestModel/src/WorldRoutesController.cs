/*
 * Shows each route child only when the module it belongs to is finished, reading that module
 * number from the child's name after its first five characters. Children are taken by index, one
 * fewer than the module count, so a route is expected for every module but one.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldRoutesController : MonoBehaviour
{
    void Awake()
    {
        if (ResultsManager.instance != null)
        {
            for (int i = 1; i < ResultsManager.instance.LevelCountInModules.Length; i++)
            {
                GameObject route = transform.GetChild(i - 1).gameObject;

                int nr = int.Parse(route.name.Substring(5));

                if (ResultsManager.instance.IsModuleFinished(nr))
                {
                    route.SetActive(true);
                }
                else
                {
                    route.SetActive(false);
                }
            }
        }
        else
        {
            Debug.LogWarning("World Routes controller cannot find resultsmanager!");
        }
    }
}
