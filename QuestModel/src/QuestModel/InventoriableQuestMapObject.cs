namespace QuestModel
{
    /// <summary>
    /// An object that can be held in the quest inventory.
    /// </summary>
    public interface InventoriableQuestMapObject : IQuestMapObject
    {
        void Pick(QuestInventory toInventory);
    }
}
