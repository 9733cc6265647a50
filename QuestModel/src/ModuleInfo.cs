/*
 * Styles one module button from ResultsManager on enable and, for the last active module, lays out
 * a ring of level markers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ModuleInfo : MonoBehaviour
{
    [Header("GUI references")]
    public GameObject ring;
    public Image ModuleButtonImage;
    public Sprite activeButton;
    public Sprite winButton;
    public Sprite segment10;
    public Sprite segment9;
    public Sprite segment8;

    [Header("Config")]
    public int moduleId;
    public List<Image> maps = new List<Image>();
    public Color PassedColor = new Color(0.929f, 0.745f, 0.341f);
    public Color AvailableColor = new Color(0, 0.945f, 0.969f);
    public Color NormalColor = new Color(1, 1, 1);
    public float R = 0.15f;

    void OnEnable()
    {
        bool isActiveModule = ResultsManager.instance.IsModuleActive(moduleId);
        GetComponent<Button>().interactable = isActiveModule;

        // The three checks are independent and run in order, so a later match overrides the sprite
        // and ring set by an earlier one. A fully finished module ends with the win sprite and no
        // ring.
        if (isActiveModule == true && ResultsManager.instance.IsLastActiveModule(moduleId) == true)
        {
            ModuleButtonImage.sprite = activeButton;
            ring.SetActive(true);
            setModuleMarkers();
        }
        if (isActiveModule == true && ResultsManager.instance.IsModuleFinished(moduleId) == true)
        {
            ModuleButtonImage.sprite = activeButton;
            ring.SetActive(false);
        }
        if (isActiveModule == true && ResultsManager.instance.IsFullFinished(moduleId) == true)
        {
            ModuleButtonImage.sprite = winButton;
            ring.SetActive(false);
        }
    }

    void setModuleMarkers()
    {
        List<int> results = ResultsManager.instance.GetLevelResultsForModuleNumber(moduleId);
        // Each level gets an equal slice of the ring; for example, 8 levels sit 45 degrees apart.
        float angle = 360.0f / results.Count;

        for (int i = 0; i < maps.Count; i++)
        {
            if (i < results.Count)
            {
                // A result of 3 marks the level as passed. A non-negative result on an active
                // level, numbered i+1, marks it as available. Anything else gets the normal
                // colour.
                if (results[i] == 3)
                {
                    maps[i].color = PassedColor;
                }
                else if (results[i] >= 0 && ResultsManager.instance.IsLevelActive(Utils.GetSceneName(moduleId, i + 1)) == true)
                {
                    maps[i].color = AvailableColor;
                }
                else
                {
                    maps[i].color = NormalColor;
                }

                // The rotation is set outright, so re-enabling leaves markers at the same angle.
                maps[i].transform.localRotation = Quaternion.AngleAxis(angle * i, Vector3.back);

                // The angle starts at the top and runs clockwise, because x uses sine and y uses
                // cosine. With 8 levels, marker 2 sits at (0.15, 0), to the right of the centre.
                maps[i].rectTransform.anchoredPosition = getPositionOnRing(2 * Mathf.PI * i / results.Count, R);

                // Only 8, 9 and 10 levels have segment sprites; any other count keeps the current
                // sprite and logs a warning.
                if (results.Count == 10)
                {
                    maps[i].sprite = segment10;
                }
                else if (results.Count == 9)
                {
                    maps[i].sprite = segment9;
                }
                else if (results.Count == 8)
                {
                    maps[i].sprite = segment8;
                }
                else
                {
                    Debug.LogWarning("Unsupported module count segment!");
                }

                maps[i].gameObject.SetActive(true);
            }
            else
            {
                // Markers beyond the module's level count are hidden.
                maps[i].gameObject.SetActive(false);
            }
        }
    }

    Vector2 getPositionOnRing(float alfa, float r)
    {
        return new Vector2(r * Mathf.Sin(alfa), r * Mathf.Cos(alfa));
    }
}
