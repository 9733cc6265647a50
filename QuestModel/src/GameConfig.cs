using UnityEngine;

/// <summary>
/// One edition of the game: its version, its blocks and its modules of levels.
/// </summary>
[CreateAssetMenu(fileName = "GameConfig", menuName = "Scottie/GameConfig", order = 0)]
public class GameConfig : ScriptableObject
{
    /// <summary>
    /// Serialized by number (Compendium.CompendiumVersion), so new editions go at the end.
    /// </summary>
    public enum GameVersions
    {
        EDU,
        HOME,
        LABYRINTH,
        DOJO,
        ABC,
        CRAWLING
    }

    [System.Serializable]
    public class ModuleConfiguration
    {
        /// <summary>
        /// One entry a level: the ';'-separated names of the levels that must be done first, e.g.
        /// "m01level02;m01level03", or "" when the level is always open.
        /// </summary>
        public string[] module;
    }

    public GameVersions GameVersion;

    public BlocksManager BlocksManager;

    /// <summary>
    /// Entry i is module i+1.
    /// </summary>
    public ModuleConfiguration[] ModulesConfiguration;
}
