using System.Collections;
using UnityEngine;

/// <summary>
/// The blood overlay: a CanvasGroup on this object, shown for a moment when the shark is hurt.
/// </summary>
public class FadeInOut : MonoBehaviour
{
    public static FadeInOut _instance;

    void Awake()
    {
        _instance = this;
    }

    public IEnumerator Call_Fade(float _time)
    {
        GetComponent<CanvasGroup>().alpha = 1;
        yield return new WaitForSeconds(_time);
        GetComponent<CanvasGroup>().alpha = 0;
    }
}
