/*
 * Holds multiplayer target counts and exposes the last awakened instance through _instance.
 */
using UnityEngine;

public class AIMultiPlayerSetup : MonoBehaviour
{
    public static AIMultiPlayerSetup _instance;

    public int _iTargetDoneCount;
    public int _iTotalTargets;

    void Awake()
    {
        _instance = this;
    }
}
