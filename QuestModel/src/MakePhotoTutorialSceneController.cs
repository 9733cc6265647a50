/*
 * Controls one page of a photo-taking tutorial whose pages are sibling GameObjects. It wires named
 * next, previous and discard buttons, pulses one of them in size, and moves between pages by
 * deactivating itself and activating the adjacent sibling. Pages named Scene6, Scene7 and Scene8
 * get extra setup on enable. Scene6 temporarily reparents the next button into the page, and each
 * navigation method puts it back before leaving.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Newtonsoft.Json.Linq;
using AlvaLor;

public class MakePhotoTutorialSceneController : MonoBehaviour {

    public string ButtonNextName;
    public string ButtonPrevName;
    public string ButtonDiscardName;
    public string ScanningModePanelName;

    /// <summary>
    /// Found by name in Awake. GameObject.Find returns only active objects, so these stay null if
    /// the buttons are inactive at that moment, and the later null checks skip them.
    /// </summary>
    GameObject ButtonNext;
    GameObject ButtonPrev;
    Transform ButtonPhotoParent;
    /// <summary>
    /// Records where Scene6 took the next button from, so MoveButtonPhotoToInitialPosition can
    /// restore the same parent and sibling order.
    /// </summary>
    int ButtonPhotoSiblingIndex;

    /// <summary>
    /// Chooses which button pulses: next when true, previous when false.
    /// </summary>
    bool glowNextButton = true;

    /// <summary>
    /// Base scales are captured in Awake, so the pulse adds to them and OnDisable can restore them.
    /// </summary>
    float NextButtonInitialScale = 1f;
    float PrevButtonInitialScale = 1f;

    readonly float scaleRange = 0.5f;
    float scaleValue = 1f;

    void Awake() {
        if (ButtonNextName != null && ButtonNextName != string.Empty) {
            ButtonNext = GameObject.Find(ButtonNextName);
            if (ButtonNext != null) {
                ButtonNext.GetComponent<Button>().onClick.AddListener(() => { LoadNextScene(); });
                NextButtonInitialScale = ButtonNext.GetComponent<Image>().transform.localScale.x;
            }
        }

        if (ButtonPrevName != null && ButtonPrevName != string.Empty) {
            ButtonPrev = GameObject.Find(ButtonPrevName);
            if (ButtonPrev != null) {
                ButtonPrev.GetComponent<Button>().onClick.AddListener(() => { LoadPrevScene(); });
                PrevButtonInitialScale = ButtonPrev.GetComponent<Image>().transform.localScale.x;
            }
        }

        if (ButtonDiscardName != null && ButtonDiscardName != string.Empty) {
            GameObject ButtonDiscard = GameObject.Find(ButtonDiscardName);
            if (ButtonDiscard != null) {
                ButtonDiscard.GetComponent<Button>().onClick.AddListener(() => { CancelTutorialFromScene(); });
            }
        }
    }

    void Update() {
        // PingPong over 0–0.5 divided by 10 gives an offset from 0 to 0.05. A button at scale 1
        // therefore swings between 1 and 1.05 once per second.
        scaleValue = Mathf.PingPong(Time.time, scaleRange) / 10;
        if (glowNextButton && ButtonNext != null) {
            ButtonNext.GetComponent<Image>().transform.localScale = new Vector3(NextButtonInitialScale + scaleValue, NextButtonInitialScale + scaleValue, 1);
        } else if (!glowNextButton && ButtonPrev != null) {
            ButtonPrev.GetComponent<Image>().transform.localScale = new Vector3(PrevButtonInitialScale + scaleValue, PrevButtonInitialScale + scaleValue, 1);
        }
    }

    void OnEnable() {
        if (this.gameObject.name == "Scene6") {
            if (ButtonNext != null) {
                ButtonPhotoParent = ButtonNext.transform.parent;
                ButtonPhotoSiblingIndex = ButtonNext.transform.GetSiblingIndex();

                // Places the button under this page at sibling index 1, so it renders after the
                // page's first child and stays visible over it.
                ButtonNext.transform.SetParent(this.transform);
                ButtonNext.transform.SetSiblingIndex(1);
                ButtonNext.SetActive(true);
            }
        } else if (this.gameObject.name == "Scene7") {
            if (ScanningModePanelName != null && ScanningModePanelName != string.Empty) {
                GameObject ScanningModePanel = GameObject.Find(ScanningModePanelName);
                if (ScanningModePanel != null) {
                    ScanningModePanel.SetActive(false);
                }
            }

            // If the level already ended in a loss, this page closes itself at once.
            if (GameObject.FindGameObjectWithTag("GameResultPanel").GetComponent<GameResultPanelController>().losePanel.activeSelf)
                this.gameObject.SetActive(false);
        } else if (this.gameObject.name == "Scene8") {
            // Only the exact first tutorial program keeps the next button pulsing and shows the
            // tutorial toggle; otherwise the previous button pulses and the toggle is hidden.
            if (CheckFirstProgram(Singleton<Translator>.instance.Program)) {
                ButtonNext.GetComponent<Button>().interactable = true;
                glowNextButton = true;
                this.transform.Find("NarrowBottomLayout/TutorialToggle").gameObject.SetActive(true);
            } else {
                ButtonNext.GetComponent<Button>().interactable = true;
                glowNextButton = false;
                this.transform.Find("NarrowBottomLayout/TutorialToggle").gameObject.SetActive(false);
            }
        }
    }

    //checks if it is the first program in tutorial
    bool CheckFirstProgram(int[][] program)
    {
        BlocksManager blocksManager = Singleton<Translator>.instance.blocksManager;

        if (program == null)
        {
            return false;
        }
        // Expects exactly three rows of sizes 1, 2 and 1: BEGIN, then STEP followed by DIGIT_2,
        // then END. Any other shape or block returns false.
        if (program.Length != 3
            || program[0].Length != 1
            || program[1].Length != 2
            || program[2].Length != 1)
        {
            return false;
        }
        if (!blocksManager.isBlockTypeOf(program[0][0], BlockLocalizeConfig.Blocks.BEGIN.ToString())
            || !blocksManager.isBlockTypeOf(program[2][0], BlockLocalizeConfig.Blocks.END.ToString()))
        {
            return false;
        }
        if (!blocksManager.isBlockTypeOf(program[1][0], BlockLocalizeConfig.Blocks.STEP.ToString()))
        {
            return false;
        }
        if (!blocksManager.isBlockTypeOf(program[1][1], BlockLocalizeConfig.Blocks.DIGIT_2.ToString()))
        {
            return false;
        }

        return true;
    }

    void OnDisable() {
        if (ButtonNext != null) {
            ButtonNext.GetComponent<Image>().transform.localScale = new Vector3(NextButtonInitialScale, NextButtonInitialScale, 1);
        }

        if (ButtonPrev != null) {
            ButtonPrev.GetComponent<Image>().transform.localScale = new Vector3(PrevButtonInitialScale, PrevButtonInitialScale, 1);
        }
    }

    void LoadNextScene() {
        MoveButtonPhotoToInitialPosition();
        this.gameObject.SetActive(false);
        // On the last page nothing follows, so moving next just closes the page.
        if (this.transform.parent.childCount > this.transform.GetSiblingIndex() + 1) {
            this.transform.parent.GetChild(this.transform.GetSiblingIndex() + 1).gameObject.SetActive(true);
        }
    }

    void LoadPrevScene() {
        MoveButtonPhotoToInitialPosition();
        this.gameObject.SetActive(false);
        // On the first page, previous closes the page without opening another.
        if (this.transform.GetSiblingIndex() > 0) {
            this.transform.parent.GetChild(this.transform.GetSiblingIndex() - 1).gameObject.SetActive(true);
        }
    }

    void CancelTutorialFromScene() {
        MoveButtonPhotoToInitialPosition();
        this.gameObject.SetActive(false);
        // Discarding also hides the parent that holds all the pages.
        this.transform.parent.gameObject.SetActive(false);
    }

    public void MoveButtonPhotoToInitialPosition() {
        // Only Scene6 reparented the button, and the ButtonPhotoParent check also skips a page
        // that never ran that setup.
        if (this.gameObject.name == "Scene6" && ButtonNext != null && ButtonPhotoParent != null) {
            ButtonNext.transform.SetParent(ButtonPhotoParent);
            ButtonNext.transform.SetSiblingIndex(ButtonPhotoSiblingIndex);
        }
    }

    /// <summary>
    /// Goes back from Scene7 by cancelling the camera preview and hiding it.
    /// </summary>
    public void LoadPrevSceneFromScene7() {
        GameObject cameraPreview = GameObject.Find("CameraPreview");
        cameraPreview.GetComponent<CameraPreview>().CancelButton();
        cameraPreview.SetActive(false);
    }

    /// <summary>
    /// Goes back from Scene8 by asking the preview to retake and hiding the scanning mode panel
    /// again.
    /// </summary>
    public void LoadPrevSceneFromScene8() {
        GameObject cameraPreview = GameObject.Find("CameraPreview");
        cameraPreview.GetComponent<CameraPreview>().RetakeButton();
        if (ScanningModePanelName != null && ScanningModePanelName != string.Empty) {
            GameObject ScanningModePanel = GameObject.Find(ScanningModePanelName);
            if (ScanningModePanel != null) {
                ScanningModePanel.SetActive(false);
            }
        }
    }
}
