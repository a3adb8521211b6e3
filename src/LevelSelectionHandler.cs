using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionHandler : MonoBehaviour
{
    public static LevelSelectionHandler _instance;

    // The Content transforms of the level lists, one entry per level, and their scroll views.
    public Transform mt_CareerLevels;
    public Transform mt_TimerLevels;
    public ScrollRect scr_CareerScroll;
    public ScrollRect scr_TimerScroll;

    void Awake()
    {
        _instance = this;
    }

    public void Check_Locks()
    {
        Set_Locks(mt_CareerLevels, StaticVariables.mi_UnlockedLevelsCr);
        Set_Locks(mt_TimerLevels, StaticVariables.mi_UnlockedLevelsTa);
    }

    // Level i (1-based) is locked above the highest unlocked level; the lock is the entry's third child.
    void Set_Locks(Transform _levels, int _unlocked)
    {
        for (int i = 0; i < _levels.childCount; i++)
        {
            _levels.GetChild(i).GetChild(2).gameObject.SetActive(i + 1 > _unlocked);
        }
    }

    // Scrolls the current mode's list to its highest unlocked level.
    public void Set_ScrollOnPosition()
    {
        if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.Career)
        {
            scr_CareerScroll.horizontalNormalizedPosition = (StaticVariables.mi_UnlockedLevelsCr - 1f) / (StaticVariables.mi_TotalLevelsC - 1);
        }
        else
        {
            scr_TimerScroll.horizontalNormalizedPosition = (StaticVariables.mi_UnlockedLevelsTa - 1f) / (StaticVariables.mi_TotalLevelsT - 1);
        }
    }
}
