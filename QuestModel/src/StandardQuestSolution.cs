/*
 * Measures a block program for quest scoring: its code line count and how many blocks of each
 * tracked kind it uses. Counting runs once, on the first GetNumberOfBlocks call, and the result is
 * cached. Markers are collected from the translator's Program, with each called function's body
 * inlined at its call. Each marker is then tested against the block kinds through the blocks
 * manager.
 */
using System.Collections.Generic;
using UnityEngine;
using QuestModel;

public class StandardQuestSolution : IQuestSolution
{
    protected CommandList commandList;
    protected Translator translator;
    protected BlocksManager blocksManager;
    protected Dictionary<SolutionBlockType, int> blocksCount;
    /// <summary>
    /// Function ids on the current inlining path, used to stop a function from being inlined inside
    /// itself.
    /// </summary>
    private HashSet<int> expandingFunctionIds = new HashSet<int>();

    public StandardQuestSolution(CommandList commandList, Translator translator) {
        this.commandList = commandList;
        this.translator = translator;
        this.blocksManager = translator.blocksManager;
    }

    public int GetNumberOfCodeLines() {
        return this.commandList.markersLineCount;
    }

    /// <summary>
    /// Only the eight kinds filled in CountBlocks have entries; any other kind is not in the
    /// dictionary.
    /// </summary>
    public int GetNumberOfBlocks(SolutionBlockType blockType) {
        if (this.blocksCount == null) CountBlocks();
        return this.blocksCount[blockType];
    }

    private void CountBlocks() {
        if (this.blocksCount != null) return;
        // A flat list lets one pass count each kind. Because of inlining, a function called twice
        // has its blocks counted twice.
        List<int> markers = new List<int>();
        this.Add2DArrayToMarkersList(markers, this.translator.Program);
        int repeatWhilesCount = this.CountsBlockInMarkers(markers, BlockLocalizeConfig.Blocks.REPEAT_WHILE);
        int repeatsCount      = this.CountsBlockInMarkers(markers, BlockLocalizeConfig.Blocks.REPEAT);
        int ifsCount          = this.CountsBlockInMarkers(markers, BlockLocalizeConfig.Blocks.IF);
        int elseIfsCount      = this.CountsBlockInMarkers(markers, BlockLocalizeConfig.Blocks.ELSE_IF);
        int elsesCount        = this.CountsBlockInMarkers(markers, BlockLocalizeConfig.Blocks.ELSE);
        int variableXsCount   = this.CountsBlockInMarkers(markers, BlockLocalizeConfig.Blocks.VARIABLE_X);
        int variableYsCount   = this.CountsBlockInMarkers(markers, BlockLocalizeConfig.Blocks.VARIABLE_Y);
        int functionAsCount   = this.CountsBlockInMarkers(markers, BlockLocalizeConfig.Blocks.FUNCTION_A);
        int functionBsCount   = this.CountsBlockInMarkers(markers, BlockLocalizeConfig.Blocks.FUNCTION_B);
        int functionCsCount   = this.CountsBlockInMarkers(markers, BlockLocalizeConfig.Blocks.FUNCTION_C);
        this.blocksCount = new Dictionary<SolutionBlockType, int>();
        this.blocksCount[SolutionBlockType.RepeatWhileLoop] = repeatWhilesCount;
        this.blocksCount[SolutionBlockType.RepeatLoop] = repeatsCount;
        this.blocksCount[SolutionBlockType.IfCondition] = ifsCount;
        this.blocksCount[SolutionBlockType.ElseIfCondition] = elseIfsCount;
        this.blocksCount[SolutionBlockType.ElseCondition] = elsesCount;
        // Loops of both kinds together.
        this.blocksCount[SolutionBlockType.AnyLoops] = repeatWhilesCount + repeatsCount;
        // Counts how many of functions A, B and C appear at all, each capped at one: A=3, B=0, C=1
        // gives 2.
        this.blocksCount[SolutionBlockType.DifferentFunctions] = Mathf.Min(functionAsCount, 1) + Mathf.Min(functionBsCount, 1) + Mathf.Min(functionCsCount, 1);
        this.blocksCount[SolutionBlockType.DifferentVariables] = Mathf.Min(variableXsCount, 1) + Mathf.Min(variableYsCount, 1);
    }

    /// <summary>
    /// Matches each marker against the block kind by its enum name.
    /// </summary>
    private int CountsBlockInMarkers(List<int> markers, BlockLocalizeConfig.Blocks block) {
        int count = 0;
        foreach (int id in markers) {
            if (this.blocksManager.isBlockTypeOf(id, block.ToString())) count++;
        }
        return count;
    }

    private void Add2DArrayToMarkersList(List<int> markers, int[][] markersStrings) {
        // A null program or function body adds nothing.
        if (markersStrings == null) return;
        for (int rowIdx = 0; rowIdx < markersStrings.Length; ++rowIdx) {
            for (int colIdx = 0; colIdx < markersStrings[rowIdx].Length; ++colIdx) {
                markers.Add(markersStrings[rowIdx][colIdx]);
                if (blocksManager.isBlockTypeOf(markersStrings[rowIdx][colIdx], BlockLocalizeConfig.Blocks.CALL_FUNCTION.ToString())) {
                    // colIdx + 1 assumes a CALL_FUNCTION marker is never the last one in its row. A
                    // function already being expanded on the current call path is not expanded again.
                    int functionMarkerId = markersStrings[rowIdx][colIdx + 1];
                    if (expandingFunctionIds.Add(functionMarkerId)) {
                        Add2DArrayToMarkersList(markers, this.commandList.getFunction(CommandList.getMarkerStringById(functionMarkerId)));
                        // Removed once the body is added, so later calls to the same function
                        // elsewhere are still inlined.
                        expandingFunctionIds.Remove(functionMarkerId);
                    }
                }
            }
        }
    }
}
