/*
 * Integration test with a 15-second timeout that loads MainMenu if another scene is active, waits
 * until MainMenu is the active scene plus one more second, and always passes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AlvaLor;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



[IntegrationTest.DynamicTest("MainMenu")]
[IntegrationTest.Timeout(15.0f)]
public class AlwaysPassTest: UITest {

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
        // until the switch shows.
        while (SceneManager.GetActiveScene().name != "MainMenu")
        {
            yield return null;
        }
        
        yield return new WaitForSeconds(1.0f);
        IntegrationTest.Pass();
    }
}
