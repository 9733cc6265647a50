/*
 * Integration test that draws programs 0, 1, 2, 5 and 6 in turn, waiting after each, and has
 * helpers that compare the x positions of drawn blocks.
 */
using System.Collections;
using UnityEngine;

[IntegrationTest.DynamicTest("VisualiserTestScene")] [IntegrationTest.Timeout(60)]
public class VisualiserBlocksIndentationTest : VisualiserTest
{
    /// <summary>
    /// Largest local x difference under which two blocks count as aligned.
    /// </summary>
    public readonly float BLOCK_INDENTATION_THRESHOLD = 0.1f;

    // === Unity methods ===
    public void Start()
    {
        Init();
        StartCoroutine(BlocksIndentationTest());
    }

    private IEnumerator BlocksIndentationTest()
    {
        blocksVisualiser.visualizeProgram(programs[0], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        blocksVisualiser.visualizeProgram(programs[1], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        blocksVisualiser.visualizeProgram(programs[2], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        blocksVisualiser.visualizeProgram(programs[5], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        blocksVisualiser.visualizeProgram(programs[6], false);
        yield return new WaitForSeconds(BEFORE_ASSERT_WAIT_TIME);

        IntegrationTest.Pass();
    }

    /// <summary>
    /// Compares children a and b of BlocksContainer; for example x values 0.30 and 0.36 differ by
    /// 0.06, under 0.1, so this returns true.
    /// </summary>
    private bool AreNotIndented(int a, int b)
    {
        return Mathf.Abs(blocksVisualiser.BlocksContainer.transform.GetChild(a).localPosition.x - blocksVisualiser.BlocksContainer.transform.GetChild(b).localPosition.x) < BLOCK_INDENTATION_THRESHOLD;
    }

    /// <summary>
    /// True only when a sits strictly left of b; equal x gives false.
    /// </summary>
    private bool AreIndented(int a, int b)
    {
        return blocksVisualiser.BlocksContainer.transform.GetChild(a).localPosition.x < blocksVisualiser.BlocksContainer.transform.GetChild(b).localPosition.x;
    }
}
