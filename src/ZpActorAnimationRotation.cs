/*
 * Rotates a model and its display stands around the vertical axis from touch drags, adds a
 * decaying spin after a quick flick, and after five idle seconds eases the model toward a resting
 * angle that depends on the camera view. Start gives the object a collider for touch rays and
 * finds the scene cameras. While the camera manager is not in model-view mode, Update sends touch
 * phases to Click, Drag and DragEnd. These share m_Angle as the committed yaw, m_DownPosition as
 * the drag anchor and inc as the leftover spin, and each rotation copies the yaw onto every stand,
 * keeping the stand's x and z.
 */
using UnityEngine;

public class ZpActorAnimationRotation : MonoBehaviour
{
    public bool m_Initialized;
    public Vector3 m_DownPosition = Vector3.zero;
    public Vector3 m_LastPosition = Vector3.zero;
    public float[] m_OldRotateAngle = new float[3];
    public float m_Power;
    public Collider m_Collider;
    public GameObject[] m_Stand;
    public Camera[] m_Camera = new Camera[3];
    public float m_Angle;

    /// <summary>
    /// Leftover flick spin in degrees per frame; Update subtracts it from the yaw and scales it by
    /// 0.93 each frame.
    /// </summary>
    float inc;
    bool m_Drag;
    /// <summary>
    /// Set when the pointer moving over a UI widget interrupts a drag, so the drag restarts once
    /// the pointer leaves the widget.
    /// </summary>
    bool m_bUIhover;
    /// <summary>
    /// Time.time when the current flick window began; Click resets it, and so does the start of a
    /// fast move.
    /// </summary>
    float m_DragStime;
    public float m_DragAfterStime; //!< 드래그 한지 몇초뒤에

    /// <summary>
    /// Resting yaw for idle easing; each touch begin sets it to 6, 18 or 16 depending on the view.
    /// </summary>
    float m_Target = 16;

    /// <summary>
    /// Stays true while per-frame movement is above 20 pixels, so the flick timer restarts only
    /// once per fast burst.
    /// </summary>
    bool m_bSpeedyDragStart;

    private ZpObjectDoubleClick m_DoubleClick;
    public UIWidget FadeWidget;

    public ZpCameraManager.eCameraList eCamera;

    string[] cameraNames = new string[]{"@MyroomLobbyCamera", "@MyroomDressRoomCamera", "@MyroomGarageCamera"};

    /// <summary>
    /// Static and shared by every instance; Update copies this instance's drag state into it each
    /// frame.
    /// </summary>
    public static bool m_Draging = false;

    public ZpObjectDoubleClick m_GetDoubleClick
    {
        get
        {
            if (m_DoubleClick)
                return m_DoubleClick;
            else
                return SetDoubleClick();
        }
    }

    void OnEnable()
    {
        // Clears the flag so the stands are looked up again after each enable.
        m_Initialized = false;
    }

    void Start()
    {
        bool bAddbox = true;

        // A child mesh named Collision becomes a new MeshCollider; with no such mesh, or a
        // MeshCollider already present, a fixed 0.7 by 2 by 1 box raised by 0.8 is added instead.
        MeshFilter[] meshfiltersNormal = gameObject.GetComponentsInChildren<MeshFilter>();
        foreach (MeshFilter _meshFilter in meshfiltersNormal)
        {
            if (_meshFilter.name == "Collision")
            {
                if (gameObject.GetComponent<MeshCollider>() == null)
                {
                    m_Collider = gameObject.AddComponent<MeshCollider>();
                    (m_Collider as MeshCollider).sharedMesh = _meshFilter.sharedMesh;
                    bAddbox = false;
                }
                break;
            }
        }

        if (bAddbox)
        {
            m_Collider = gameObject.AddComponent<BoxCollider>();
            if (m_Collider == null)
                m_Collider = gameObject.GetComponent<BoxCollider>();
            (m_Collider as BoxCollider).center = new Vector3(0f, 0.8f, 0);
            (m_Collider as BoxCollider).size = new Vector3(0.7f, 2f, 1f);
        }
        m_Angle = transform.eulerAngles.y;
        m_DragAfterStime = 0;

        // Only empty slots are filled, so cameras assigned in the inspector are kept.
        for (int ii = 0; ii < 3; ii++)
        {
            if (m_Camera[ii] == null)
            {
                GameObject cameraObject = GameObject.Find(cameraNames[ii]);
                if (cameraObject)
                    m_Camera[ii] = cameraObject.GetComponent<Camera>();
            }
        }
        SetDoubleClick();
    }

    ZpObjectDoubleClick SetDoubleClick()
    {
        m_DoubleClick = GetComponent<ZpObjectDoubleClick>();
        if (m_DoubleClick == null)
        {
            m_DoubleClick = gameObject.AddComponent<ZpObjectDoubleClick>();
        }
        m_DoubleClick.m_fSetDoubleClickTime = 0.3f;
        m_DoubleClick.m_strSetCallFunction = "ShowModelViewMode";
        return m_DoubleClick;
    }

    /// <summary>
    /// Snaps the model and stands to an absolute yaw and cancels any drag and spin; until
    /// Info_Stand exists the call returns without applying the angle.
    /// </summary>
    public void reset(float angle)
    {
        if (!m_Initialized)
        {
            string[] Status_Name = { "Info_Stand", "Garage_Stand", "DressRoom_Stand" };

            if (GameObject.Find(Status_Name[0]) == null)
                return;

            // A one-slot array gets the dressing-room stand; otherwise slots 0 and 1 get the info
            // and garage stands, so the array needs at least two entries.
            if (m_Stand.Length == 1)
                m_Stand[0] = GameObject.Find(Status_Name[2]);
            else
            {
                m_Stand[0] = GameObject.Find(Status_Name[0]);
                m_Stand[1] = GameObject.Find(Status_Name[1]);

            }
            m_Initialized = true;
        }

        m_Angle = angle;

        transform.eulerAngles = new Vector3(0, angle, 0);
        for (int kk = 0; kk < m_Stand.Length; kk++)
        {
            if (m_Stand[kk] != null)
            {
                m_Stand[kk].transform.eulerAngles = new Vector3(m_Stand[kk].transform.eulerAngles.x, m_Angle, m_Stand[kk].transform.eulerAngles.z);
            }
        }

        // Anchoring at the current pointer makes DragEnd's offset zero, so ending the drag keeps
        // the new angle.
        if (m_Draging)
        {
            m_DownPosition = Input.mousePosition;
            DragEnd();
        }

        inc = 0f;
    }

    void Update()
    {
        if (ZpCameraManager.GetCamera != ZpCameraManager.eCameraList.MODELVIEW)
        {
            m_Draging = m_Drag;
            m_DoubleClick.m_SetCamera = null;
            if (!m_Initialized)
            {
                string[] Status_Name = { "Info_Stand", "Garage_Stand", "DressRoom_Stand" };

                if (GameObject.Find(Status_Name[0]) == null)
                    return;

                if (m_Stand.Length == 1)
                    m_Stand[0] = GameObject.Find(Status_Name[2]);
                else
                {
                    m_Stand[0] = GameObject.Find(Status_Name[0]);
                    m_Stand[1] = GameObject.Find(Status_Name[1]);

                }
                m_Initialized = true;
            }
            // Idle motion runs only with no active drag and the shared hold flag off.
            if (!m_Drag && !ZpActorAnimationUtilty.is_HoldRotation)
            {
                m_DragAfterStime += Time.deltaTime;
                // After five seconds the yaw closes half the remaining gap per second; from 96
                // toward 16 with a 0.02 s frame the step is (16 - 96) × 0.02 × 0.5 = -0.8 degrees.
                if (m_DragAfterStime > 5)
                {
                    float diff = (m_Target - m_Angle) * Time.deltaTime * 0.5f;
                    m_Angle += diff;
                    transform.eulerAngles = new Vector3(0, m_Angle, 0);
                    for (int kk = 0; kk < m_Stand.Length; kk++)
                    {
                        if (m_Stand[kk] != null)
                        {
                            m_Stand[kk].transform.eulerAngles = new Vector3(m_Stand[kk].transform.eulerAngles.x, m_Angle, m_Stand[kk].transform.eulerAngles.z);
                        }
                    }
                }
                else
                {
                    // Before that, any flick spin plays out with the same sign as dragging, and
                    // the yaw wraps once it passes ±360.
                    m_Angle -= inc;

                    if (m_Angle > 360)
                        m_Angle -= 360;
                    if (m_Angle < -360)
                        m_Angle += 360;
                    transform.eulerAngles = new Vector3(0, m_Angle, 0);
                    for (int kk = 0; kk < m_Stand.Length; kk++)
                    {
                        if (m_Stand[kk] != null)
                        {
                            m_Stand[kk].transform.eulerAngles = new Vector3(m_Stand[kk].transform.eulerAngles.x, m_Angle, m_Stand[kk].transform.eulerAngles.z);
                        }
                    }
                    // A spin of 20 falls to 18.6, then about 17.3, so the decay depends on the
                    // frame rate.
                    inc *= 0.93f;
                }
            }

			var pGachaDialog = (ZpGlobals.SceneM != null && ZpGlobals.SceneM.MainMenuScene != null ? ZpGlobals.SceneM.MainMenuScene.m_GachaDialog : null);
			// Touch input is ignored while the gacha dialog forbids menu changes, but the idle
			// motion above still runs.
			if (pGachaDialog != null && pGachaDialog.IsPossibleChangeMenu() == false)
				return;

			if (UICamera.hoveredObject == null)
			{
				// A drag interrupted by UI hover resumes here, re-anchored at the current pointer.
				if (m_bUIhover == true)
				{
					m_bUIhover = false;
					Click();
				}

				if (Input.touchCount > 0)
				{
					Touch t = Input.GetTouch(0);
					if (t.phase == TouchPhase.Began)
					{
						Ray ray;
						// Every view casts the ray from the first camera; the view only picks the
						// resting yaw.
						switch (ZpCameraManager.GetCamera)
						{
							case ZpCameraManager.eCameraList.MYROOM_AVATAR:
							case ZpCameraManager.eCameraList.STORE_AVATAR:
								ray = m_Camera[0].ScreenPointToRay(Input.mousePosition);
								m_Target = 6;
								break;
							case ZpCameraManager.eCameraList.MYROOM_VEHICLE:
							case ZpCameraManager.eCameraList.STORE_VEHICLE:
								ray = m_Camera[0].ScreenPointToRay(Input.mousePosition);
								m_Target = 18;
								break;
							default:
								ray = m_Camera[0].ScreenPointToRay(Input.mousePosition);
								m_Target = 16;
								break;
						}

						RaycastHit hit;
						if (Physics.Raycast(ray, out hit))
						{
							// Only a touch on this object's own collider starts a drag and counts
							// toward a double click.
							if (hit.collider == m_Collider)
							{
								Click();
								m_DoubleClick.OnMouseClick();
							}
						}
					}
					else if (t.phase == TouchPhase.Moved) // Drag
					{
						if (m_Drag)
						{
							Drag();
						}
					}
					else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) // Drag
					{
						if (m_Drag)
						{
							DragEnd();
						}
						m_bUIhover = false;
					}
				}

				if (m_Drag == true)
				{
					ZpEventListener.Broadcast("ResetPackageChangeTime");
				}
			}
			else
			{
				// A touch over a widget commits and ends the drag, and the drag is remembered so
				// it can resume.
				if (Input.touchCount > 0)
				{
					if (m_Drag)
					{
						DragEnd();
						m_bUIhover = true;
					}
				}
			}
        }
    }


    /// <summary>
    /// Starts or re-anchors a drag: the current yaw becomes the base, the pointer becomes anchor
    /// and last position, and both timers restart.
    /// </summary>
    void Click()
    {
        m_Drag = true;
        m_Angle = transform.eulerAngles.y;
        m_DownPosition = Input.mousePosition;
        m_LastPosition = Input.mousePosition;
        m_DragStime = Time.time;
        m_DragAfterStime = 0;
    }

    /// <summary>
    /// Shows half a degree of turn per pixel of horizontal offset from the anchor, leaving m_Angle
    /// unchanged until DragEnd; 100 pixels right shows m_Angle - 50.
    /// </summary>
    void Drag()
    {
        Vector3 diffspeed = Input.mousePosition - m_LastPosition;

        // The first frame moving more than 20 pixels restarts the flick timer, so DragEnd times
        // only the fast part.
        if (Mathf.Abs(diffspeed.magnitude) > 20f)
        {
            if (!m_bSpeedyDragStart)
            {
                m_DragStime = Time.time;
                m_bSpeedyDragStart = true;
            }
        }
        else
            m_bSpeedyDragStart = false;

        float diff = Input.mousePosition.x - m_DownPosition.x;
        {
            transform.eulerAngles = new Vector3(0, m_Angle - diff * 0.5f, 0);
            for (int kk = 0; kk < m_Stand.Length; kk++)
            {
                if (m_Stand[kk] != null)
                {
                    m_Stand[kk].transform.eulerAngles = new Vector3(m_Stand[kk].transform.eulerAngles.x, m_Angle - diff * 0.5f, m_Stand[kk].transform.eulerAngles.z);
                }
            }
            // When the pointer turns back toward the anchor, Click re-anchors at the shown
            // rotation, so DragEnd's offset and timer cover only movement since the reversal.
            if (m_DownPosition.x >= Input.mousePosition.x)
            {
                if (m_LastPosition.x < Input.mousePosition.x)
                    Click();
            }
            else
            {
                if (m_LastPosition.x > Input.mousePosition.x)
                    Click();
            }
            m_LastPosition = Input.mousePosition;
        }
    }

    void DragEnd()
    {
        m_Drag = false;
        m_bUIhover = false;
        m_bSpeedyDragStart = false;
        m_LastPosition = Input.mousePosition;
        float diff = m_LastPosition.x - m_DownPosition.x;
        
        float stime = Time.time - m_DragStime;

        // A drag whose flick window ran longer than 0.3 s leaves no spin; otherwise spin is a
        // tenth of the offset, clamped to ±20, so 150 pixels gives 15 and 300 pixels is cut from
        // 30 to 20.
        if (stime > 0.3f)
        {
            inc = 0;
        }
        else
        {
            inc = diff * 0.1f;
            if (Mathf.Abs(inc) > 20)
            {
                if (inc > 0)
                    inc = 20;
                else
                    inc = -20;
            }
        }

        // Uses the same half-degree mapping as Drag, so the committed yaw matches the last shown
        // rotation.
        m_Angle = m_Angle - diff * 0.5f;
        transform.eulerAngles = new Vector3(0, m_Angle, 0);
        for (int kk = 0; kk < m_Stand.Length; kk++)
        {
            if (m_Stand[kk] != null)
            {
                m_Stand[kk].transform.eulerAngles = new Vector3(m_Stand[kk].transform.eulerAngles.x, m_Angle, m_Stand[kk].transform.eulerAngles.z);
            }
        }

        // Restarts the five-second idle countdown.
        m_DragAfterStime = 0;
    }
}
