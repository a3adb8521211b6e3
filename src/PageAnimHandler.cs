using UnityEngine;

public class PageAnimHandler : MonoBehaviour
{
    // The page opens from zero height up to full size.
    public void Call_TweenIn()
    {
        transform.localScale = new Vector3(1, 0, 1);
        iTween.ScaleTo(gameObject, iTween.Hash("y", 1, "time", 0.3f, "easetype", iTween.EaseType.easeOutQuint));
    }

    public void Call_TweenOut()
    {
        iTween.Stop(gameObject);
    }
}
