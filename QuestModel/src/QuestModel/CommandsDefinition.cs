using System;

namespace QuestModel
{
    /// <summary>
    /// Holds no members; the editor configuration imports it with using static.
    /// </summary>
    public static class CommandsDefinition
    {
    }

    /// <summary>
    /// Editor config entry: a direction and its shown text.
    /// </summary>
    [Serializable]
    public class EditorDirection
    {
        public Utils.Direction Direction;
        public string TextDirection;
    }

    [Serializable]
    public class ElementLength
    {
        public int Len;
    }

    [Serializable]
    public class TrackLength
    {
        public int Len;
    }

    [Serializable]
    public class Language
    {
        public string Code;
        public string Name;
    }

    [Serializable]
    public class Theme
    {
        public string FileName;
        public string Name;
    }
}
