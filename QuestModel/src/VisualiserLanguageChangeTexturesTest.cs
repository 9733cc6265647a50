/*
 * Integration test that draws programs 0 and 1 under Polish, switches the localization language to
 * English, and draws the same two again, so the second pair is built after a language change.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;

[IntegrationTest.DynamicTest("VisualiserTestScene")] [IntegrationTest.Timeout(60)]
public class VisualiserLanguageChangeTexturesTest : VisualiserTest
{
    // === Unity methods ===
    public void Start()
    {
        Init();
        StartCoroutine(BlocksLanguageChangeTexturesTest());
    }

    private IEnumerator BlocksLanguageChangeTexturesTest()
    {
        LocalizationManager.CurrentLanguage = "Polish";
        blocksVisualiser.visualizeProgram(programs[0], true);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        blocksVisualiser.visualizeProgram(programs[1], true);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        // Switched only after the Polish draws and their waits, so the next two draws are the
        // first under English.
        LocalizationManager.CurrentLanguage = "English";
        blocksVisualiser.visualizeProgram(programs[0], true);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        blocksVisualiser.visualizeProgram(programs[1], true);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        IntegrationTest.Pass();
    }
}
