/*
 * Builds the menu or the game scene in code: each path is found or made with Obj, components are
 * added on it, and the fields the scripts read are assigned. Menu and Game both start with
 * Host.Clear, so nothing from an earlier scene stays, and both end with Services, which adds the
 * sound and ad managers. In this host a behaviour's Awake runs inside AddComponent, so the static
 * _instance fields are set while building, before the wiring that follows. Start waits for the
 * first frame, when every field here is already filled.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes in code, as the engine would load them: only the objects the scripts look up or
/// are given, wired as the Inspector would. Sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    // Finds or makes each object along the path under parent (from a new root when parent is null).
    public static GameObject Obj(Transform parent, string path)
    {
        // Each step looks only among the current parent's direct children, so Obj(root,
        // "3_Store/Store") and then Obj(root, "3_Store/Packs") share one 3_Store object.
        foreach (var name in path.Split('/'))
        {
            // With a null parent there is nothing to search, so the first step always makes a new
            // root: calling Obj(null, "Canvas") twice gives two Canvas roots.
            var t = parent ? parent.Find(name) : null;
            if (!t)
            {
                t = new GameObject(name).transform;
                // Setting a null parent leaves the new object as a root.
                t.parent = parent;
            }
            parent = t;
        }
        return parent.gameObject;
    }

    /// <summary>
    /// The object is reused when it exists, but the component is always new, so calling twice on
    /// one path adds two components of that type.
    /// </summary>
    static T Add<T>(Transform parent, string path) where T : Component, new() => Obj(parent, path).AddComponent<T>();

    /// <summary>
    /// Children made under it later keep activeSelf true but are inactive in the hierarchy until
    /// this object is switched on.
    /// </summary>
    static GameObject Off(Transform parent, string path)
    {
        var g = Obj(parent, path);
        g.SetActive(false);
        return g;
    }

    static void Objs(Transform parent, params string[] paths)
    {
        foreach (var path in paths) Obj(parent, path);
    }

    static void Services()
    {
        // All four sources are children of the manager, so Stop_AllSounds finds each one wired.
        var sound = Add<Sound_Manager>(null, "Sound_Manager");
        sound.Sound_Button = Add<AudioSource>(sound.transform, "Button");
        sound.Sound_Menu = Add<AudioSource>(sound.transform, "Menu");
        sound.Sound_Levelcomplete = Add<AudioSource>(sound.transform, "Levelcomplete");
        sound.Sound_LeveFail = Add<AudioSource>(sound.transform, "LevelFail");
        Add<AdManager>(null, "AdManager");
    }

    public static void Menu()
    {
        Host.Clear();
        var root = Obj(null, "Canvas").transform;
        var menu = root.gameObject.AddComponent<MenuHandler>();
        var levels = root.gameObject.AddComponent<LevelSelectionHandler>();
        // The array follows this order (Menu, Settings, Store, ModeSel), and every page starts
        // off.
        menu.mg_UIObjs = new[] { "0_Menu", "2_Settings", "3_Store", "4_ModeSel" }.Select(page => Off(root, page)).ToArray();
        foreach (var page in menu.mg_UIObjs) page.AddComponent<PageAnimHandler>();
        // These objects get no field here; they are made only so they exist under these paths.
        Objs(root, "0_Menu/Btn_LB", "0_Menu/Btn_Ach", "0_Menu/Btn_MG", "2_Settings/Panel/Btn_MG", "2_Settings/Panel/Logo", "4_ModeSel/Btn_UALevels");
        // The out arguments write straight into the LevelSelectionHandler's fields. The entry
        // count is read now (8 by default), so changing mi_TotalLevelsC later adds no entries.
        menu.mg_LvlSelC = LevelList(root, "CareerLevelSelection", StaticVariables.mi_TotalLevelsC, out levels.mt_CareerLevels, out levels.scr_CareerScroll);
        menu.mg_LvlSelT = LevelList(root, "TimersLevelSelection", StaticVariables.mi_TotalLevelsT, out levels.mt_TimerLevels, out levels.scr_TimerScroll);

        // Obj, not Off: Store itself is on, but it is hidden while its parent 3_Store is off.
        menu.mg_Store = Obj(root, "3_Store/Store");
        menu.mg_Store.AddComponent<CanvasGroup>().alpha = 0;
        Add<Image>(menu.mg_Store.transform, "Panel_UASharks");
        Objs(menu.mg_Store.transform, "Panel_UASharks/Text_PackName", "Panel_UASharks/Text_Info", "Panel_No Ads", "Panel_UA Lvls", "Panel_UAll");
        menu.mg_Packs = Off(root, "3_Store/Packs");
        menu.mg_Packs.AddComponent<CanvasGroup>().alpha = 0;
        menu.mg_BtnStore = Add<Image>(root, "3_Store/Btn_Store").gameObject;
        menu.mg_BtnPacks = Add<Image>(root, "3_Store/Btn_Packs").gameObject;
        // The sprites carry names only, so the scene print can tell which one an image holds.
        menu.spr_Sel = new Sprite { name = "spr_Sel" };
        menu.spr_Desel = new Sprite { name = "spr_Desel" };

        menu.Text_SoundOn = Obj(root, "2_Settings/Panel/Btn_Sound/Text_On");
        menu.Text_SoundOff = Obj(root, "2_Settings/Panel/Btn_Sound/Text_Off");
        menu.mg_BtnNoads = Obj(root, "0_Menu/Btn_NoAds");
        menu.mg_UALPopup = Off(root, "UALPopup");
        Services();
    }

    // A level list beside the mode page: one entry per level, each with three children, the third the lock.
    static GameObject LevelList(Transform root, string name, int count, out Transform content, out ScrollRect scroll)
    {
        var list = Off(root, name);
        Obj(list.transform, "Btn_UALevels");
        scroll = Add<ScrollRect>(list.transform, "Panel/Scroll View");
        content = Obj(list.transform, "Panel/Scroll View/Viewport/Content").transform;
        // Entries are Level1 to LevelN in child order, so entry i of Set_Locks is Level(i+1).
        for (int i = 1; i <= count; i++)
        {
            // Lock must stay the third child made, because Set_Locks switches GetChild(2).
            Objs(content, "Level" + i + "/Number", "Level" + i + "/Stars", "Level" + i + "/Lock");
        }
        return list;
    }

    public static void Game()
    {
        Host.Clear();
        // A Rigidbody is added because Jump reads it with GetComponent.
        var shark = Add<SharkControlls_New>(null, "Shark");
        shark.gameObject.AddComponent<Rigidbody>();
        var level = Add<LevelInfo>(null, "Level");
        level.mi_BoatsCount = 3;
        level.mi_PeopleCount = 2;
        level.mi_DeersCount = 1;
        // The total matches the category targets: 3 boats + 2 people + 1 deer = 6.
        level._iTotatlTargets = 6;
        // TimerCanRun stays false, so the 60 seconds do not count down until something sets it.
        level.gameObject.AddComponent<TimerHandler>().TimeInSec = 60;
        var manager = Add<GameManager>(null, "GameManager");
        manager.mg_CurrentShark = shark.gameObject;
        manager.scr_SharkControlls = shark;
        manager.scr_LevelInfo = level;
        manager.WaterBubbles = Add<ParticleSystem>(manager.transform, "WaterBubbles");
        // Call_Fade reads the CanvasGroup on its own object, so it sits here; alpha 0 keeps the
        // overlay hidden.
        Add<FadeInOut>(null, "Blood").gameObject.AddComponent<CanvasGroup>().alpha = 0;
        Add<AIMultiPlayerSetup>(null, "AIMultiPlayerSetup");
        Services();

        var root = Obj(null, "HUD").transform;
        var ui = root.gameObject.AddComponent<InGameUIHandler>();
        ui.mg_Pause = Off(root, "Pause");
        Obj(root, "Pause/Panel/Btn_MG");
        // These fields hold the PageAnimHandler components, not the objects.
        ui.Obj_LC = Off(root, "LC").AddComponent<PageAnimHandler>();
        ui.Obj_LF = Off(root, "LF").AddComponent<PageAnimHandler>();
        Objs(root, "LF/Layout/Btn_UnlockAlLevels", "LC/Layout/Btn_UnlockAllUpgrades", "LF/Btn_MG", "LF/Btn_FB", "LC/Btn_MG", "LC/Btn_FB", "LF/Btn_Watch & Get", "LC/Btn_Watch & Get");
        ui.Text_LevelReward = Add<Text>(root, "LC/Layout/Text_Level");
        ui.Text_TimerReward = Add<Text>(root, "LC/Layout/Text_Timer");
        ui.Text_DamageReward = Add<Text>(root, "LC/Layout/Text_Damage");
        ui.Text_TotalReward = Add<Text>(root, "LC/Layout/Text_Total");
        ui.Text_LFLevelReward = Add<Text>(root, "LF/Layout/Text_Level");
        ui.Text_LFTimerReward = Add<Text>(root, "LF/Layout/Text_Timer");
        ui.Text_LFDamageReward = Add<Text>(root, "LF/Layout/Text_Damage");
        ui.Text_LFTotalReward = Add<Text>(root, "LF/Layout/Text_Total");
        ui.mg_ReviveObj = Off(root, "Revive");
        // This Text gets no field.
        Add<Text>(root, "Revive/BG/Text");
        ui.im_ReviveFill = Add<Image>(root, "Revive/BG/Fill");
        ui.Text_Count = Add<Text>(root, "Revive/BG/Count");

        ui.mg_TimerPanel = Off(root, "TimerPanel");
        ui.mg_BtnJump = Off(root, "Btn_Jump");
        ui.mg_BtnUnderWater = Obj(root, "Btn_UnderWater");
        ui.im_HealthBar = Add<Image>(root, "HealthBar");
        ui.mg_TargetsObj = Obj(root, "Targets");
        ui.mg_TargetsObj.transform.localPosition = new Vector3(-403, 0, 0);
        // There are eight slots, Target0 to Target7, all off. The name and count arrays are built
        // from them in the same order, so index i of each belongs to slot i.
        ui.mg_TargetObjs = Enumerable.Range(0, 8).Select(i => Off(root, "Targets/Target" + i)).ToArray();
        ui.Text_TaragetNames = ui.mg_TargetObjs.Select(t => Add<Text>(t.transform, "Name")).ToArray();
        ui.Text_TargetCounts = ui.mg_TargetObjs.Select(t => Add<Text>(t.transform, "Count")).ToArray();
        ui.Text_TotalTargetCount = Add<Text>(root, "Targets/Total");
        ui.Text_TargetPlacementInfo = Add<Text>(root, "Targets/Arrow");
        // The arrow starts as "<".
        ui.Text_TargetPlacementInfo.text = "<";
        ui.mg_SurfaceHelp = Off(root, "Help_Surface");
        ui.mg_UnderWaterHelp = Off(root, "Help_UnderWater");

        Add<MouseOrbitImproved>(null, "Main Camera").target = shark.transform;
    }
}
