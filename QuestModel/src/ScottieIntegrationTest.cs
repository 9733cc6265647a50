/*
 * Integration test that plays the first dog-world level end to end: from MainMenu it dismisses the
 * licence and camera popups if present, picks the first listed account, goes through the world
 * popups into Level1, records a video through the photo tutorial or the main panel button, then
 * executes it. A visible lose window fails the test with that window's message; otherwise it
 * expects the win window, moves to the next map and passes. It is marked Ignore and has a
 * 45-second timeout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AlvaLor;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



[IntegrationTest.DynamicTest("MainMenu")]
[IntegrationTest.Ignore]
[IntegrationTest.Timeout(45.0f)]
public class ScottieIntegrationTest: UITest {

    public void Start()
    {
        if (SceneManager.GetActiveScene().name != "MainMenu")
        {
          SceneManager.LoadScene("MainMenu");
        }
        StartCoroutine(FirstTest());
    }

    IEnumerator FirstTest()
    {
        while (SceneManager.GetActiveScene().name != "MainMenu")
        {
            yield return null;
        }
        
        yield return new WaitForSeconds(1.0f);
        
       if(FindObjectOfType<LicenceActivationPopupController>() != null){
            ClickButton("ActivateLaterButton");
        }

        yield return new WaitForSeconds(1.0f);

        if(FindObjectOfType<ChooseCameraPanel>() != null){
            ClickButton("ChooseCameraPanel/BackButton");
        }
        ClickButton("Canvas/MainPanel/ChoosePlayerButton");
        AssertIsObjectActive("ChoosePlayerPanel");

        // The account clicked is whichever entry is first in the accounts list content.
        ClickButton(GameObject.Find("ChoosePlayerPanel/AccountsPanel/Viewport/AccountsListContent").transform.GetChild(0).name + "/AccountButton");

        while (SceneManager.GetActiveScene().name != "WorldMap")
        {
            yield return null;
        }        
        yield return new WaitForSeconds(1.0f);

        ClickButton("WorldMenu/WorldButtons/1DogWorld");
        AssertIsObjectActive("MainMenu/WorldMenu/PopUps/1Europe/DogWorldPopUp");

        ClickButton("DogWorldPopUp/NextButton");
        AssertIsObjectActive("MainMenu/WorldMenu/PopUps/1Europe/DogWorldBlocks");

        ClickButton("DogWorldBlocks/NextButton");
        AssertIsObjectActive("MainMenu/WorldMenu/PopUps/1Europe/DogChooseMap");

        ClickButton("DogChooseMap/Maps/Level1");

        
        // Waiting until neither WorldMap nor LoadingScreen is active reaches the level scene.
        while (SceneManager.GetActiveScene().name == "WorldMap" || SceneManager.GetActiveScene().name == "LoadingScreen")
        {
            yield return null;
        }
        
        yield return new WaitForSeconds(1.0f);
        // When the photo tutorial is showing, scenes 1 to 5 are confirmed, recording starts from
        // Scene6's photo button and Scene7 must follow; otherwise recording starts from the main
        // panel.
        if(GameObject.Find("Canvas/Tutorial/MakePhotoTutorial") != null && GameObject.Find("Canvas/Tutorial/MakePhotoTutorial").activeSelf)
        {
            AssertIsObjectActive("Tutorial/MakePhotoTutorial/Scene1");
            ClickButton("Canvas/Tutorial/MakePhotoTutorial/Scene1/NarrowBottomLayout/TutorialBottomButtons/OkButton");

            AssertIsObjectActive("Tutorial/MakePhotoTutorial/Scene2");
            ClickButton("Canvas/Tutorial/MakePhotoTutorial/Scene2/WideLayout/TutorialBottomButtons/OkButton");

            AssertIsObjectActive("Tutorial/MakePhotoTutorial/Scene3");
            ClickButton("Canvas/Tutorial/MakePhotoTutorial/Scene3/WideLayout/TutorialBottomButtons/OkButton");

            AssertIsObjectActive("Tutorial/MakePhotoTutorial/Scene4");
            ClickButton("Canvas/Tutorial/MakePhotoTutorial/Scene4/WideLayout/TutorialBottomButtons/OkButton");

            AssertIsObjectActive("Tutorial/MakePhotoTutorial/Scene5");
            ClickButton("Canvas/Tutorial/MakePhotoTutorial/Scene5/WideLayout/TutorialBottomButtons/OkButton");

            AssertIsObjectActive("Tutorial/MakePhotoTutorial/Scene6");
            ClickButton("Canvas/Tutorial/MakePhotoTutorial/Scene6/ButtonPhoto");
            AssertIsObjectActive("Tutorial/MakePhotoTutorial/Scene7");

        }
        else
        {
            ClickButton("Canvas/MainPanel/ButtonPhoto");
        }
        AssertIsObjectActive("Canvas/CameraPreview/MiddlePanel/StopVideoButton");
        // Records for three seconds before stopping.
        yield return new WaitForSeconds(3.0f);
        ClickButton("Canvas/CameraPreview/MiddlePanel/StopVideoButton");

        if(GameObject.Find("Canvas/Tutorial/MakePhotoTutorial") != null && GameObject.Find("Canvas/Tutorial/MakePhotoTutorial").activeSelf)
        {
            AssertIsObjectActive("Tutorial/MakePhotoTutorial/Scene8");
        }
        AssertIsObjectActive("Canvas/CameraPreview/MiddlePanel/ExecuteButton");

        ClickButton("Canvas/CameraPreview/MiddlePanel/ExecuteButton");
        
        // The lose window is checked right after Execute, with no wait.
        if(GameObject.Find("GameResultPanel/LoseWindow") != null && GameObject.Find("GameResultPanel/LoseWindow").activeSelf)
        {
            IntegrationTest.Fail(GameObject.Find("GameResultPanel/LoseWindow/Message").GetComponent<Text>().text);
        }
        else
        {
            // The ten-second wait gives the program time to run before the win window must be
            // active.
            yield return new WaitForSeconds(10.0f);
            AssertIsObjectActive("GameResultPanel/WinWindow");
            ClickButton("GameResultPanel/WinWindow/Buttons/NextMap");
            yield return new WaitForSeconds(5.0f);
            IntegrationTest.Pass();
        }
        yield return new WaitForSeconds(5.0f);
    }
}
