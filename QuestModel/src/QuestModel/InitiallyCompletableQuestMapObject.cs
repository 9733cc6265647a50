namespace QuestModel
{
    /// <summary>
    /// An object whose completed state the editor can preset.
    /// </summary>
    public interface InitiallyCompletableQuestMapObject : IQuestMapObject
    {
        bool CanSetInitiallyCompletedState();

        bool IsInitiallyCompleted();

        void SetIsInitiallyCompleted(bool isInitiallyCompleted);
    }
}
