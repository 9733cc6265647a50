using System.Collections.Generic;
using UnityEngine;

public class CompendiumManager : MonoBehaviour
{
    public List<Compendium> Compendiums;
    /// <summary>
    /// Runs in Awake, so compendiums for other editions are destroyed before their Start runs. When
    /// there is no GameConfigManager instance, every compendium is kept.
    /// </summary>
    void Awake()
    {
        // Program must possess compendiums in Editor Inspector in order these compendiums to follow game version.
        if (GameConfigManager.instance != null)
        {
            foreach (var compendium in Compendiums)
            {
                if(compendium.CompendiumVersion != GameConfigManager.instance.GameConfig.GameVersion)
                {
                    Destroy(compendium.gameObject);
                }
            }
        }
        
    }
}
