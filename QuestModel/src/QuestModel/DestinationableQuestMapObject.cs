namespace QuestModel
{
    /// <summary>
    /// An object the main character may have to reach.
    /// </summary>
    public interface DestinationableQuestMapObject : IQuestMapObject
    {
        bool IsFinalDestination();
    }
}
