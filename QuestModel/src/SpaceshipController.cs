/*
 * Shows one spaceship item per finished module and sets the text to "last finished module
 * number/module count". For example, if modules 1, 2 and 4 of 5 are finished, the text reads
 * "4/5", not "3/5". Without ResultsManager, no item changes and the text reads "0/0".
 */
using UnityEngine;

public class SpaceshipController : MonoBehaviour
{
    public GameObject[] items;
    public NumberView nv;

    void Awake()
    {
        int count = 0;
        int moduleCount = 0;
        if (ResultsManager.instance != null)
        {
            moduleCount = ResultsManager.instance.LevelCountInModules.Length;
            for (int module_number = 1; module_number <= ResultsManager.instance.LevelCountInModules.Length; module_number++)
            {
                if (ResultsManager.instance.IsModuleFinished(module_number) == true)
                {
                    count = module_number;
                    items[module_number - 1].SetActive(true);
                }
                else
                {
                    items[module_number - 1].SetActive(false);
                }
            }
        }
        else
        {
            Debug.LogWarning("Spaceship controller cannot find resultsmanager!");
        }
        nv.setText(count + "/" + moduleCount);
    }
}
