namespace QuestModel
{
    /// <summary>
    /// The figures of a played program that the star requirements check.
    /// </summary>
    public interface IQuestSolution
    {
        int GetNumberOfCodeLines();

        int GetNumberOfBlocks(SolutionBlockType blockType);
    }
}
