namespace QuestModel
{
    /// <summary>
    /// An object that can be linked to an activator, e.g. a conveyor.
    /// </summary>
    public interface ActivatorAwareQuestMapObject : IQuestMapObject
    {
        bool CanHaveActivator();

        QuestMapActivator GetActivator();

        bool HasActivator();

        void SetActivator(QuestMapActivator activator);
    }
}
