/*
 * Integration test that reaches the first dog-world level from MainMenu and exercises the camera
 * preview controls: it starts a recording, retakes and stops it, checks the execute, retake and
 * cancel buttons, then stops, retakes and cancels, repeating this cycle REPEAT_TIMES times before
 * passing. It is marked Ignore and has a 30-second timeout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AlvaLor;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



[IntegrationTest.DynamicTest("MainMenu")]
[IntegrationTest.Ignore]
[IntegrationTest.Timeout(30.0f)]
public class ScottieCameraTest: UITest {
    /// <summary>
    /// Each cycle waits 8 seconds and about 4 seconds of fixed waits come before the loop, so
    /// together with scene loads the count must stay small to fit the timeout.
    /// </summary>
    private static int REPEAT_TIMES = 2;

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

        // The licence popup and camera chooser appear only on some runs, so each is dismissed only
        // when found.
        if(FindObjectOfType<LicenceActivationPopupController>() != null){
            ClickButton("ActivateLaterButton");
        }

        yield return new WaitForSeconds(1.0f);

        if(FindObjectOfType<ChooseCameraPanel>() != null){
            ClickButton("ChooseCameraPanel/BackButton");
        }
        ClickButton("Canvas/MainPanel/ChoosePlayerButton");
        AssertIsObjectActive("ChoosePlayerPanel");

        // Builds the button path from the name of the first entry in the accounts list, so the
        // test logs in as whichever account is listed first.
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

        
        // Loading a level passes through WorldMap and LoadingScreen; waiting until neither is
        // active reaches the level scene.
        while (SceneManager.GetActiveScene().name == "WorldMap" || SceneManager.GetActiveScene().name == "LoadingScreen")
        {
            yield return null;
        }
        
        yield return new WaitForSeconds(1.0f);
        // The tutorial, when shown, is closed outright with its close button instead of being
        // stepped through.
        if(GameObject.Find("Canvas/Tutorial/MakePhotoTutorial") != null && GameObject.Find("Canvas/Tutorial/MakePhotoTutorial").activeSelf)
        {
            AssertIsObjectActive("Tutorial/MakePhotoTutorial/Scene1");
            ClickButton("Canvas/Tutorial/MakePhotoTutorial/Scene1/NarrowBottomLayout/TutorialCloseButton");
        }
        
        for(int i = 0; i < REPEAT_TIMES; i ++)
        {
        //First video        
            ClickButton("Canvas/MainPanel/ButtonPhoto");
        
            AssertIsObjectActive("Canvas/CameraPreview/MiddlePanel/StopVideoButton");
            yield return new WaitForSeconds(3.0f);
            // Retake is clicked while recording, then Stop; the assertions below expect the
            // execute, retake and cancel buttons afterwards.
            ClickButton("Canvas/CameraPreview/MiddlePanel/RetakeButton");
            ClickButton("Canvas/CameraPreview/MiddlePanel/StopVideoButton");

        //Second Video
            AssertIsObjectActive("Canvas/CameraPreview/MiddlePanel/ExecuteButton");
            AssertIsObjectActive("Canvas/CameraPreview/MiddlePanel/RetakeButton");
            AssertIsObjectActive("Canvas/CameraPreview/MiddlePanel/CancelButton");

            ClickButton("Canvas/CameraPreview/MiddlePanel/StopVideoButton");

            ClickButton("Canvas/CameraPreview/MiddlePanel/RetakeButton");
            ClickButton("Canvas/CameraPreview/MiddlePanel/CancelButton");
            yield return new WaitForSeconds(5.0f);
        }
        IntegrationTest.Pass();
        yield return new WaitForSeconds(5.0f);
    }
}
