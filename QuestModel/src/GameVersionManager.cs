/*
 * Holds a major.minor.revision version with ordering and dotted text, and shows it in a UI Text at
 * Start, with "L" appended for the LABYRINTH game config.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct GameVersion
{
    public int Major;
    public int Minor;
    public int Revision;
    [HideInInspector]
    public string url;

    /// <summary>
    /// Compares Major, then Minor, then Revision: 1.2.0 is newer than 1.1.9, and equal versions are
    /// not newer.
    /// </summary>
    public bool IsNewerThan(GameVersion other)
    {
        return Major > other.Major ||
            (Major == other.Major && Minor > other.Minor) ||
            (Major == other.Major && Minor == other.Minor && Revision > other.Revision);
    }

    public override string ToString()
    {
        return Major + "." + Minor + "." + Revision;
    }
}

public class GameVersionManager : MonoBehaviour {

    public GameVersion GameVersion;

    public Text GameVersionPanel;

    void Start()
    {
        string letter = string.Empty;
        if (AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH)
            letter = "L";

        GameVersionPanel.text = GameVersion + letter;
    }
}
