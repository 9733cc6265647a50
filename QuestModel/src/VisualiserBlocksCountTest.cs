/*
 * Integration test that draws the shared test programs one after another in VisualiserTestScene,
 * pausing BEFORE_ASSERT_WAIT_TIME after each, and passes once the whole sequence has run within
 * the timeout of 60 set on the class.
 */
using System.Collections;
using UnityEngine;

[IntegrationTest.DynamicTest("VisualiserTestScene")] [IntegrationTest.Timeout(60)]
public class VisualiserBlocksCountTest : VisualiserTest
{
    // === Unity methods ===
    public void Start()
    {
        // Init must run first, since it fills programs and finds the blocksVisualiser the
        // coroutine draws through.
        Init();
        StartCoroutine(BlocksCountTest());
    }

    private IEnumerator BlocksCountTest()
    {
        // programs[0] is drawn three times, the last with the flag set to true, before the others;
        // indices up to 6 match the seven programs Init builds.
        blocksVisualiser.visualizeProgram(programs[0], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);
        blocksVisualiser.visualizeProgram(programs[0], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);
        blocksVisualiser.visualizeProgram(programs[0], true);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);
        blocksVisualiser.visualizeProgram(programs[1], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);
        blocksVisualiser.visualizeProgram(programs[0], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);
        blocksVisualiser.visualizeProgram(programs[2], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);
        blocksVisualiser.visualizeProgram(programs[3], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);
        blocksVisualiser.visualizeProgram(programs[4], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);
        blocksVisualiser.visualizeProgram(programs[5], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);
        blocksVisualiser.visualizeProgram(programs[6], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        IntegrationTest.Pass();
    }
}
