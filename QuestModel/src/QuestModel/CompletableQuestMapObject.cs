namespace QuestModel
{
    /// <summary>
    /// Marks an object type that the objects-requirements panel lists beside the requireable ones.
    /// </summary>
    public interface CompletableQuestMapObject : IQuestMapObject
    {
    }
}
