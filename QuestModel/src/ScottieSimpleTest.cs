/*
 * Integration smoke test: from MainMenu it dismisses the licence popup and camera chooser if
 * present, opens the player-choice panel, asserts that panel is active and passes at once, within
 * a 15-second timeout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AlvaLor;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



[IntegrationTest.DynamicTest("MainMenu")]
[IntegrationTest.Timeout(15.0f)]
public class ScottieSimpleTest: UITest {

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
        // SceneManager.LoadScene takes effect on a later frame, so the coroutine polls every frame
        // until MainMenu is active.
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

        IntegrationTest.Pass();
    }
}
