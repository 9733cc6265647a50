/*
 * Each time the panel is enabled it shows collected stars over the maximum at three per level;
 * e.g. 7 stars with modules of 10 and 5 levels shows "7/45".
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class StarsCounterPanelController : MonoBehaviour
{

    public NumberView nv;

    void OnEnable()
    {
        int tmpStars = 0;
        foreach (var moduleResult in ResultsManager.instance.udata.gameProgress.moduleResults)
        {
            foreach (var lResult in moduleResult.levelResults)
            {
                tmpStars += lResult.starCount;
            }
        }
        int maxStars = 0;
        for(int i = 0; i < ResultsManager.instance.LevelCountInModules.Length; i++) {
        	maxStars += ResultsManager.instance.LevelCountInModules[i] * 3;
        }

        nv.Text = tmpStars + "/" + maxStars;
    }
}
