/// <summary>
/// Game state shared across scenes: mode, level progress, coins, help and sound settings.
/// </summary>
public static class StaticVariables
{
    public enum e_GameMode { Career, TimerAttack, Multiplayer }
    public enum e_GamePlay { OnSurface, UnderWater }

    public static e_GameMode m_GameMode = e_GameMode.Career;
    public static e_GamePlay m_GamePlay = e_GamePlay.OnSurface;

    public static int mi_CurrentLevel = 1;
    public static int mi_SelectedShark = 1;
    public static int mi_TotalCoins = 0;

    // Highest unlocked level per mode, and the number of levels the menu's level lists hold.
    public static int mi_UnlockedLevelsCr = 1;
    public static int mi_UnlockedLevelsTa = 1;
    public static int mi_TotalLevelsC = 8;
    public static int mi_TotalLevelsT = 8;

    // 1 once the surface / underwater help has been seen.
    public static int _iHelpDone = 0;
    public static int _iHelpDoneU = 0;
    // 1 sound on, 0 muted.
    public static int iSoundStatus = 1;

    public static bool mb_ShowLevelsel = false;
    public static string _sSceneToLoad = "";
}
