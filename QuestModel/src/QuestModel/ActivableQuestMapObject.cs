namespace QuestModel
{
    /// <summary>
    /// An object the character can switch on and off with USE.
    /// </summary>
    public interface ActivableQuestMapObject : IQuestMapObject
    {
        bool IsActivated();

        void SetIsActivated(bool isActivated);
    }
}
