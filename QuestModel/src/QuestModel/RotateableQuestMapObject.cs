namespace QuestModel
{
    /// <summary>
    /// An object with a direction that can be turned.
    /// </summary>
    public interface RotateableQuestMapObject : IQuestMapObject
    {
        bool CanRotateRight();

        bool CanRotateLeft();

        bool CanRotate180();

        void RotateRight();

        void RotateLeft();

        void Rotate180();
    }
}
