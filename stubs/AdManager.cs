// Stand-in for the game's ad service, not rebuilt: there is no ad network here. A reward video plays
// nothing and counts as watched; the other calls only log a line.
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    public enum RewardType { Coins }
    public enum PageType { Menu, LvlSelection, LC, LF }

    void Awake()
    {
        instance = this;
    }

    public void ShowRewardVideoWithCallback(System.Action<bool> _callback)
    {
        Debug.Log("AdManager: reward video (none here), reported watched");
        _callback(true);
    }

    public void ShowRewardVideo(int _amount, RewardType _type)
    {
        Debug.Log("AdManager: reward video (none here), reward " + _amount + " " + _type);
        if (_type == RewardType.Coins)
            StaticVariables.mi_TotalCoins += _amount;
    }

    public void ShowMoreGames()
    {
        Debug.Log("AdManager: more games");
    }

    public void FacebookShare(int _id)
    {
        Debug.Log("AdManager: share " + _id);
    }

    public void RunActions(PageType _page, int _level, int _coins)
    {
        Debug.Log("AdManager: page " + _page + " level " + _level + " coins " + _coins);
    }
}
