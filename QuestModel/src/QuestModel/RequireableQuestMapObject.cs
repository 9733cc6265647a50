namespace QuestModel
{
    /// <summary>
    /// An object that can be a goal of the quest, e.g. a checkpoint to visit.
    /// </summary>
    public interface RequireableQuestMapObject : IQuestMapObject
    {
        bool IsRequired();

        bool IsRequirementCompleted();
    }
}
