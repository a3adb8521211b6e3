/*
 * Tests the main menu through MenuHandler and holds the reset of global state that both test
 * classes use. The public fields of StaticVariables are read once, before any test changes them,
 * and ResetGame writes those values back at the start of every test. Each test sets statics as
 * needed, opens the menu scene for one second, presses buttons by name and checks which of the
 * four pages are active, lock icons, scroll positions and fades. Parallel runs are turned off for
 * the assembly because all tests share these statics and scenes.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    // The game's starting values, as on a new install, read before any test changes them.
    static readonly FieldInfo[] gameFields = typeof(StaticVariables).GetFields();
    /// <summary>
    /// The static initializer runs on the first use of MenuTests, including GameTests' constructor
    /// calling ResetGame, so the values are read before any test body runs.
    /// </summary>
    static readonly object[] startValues = gameFields.Select(f => f.GetValue(null)).ToArray();
    internal static void ResetGame()
    {
        for (int i = 0; i < gameFields.Length; i++) gameFields[i].SetValue(null, startValues[i]);
    }

    MenuHandler menu;

    MenuHandler Open()
    {
        Scenes.Menu();
        // One second lets the menu start and its opening effects finish.
        Host.Run(1);
        return menu = MenuHandler._instance;
    }

    public MenuTests() => ResetGame();

    GameObject At(string path) => menu.transform.Find(path).gameObject;
    /// <summary>
    /// The pages are 0 on opening, 3 after Play, 1 after Settings and 2 after the store button.
    /// </summary>
    int[] ActivePages() => Enumerable.Range(0, 4).Where(i => menu.mg_UIObjs[i].activeSelf).ToArray();
    /// <summary>
    /// The list prefix is "Career" or "Timers", followed by the level number.
    /// </summary>
    bool Locked(string list, int level) => At(list + "LevelSelection/Panel/Scroll View/Viewport/Content/Level" + level + "/Lock").activeSelf;
    void Click(string button, float seconds = 1)
    {
        menu.OnBtnClick(button);
        Host.Run(seconds);
    }

    [Fact]
    public void MenuOpens_HidesExtrasSetsSoundShowsFirstPage()
    {
        // With sound status 0 at start the listener volume is 0 and the "off" text shows.
        StaticVariables.iSoundStatus = 0;
        Open();
        foreach (var path in new[] { "0_Menu/Btn_LB", "0_Menu/Btn_Ach", "0_Menu/Btn_MG", "2_Settings/Panel/Logo", "4_ModeSel/Btn_UALevels", "3_Store/Store/Panel_UAll" })
            Assert.False(At(path).activeSelf, path);
        // The level 8 lock in the timer list starts hidden and scaled to zero.
        var lockT = At("TimersLevelSelection/Panel/Scroll View/Viewport/Content/Level8/Lock").transform;
        Assert.False(lockT.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, lockT.localScale);
        Assert.Equal(Color.clear, At("3_Store/Store/Panel_UASharks").GetComponent<Image>().color);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(menu.Text_SoundOff.activeSelf);
        Assert.False(menu.Text_SoundOn.activeSelf);
        Assert.Equal(new[] { 0 }, ActivePages());
        Assert.Equal(Vector3.one, menu.mg_UIObjs[0].transform.localScale);
    }

    [Fact]
    public void MenuOpensOnLevelSelection_WhenBackFromALevel()
    {
        // Coming back from a level opens the timer level selection directly, with no page active.
        StaticVariables.mb_ShowLevelsel = true;
        StaticVariables.m_GameMode = StaticVariables.e_GameMode.TimerAttack;
        StaticVariables.mi_UnlockedLevelsTa = 3;
        Open();
        Assert.Empty(ActivePages());
        Assert.True(menu.mg_LvlSelT.activeSelf);
        Assert.False(menu.mg_LvlSelC.activeSelf);
        Assert.False(Locked("Timers", 3));
        Assert.True(Locked("Timers", 4));
        // The scroll sits at (unlocked - 1) / 7: 3 unlocked gives 2/7, as 2 and 5 give 1/7 and 4/7
        // below.
        Assert.Equal(2f / 7, LevelSelectionHandler._instance.scr_TimerScroll.horizontalNormalizedPosition, 4);
    }

    [Fact]
    public void PlaySettingsBack_ShowOnePageAtATime()
    {
        Open();
        Click("Btn_Play");
        Assert.Equal(new[] { 3 }, ActivePages());
        Click("Btn_Settings");
        Assert.Equal(new[] { 1 }, ActivePages());
        // The page left behind ends scaled to zero.
        Assert.Equal(Vector3.zero, menu.mg_UIObjs[3].transform.localScale);
        // Alpha is set to 1 so the test can show Btn_SetBack fading the store back to 0.
        menu.mg_Store.GetComponent<CanvasGroup>().alpha = 1;
        Click("Btn_SetBack");
        Assert.Equal(new[] { 0 }, ActivePages());
        Assert.Equal(0, menu.mg_Store.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void CareerAndTimer_OpenTheirLevelSelectionWithLocks()
    {
        StaticVariables.mi_UnlockedLevelsCr = 2;
        StaticVariables.mi_UnlockedLevelsTa = 5;
        Open();
        Click("Btn_Play");
        Click("Btn_Career");
        Assert.Equal(StaticVariables.e_GameMode.Career, StaticVariables.m_GameMode);
        Assert.Empty(ActivePages());
        Assert.True(menu.mg_LvlSelC.activeSelf);
        Assert.False(menu.mg_LvlSelT.activeSelf);
        Assert.False(Locked("Career", 2));
        Assert.True(Locked("Career", 3));
        Assert.Equal(1f / 7, LevelSelectionHandler._instance.scr_CareerScroll.horizontalNormalizedPosition, 4);

        Click("Btn_LSBack");
        Assert.Equal(new[] { 3 }, ActivePages());
        Assert.False(menu.mg_LvlSelC.activeSelf);

        Click("Btn_Timer");
        Assert.Equal(StaticVariables.e_GameMode.TimerAttack, StaticVariables.m_GameMode);
        Assert.True(menu.mg_LvlSelT.activeSelf);
        Assert.False(Locked("Timers", 5));
        Assert.True(Locked("Timers", 6));
        Assert.Equal(4f / 7, LevelSelectionHandler._instance.scr_TimerScroll.horizontalNormalizedPosition, 4);
    }

    [Fact]
    public void StoreFadesIn_ThenPacksReplaceIt()
    {
        Open();
        var store = menu.mg_Store.GetComponent<CanvasGroup>();
        Click("Btn_StoreM", 0.4f);
        Assert.Equal(new[] { 2 }, ActivePages());
        // 0.4 s after opening, the store is still transparent; 0.7 s later it is fully shown.
        Assert.Equal(0, store.alpha);
        Host.Run(0.7f);
        Assert.Equal(1, store.alpha);

        Click("Btn_Packs", 0.1f);
        // For a moment both panels are active; after 0.5 s the store is hidden and transparent,
        // packs are fully shown and the tab sprites have swapped.
        Assert.True(menu.mg_Store.activeSelf);
        Assert.True(menu.mg_Packs.activeSelf);
        Host.Run(0.5f);
        Assert.False(menu.mg_Store.activeSelf);
        Assert.Equal(0, store.alpha);
        Assert.Equal(1, menu.mg_Packs.GetComponent<CanvasGroup>().alpha);
        Assert.Same(menu.spr_Sel, menu.mg_BtnPacks.GetComponent<Image>().sprite);
        Assert.Same(menu.spr_Desel, menu.mg_BtnStore.GetComponent<Image>().sprite);
    }

    [Fact]
    public void SoundButton_TogglesBothWays_TextsFollowLater()
    {
        Open();
        // Sound starts on, so the first press turns it off; after 0.04 s the texts have not
        // switched yet, after a further 0.1 s they have.
        Click("Btn_Sound", 0.04f);
        Assert.Equal(0, StaticVariables.iSoundStatus);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(menu.Text_SoundOn.activeSelf);
        Host.Run(0.1f);
        Assert.True(menu.Text_SoundOff.activeSelf);
        Assert.False(menu.Text_SoundOn.activeSelf);

        Click("Btn_Sound");
        Assert.Equal(1, StaticVariables.iSoundStatus);
        Assert.Equal(1, AudioListener.volume);
        Assert.True(menu.Text_SoundOn.activeSelf);
        Assert.False(menu.Text_SoundOff.activeSelf);
    }

    [Fact]
    public void FreeCash_Credits1000Coins()
    {
        Open();
        StaticVariables.mi_TotalCoins = 50;
        Click("Btn_FreeCash");
        Assert.Equal(1050, StaticVariables.mi_TotalCoins);
    }

    [Fact]
    public void NoAdsButton_HidesOnlyForTrue()
    {
        Open();
        // "True" keeps the button shown and "true" hides it, so the check matches only lowercase;
        // one frame is enough for the menu to pick up the change.
        PlayerPrefs.SetString("NoAds", "True");
        Host.Frame();
        Assert.True(menu.mg_BtnNoads.activeSelf);
        PlayerPrefs.SetString("NoAds", "true");
        Host.Frame();
        Assert.False(menu.mg_BtnNoads.activeSelf);
    }

    [Fact]
    public void GotoUpgrade_LoadsThroughLoadingScene_AndPopupToggles()
    {
        Open();
        // GotoUpgrade records "Upgrade" as the scene to load and requests the loading scene.
        menu.GotoUpgrade();
        Assert.Equal("Upgrade", StaticVariables._sSceneToLoad);
        Assert.Equal("LoadingScene", SceneManager.requested);
        menu.Call_UALPoup(true);
        Assert.True(menu.mg_UALPopup.activeSelf);
        menu.Call_UALPoup(false);
        Assert.False(menu.mg_UALPopup.activeSelf);
    }
}
