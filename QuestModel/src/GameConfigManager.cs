using UnityEngine;
using AlvaLor;

/// <summary>
/// Holds the edition's configs for the whole game. The other singletons read it in their OnAwake,
/// so the first scene holds it before them.
/// </summary>
public class GameConfigManager : Singleton<GameConfigManager>
{
    public GameConfig GameConfig;
    public LanguagesConfig LanguageConfig;
    public BlockLocalizeConfig BlockConfig;

    protected override void OnAwake()
    {
        base.OnAwake();

        // A rejected duplicate is already destroyed and must not rebuild the blocks.
        if ((object)instance != this)
        {
            return;
        }

        // The blocks JSON is built from BlockConfig, so it is built here once the configs are set;
        // nothing else calls Init.
        if (GameConfig != null && GameConfig.BlocksManager != null)
        {
            GameConfig.BlocksManager.Init();
        }
    }
}
