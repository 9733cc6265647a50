using System;

namespace MarkLight
{
    /// <summary>
    /// Data class that maps a view field to a change handler.
    /// </summary>
    [Serializable]
    public class ViewFieldChangeHandler
    {
        public string ViewField;

        /// <summary>
        /// The handler is named by a string, not a delegate, so it serializes.
        /// </summary>
        public string ChangeHandlerName;

        public bool TriggerImmediately;
    }
}
