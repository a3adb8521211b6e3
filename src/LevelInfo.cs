using UnityEngine;

/// <summary>
/// One level's targets per category and the player's current counts, set on the level's object.
/// </summary>
public class LevelInfo : MonoBehaviour
{
    public int mi_BoatsCount, mi_HuntersCount, mi_PeopleCount, mi_ScubaCount, mi_StarsCount, mi_FishCount, mi_CrocodileCount, mi_DeersCount;
    public int mi_CurrentBoats, mi_CurrentHunters, mi_CurrentPeoples, mi_CurrentScubas, mi_CurrentStars, mi_CurrentFish, mi_CurrentCrocodiles, mi_CurrentDeers;

    public int _iTargetDoneCount;
    public int _iTotatlTargets;
}
