/*
 * Orbits the camera around target using touch drags. LateUpdate watches the touch phases to raise
 * or clear isRotatenow, and calls Rotatenow once per frame while the flag is set. Rotatenow adds
 * every touch's delta to the yaw x, and to the pitch y only during underwater gameplay.
 * FixedUpdate's Follownow eases the camera toward a point behind and above target at that yaw and
 * pitch. Distance and height come from the current shark in Start. Other code can use the static
 * flags Dontlookandfollow and IsTouchOnJoystick to freeze the camera or ignore a lone joystick
 * touch.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]
public class MouseOrbitImproved : MonoBehaviour {
    public static MouseOrbitImproved _instance;
    public Transform target;
    private Rigidbody rigidbody;
	public 	float xSpeed = 120.0f;
	public  float ySpeed = 120.0f;
 
	public 	float yMinLimit = -20f;
	public 	float yMaxLimit = 80f;
 
	public 	float distanceMin = 0.5f;
	public 	float distanceMax = 15f;
  
	/// <summary>
	/// Yaw and pitch in degrees, seeded from the camera's starting rotation.
	/// </summary>
	[HideInInspector]
	public 	float x = 0.0f;
	[HideInInspector]
	public 	float y = 0.0f;
    public  float distance = 10.0f;
    public  float height = 10.0f;
    [HideInInspector]
    public float Speedofcam = 5f;
    public float Desiredcamspeed = 8.0f;
   
    private LayerMask _Layermaskval;
    private int Ignorevalue = -1;

    public static bool isRotatenow;

    public bool IsTutorial, IsRestrictCamera;
    private float Diff;

    public static bool IsTouchOnJoystick = false;

	public static bool Dontlookandfollow;

	public bool _canRotateY;

    private PointerEventData _pointereventdata;
    public GraphicRaycaster _Raycaster;
    public EventSystem _Eventsystemref;

    private float Xdiff,Ydiff;
    private float Xdiff1, Ydiff1;
    private RaycastHit hit;
    private Ray ray;
    Vector3 negDistance;
    Vector3 position;
    Quaternion rotation;

    void Awake()
    {
        _instance=this;
    }
	// Use this for initialization
    void Start()
    {
        IsTutorial = IsRestrictCamera = false;
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
		// The value 15 covers layers 0 to 3, and inverting it selects every other layer.
		_Layermaskval = 15;
        _Layermaskval = ~_Layermaskval;
        Speedofcam = 0;
        Input.multiTouchEnabled = true;
        // Min and max are both set to the shark's distance, so the scroll-wheel zoom in Follownow
        // always clamps back to that single value.
        distanceMin = distanceMax = GameManager._instance.mg_CurrentShark.GetComponent<SharkControlls_New>().mf_Distval;
        height = GameManager._instance.mg_CurrentShark.GetComponent<SharkControlls_New>().mf_Heightval;
        isRotatenow = false;
        // Sharks 6 and 13 get 250 for both speeds. Every other shark gets an xSpeed of 75 and
        // keeps the inspector value for ySpeed.
        if (StaticVariables.mi_SelectedShark == 6 || StaticVariables.mi_SelectedShark == 13)
        {
            xSpeed = 250;
            ySpeed = 250;
        }
        else
        {
            xSpeed = 75;
        }
        // With no touches this only clamps y, and only in underwater gameplay.
        Rotatenow();


        _pointereventdata = new PointerEventData(_Eventsystemref);
    }
  
   
	void LateUpdate () 
	{
		if (Dontlookandfollow) 
		{
			return;
		}

		if (Input.touchCount < 0)
		{
			return;
		}
		else
		{
			for(int i=0; i<Input.touches.Length;i++)
			{
				if (Input.GetTouch (i).phase == TouchPhase.Began) 
				{
					isRotatenow = true;
					Xdiff = Input.GetTouch (i).deltaPosition.x;
					Ydiff = Input.GetTouch (i).deltaPosition.y;

				}
				if (isRotatenow && i == 0) 
				{
					// Rotatenow sums every touch, so it runs once per frame.
					Rotatenow ();
				}
                if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
                {
					// Rotation stops only when no other finger is still down.
					isRotatenow = System.Array.Exists(Input.touches, t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
                }
			}
		}


	}

	void FixedUpdate ()
    {
		if (Dontlookandfollow) 
		{
			return;
		}
		Follownow ();
    }
 
	void Rotatenow ()
	{

		if (target) 
		{
			if (Input.touchCount < 0)
			{ 
				return;
			}

            // A single touch on the joystick is ignored. With two touches, both deltas are summed,
            // the joystick finger's included.
            if (Input.touchCount == 1 && IsTouchOnJoystick) return;

            for(int i=0; i<Input.touchCount;i++)
			{
				// Yaw speed grows with distance. For example, a 10 px delta with xSpeed 75 at
				// distance 10 gives 10*75*10*0.0015 = 11.25 degrees.
				x += Input.GetTouch(i).deltaPosition.x * xSpeed * distance * 0.0015f;
                if (StaticVariables.m_GamePlay == StaticVariables.e_GamePlay.UnderWater)
                {
                    // Dragging up lowers the pitch. For example, a 10 px delta with ySpeed 120
                    // gives 3 degrees.
                    y -= Input.GetTouch(i).deltaPosition.y * ySpeed * 0.0025f;
                }
					
			}
			if (StaticVariables.m_GamePlay == StaticVariables.e_GamePlay.UnderWater)
			{
				y = ClampAngle (y, yMinLimit, yMaxLimit);
			}

		}
	}
  	
	private void Follownow()
	{
        // Overwritten on every step, so the inspector value has no effect.
        Desiredcamspeed = 6;
        Speedofcam = Mathf.Lerp(Speedofcam, Desiredcamspeed, 1.0f * Time.deltaTime);
        rotation = Quaternion.Euler(y, x, 0);
        distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);
        // The offset sits height units up and distance units back. It is rotated by the yaw and
        // pitch, then placed relative to the target.
        negDistance = new Vector3(0.0f, height, -distance);
        position = rotation * negDistance + target.position;
  		// Both the slerp and the lerp move a fraction Speedofcam*deltaTime of the way each step.
  		// For example, 6*0.02 = 12% with a 0.02 s step.
  		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Speedofcam * Time.deltaTime);

        transform.position = Vector3.Lerp(transform.position, position, Speedofcam * Time.deltaTime);

    }

 
	public static float ClampAngle (float angle, float min, float max)
	{
		// Wraps the angle by at most one turn, then clamps it. For example, 370 becomes 10, which
		// stays 10 within the range -20 to 80.
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}

}
