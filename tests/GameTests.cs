/*
 * Drives level scenes through the in-game UI, timer and camera singletons and checks what they
 * show. Each test starts from the starting StaticVariables, then Open sets mode and level, starts
 * the scene, runs its first frame and captures the singletons into fields. Click presses a button
 * by name and advances simulated time so tweens and delayed effects can progress. StaticVariables
 * is not reset by Open, so values set before it (gameplay, unlocks, selected shark, coins) carry
 * into the next scene, and several tests open more than one scene in turn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    /// <summary>
    /// These fields are reassigned by every Open, so after a second Open they refer to the new
    /// scene's singletons.
    /// </summary>
    InGameUIHandler ui;
    GameManager manager;
    TimerHandler timer;
    MouseOrbitImproved cam;

    /// <summary>
    /// xUnit builds a new instance for each test, so this restores the starting StaticVariables
    /// before every test; without it unlocks, coins or gameplay left by one test would change the
    /// next.
    /// </summary>
    public GameTests() => MenuTests.ResetGame();

    // A fresh level scene, run past its first frame (Start) with the StaticVariables set before.
    void Open(StaticVariables.e_GameMode mode = StaticVariables.e_GameMode.Career, int level = 1)
    {
        StaticVariables.m_GameMode = mode;
        StaticVariables.mi_CurrentLevel = level;
        Scenes.Game();
        // The 0.1 s also counts on the TimerAttack clock, which is why a later 1 s run leaves 58.9
        // and not 59.
        Host.Run(0.1f);
        ui = InGameUIHandler._instance;
        manager = GameManager._instance;
        timer = TimerHandler._instance;
        cam = MouseOrbitImproved._instance;
    }

    void Click(string button, float seconds = 0.1f)
    {
        // The handler is called directly with the button's name; the default 0.1 s is enough for
        // instant effects, and tests pass longer times where a tween has to finish.
        ui.On_BtnClick(button);
        Host.Run(seconds);
    }

    /// <summary>
    /// Find takes a slash-separated path below the UI root; a wrong path makes Find return null,
    /// and the test throws instead of failing an assertion.
    /// </summary>
    bool Active(string path) => ui.transform.Find(path).gameObject.activeSelf;

    [Fact]
    public void HudOpens_ByModeAndPlace()
    {
        Open();
        Assert.False(Active("Pause/Panel/Btn_MG"));
        Assert.False(Active("LC/Btn_Watch & Get"));
        Assert.Equal("加载中", ui.transform.Find("Revive/BG/Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.False(ui.mg_TimerPanel.activeSelf);
        Assert.True(ui.mg_BtnJump.activeSelf);
        Assert.Equal(100, ui._fMaxHealth);
        Assert.True(ui.mg_SurfaceHelp.activeSelf);
        Host.Run(1);
        // Career keeps the clock at 60 after a second of play, so it does not count down there.
        Assert.Equal(60, timer.TimeInSec);

        // Gameplay is set before Open so the scene starts underwater: underwater help is marked
        // done and the jump button and surface help stay hidden.
        StaticVariables.m_GamePlay = StaticVariables.e_GamePlay.UnderWater;
        Open(StaticVariables.e_GameMode.TimerAttack, 2);
        Assert.True(ui.mg_TimerPanel.activeSelf);
        Assert.Equal(1, StaticVariables._iHelpDoneU);
        Assert.False(ui.mg_BtnJump.activeSelf);
        Assert.False(ui.mg_SurfaceHelp.activeSelf);
        Host.Run(1);
        // 60 minus 0.1 s from Open minus 1 s gives 58.9, checked to two decimals.
        Assert.Equal(58.9f, timer.TimeInSec, 2);

        Open(StaticVariables.e_GameMode.Multiplayer);
        Assert.False(ui.mg_TargetsObj.activeSelf);
        Assert.Equal(100, ui._fMaxHealth);
    }

    [Fact]
    public void TargetSlots_FromLevelCounts()
    {
        Open();
        // Level 1 has 3 boats, 2 people and 1 deer, so only the first three of eight slots show.
        ui.Set_LevelTargets();
        Assert.Equal(new[] { true, true, true, false, false, false, false, false }, System.Array.ConvertAll(ui.mg_TargetObjs, t => t.activeSelf));
        Assert.Equal(new[] { "Boats :", "Peoples :", "Deers :" }, new[] { ui.Text_TaragetNames[0].text, ui.Text_TaragetNames[1].text, ui.Text_TaragetNames[2].text });
        manager.scr_LevelInfo.mi_CurrentBoats = 1;
        manager.scr_LevelInfo.mi_CurrentDeers = 1;
        manager.scr_LevelInfo._iTargetDoneCount = 2;
        ui.UpdateTargetText();
        // The total is _iTargetDoneCount over the sum of all targets, 2 over 3 + 2 + 1 = 6, and
        // not the sum of the per-type counts.
        Assert.Equal("2 / 6", ui.Text_TotalTargetCount.text);
        Assert.Equal(new[] { "1 / 3", "0 / 2", "1 / 1" }, new[] { ui.Text_TargetCounts[0].text, ui.Text_TargetCounts[1].text, ui.Text_TargetCounts[2].text });

        // In multiplayer the total comes from AIMultiPlayerSetup, not from the level info.
        AIMultiPlayerSetup._instance._iTargetDoneCount = 4;
        AIMultiPlayerSetup._instance._iTotalTargets = 9;
        ui.UpdateTargetText_Multiplayer();
        Assert.Equal("4 / 9", ui.Text_TotalTargetCount.text);
    }

    [Fact]
    public void BloodEffect_FlashesAndFillsHealth()
    {
        Open();
        var blood = FadeInOut._instance.GetComponent<CanvasGroup>();
        ui.Call_BloodEffect(40);
        // A hit of 40 shows the overlay at full alpha and sets the bar to 40 / 100 = 0.4, which is
        // 0.2 s later faded back to 0.
        Assert.Equal(1, blood.alpha);
        Assert.Equal(0.4f, ui.im_HealthBar.fillAmount, 4);
        Host.Run(0.2f);
        Assert.Equal(0, blood.alpha);

        Open(StaticVariables.e_GameMode.Multiplayer);
        ui.Call_BloodEffect(40);
        Assert.Equal(0.4f, ui.im_HealthBar.fillAmount, 4);
    }

    [Fact]
    public void HelpButtons_MarkSeenHide_TimerRunsOnlyInTimerAttack()
    {
        Open();
        // The timer is switched off first so the result shows what each help button does: surface
        // help leaves it off, underwater help in TimerAttack starts it.
        timer.TimerCanRun = false;
        Click("Btn_Help");
        Assert.Equal(1, StaticVariables._iHelpDone);
        Assert.False(ui.mg_SurfaceHelp.activeSelf);
        Assert.False(timer.TimerCanRun);

        Open(StaticVariables.e_GameMode.TimerAttack);
        timer.TimerCanRun = false;
        // A TimerAttack level on the surface hides underwater help at start, so it is shown here
        // to make the hide observable.
        ui.mg_UnderWaterHelp.SetActive(true);
        Click("Btn_HelpU");
        Assert.False(ui.mg_UnderWaterHelp.activeSelf);
        Assert.True(timer.TimerCanRun);
    }

    [Fact]
    public void JumpAndUnderWater()
    {
        Open();
        Click("Btn_Jump");
        // The jump is seen as an upward velocity on the shark's Rigidbody after 0.1 s.
        Assert.True(manager.mg_CurrentShark.GetComponent<Rigidbody>().velocity.y > 0);
        Click("Btn_UnderWater");
        Assert.False(ui.mg_BtnUnderWater.activeSelf);
        Assert.Equal(StaticVariables.e_GamePlay.UnderWater, StaticVariables.m_GamePlay);
        Assert.True(ui.mg_UnderWaterHelp.activeSelf);
    }

    [Fact]
    public void TargetsPanel_SlidesOpenAndBack()
    {
        Open();
        // Each press toggles the panel; 0.6 s lets the slide reach -617 (open, arrow ">") and then
        // -403 (closed, arrow "<").
        Click("Btn_TargetsOpen", 0.6f);
        Assert.Equal(-617, ui.mg_TargetsObj.transform.localPosition.x);
        Assert.Equal(">", ui.Text_TargetPlacementInfo.text);
        Click("Btn_TargetsOpen", 0.6f);
        Assert.Equal(-403, ui.mg_TargetsObj.transform.localPosition.x);
        Assert.Equal("<", ui.Text_TargetPlacementInfo.text);
    }

    [Fact]
    public void Pause_StopsTimeAndResumes_RetryFails()
    {
        Open(StaticVariables.e_GameMode.TimerAttack);
        ui.Call_Pause(true);
        Assert.True(ui.mg_Pause.activeSelf);
        Assert.Equal(GameManager.e_Gamestate.Pause, manager.m_GameState);
        // While paused a full second passes with the clock unchanged; after resuming, one second
        // takes exactly one off.
        float left = timer.TimeInSec;
        Host.Run(1);
        Assert.Equal(left, timer.TimeInSec);
        ui.Call_Pause(false);
        Assert.Equal(GameManager.e_Gamestate.GamePlay, manager.m_GameState);
        Host.Run(1);
        Assert.Equal(left - 1, timer.TimeInSec, 2);

        ui.Call_Pause(true);
        // Retry from pause ends the level as a fail, with the LF screen and state, and must leave
        // Time.timeScale at 1.
        Click("Btn_PauseRetry");
        Assert.Equal(1, Time.timeScale);
        Assert.False(ui.mg_Pause.activeSelf);
        Assert.True(ui.Obj_LF.gameObject.activeSelf);
        Assert.Equal(GameManager.e_Gamestate.LF, manager.m_GameState);
    }

    [Fact]
    public void Revive_TimesOutIntoLevelFail()
    {
        Open(StaticVariables.e_GameMode.TimerAttack);
        ui.Call_Revive();
        Assert.True(ui.mg_ReviveObj.activeSelf);
        Assert.Equal(GameManager.e_Gamestate.Revive, manager.m_GameState);
        Assert.False(timer.TimerCanRun);
        // After 2.7 s the countdown is about half full and shows "3".
        Host.Run(2.7f);
        Assert.Equal(0.5f, ui.im_ReviveFill.fillAmount, 1);
        Assert.Equal("3", ui.Text_Count.text);
        // A second Call_Revive mid-countdown does not restart it: the fill stays at 0.5.
        ui.Call_Revive();
        Assert.Equal(0.5f, ui.im_ReviveFill.fillAmount, 1);
        Host.Run(2.7f);
        Assert.Equal(1, ui.im_ReviveFill.fillAmount);
        Assert.Equal("0", ui.Text_Count.text);
        // Once the fill is full and shows "0", the next 0.3 s turns the revive into a level fail.
        Host.Run(0.3f);
        Assert.Equal(GameManager.e_Gamestate.LF, manager.m_GameState);
        Assert.True(ui.Obj_LF.gameObject.activeSelf);
    }

    [Fact]
    public void ReviveVideoWatched_PlayGoesOn()
    {
        Open(StaticVariables.e_GameMode.TimerAttack);
        ui.Call_Revive();
        // "ResumeGame" stands for the watched revive video: play and timer resume and the revive
        // panel is scaled to zero height.
        Click("ResumeGame", 1);
        Assert.Equal(GameManager.e_Gamestate.GamePlay, manager.m_GameState);
        Assert.True(timer.TimerCanRun);
        Assert.Equal(0, ui.mg_ReviveObj.transform.localScale.y);
        float fill = ui.im_ReviveFill.fillAmount;
        // Seven more seconds leave the fill unchanged and no fail screen, so the countdown stopped
        // for good.
        Host.Run(7);
        Assert.Equal(fill, ui.im_ReviveFill.fillAmount);
        Assert.False(ui.Obj_LF.gameObject.activeSelf);
    }

    // Level complete at that time left; returns the timer reward.
    int Complete(float timeLeft)
    {
        // Coins are zeroed so that after 1.1 s they hold only this level's payout, which is 150
        // per level number plus the damage score plus the timer reward; removing the first two
        // leaves the timer reward.
        timer.TimeInSec = timeLeft;
        StaticVariables.mi_TotalCoins = 0;
        ui.Call_LC();
        Host.Run(1.1f);
        return StaticVariables.mi_TotalCoins - 150 * StaticVariables.mi_CurrentLevel - manager.mi_DamageScore;
    }

    [Fact]
    public void LevelComplete_RewardsCountUpAndUnlocks()
    {
        StaticVariables.mi_UnlockedLevelsCr = 4;
        Open(StaticVariables.e_GameMode.Career, 4);
        // At level 4 the fixed parts are 150 × 4 = 600 and 200 damage, so the total shown is 800
        // plus the timer reward.
        manager.mi_DamageScore = 200;
        // 40 s left pays a timer reward from 100 to 124; TimerRewardBands checks 30 s (50 to 74)
        // and 15 s (25 to 34).
        int timerReward = Complete(40);
        Assert.True(ui.Obj_LC.gameObject.activeSelf);
        Assert.Equal(GameManager.e_Gamestate.LC, manager.m_GameState);
        Assert.False(timer.TimerCanRun);
        Assert.InRange(timerReward, 100, 124);
        // Completing the highest unlocked career level, 4, unlocks level 5.
        Assert.Equal(5, StaticVariables.mi_UnlockedLevelsCr);
        // A further 1.1 s lets the reward texts reach their final values.
        Host.Run(1.1f);
        Assert.Equal("600", ui.Text_LevelReward.text);
        Assert.Equal("" + timerReward, ui.Text_TimerReward.text);
        Assert.Equal("200", ui.Text_DamageReward.text);
        Assert.Equal("" + (800 + timerReward), ui.Text_TotalReward.text);
    }

    [Fact]
    public void TimerRewardBands()
    {
        Open();
        // Both completions happen in the same scene; Complete zeroes the coins each time, so each
        // reading stands alone.
        Assert.InRange(Complete(30), 50, 74);
        Assert.InRange(Complete(15), 25, 34);
    }

    [Fact]
    public void Unlocking_OnlyFromHighestUnlocked_NeverPastLast()
    {
        StaticVariables.mi_UnlockedLevelsCr = 4;
        Open(StaticVariables.e_GameMode.Career, 3);
        // Finishing level 3 while 4 is unlocked changes nothing, and finishing the last level
        // never goes past the total.
        Complete(0);
        Assert.Equal(4, StaticVariables.mi_UnlockedLevelsCr);

        StaticVariables.mi_UnlockedLevelsCr = StaticVariables.mi_TotalLevelsC;
        Open(StaticVariables.e_GameMode.Career, StaticVariables.mi_TotalLevelsC);
        Complete(0);
        Assert.Equal(StaticVariables.mi_TotalLevelsC, StaticVariables.mi_UnlockedLevelsCr);

        StaticVariables.mi_UnlockedLevelsTa = 2;
        Open(StaticVariables.e_GameMode.TimerAttack, 2);
        Complete(0);
        // TimerAttack unlocks on its own counter and leaves the career count alone.
        Assert.Equal(3, StaticVariables.mi_UnlockedLevelsTa);
        Assert.Equal(StaticVariables.mi_TotalLevelsC, StaticVariables.mi_UnlockedLevelsCr);

        StaticVariables.mi_UnlockedLevelsTa = StaticVariables.mi_TotalLevelsT;
        Open(StaticVariables.e_GameMode.TimerAttack, StaticVariables.mi_TotalLevelsT);
        Complete(0);
        Assert.Equal(StaticVariables.mi_TotalLevelsT, StaticVariables.mi_UnlockedLevelsTa);
    }

    [Fact]
    public void LevelFail_OnceFromPlay_Pays50PlusDamage()
    {
        Open();
        manager.mi_DamageScore = 120;
        ui.Call_LF();
        Assert.True(ui.Obj_LF.gameObject.activeSelf);
        Assert.Equal(GameManager.e_Gamestate.LF, manager.m_GameState);
        Host.Run(1.1f);
        // A fail from play pays 50 plus the damage score: 50 + 120 = 170.
        Assert.Equal(170, StaticVariables.mi_TotalCoins);
        // A second Call_LF pays nothing more and only shows the texts.
        ui.Call_LF();
        Host.Run(1.5f);
        Assert.Equal(170, StaticVariables.mi_TotalCoins);
        Assert.Equal("50", ui.Text_LFLevelReward.text);
        Assert.Equal("170", ui.Text_LFTotalReward.text);

        foreach (var state in new[] { GameManager.e_Gamestate.Pause, GameManager.e_Gamestate.LC })
        {
            // Coins are not reset by Open, so 170 still standing shows that a fail while paused or
            // after completion pays nothing and shows no screen.
            Open();
            manager.m_GameState = state;
            ui.Call_LF();
            Host.Run(1.1f);
            Assert.False(ui.Obj_LF.gameObject.activeSelf);
            Assert.Equal(170, StaticVariables.mi_TotalCoins);
        }
    }

    [Fact]
    public void LeavingButtons_AndFreeCash()
    {
        Open();
        // Next goes back to the menu's level selection through the loading scene.
        Click("Btn_Next");
        Assert.True(StaticVariables.mb_ShowLevelsel);
        Assert.Equal("0_Menu", StaticVariables._sSceneToLoad);
        Assert.Equal("LoadingScene", SceneManager.requested);

        ui.Call_Pause(true);
        Click("Btn_Home");
        Assert.Equal(1, Time.timeScale);
        Assert.False(StaticVariables.mb_ShowLevelsel);

        // Cleared so the following assertion can only pass if Btn_LFRetry requests the loading
        // scene again.
        SceneManager.requested = null;
        Click("Btn_LFRetry");
        Assert.Equal("Upgrade", StaticVariables._sSceneToLoad);
        Assert.Equal("LoadingScene", SceneManager.requested);

        Click("Btn_FreeCash");
        // The 1000 assumes the starting coin total of 0 after reset.
        Assert.Equal(1000, StaticVariables.mi_TotalCoins);
    }

    [Fact]
    public void CameraStart_DistanceHeightAndSpeedsByShark()
    {
        Open();
        // With the starting shark the orbit distance is fixed at 10, height 3, and speeds 75 and
        // 120; shark 13 raises both speeds to 250.
        Assert.Equal(10, cam.distanceMin);
        Assert.Equal(10, cam.distanceMax);
        Assert.Equal(3, cam.height);
        Assert.Equal(75, cam.xSpeed);
        Assert.Equal(120, cam.ySpeed);
        StaticVariables.mi_SelectedShark = 13;
        Open();
        Assert.Equal(250, cam.xSpeed);
        Assert.Equal(250, cam.ySpeed);
    }

    [Fact]
    public void Drag_TurnsYaw_PitchOnlyUnderWaterClamped()
    {
        Open();
        // A touch delta of (10, 10) turns yaw by 11.25 degrees, while on the surface pitch stays
        // 0.
        Host.Touch(TouchPhase.Began, 10, 10);
        Assert.Equal(11.25f, cam.x, 3);
        Assert.Equal(0, cam.y);
        Host.Touch(TouchPhase.Ended, 0, 0);

        // Gameplay is changed without reopening, so the camera takes it into account during play:
        // a vertical drag now pitches, and a huge drag stops at the 80-degree limit.
        StaticVariables.m_GamePlay = StaticVariables.e_GamePlay.UnderWater;
        Host.Touch(TouchPhase.Began, 0, -10);
        Assert.Equal(3, cam.y, 3);
        Host.Touch(TouchPhase.Moved, 0, -1000);
        Assert.Equal(80, cam.y);

        // Two fingers: each delta counts once a frame, and lifting one leaves the other turning.
        Open();
        // Only the second touch moves, by 10, and one frame adds 11.25 once.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began }, new Touch { phase = TouchPhase.Began, deltaPosition = new Vector2(10, 0) } };
        Host.Frame();
        Assert.Equal(11.25f, cam.x, 3);
        // After the first finger lifts, a further 10 from the remaining one adds another 11.25,
        // giving 22.5.
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended }, new Touch { phase = TouchPhase.Moved } };
        Host.Frame();
        Host.Touch(TouchPhase.Moved, 10, 0);
        Assert.Equal(22.5f, cam.x, 3);
    }

    [Fact]
    public void CameraEasesBehindTarget()
    {
        Open();
        var shark = manager.mg_CurrentShark.transform;
        shark.position = new Vector3(5, 0, 20);
        // The resting place is 10 back along z and 3 up from the shark, matching the distance and
        // height checked above, with the shark's rotation left as it is.
        var place = new Vector3(5, 3, 10);
        float before = System.Numerics.Vector3.Distance(Num(cam.transform.position), Num(place));
        Host.Run(1);
        float after = System.Numerics.Vector3.Distance(Num(cam.transform.position), Num(place));
        Assert.True(after < before);
        Host.Run(20);
        // After 21 s in all the camera has settled on that place to two decimals.
        Assert.Equal(0, System.Numerics.Vector3.Distance(Num(cam.transform.position), Num(place)), 2);
    }

    [Fact]
    public void ClampAngle_WrapsOneTurnThenClamps()
    {
        // 370 wraps by one turn to 10, -370 to -10 inside [-20, 80], and 100 is clamped to 80.
        Assert.Equal(10f, MouseOrbitImproved.ClampAngle(370, 0, 80));
        Assert.Equal(-10f, MouseOrbitImproved.ClampAngle(-370, -20, 80));
        Assert.Equal(80f, MouseOrbitImproved.ClampAngle(100, 0, 80));
    }

    /// <summary>
    /// Copies the components so distances can come from System.Numerics.Vector3.Distance.
    /// </summary>
    static System.Numerics.Vector3 Num(Vector3 v) => new System.Numerics.Vector3(v.x, v.y, v.z);
}
