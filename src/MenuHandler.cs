/*
 * Runs the main menu: it switches between the pages in mg_UIObjs, opens the Career or Timer
 * level-selection panel, fades the store and packs panels, and toggles sound. Awake publishes the
 * instance as a static singleton. Start hides unwanted buttons and lock images by path and applies
 * the stored sound volume. It then shows either page 0 or level selection, as
 * StaticVariables.mb_ShowLevelsel directs. UI buttons call OnBtnClick with a string key, and each
 * key routes to Enable_UIObj, Call_LvlSel or a timed iTween fade. Game mode and sound status live
 * in StaticVariables, which other scenes share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so whichever MenuHandler wakes last is the one other code reaches.
    /// </summary>
    public static MenuHandler _instance;

    /// <summary>
    /// Pages are selected by index in Enable_UIObj: 0 is the start menu, 1 is settings, 2 is the
    /// store and 3 is mode selection, going by OnBtnClick. Every element needs a PageAnimHandler,
    /// and OnHideAllBtn searches for the level-selection panels under the parent of element 3.
    /// </summary>
    public GameObject[] mg_UIObjs;
    public int mi_PageID;

    /// <summary>
    /// Call_LvlSel shows this panel in Career mode and mg_LvlSelT in every other mode.
    /// </summary>
    public GameObject mg_LvlSelC;
    public GameObject mg_LvlSelT;
    public GameObject mg_Packs;
    public GameObject mg_Store;
    public GameObject mg_BtnPacks;
    public GameObject mg_BtnStore;
    /// <summary>
    /// Call_Packs puts spr_Sel on the packs tab button and spr_Desel on the store tab button.
    /// </summary>
    public 	Sprite	spr_Sel;
    public 	Sprite	spr_Desel;

    public 	GameObject	Text_SoundOn;
    public 	GameObject	Text_SoundOff;
    public	GameObject	Btn_Rate;
    public 	GameObject spr_SignIn;
    public 	GameObject spr_SignOut;
    [Header(" InApp Texts")]
    public Text[] Text_InappText;
    public GameObject mg_UALPopup;
    public GameObject[] mg_BtnUAlvls;
    public List<Animator> animators;

    public GameObject mg_BtnNoads;

    void Awake()
    {
        Debug.Log("MenuHandler-Awake");
        _instance = this;
    }
    void Start () 
	{
        OnHideAllBtn();
        // The stored sound status goes straight into the listener volume, so 1 plays at full
        // volume and 0 is silent.
        AudioListener.volume = StaticVariables.iSoundStatus;
        checkForSoundButtons ();
        if(!StaticVariables.mb_ShowLevelsel)
        {
            StartCoroutine(Enable_UIObj(0));
        }
        else
        {
            // When returning to level selection, the panel is reopened and its scroll position is
            // restored, so the start menu page is skipped.
            Call_LvlSel(true);
            LevelSelectionHandler._instance.Set_ScrollOnPosition();            
        }
        if (Sound_Manager._instance)
        {
            Sound_Manager._instance.Sound_Menu.GetComponent<AudioSource>().Play();
        }
    }

    public void Call_LvlSel(bool _isactive)
    {
        if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.Career)
            mg_LvlSelC.SetActive(_isactive);
        else
            mg_LvlSelT.SetActive(_isactive);
        
        // Locks are re-checked on every call, including when the panel is being hidden.
        LevelSelectionHandler._instance.Check_Locks();
        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LvlSelection, 1, 0);
        }
    }

    void Update()
    {
        // The flag is polled every frame, so the No Ads button disappears as soon as the string
        // "true" is stored. No other value brings the button back.
        if (PlayerPrefs.GetString("NoAds", "false") == "true")
        {
            mg_BtnNoads.SetActive(false);
        }
    }

    public void OnBtnClick(string _str)
    {
        Debug.Log("MenuHandler OnBtnClick _str = " + _str);
        if (Sound_Manager._instance)
        {
            Sound_Manager._instance.Sound_Button.GetComponent<AudioSource>().Play();
        }
        switch (_str)
        {
            case "Btn_Play":
                // Opens page 3, where the player picks Career or Timer.
                StartCoroutine(Enable_UIObj(3));
                break;
            case "Btn_StoreM":
                // Shows the store page, then re-enters with Btn_Store so the store panel fades in
                // 0.5 s later. Because of this second call, the button sound plays twice.
                StartCoroutine(Enable_UIObj(2));
                OnBtnClick("Btn_Store");
                break;
            case "Btn_Settings":
                StartCoroutine(Enable_UIObj(1));
                break;
            case "Btn_Store":
                // Invoke looks the method up by name, so Call_Store must keep that exact name.
                Invoke("Call_Store", 0.5f);
                break;
            case "Btn_Packs":
                Call_Packs();
                break;
            case "Btn_SetBack":
                // Sets the store panel's alpha to 0 while leaving it active, so it cannot show
                // over the start menu.
                mg_Store.gameObject.GetComponent<CanvasGroup>().alpha = 0;
                StartCoroutine(Enable_UIObj(0));
                break;
            case "Btn_Career":
                mg_UIObjs[3].GetComponent<PageAnimHandler>().Call_TweenOut();
                mg_UIObjs[3].SetActive(false);
                // The mode must be set before Call_LvlSel, because that method chooses the panel
                // from this mode.
                StaticVariables.m_GameMode = StaticVariables.e_GameMode.Career;
                Debug.Log("---- Career Mode");
                Call_LvlSel(true);
                LevelSelectionHandler._instance.Set_ScrollOnPosition();
                break;
            case "Btn_Timer":
                mg_UIObjs[3].GetComponent<PageAnimHandler>().Call_TweenOut();
                mg_UIObjs[3].SetActive(false);
                StaticVariables.m_GameMode = StaticVariables.e_GameMode.TimerAttack;
                Debug.Log("---- TimerAttack Mode");
                Call_LvlSel(true);
                LevelSelectionHandler._instance.Set_ScrollOnPosition();
                break;

            case "Btn_Sound":
                Sound_Manager._instance.ChangeSoundState ();
                // The on/off labels are refreshed 0.1 s later from StaticVariables.iSoundStatus.
                Invoke ("checkForSoundButtons", 0.1f);
                break;

            case "Btn_FreeCash":
                // Requests a rewarded video worth 1000 coins.
                AdManager.instance.ShowRewardVideo(1000,AdManager.RewardType.Coins);
                break;

            case "Btn_LSBack":
                StartCoroutine(Enable_UIObj(3));
                Call_LvlSel(false);
                break;
      
        }	
	}

	void checkForSoundButtons()
	{
		if (StaticVariables.iSoundStatus == 1)
		{
			Text_SoundOff.SetActive (false);
			Text_SoundOn.SetActive (true);
		}
		else
		{
			Text_SoundOn.SetActive (false);
			Text_SoundOff.SetActive (true);
		}
	}
	public IEnumerator Enable_UIObj(int ID)
	{
		// Resumes on a later frame, so the page switch happens after the click handler has
		// returned.
		yield return new WaitForSeconds (0);

		// Every page is tweened out, scaled to zero and deactivated, so that exactly the requested
		// page is visible afterwards. ID must be a valid index into mg_UIObjs.
		for(int i=0;i<mg_UIObjs.Length;i++)
		{
		mg_UIObjs[i].GetComponent<PageAnimHandler>().Call_TweenOut();
        mg_UIObjs[i].gameObject.transform.localScale = Vector3.zero;
        mg_UIObjs[i].gameObject.SetActive(false);
       	}
	
      mg_UIObjs[ID].gameObject.SetActive(true);
        mg_UIObjs[ID].gameObject.transform.localScale = Vector3.one;
        mg_UIObjs[ID].GetComponent<PageAnimHandler>().Call_TweenIn();

        // The menu ad action runs only when the start menu page is shown.
        if(ID==0 && AdManager.instance)
        AdManager.instance.RunActions(AdManager.PageType.Menu,1,0);

    }
    public void GotoUpgrade()
    {
        Debug.Log("MenuHandler GotoUpgrade Selected_Lvl :::: " + StaticVariables.mi_CurrentLevel);
        // The target scene name is stored before LoadingScene loads.
        StaticVariables._sSceneToLoad = "Upgrade";
        SceneManager.LoadScene("LoadingScene");
    }
	void Call_Store()
	{
		Debug.Log ("---- MenuHandler Call_Store");
		mg_Store.SetActive (true);
	    // iTween calls SpriteFade on this object with values from 0 to 1 over 0.5 s, which drives
	    // the store's CanvasGroup alpha.
	    iTween.ValueTo(mg_Store.gameObject, iTween.Hash("from", 0, "to", 1, "Time", 0.5f, "easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFade", "OnComplete", "OnFadeComplete", "OnCompleteTarget", this.gameObject, "onupdatetarget", this.gameObject));

    }

	private void SpriteFade(float _val)
	{
		mg_Store.gameObject.GetComponent<CanvasGroup>().alpha=_val;
	}

	/// <summary>
	/// Deactivates the object once _delay seconds have passed.
	/// </summary>
	IEnumerator DisableObj(float _delay,GameObject _Obj)
	{
		yield return new WaitForSeconds (_delay);
		_Obj.SetActive(false);
	}

	void Call_Packs()
	{
		mg_BtnPacks.GetComponent<Image> ().sprite = spr_Sel;
		mg_BtnStore.GetComponent<Image> ().sprite = spr_Desel;
		mg_Packs.SetActive (true);
		// The packs panel fades in over 0.5 s while the store fades out from its current alpha
		// over 0.15 s. The store is deactivated after 0.25 s, once its fade has finished.
		iTween.ValueTo (mg_Packs.gameObject, iTween.Hash ("from", 0, "to", 1, "Time", 0.5f, "easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFadeP", "OnComplete", "OnFadeComplete", "OnCompleteTarget", this.gameObject, "onupdatetarget", this.gameObject));
		iTween.ValueTo (mg_Store.gameObject, iTween.Hash ("from", mg_Store.gameObject.GetComponent<CanvasGroup>().alpha, "to", 0, "Time", 0.15f, "easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFade", "OnComplete", "OnFadeComplete", "OnCompleteTarget", this.gameObject, "onupdatetarget", this.gameObject));
		StartCoroutine (DisableObj(0.25f,mg_Store));
	}
	private void SpriteFadeP(float _val)
	{
		mg_Packs.gameObject.GetComponent<CanvasGroup>().alpha=_val;
	}

	public void Call_UALPoup(bool _isactive)
    {
        mg_UALPopup.SetActive(_isactive);
    }

    /// <summary>
    /// 遍历parent，输出其子对象的名字和父对象的层级关系
    /// </summary>
    private void OnShowChild(Transform parent)
    {
        // Walks the tree depth-first and logs each parent and child name pair.
        for (int i = 0; i < parent.childCount; i++)
        {
            Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }

    private void OnShowText(Transform parent)
    {

    }

    private void OnFindParent(Transform child)
    {

    }

    /// <summary>
    /// 去掉游戏里面无用的按钮
    /// </summary>
    private void OnHideAllBtn()
    {
        //去掉游戏左上角的排名按钮
        Debug.Log("去掉游戏左上角的排名按钮");
        // Each path is relative to this object. Find returns null for a missing path, so a renamed
        // child makes the .gameObject access throw.
        transform.Find("0_Menu/Btn_LB").gameObject.SetActive(false);
        transform.Find("0_Menu/Btn_Ach").gameObject.SetActive(false);

        //去掉游戏右下角的更多游戏按钮
        Debug.Log("去掉游戏右下角的更多游戏按钮");
        transform.Find("0_Menu/Btn_MG").gameObject.SetActive(false);

        //去掉设置页面的更多游戏按钮
        Debug.Log("去掉设置页面的更多游戏按钮");
        transform.Find("2_Settings/Panel/Btn_MG").gameObject.SetActive(false);

        Debug.Log("去掉设置页面的logo");
        transform.Find("2_Settings/Panel/Logo").gameObject.SetActive(false);

        //去掉游戏开始页的解锁所有等级按钮
        Debug.Log("去掉游戏开始页的解锁所有等级按钮");
        transform.Find("4_ModeSel/Btn_UALevels").gameObject.SetActive(false);
        transform.Find("CareerLevelSelection/Btn_UALevels").gameObject.SetActive(false);
        transform.Find("TimersLevelSelection/Btn_UALevels").gameObject.SetActive(false);
        //去掉每个等级上面的锁图片
        Debug.Log("去掉每个等级上面的锁图片");
        // Child 2 of each level button is the lock image. It is both scaled to zero and
        // deactivated.
        Transform childPanel = mg_UIObjs[3].transform.parent.Find("CareerLevelSelection/Panel/Scroll View/Viewport/Content");
        for (int i = 0; i < childPanel.childCount; i++)
        {
            childPanel.GetChild(i).GetChild(2).localScale = Vector3.zero;
            childPanel.GetChild(i).GetChild(2).gameObject.SetActive(false);
        }
        childPanel = mg_UIObjs[3].transform.parent.Find("TimersLevelSelection/Panel/Scroll View/Viewport/Content");
        for (int i = 0; i < childPanel.childCount; i++)
        {
            childPanel.GetChild(i).GetChild(2).localScale = Vector3.zero;
            childPanel.GetChild(i).GetChild(2).gameObject.SetActive(false);
        }

        //去掉商店页面的其他按钮
        Debug.Log("去掉商店页面的其他按钮");
        mg_Store.transform.Find("Panel_UASharks/Text_PackName").gameObject.SetActive(false);
        mg_Store.transform.Find("Panel_UASharks/Text_Info").gameObject.SetActive(false);
        //设置图片的背景为透明
        Debug.Log("设置图片的背景为透明");
        // The panel stays visible for its children, but its own Image becomes transparent.
        mg_Store.transform.Find("Panel_UASharks").GetComponent<Image>().color = Color.clear;
        mg_Store.transform.Find("Panel_No Ads").gameObject.SetActive(false);
        mg_Store.transform.Find("Panel_UA Lvls").gameObject.SetActive(false);
        mg_Store.transform.Find("Panel_UAll").gameObject.SetActive(false);
    }

    private IEnumerator ChinesizationText()
    {
        yield break;
    }
}
