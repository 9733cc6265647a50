/*
 * A requirement that the solution contain at least a set number of blocks of one type. The allowed
 * number for each type comes from a fixed table, which gives 0 to types it does not list, so those
 * types accept only 0. Block counts are read through the processed solution, so Process must run
 * first.
 */
using System;

namespace QuestModel
{

    public class QuestRequirementSolutionUsedBlocks : QuestRequirement
    {

        protected SolutionBlockType blockType;
        protected int numberOfRequiredBlocks;

        public QuestRequirementSolutionUsedBlocks(Quest quest, SolutionBlockType blockType, int numberOfRequiredBlocks) : base()
        {
            this.quest = quest;
            this.blockType = blockType;

            // blockType is assigned before this call because validation looks up the upper bound
            // by block type; the setter also raises onChanged.
            SetNumberOfRequiredBlocks(numberOfRequiredBlocks);
        }

        public override bool IsPassed()
        {
            // This is a minimum check: with 2 required, a solution with 3 such blocks passes and
            // one with 1 fails.
            return GetNumberOfBlocksInSolution() >= numberOfRequiredBlocks;
        }

        public override bool IsEmpty()
        {
            return GetNumberOfRequiredBlocks() == 0;
        }

        public SolutionBlockType GetBlockType()
        {
            return blockType;
        }

        public bool CanSetNumberOfRequiredBlocks(int numberOfRequiredBlocks)
        {
            // Example: for IfCondition the valid range is 0 to 4, so 5 is refused.
            if (numberOfRequiredBlocks < 0
                || numberOfRequiredBlocks > GetMaxNumberOfRequired(GetBlockType())
            )
            { return false; }

            return true;
        }

        public void SetNumberOfRequiredBlocks(int numberOfRequiredBlocks)
        {
            if (!CanSetNumberOfRequiredBlocks(numberOfRequiredBlocks))
            { throw (new Exception("Invalid value of required blocks for block type " + GetBlockType().ToString())); }

            this.numberOfRequiredBlocks = numberOfRequiredBlocks;

            onChanged.Invoke();
        }

        public int GetNumberOfRequiredBlocks()
        {
            return numberOfRequiredBlocks;
        }

        public int GetNumberOfBlocksInSolution()
        {
            if (!isProcessed)
            { throw (new Exception("Object has to be processed prior to call this method")); }

            return questSolution.GetNumberOfBlocks(blockType);
        }

        public static int GetMaxNumberOfRequired(SolutionBlockType blockType)
        {
            switch (blockType)
            {
                case SolutionBlockType.DifferentVariables:
                    // Theoretically, there can be more than 2 variables,
                    // however using more than 2 seems not necessary
                    return 2;

                case SolutionBlockType.DifferentFunctions:
                    return 3;

                case SolutionBlockType.AnyLoops:
                    return 6;

                case SolutionBlockType.RepeatLoop:
                    return 3;

                case SolutionBlockType.RepeatWhileLoop:
                    return 3;

                case SolutionBlockType.IfCondition:
                    return 4;

                case SolutionBlockType.ElseIfCondition:
                    return 2;

                case SolutionBlockType.ElseCondition:
                    return 2;

                // Block types not listed get 0, which only allows the requirement to be empty.
                default:
                    return 0;
            }
        }

    }

}
