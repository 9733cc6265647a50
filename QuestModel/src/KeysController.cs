/*
 * Turns releases of the Space and Escape keys into clicks on on-screen buttons, so the keyboard
 * can drive the UI. Each frame Update checks both keys; for a released key it walks a fixed list
 * of hierarchy paths in priority order and invokes onClick of the first button found and active,
 * then stops, so one key release clicks at most one button. Space uses one list in every scene,
 * while Escape picks its list from the prefix of the active scene's name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class KeysController : MonoBehaviour {

    /// <summary>
    /// Scratch reference reused by every lookup; it is overwritten before each use, so its value
    /// carries no meaning between frames or between the two key checks.
    /// </summary>
    GameObject g;

    /// <summary>
    /// Space and Escape are tested separately, so releasing both in the same frame can click one
    /// button for each.
    /// </summary>
    void Update() {
        // GetKeyUp is true only in the frame the key is released, so holding the key clicks
        // nothing and each release clicks at most once.
        if(Input.GetKeyUp(KeyCode.Space)) {
            // GameObject.Find returns only active objects, so a button under a hidden parent panel
            // is skipped and the next path is tried; the order is the main panel's photo button,
            // then the camera preview's take-photo, stop-video, execute and accept-function
            // buttons.
            g = GameObject.Find("MainPanel/ButtonPhoto");
            if(g != null && g.activeSelf) {
                // onClick.Invoke calls the listeners directly, without the Button's own
                // interactable check that a pointer click goes through.
                g.GetComponent<Button>().onClick.Invoke();
            } else {
                g = GameObject.Find("CameraPreview/MiddlePanel/TakePhotoButton");
                if(g != null && g.activeSelf) {
                    g.GetComponent<Button>().onClick.Invoke();
                } else {
                    g = GameObject.Find("CameraPreview/MiddlePanel/StopVideoButton");
                    if(g != null && g.activeSelf) {
                        g.GetComponent<Button>().onClick.Invoke();
                    } else {
                        g = GameObject.Find("CameraPreview/MiddlePanel/ExecuteButton");
                        if(g != null && g.activeSelf) {
                            g.GetComponent<Button>().onClick.Invoke();
                        }  else {
                            g = GameObject.Find("CameraPreview/MiddlePanel/AcceptFunctionButton");
                            if(g != null && g.activeSelf) {
                                g.GetComponent<Button>().onClick.Invoke();
                            }
                        }
                    }
                }
            }
        }

        // Escape acts as a back key: in each scene family the popups and sub-panels are listed
        // ahead of the panels behind them, so the button of the innermost open element is clicked
        // first and one press handles one layer.
        if(Input.GetKeyUp(KeyCode.Escape)) {
            // Prefixes are compared case-sensitively and in this order, so a name beginning with
            // Main never reaches the lowercase m branch; scenes matching none of the four prefixes
            // ignore Escape.
            if(SceneManager.GetActiveScene().name.StartsWith("Main")) {
                // The exit confirmation's No button outranks MainPanel/ExitButton, so when both
                // are active Escape answers the popup instead of clicking ExitButton.
                g = GameObject.Find("ExitGameConfirmPopup/MiddlePanel/NoButton");
                if(g != null && g.activeSelf) {
                    g.GetComponent<Button>().onClick.Invoke();
                } else {
                    g = GameObject.Find("RemoveAccountPopUp/MiddlePanel/NoButton");
                    if(g != null && g.activeSelf) {
                        g.GetComponent<Button>().onClick.Invoke();
                    } else {
                        g = GameObject.Find("NewAccountPopUp/MiddlePanel/ButtonPanel/CancelButton");
                        if(g != null && g.activeSelf) {
                            g.GetComponent<Button>().onClick.Invoke();
                        } else {
                            // ExitButton is reached only when no popup above is open; the Back
                            // buttons after it are tried when MainPanel itself is hidden and so
                            // not found.
                            g = GameObject.Find("MainPanel/ExitButton");
                            if(g != null && g.activeSelf) {
                                g.GetComponent<Button>().onClick.Invoke();
                            } else {
                                g = GameObject.Find("AboutGame/BackButton");
                                if(g != null && g.activeSelf) {
                                    g.GetComponent<Button>().onClick.Invoke();
                                } else {
                                    g = GameObject.Find("ChooseCameraPanel/BackButton");
                                    if(g != null && g.activeSelf) {
                                        g.GetComponent<Button>().onClick.Invoke();
                                    } else {
                                        g = GameObject.Find("ChooseAccountPanel/BackButton");
                                        if(g != null && g.activeSelf) {
                                            g.GetComponent<Button>().onClick.Invoke();
                                        } else {
                                            // The language sub-panel's Close comes before
                                            // Settings' Back, so with the language list open the
                                            // first press clicks that Close and a second press
                                            // clicks Back.
                                            g = GameObject.Find("SettingsPanel/LanguagePanel/CloseButton");
                                            if(g != null && g.activeSelf) {
                                                g.GetComponent<Button>().onClick.Invoke();
                                            }  else {
                                                g = GameObject.Find("SettingsPanel/BackButton");
                                                if(g != null && g.activeSelf) {
                                                    g.GetComponent<Button>().onClick.Invoke();
                                                }
                                            } 
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } else if(SceneManager.GetActiveScene().name.StartsWith("World")) {
                // PrevButton takes precedence over TutorialCloseButton whenever both are active;
                // the close button is clicked only once PrevButton is hidden.
                g = GameObject.Find("TutorialBottomButtons/PrevButton");
                if(g != null && g.activeSelf) {
                    g.GetComponent<Button>().onClick.Invoke();
                } else {
                    g = GameObject.Find("TutorialCloseButton");
                    if(g != null && g.activeSelf) {
                        g.GetComponent<Button>().onClick.Invoke();
                    } else {
                        g = GameObject.Find("SpaceshipPanel/SpaceshipCloseButton");
                        if(g != null && g.activeSelf) {
                            g.GetComponent<Button>().onClick.Invoke();
                        }  else {
                            g = GameObject.Find("Compendium/BackButton");
                            if(g != null && g.activeSelf) {
                                g.GetComponent<Button>().onClick.Invoke();
                            } else {
                                g = GameObject.Find("ButtonsPositionChoosePanel/BackButton");
                                if(g != null && g.activeSelf) {
                                    g.GetComponent<Button>().onClick.Invoke();
                                } else {
                                    g = GameObject.Find("LogOutConfirmPopup/MiddlePanel/NoButton");
                                    if(g != null && g.activeSelf) {
                                        g.GetComponent<Button>().onClick.Invoke();
                                    } else {
                                        g = GameObject.Find("ExitGameConfirmPopup/MiddlePanel/NoButton");
                                        if(g != null && g.activeSelf) {
                                            g.GetComponent<Button>().onClick.Invoke();
                                        } else {
                                            g = GameObject.Find("SettingsPanel/LanguagePanel/CloseButton");
                                            if(g != null && g.activeSelf) {
                                                g.GetComponent<Button>().onClick.Invoke();
                                            }  else {
                                                // World scenes leave Settings through
                                                // SettingsPanel/CloseButton, unlike the BackButton
                                                // path used in Main scenes.
                                                g = GameObject.Find("SettingsPanel/CloseButton");
                                                if(g != null && g.activeSelf) {
                                                    g.GetComponent<Button>().onClick.Invoke();
                                                }
                                            } 
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } else if(SceneManager.GetActiveScene().name.StartsWith("Intro")) {
                // Intro scenes have a single target: Escape clicks the skip button if it is shown.
                g = GameObject.Find("Controls/SkipButton");
                if(g != null && g.activeSelf) {
                    g.GetComponent<Button>().onClick.Invoke();
                }
            } else if(SceneManager.GetActiveScene().name.StartsWith("m")) {
                // Scenes starting with lowercase m reuse most of the World order but add
                // AccountsNamePanel and, checked last, the leave-level confirmation's No button
                // followed by LeaveLevelPanel's Close.
                g = GameObject.Find("TutorialBottomButtons/PrevButton");
                if(g != null && g.activeSelf) {
                    g.GetComponent<Button>().onClick.Invoke();
                } else {
                    g = GameObject.Find("TutorialCloseButton");
                    if(g != null && g.activeSelf) {
                        g.GetComponent<Button>().onClick.Invoke();
                    } else {
                        g = GameObject.Find("AccountsNamePanel/CloseButton");
                        if(g != null && g.activeSelf) {
                            g.GetComponent<Button>().onClick.Invoke();
                        } else {
                            g = GameObject.Find("Compendium/BackButton");
                            if(g != null && g.activeSelf) {
                                g.GetComponent<Button>().onClick.Invoke();
                            } else {
                                g = GameObject.Find("ButtonsPositionChoosePanel/BackButton");
                                if(g != null && g.activeSelf) {
                                    g.GetComponent<Button>().onClick.Invoke();
                                }  else {
                                    g = GameObject.Find("LogOutConfirmPopup/MiddlePanel/NoButton");
                                    if(g != null && g.activeSelf) {
                                        g.GetComponent<Button>().onClick.Invoke();
                                    }  else {
                                        g = GameObject.Find("ExitGameConfirmPopup/MiddlePanel/NoButton");
                                        if(g != null && g.activeSelf) {
                                            g.GetComponent<Button>().onClick.Invoke();   
                                        } else {
                                            // Here the language panel is looked up as
                                            // LanguagePanel/CloseButton, without the SettingsPanel
                                            // prefix used in the other scenes.
                                            g = GameObject.Find("LanguagePanel/CloseButton");
                                            if(g != null && g.activeSelf) {
                                                g.GetComponent<Button>().onClick.Invoke();
                                            }  else {
                                                g = GameObject.Find("SettingsPanel/CloseButton");
                                                if(g != null && g.activeSelf) {
                                                    g.GetComponent<Button>().onClick.Invoke();
                                                }  else {
                                                    g = GameObject.Find("LeaveLevelConfirmPopup/MiddlePanel/NoButton");
                                                    if(g != null && g.activeSelf) {
                                                        g.GetComponent<Button>().onClick.Invoke();
                                                    } else {
                                                        g = GameObject.Find("LeaveLevelPanel/CloseButton");
                                                        if(g != null && g.activeSelf) {
                                                            g.GetComponent<Button>().onClick.Invoke();
                                                        } 
                                                    }
                                                } 
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }   
}
