/*
 * While TimerCanRun is true, counts TimeInSec down by each frame's deltaTime.
 */
using UnityEngine;

public class TimerHandler : MonoBehaviour
{
    public static TimerHandler _instance;

    public bool TimerCanRun;
    // Time left, in seconds.
    public float TimeInSec = 60;

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        if (TimerCanRun)
        {
            // Stops at zero: with 0.01 left and a 0.02 step, the result is 0, not -0.01.
            TimeInSec = Mathf.Max(0, TimeInSec - Time.deltaTime);
        }
    }
}
