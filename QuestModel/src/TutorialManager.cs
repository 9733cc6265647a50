/*
 * Adds this level's tutorial panel from Resources under the Tutorial object, stretched to fill it,
 * unless a panel with that name is already there. It then starts the mini tutorial when this
 * object's Localize term is set.
 */
using I2.Loc;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public string TutorialName;

    public void SetTutorialAndMiniTutorial() {
        Transform tutorial = FindObjectOfType<Tutorial>().transform;

        //setup tutorial
        if (TutorialName != null && TutorialName != string.Empty && tutorial.Find(TutorialName) == null) {
            GameObject loadedTutorialPanel = Instantiate(Resources.Load<GameObject>(TutorialName));
            loadedTutorialPanel.name = TutorialName;
            loadedTutorialPanel.transform.SetParent(tutorial, false);
            RectTransform rtTut = loadedTutorialPanel.GetComponent<RectTransform>();
            rtTut.offsetMin = new Vector2(0f, 0f);
            rtTut.offsetMax = new Vector2(0f, 0f);
        }
        
        //start minitutorial
        Localize locTut = GetComponent<Localize>();
        // An empty term or "-" means no mini tutorial; otherwise the third child of the
        // ObjectsPanel takes this term and is shown.
        if (locTut != null && locTut.Term != string.Empty && locTut.Term != "-") {
            Transform tMiniTutorial = GameObject.FindGameObjectWithTag("ObjectsPanel").GetComponent<ObjectsPanel>().transform.GetChild(2);
            tMiniTutorial.GetComponent<Localize>().SetTerm(GetComponent<Localize>().Term);
            tMiniTutorial.gameObject.SetActive(true);
        }
    }
}
