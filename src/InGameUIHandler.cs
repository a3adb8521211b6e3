/*
 * Drives the in-game HUD and the end-of-level pages. On start it hides a fixed set of buttons by
 * child path, picks which HUD parts to show from the static game mode and play type, and reads the
 * shark's max health. Set_LevelTargets must run before UpdateTargetText, because it builds the
 * index lists and split goal counts that the update reuses to write a "current / goal" line for
 * each shown category. Call_LC and Call_LF each show a page, set the GameManager state and, one
 * second later through Invoke, compute a coin reward, add it to the static total and animate the
 * numbers through iTween callbacks named by string. The revive prompt runs a 5.2 second fill whose
 * end calls Call_LF unless CancelRevive stops the fill first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InGameUIHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it holds whichever instance woke last and is ready before any Start
    /// method runs.
    /// </summary>
    public static InGameUIHandler _instance;

    /// <summary>
    /// Page that Call_LC activates and tweens in.
    /// </summary>
    public PageAnimHandler Obj_LC;
    /// <summary>
    /// Page that Call_LF activates and tweens in.
    /// </summary>
    public PageAnimHandler Obj_LF;

    public GameObject mg_Pause;
    public GameObject mg_ReviveObj;

    [Header("============ Playarea Details ================")]
    public GameObject mg_TimerPanel;
    public GameObject mg_BtnJump;
    /// <summary>
    /// Its fill amount is set by Call_BloodEffect as a fraction of _fMaxHealth, in the range 0 to 1
    /// for health between zero and max.
    /// </summary>
    public Image im_HealthBar;
    public Text Text_TotalTargetCount;

    [HideInInspector]
    public float _fCurrentHelath;
    [HideInInspector]
    public float _fMaxHealth;

    public GameObject mg_TargetsObj;
    /// <summary>
    /// These three arrays are parallel and indexed by display slot, not by category: slot i shows
    /// category TargetID[i]. They need at least as many entries as the level has non-zero
    /// categories.
    /// </summary>
    public GameObject[] mg_TargetObjs;
    public Text[] Text_TaragetNames;
    public Text[] Text_TargetCounts;
    public Text Text_TargetPlacementInfo;

    /// <summary>
    /// Category labels, indexed the same way as the counts joined in Set_LevelTargets and
    /// UpdateTargetText; the eight entries and their order must match both joins.
    /// </summary>
    string[] _strTargets = new string[] { "Boats :", "Hunters :", "Peoples :","ScubaDivers :", "Stars :", "Fishes :", "Crocodiles :", "Deers :" };

    /// <summary>
    /// Category indices whose goal count is not "0", in ascending order, one per shown slot.
    /// </summary>
    List<int> TargetID;
    /// <summary>
    /// Filled with the same indices as TargetID and used to pick the current count for each slot.
    /// </summary>
    List<int> TargetDoneCount;

    public GameObject mg_BtnUnderWater;

    [Header("============ LC Details ================")]
    public Text Text_LevelReward;
    public Text Text_TimerReward;
    public Text Text_DamageReward;
    public Text Text_TotalReward;
    [Header("============ LF Details ================")]
    public Text Text_LFLevelReward;
    public Text Text_LFTimerReward;
    public Text Text_LFDamageReward;
    public Text Text_LFTotalReward;
    [Header("============ REVIVE ================")]
    public Image im_ReviveFill;
    public Text Text_Count;

    [HideInInspector]
    public int mi_LevelReward;
    [HideInInspector]
    public int mi_TimerReward;
    [HideInInspector]
    public int mi_DamageReward;
    [HideInInspector]
    public int mi_TotalReward;

    [HideInInspector]
    public int mi_LFLevelReward;
    [HideInInspector]
    public int mi_LFTimerReward;
    [HideInInspector]
    public int mi_LFDamageReward;
    [HideInInspector]
    public int mi_LFTotalReward;

    [Header("============ HELP ================")]
    public GameObject mg_SurfaceHelp;
    public GameObject mg_UnderWaterHelp;

    string _str;
    /// <summary>
    /// Goal counts per category as strings, kept from Set_LevelTargets so UpdateTargetText can
    /// reuse them as denominators.
    /// </summary>
    string[] _strSplit;

    string _currentStr;
    string[] _currentstrSplit;

    /// <summary>
    /// Starts closed; each Btn_TargetsOpen click flips it and picks the slide target.
    /// </summary>
    bool _isTargetsopen = false;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        Debug.Log("InGameUIHandler Start");

        // Only logs the child hierarchy; nothing in the scene changes.
        OnShowChild(transform);
        // Hides the buttons before the first frame; see OnHideAllBtn for what happens if a path is
        // missing.
        OnHideAllBtn();
        Debug.Log("InGameUIHandler Start method StaticVariables.m_GameMode = " + StaticVariables.m_GameMode);
        // Max health is read in every mode, as Call_BloodEffect divides by it.
        _fMaxHealth = GameManager._instance.mg_CurrentShark.GetComponent<SharkControlls_New>().mf_HealthVal;
        // In Multiplayer only the targets panel is hidden; timer, jump button and help setup are
        // skipped.
        if (StaticVariables.m_GameMode != StaticVariables.e_GameMode.Multiplayer)
        {
            if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.TimerAttack)
            {
                mg_TimerPanel.SetActive(true);
                // Timer Attack marks the underwater help as done and starts the timer at once.
                StaticVariables._iHelpDoneU = 1;
                TimerHandler._instance.TimerCanRun = true;
            }
            else
            {
                mg_TimerPanel.SetActive(false);
            }

            if (StaticVariables.m_GamePlay == StaticVariables.e_GamePlay.OnSurface)
            {
                mg_BtnJump.SetActive(true);
            }
            else
            {
                mg_BtnJump.SetActive(false);
            }

            // The surface help shows only on level 1 while _iHelpDone is 0; Btn_Help sets it to 1.
            if (StaticVariables.mi_CurrentLevel == 1 && StaticVariables._iHelpDone == 0)
            {
                mg_SurfaceHelp.SetActive(true);
                mg_UnderWaterHelp.SetActive(false);
            }
        }
        else
        {
            mg_TargetsObj.SetActive(false);
        }
    }

    /// <summary>
    /// Joins the eight goal counts with underscores and splits them back into strings. Example:
    /// counts 3,0,5,0,0,2,0,0 give "3_0_5_0_0_2_0_0" and TargetID [0,2,5], so slot 0 reads "Boats
    /// :" " 3", slot 1 "Peoples :" " 5", slot 2 "Fishes :" " 2". Slots past the last one are not
    /// activated here.
    /// </summary>
    public void Set_LevelTargets()
    {
        TargetID = new List<int>(6);
        TargetDoneCount = new List<int>(6);

        _str = GameManager._instance.scr_LevelInfo.mi_BoatsCount + "_" +
                GameManager._instance.scr_LevelInfo.mi_HuntersCount + "_" +
                GameManager._instance.scr_LevelInfo.mi_PeopleCount + "_" +
                GameManager._instance.scr_LevelInfo.mi_ScubaCount + "_" +
                GameManager._instance.scr_LevelInfo.mi_StarsCount + "_" +
                GameManager._instance.scr_LevelInfo.mi_FishCount + "_" +
                GameManager._instance.scr_LevelInfo.mi_CrocodileCount + "_" +
                GameManager._instance.scr_LevelInfo.mi_DeersCount;

        Debug.Log("---- DATA :::: " + _str);
        _strSplit = _str.Split('_');

        for (int i = 0; i < _strSplit.Length; i++)
        {
            Debug.Log("Split:::" + _strSplit[i]);

            // The test is on the text "0", so any other count text, a negative number included,
            // shows the category.
            if (_strSplit[i] != "0")
            {
                TargetID.Add(i);//Id ref 
                TargetDoneCount.Add(i);
            }
        }

        for (int j = 0; j < _strTargets.Length; j++)
        {
            for (int i = 0; i < TargetID.Count; i++)
            {
                mg_TargetObjs[i].SetActive(true);
                Text_TaragetNames[i].text = string.Empty + _strTargets[TargetID[i]];

                Text_TargetCounts[i].text = " " + _strSplit[TargetID[i]];
            }
        }
    }

    /// <summary>
    /// TargetID and _strSplit come from Set_LevelTargets; without that call TargetID is null and
    /// the loop throws. Example: with TargetID [0,2,5] and current boats 1, people 4 and fish 2,
    /// the slots read "1 / 3", "4 / 5" and "2 / 2".
    /// </summary>
    public void UpdateTargetText()
    {
        Text_TotalTargetCount.text = string.Empty + GameManager._instance.scr_LevelInfo._iTargetDoneCount + " / " + GameManager._instance.scr_LevelInfo._iTotatlTargets;

        _currentStr = GameManager._instance.scr_LevelInfo.mi_CurrentBoats + "_" +
                      GameManager._instance.scr_LevelInfo.mi_CurrentHunters + "_" +
                      GameManager._instance.scr_LevelInfo.mi_CurrentPeoples + "_" +
                      GameManager._instance.scr_LevelInfo.mi_CurrentScubas + "_" +
                      GameManager._instance.scr_LevelInfo.mi_CurrentStars + "_" +
                      GameManager._instance.scr_LevelInfo.mi_CurrentFish + "_" +
                      GameManager._instance.scr_LevelInfo.mi_CurrentCrocodiles + "_" +
                      GameManager._instance.scr_LevelInfo.mi_CurrentDeers;

        _currentstrSplit = _currentStr.Split('_');

        for (int j = 0; j < _strTargets.Length; j++)
        {
            for (int i = 0; i < TargetID.Count; i++)
            {
                // TargetDoneCount[i] picks the current count and TargetID[i] the goal for the same
                // category.
                Text_TargetCounts[i].text = _currentstrSplit[TargetDoneCount[i]] + " / " + _strSplit[TargetID[i]];
            }
        }
    }

    /// <summary>
    /// Updates only the overall done/total line from AIMultiPlayerSetup; the per-category rows are
    /// left as they are.
    /// </summary>
    public void UpdateTargetText_Multiplayer()
    {
        Text_TotalTargetCount.text = string.Empty + AIMultiPlayerSetup._instance._iTargetDoneCount + " / " + AIMultiPlayerSetup._instance._iTotalTargets;
    }

    /// <summary>
    /// _val is the new health, not damage: 40 out of a max of 100 gives a fill of 0.4. The 0.1 fade
    /// coroutine runs on this component.
    /// </summary>
    public void Call_BloodEffect(float _val)
    {
        StartCoroutine(FadeInOut._instance.Call_Fade(0.1f));
        im_HealthBar.fillAmount = _val / _fMaxHealth;
    }

    /// <summary>
    /// Dispatches on the exact button string; any other string only plays the click sound and logs.
    /// </summary>
    public void On_BtnClick(string _str)
    {
        Debug.Log("InGameUIHandler On_BtnClick _str = " + _str);
        if (Sound_Manager._instance)
        {
            Sound_Manager._instance.Sound_Button.Play();
        }
        switch (_str)
        {
            case "Btn_Help":
                Debug.Log("---- help");
                // Setting the flag keeps the surface help from reopening in Start; in Timer Attack
                // the timer is allowed to run again.
                StaticVariables._iHelpDone = 1;
                mg_SurfaceHelp.SetActive(false);
                if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.TimerAttack)
                {
                    TimerHandler._instance.TimerCanRun = true;
                }
                break;

            case "Btn_HelpU":
                Debug.Log("---- helpU");
                StaticVariables._iHelpDoneU = 1;
                mg_UnderWaterHelp.SetActive(false);
                if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.TimerAttack)
                {
                    TimerHandler._instance.TimerCanRun = true;
                }
                break;

            case "Btn_Jump":
                Debug.Log("---- Jump");
                GameManager._instance.scr_SharkControlls.Jump();
                break;

            case "Btn_UnderWater":
                mg_BtnUnderWater.SetActive(false);
                Debug.Log("---- Goto UnderWater");
                GameManager._instance.scr_SharkControlls.ChangetoUnderWater();
                break;

            case "Btn_TargetsOpen":
                // Open slides the panel to local x -617 and closed back to -403 over 0.5 s; the
                // arrow text shows which way the next click moves it.
                _isTargetsopen = !_isTargetsopen;
                if (_isTargetsopen)
                {
                    iTween.MoveTo(mg_TargetsObj.gameObject, iTween.Hash("x", -617, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuint));
                    Text_TargetPlacementInfo.text = ">";
                }
                else
                {
                    iTween.MoveTo(mg_TargetsObj.gameObject, iTween.Hash("x", -403, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuint));
                    Text_TargetPlacementInfo.text = "<";
                }
                break;

            case "ResumeGame":
                // Only a true result calls Call_VideoSuccessEvent; a false result does nothing.
                AdManager.instance.ShowRewardVideoWithCallback((bool result) =>
            {
                if (result)
                {
                    GameManager._instance.Call_VideoSuccessEvent();
                }

            });
                break;

            case "Btn_Next":
                // The loading scene reads _sSceneToLoad; mb_ShowLevelsel set to true asks the menu
                // for level select, while Btn_Home sets it to false.
                StaticVariables.mb_ShowLevelsel = true;
                StaticVariables._sSceneToLoad = "0_Menu";
                SceneManager.LoadScene("LoadingScene");
                break;

            case "Btn_Home":
                // Pause sets Time.timeScale to 0, and that value is global and carries into the
                // loaded scene, so it is reset first.
                if (Time.timeScale == 0)
                {
                    Time.timeScale = 1;
                }

                StaticVariables.mb_ShowLevelsel = false;
                StaticVariables._sSceneToLoad = "0_Menu";
                SceneManager.LoadScene("LoadingScene");
                break;

            case "Btn_MG":
                AdManager.instance.ShowMoreGames();
                break;

            case "Btn_FreeCash":
                AdManager.instance.ShowRewardVideo(1000, AdManager.RewardType.Coins);
                break;

            case "Btn_FShare":
                AdManager.instance.FacebookShare(0);
                break;

            case "Btn_PauseRetry":
                // Time scale and GamePlay state are restored first because Call_LF does nothing
                // unless the state is Revive or GamePlay; from Pause it would return without
                // showing the page.
                Time.timeScale = 1;

                mg_Pause.SetActive(false);
                GameManager._instance.m_GameState = GameManager.e_Gamestate.GamePlay;
                _instance.Call_LF();
                break;

            case "Btn_LFRetry":
                // Loads the Upgrade scene through the same loading scene.
                StaticVariables._sSceneToLoad = "Upgrade";
                SceneManager.LoadScene("LoadingScene");
                break;
        }
    }


    /// <summary>
    /// The timer is stopped here so TimeInSec stays fixed for the reward in Show_LCProperties.
    /// Invoke looks the method up by name and counts scaled time, so the one second delay does not
    /// pass while timeScale is 0.
    /// </summary>
    public void Call_LC()
    {
        Obj_LC.gameObject.SetActive(true);
        GameManager._instance.m_GameState = GameManager.e_Gamestate.LC;
        GameManager._instance.WaterBubbles.Play();

        Debug.Log("<color=magenta>---- STATE :::: LC</color>");
        TimerHandler._instance.TimerCanRun = false;
        Obj_LC.Call_TweenIn();

        if (Sound_Manager._instance)
        {
            Sound_Manager._instance.Stop_AllSounds();
            Sound_Manager._instance.Sound_Levelcomplete.Play();
        }

        Invoke("Show_LCProperties", 1);
    }

    /// <summary>
    /// Unlocks the next level only when the current level is the highest unlocked one and fewer
    /// than the total are open. Example: unlocked 4 of 20 and current 4 gives 5; replaying level 2
    /// changes nothing.
    /// </summary>
    public void Show_LCProperties()
    {
        if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.Career)
        {
            if ((StaticVariables.mi_UnlockedLevelsCr < StaticVariables.mi_TotalLevelsC) && StaticVariables.mi_CurrentLevel == StaticVariables.mi_UnlockedLevelsCr)
            {
                StaticVariables.mi_UnlockedLevelsCr += 1;
            }
        }
        else if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.TimerAttack)
        {
            if ((StaticVariables.mi_UnlockedLevelsTa < StaticVariables.mi_TotalLevelsT) && StaticVariables.mi_CurrentLevel == StaticVariables.mi_UnlockedLevelsTa)
            {
                StaticVariables.mi_UnlockedLevelsTa += 1;
            }
        }

        //----------Timer Attack--------------
        if (TimerHandler._instance.TimeInSec > 30)
        {
            // Random.Range with ints excludes the upper bound: over 30 seconds gives 100 to 124,
            // 16 to 30 gives 50 to 74, 15 or less gives 25 to 34. This runs in every mode, not
            // only Timer Attack.
            mi_TimerReward = Random.Range(100, 125);
        }
        else if (TimerHandler._instance.TimeInSec <= 30 && TimerHandler._instance.TimeInSec > 15)
        {
            mi_TimerReward = Random.Range(50, 75);
        }
        else
        {
            mi_TimerReward = Random.Range(25, 35);
        }

        // Example: level 3, a timer reward of 110 and damage score 40 give 450 + 110 + 40 = 600
        // coins.
        mi_LevelReward = 150 * StaticVariables.mi_CurrentLevel;
        mi_DamageReward = GameManager._instance.mi_DamageScore;

        mi_TotalReward = mi_LevelReward + mi_TimerReward + mi_DamageReward;

        // Coins are credited once here; the tweens below only change the display fields.
        StaticVariables.mi_TotalCoins += mi_TotalReward;
        Debug.Log("<color=cyan>---- Total Reward ::::" + mi_TotalReward + "</color>");
        //-----------------------------------


        iTween.ValueTo(Text_LevelReward.gameObject, iTween.Hash("from", 0, "to", mi_LevelReward, "onupdate", "IncLvlScore", "Time", 0.5f,
                                                                    "easeType", iTween.EaseType.linear, "delay", 0, "onupdatetarget", this.gameObject));
        // The four ValueTo tweens start at 0, 0.15, 0.35 and 0.5 s and call the Inc methods by
        // name on this object, so those names must match the methods below.
        iTween.ValueTo(Text_TimerReward.gameObject, iTween.Hash("from", 0, "to", mi_TimerReward, "onupdate", "IncTimerScore", "Time", 0.5f,
                                                                    "easeType", iTween.EaseType.linear, "delay", 0.15, "onupdatetarget", this.gameObject));
        iTween.ValueTo(Text_DamageReward.gameObject, iTween.Hash("from", 0, "to", mi_DamageReward, "onupdate", "IncDamageScore", "Time", 0.5f,
                                                                    "easeType", iTween.EaseType.linear, "delay", 0.35, "onupdatetarget", this.gameObject));
        iTween.ValueTo(Text_TotalReward.gameObject, iTween.Hash("from", 0, "to", mi_TotalReward, "onupdate", "IncTtlScore", "Time", 0.5f,
                                                                    "easeType", iTween.EaseType.linear, "delay", 0.5, "onupdatetarget", this.gameObject));
        

        // RunActions receives the coin total after this level's reward is added.
        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LC, StaticVariables.mi_CurrentLevel, StaticVariables.mi_TotalCoins);
        }
    }

    /// <summary>
    /// Called on every tween step; it overwrites mi_LevelReward with the running value, which is
    /// harmless because the coins were already credited.
    /// </summary>
    void IncLvlScore(int _val)
    {
        mi_LevelReward = _val;
        Text_LevelReward.text = string.Empty + mi_LevelReward;
    }

    void IncTimerScore(int _val)
    {
        mi_TimerReward = _val;
        Text_TimerReward.text = string.Empty + mi_TimerReward;
    }

    void IncDamageScore(int _val)
    {
        mi_DamageReward = _val;
        Text_DamageReward.text = string.Empty + mi_DamageReward;
    }

    void IncTtlScore(int _val)
    {
        mi_TotalReward = _val;
        Text_TotalReward.text = string.Empty + mi_TotalReward;
    }

    /// <summary>
    /// The state guard makes repeat calls do nothing once the state is LF, so the page shows and
    /// coins are credited once per failure.
    /// </summary>
    public void Call_LF()
    {
        if (GameManager._instance.m_GameState == GameManager.e_Gamestate.Revive || GameManager._instance.m_GameState == GameManager.e_Gamestate.GamePlay)
        {
            Obj_LF.gameObject.SetActive(true);
            GameManager._instance.m_GameState = GameManager.e_Gamestate.LF;
            GameManager._instance.WaterBubbles.Play();

            Debug.Log("<color=magenta>---- STATE :::: LF</color>");
            Obj_LF.Call_TweenIn();

            if (Sound_Manager._instance)
            {
                Sound_Manager._instance.Stop_AllSounds();
                Sound_Manager._instance.Sound_LeveFail.Play();
            }

            Invoke("Show_LFProperties", 1);
        }
    }

    void Show_LFProperties()
    {
        // A fixed 50 plus the damage score, with no timer part: a damage score of 30 gives 80.
        mi_LFLevelReward = 50;
        mi_LFTimerReward = 0;
        mi_LFDamageReward = GameManager._instance.mi_DamageScore;

        mi_LFTotalReward = mi_LFLevelReward + mi_LFTimerReward + mi_LFDamageReward;

        Debug.Log("InGameUIHandler Show_LFProperties 计算之前 mi_TotalCoins = " + StaticVariables.mi_TotalCoins);
        StaticVariables.mi_TotalCoins += mi_LFTotalReward;
        Debug.Log("InGameUIHandler Show_LFProperties mi_LFTotalReward = " + mi_LFTotalReward);
        Debug.Log("InGameUIHandler Show_LFProperties 计算之后 mi_TotalCoins = " + StaticVariables.mi_TotalCoins);

        // Only the level and total lines are animated; the timer and damage texts are not set
        // here.
        iTween.ValueTo(Text_LFLevelReward.gameObject, iTween.Hash("from", 0, "to", mi_LFLevelReward, "onupdate", "IncLFLvlScore", "Time", 1f,
                                                                    "easeType", iTween.EaseType.linear, "delay", 0, "onupdatetarget", this.gameObject));

        iTween.ValueTo(Text_LFTotalReward.gameObject, iTween.Hash("from", 0, "to", mi_LFTotalReward, "onupdate", "IncLFTtlScore", "Time", 1f,
                                                                    "easeType", iTween.EaseType.linear, "delay", 0.15, "onupdatetarget", this.gameObject));

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LF, StaticVariables.mi_CurrentLevel, StaticVariables.mi_TotalCoins);
        }
    }

    void IncLFLvlScore(int _val)
    {
        mi_LFLevelReward = _val;
        Text_LFLevelReward.text = string.Empty + mi_LFLevelReward;
    }

    void IncLFTtlScore(int _val)
    {
        mi_LFTotalReward = _val;
        Text_LFTotalReward.text = string.Empty + mi_LFTotalReward;
    }

    /// <summary>
    /// With timeScale at 0, Invoke delays and WaitForSeconds waits stop counting until it goes back
    /// to 1.
    /// </summary>
    public void Call_Pause(bool _isactive)
    {
        Debug.Log("InGameUIHandler Call_Pause _isactive = " + _isactive);
        mg_Pause.SetActive(_isactive);
        if (_isactive)
        {
            GameManager._instance.m_GameState = GameManager.e_Gamestate.Pause;
            Time.timeScale = 0;
        }
        else
        {
            GameManager._instance.m_GameState = GameManager.e_Gamestate.GamePlay;
            Time.timeScale = 1;
        }
    }

    public void Call_Revive()
    {
        // Runs only from GamePlay and switches to Revive, a state Call_LF still accepts when the
        // fill runs out.
        if (GameManager._instance.m_GameState == GameManager.e_Gamestate.GamePlay)
        {
            mg_ReviveObj.SetActive(true);
            im_ReviveFill.fillAmount = 0;
            GameManager._instance.m_GameState = GameManager.e_Gamestate.Revive;
            TimerHandler._instance.TimerCanRun = false;

            // The prompt pops in at once, the fill runs from 0 to 1 over 5.2 s after a 0.1 s
            // delay, and the countdown text starts after the same 0.1 s.
            iTween.ScaleTo(mg_ReviveObj.gameObject, iTween.Hash("y", 1, "time", 0.01f, "easetype", iTween.EaseType.spring));
            iTween.ValueTo(im_ReviveFill.gameObject, iTween.Hash("from", 0, "to", 1, "delay", 0.1, "time", 5.2, "Onupdate", "ImageFill",
                           "onupdatetarget", this.gameObject, "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear));
            StartCoroutine(Show_Text(0.1f));

        }
    }

    /// <summary>
    /// Tween step for the revive fill; when the value reaches 1 the prompt collapses and Call_LF
    /// runs 0.25 s later, which still passes its guard because the state is Revive.
    /// </summary>
    void ImageFill(float _val)
    {
        im_ReviveFill.fillAmount = _val;
        if (_val == 1)
        {
            iTween.ScaleTo(mg_ReviveObj.gameObject, iTween.Hash("y", 0, "time", 0.01f, "easetype", iTween.EaseType.spring));
            Invoke("Call_LF", 0.25f);
        }
    }

    /// <summary>
    /// Steps the text from 5 to 0 once a second, reaching 0 about 5.1 s after the start while the
    /// fill ends about 5.3 s after it.
    /// </summary>
    IEnumerator Show_Text(float _delay)
    {
        yield return new WaitForSeconds(_delay);

        Text_Count.text = "5";
        yield return new WaitForSeconds(1);

        Text_Count.text = "4";
        yield return new WaitForSeconds(1);

        Text_Count.text = "3";
        yield return new WaitForSeconds(1);

        Text_Count.text = "2";
        yield return new WaitForSeconds(1);

        Text_Count.text = "1";
        yield return new WaitForSeconds(1);

        Text_Count.text = "0";
    }

    /// <summary>
    /// Stopping the fill tween means ImageFill never reaches 1, so this path never invokes Call_LF.
    /// The game state and the countdown coroutine are not touched here.
    /// </summary>
    public void CancelRevive()
    {
        iTween.ScaleTo(mg_ReviveObj.gameObject, iTween.Hash("y", 0, "time", 0.01f, "easetype", iTween.EaseType.spring));
        iTween.Stop(im_ReviveFill.gameObject);
    }

    /// <summary>
    /// Depth-first walk that logs each parent and child name pair and changes nothing.
    /// </summary>
    void OnShowChild(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }

    /// <summary>
    /// Paths are relative to this transform; if one is missing, Find returns null and the
    /// .gameObject access throws, which stops Start at that point.
    /// </summary>
    void OnHideAllBtn()
    {
        Debug.Log("去掉暂停页面的更多游戏按钮");
        transform.Find("Pause/Panel/Btn_MG").gameObject.SetActive(false);
        transform.Find("LF/Layout/Btn_UnlockAlLevels").gameObject.SetActive(false);
        transform.Find("LC/Layout/Btn_UnlockAllUpgrades").gameObject.SetActive(false);
        transform.Find("LF/Btn_MG").gameObject.SetActive(false);
        transform.Find("LF/Btn_FB").gameObject.SetActive(false);
        transform.Find("LC/Btn_MG").gameObject.SetActive(false);
        transform.Find("LC/Btn_FB").gameObject.SetActive(false);
        transform.Find("LF/Btn_Watch & Get").gameObject.SetActive(false);
        transform.Find("LC/Btn_Watch & Get").gameObject.SetActive(false);
        // Replaces the revive label with a fixed string.
        transform.Find("Revive/BG/Text").GetComponent<Text>().text = "加载中";
    }
}
