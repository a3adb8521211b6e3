/*
 * Shark actions: Jump sets the Rigidbody's upward speed to 10 and keeps its horizontal speed.
 * ChangetoUnderWater switches the shared play state and shows the underwater help while it is
 * unseen.
 */
using UnityEngine;

public class SharkControlls_New : MonoBehaviour
{
    public float mf_HealthVal = 100;
    // Camera distance and height behind the shark.
    public float mf_Distval = 10;
    public float mf_Heightval = 3;

    public void Jump()
    {
        Rigidbody _rb = GetComponent<Rigidbody>();
        _rb.velocity = new Vector3(_rb.velocity.x, 10, _rb.velocity.z);
    }

    public void ChangetoUnderWater()
    {
        StaticVariables.m_GamePlay = StaticVariables.e_GamePlay.UnderWater;
        if (StaticVariables._iHelpDoneU == 0)
        {
            InGameUIHandler._instance.mg_UnderWaterHelp.SetActive(true);
        }
    }
}
