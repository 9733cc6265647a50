/*
 * Exposes the scene's DOJOEdytor component as a lazily found singleton; Unity adds a
 * QuestSceneBuilder to the same object.
 */
using UnityEngine;

[RequireComponent(typeof(QuestModel.QuestSceneBuilder))]
public class DOJOEdytor : MonoBehaviour
{
    private static DOJOEdytor instance;

    public static DOJOEdytor Instance
    {
        get
        {
            if (instance == null)
            {
                // Searches again whenever the cache reads null, including after the cached
                // component is destroyed.
                instance = FindObjectOfType<DOJOEdytor>();
            }
            return instance;
        }
        set
        {
            instance = value;
        }
    }
}
