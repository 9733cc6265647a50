/*
 * When a tutorial loaded from the compendium is disabled, it reopens the compendium's first child
 * and destroys itself.
 */
using UnityEngine;

public class TutorialDestroyer : MonoBehaviour
{
    [HideInInspector]
    public bool LoadedFromCompendium;

    void OnDisable()
    {
        if (LoadedFromCompendium) {
            FindObjectOfType<CompendiumManager>().transform.GetChild(0).gameObject.SetActive(true);
            Destroy(this.gameObject);
        }
    }
}
