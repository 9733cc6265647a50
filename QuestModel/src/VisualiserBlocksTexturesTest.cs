/*
 * Integration test that sets the localization language to Polish, then draws programs 0 to 2 with
 * the flag set to true, waiting after each, before passing.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;

[IntegrationTest.DynamicTest("VisualiserTestScene")] [IntegrationTest.Timeout(60)]
public class VisualiserBlocksTexturesTest : VisualiserTest
{
    // === Unity methods ===
    public void Start()
    {
        Init();
        StartCoroutine(BlocksTexturesTest());
    }

    private IEnumerator BlocksTexturesTest()
    {
        // Set before the first draw so every program here is built under Polish.
        LocalizationManager.CurrentLanguage = "Polish";
        blocksVisualiser.visualizeProgram(programs[0], true);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        blocksVisualiser.visualizeProgram(programs[1], true);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        blocksVisualiser.visualizeProgram(programs[2], true);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        IntegrationTest.Pass();
    }
}
