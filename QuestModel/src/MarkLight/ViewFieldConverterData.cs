using System;

namespace MarkLight
{
    /// <summary>
    /// Data class that maps a type field to a custom IValueConverter.
    /// </summary>
    [Serializable]
    public class ViewFieldConverterData
    {
        public string ViewField;

        /// <summary>
        /// The converter is kept as a type name string so the record stays serializable.
        /// </summary>
        public string ValueConverterType;
    }
}
