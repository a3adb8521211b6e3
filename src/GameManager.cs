/*
 * Holds the play state and the scene's shark, level and effect references. Awake points _instance
 * at the latest instance, so other scripts can reach it without a lookup.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager _instance;

    public enum e_Gamestate { GamePlay, Pause, Revive, LC, LF }
    public e_Gamestate m_GameState;

    public GameObject mg_CurrentShark;
    public LevelInfo scr_LevelInfo;
    public SharkControlls_New scr_SharkControlls;
    public ParticleSystem WaterBubbles;
    public int mi_DamageScore;

    void Awake()
    {
        _instance = this;
    }

    // The revive video was watched: the countdown stops and play goes on.
    public void Call_VideoSuccessEvent()
    {
        InGameUIHandler._instance.CancelRevive();
        m_GameState = e_Gamestate.GamePlay;
        // Only TimerAttack restarts the countdown. TimerHandler._instance must already be set by
        // Awake of the level's TimerHandler.
        if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.TimerAttack)
        {
            TimerHandler._instance.TimerCanRun = true;
        }
    }
}
