namespace QuestModel
{
    /// <summary>
    /// Block kinds a two-star requirement counts. The values are serialized by number, so the
    /// order must stay.
    /// </summary>
    public enum SolutionBlockType
    {
        DifferentVariables,
        DifferentFunctions,
        AnyLoops,
        RepeatLoop,
        RepeatWhileLoop,
        IfCondition,
        ElseIfCondition,
        ElseCondition
    }
}
