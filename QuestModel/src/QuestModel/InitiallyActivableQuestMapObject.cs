namespace QuestModel
{
    /// <summary>
    /// An object whose activated state the editor can preset.
    /// </summary>
    public interface InitiallyActivableQuestMapObject : IQuestMapObject
    {
        bool CanSetInitiallyActivatedState();

        bool IsInitiallyActivated();

        void SetIsInitiallyActivated(bool isInitiallyActivated);
    }
}
