namespace QuestModel
{
    /// <summary>
    /// Anything placed on the map, a terrain tile or an object, with its slot.
    /// </summary>
    public interface QuestMapElement
    {
        System.Enum GetSlot();

        string GetSlotName();
    }
}
