using System;

namespace MarkLight
{
    /// <summary>
    /// Data class that maps a view field to another.
    /// </summary>
    [Serializable]
    public class MapViewFieldData
    {
        /// <summary>
        /// From and To each hold a view field name; the record itself checks neither.
        /// </summary>
        public string From;
        public string To;

        public string ValueConverterType;
        public bool ValueConverterTypeSet;

        public string ChangeHandlerName;
        public bool ChangeHandlerNameSet;

        public bool TriggerChangeHandlerImmediately;
    }
}
