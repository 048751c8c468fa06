/*
 * Orbits a camera around a menu model, easing its angle toward a target angle with a
 * spring-damper. Initialize alternates between two coroutines. The fade-in waits for a target,
 * applies a per-view preset and sets m_isActive, and the fade-out restores the model's yaw and
 * clears m_isActive. While active, Update reads mouse drags, springs m_vCurAngle toward
 * m_vCamAngle and places the camera m_fCamDistance back from m_vLookAt.
 */
using System.Collections;
using UnityEngine;

public class ZpCameraTrace : ZpCameraBase
{
    public GameObject m_Target;
    Vector3 m_vOrgCamAngle;
    Vector3 m_vOrgCamPos;
    Vector3 m_vOrgTargetPos;
    /// <summary>
    /// These are the constants passed to SpringDamp each frame. They rest at DAMP_ROT_SPRING_CONST
    /// and DAMP_ROT_CONST and rise to DAMP_ROT_MAX_CONST while the left button is held.
    /// </summary>
    float m_fSpringConstR;
    float m_fDampConstR;

    public float m_fCamDistance;   // 플레이어와 카메라의 거리
    float m_fOrgCamDistance;

    public bool IsActive
    {
        get { return m_isActive; }
        set { m_isActive = value; }
    }

    private bool m_isHiddenModeIn = false;
    private bool m_bTargetIsVehicle = true;
    private bool m_isActive = false;

    const float DURATION_ROTATE = 0.5f;
    const float DAMP_ROT_MAX_CONST = 10.0f;
    const float DAMP_ROT_SPRING_CONST = 3.5f;
    const float DAMP_ROT_CONST = 2.0f;
   
    ZpCameraManager.eCameraList m_CurrentView;
    protected void Start()
    {
        m_vLocalAhead = new Vector3(0.0f, 0.0f, 1.0f);
        m_vLocalUp = new Vector3(0.0f, 1.0f, 0.0f);

        m_vCamAngle = new Vector2(0.01f, 0.01f);
        UpdateAngle(m_vCamAngle);

        m_fSpringConstR = DAMP_ROT_SPRING_CONST;
        m_fDampConstR = DAMP_ROT_CONST;

        // Fade-in overwrites this with 5.5 or 6.0 depending on the target kind, and the LOBBY
        // preset then overwrites it with 6.02.
        m_fCamDistance = 5.5f;
    }
    /// <summary>
    /// Each call flips m_isHiddenModeIn, so calls alternate between fade-in and fade-out, starting
    /// with fade-in. m_isActive is cleared first so Update idles until fade-in completes.
    /// </summary>
    public void Initialize(ZpCameraManager.eCameraList InView)
    {
        m_isActive = false;
        m_CurrentView = InView;
        m_isHiddenModeIn = !m_isHiddenModeIn;
        if (m_isHiddenModeIn)
        {
            StartCoroutine("CoroutineFadeInModelView");
        }
        else
        {
            StartCoroutine("CoroutineFadeOutModelView");
        }
    }

    public void SetCamera(Camera camera)
    {
        m_Camera = camera;
    }

    /// <summary>
    /// A null target is logged but still stored, and fade-in keeps broadcasting its request until a
    /// non-null target arrives.
    /// </summary>
    public void SetModel(GameObject target, bool _bVehicle)
    {
        if (target == null)
        {
            Debug.LogError("SetModel isNull");
        }
        m_Target = target;
        m_bTargetIsVehicle = _bVehicle;
    }

    protected virtual void KeyProcess()
    {
        // Input over an NGUI object is ignored, so dragging on UI does not rotate the view.
        if (UICamera.hoveredObject != null)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            OnBeginRotation(Input.mousePosition.x, Input.mousePosition.y);
            // Stiffer constants during a drag make the angle track the pointer closely, and the
            // release branch below restores the resting values.
            m_fSpringConstR = DAMP_ROT_MAX_CONST;
            m_fDampConstR = DAMP_ROT_MAX_CONST;
        }

        if (Input.GetMouseButton(0))
        {
            OnMoveRotation(Input.mousePosition.x, Input.mousePosition.y);
        }

        if (Input.GetMouseButtonUp(0))
        {
            OnEndRotation();
            m_fSpringConstR = DAMP_ROT_SPRING_CONST;
            m_fDampConstR = DAMP_ROT_CONST;
        }
    }

    private void OnBeginRotation(float x, float y)
    {
        BeginRotation(x, y);
    }

    private void OnMoveRotation(float x, float y)
    {
        if (!m_isDown)
            return;

        MoveRotation(x, y);
    }

    private void OnEndRotation()
    {
        EndRotation();
    }

    IEnumerator CoroutineFadeInModelView()
    {
        // Without a camera the coroutine ends at once and the view never becomes active.
        if (m_Camera != null)
        {
            while (m_Target == null)
            {
                ZpEventListener.Broadcast("SetModelViewTarget");
                yield return new WaitForFixedUpdate();
            }
            m_Target.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            // SetCameraTransform runs next, so in the LOBBY view the distance ends at 6.02
            // whatever the target kind.
            m_fCamDistance = m_bTargetIsVehicle ? 5.5f : 6.0f;
            SetCameraTransform();
            // Current and previous angles start at the target, so the first SpringDamp step has no
            // offset and the camera does not swing.
            m_vCurAngle = m_vCamAngle;
            m_vPreAngle = m_vCamAngle;
            m_vPrePos = this.transform.position;
            m_vCurPos = this.transform.position;
            m_vCamPos = this.transform.position;

            m_fOrgCamDistance = Vec3Length(m_Target.transform.position - this.transform.position);
            // This is set last, once every value above is seeded, because Update starts reading
            // them on the next frame.
            m_isActive = true;

            ZpActorAnimationRotation rot = m_Target.GetComponent<ZpActorAnimationRotation>();
            if (rot)
            {
                rot.m_GetDoubleClick.m_SetCamera = m_Camera;
            }
        }
    }

    IEnumerator CoroutineFadeOutModelView()
    {
        // With no target nothing is reset, and m_isActive stays false as Initialize left it.
        if (m_Target)
        {
            ZpActorAnimationRotation rot = m_Target.GetComponent<ZpActorAnimationRotation>();
            // In the lobby menu the model faces yaw 0. Otherwise a vehicle gets the yaw stored in
            // ZpAvatar for the part being edited, and any other target faces yaw 0.
            if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene && ZpGlobals.SceneM.MainMenuScene.menuState == ZpMainMenuScene.MENU.LOBBY)
            {
                m_Target.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

                if (rot)
                {
                    // Stands take the target's yaw but keep their own pitch and roll.
                    foreach (GameObject obj in rot.m_Stand)
                    {
                        Vector3 Angle = obj.transform.eulerAngles;
                        obj.transform.eulerAngles = new Vector3(Angle.x, m_Target.transform.eulerAngles.y, Angle.z);
                    }
                }
            }
            else if (m_bTargetIsVehicle)
            {
                switch (ZpSingleton<ZpAvatar>.instance.m_nGetCurrentVehiclePart)
                {
                    case BMVehiclePartsType.BODY:
                    case BMVehiclePartsType.PAINT:
                        m_Target.transform.rotation = Quaternion.Euler(new Vector3(0, ZpSingleton<ZpAvatar>.instance.m_fBodyAngle, 0));
                        break;
                    case BMVehiclePartsType.SPOILER:
                        m_Target.transform.rotation = Quaternion.Euler(new Vector3(0, ZpSingleton<ZpAvatar>.instance.m_fSpoilerAngle, 0));
                        break;
                    case BMVehiclePartsType.WHEEL:
                        m_Target.transform.rotation = Quaternion.Euler(new Vector3(0, ZpSingleton<ZpAvatar>.instance.m_fWheelAngle, 0));
                        break;
                    default:
                        m_Target.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        break;
                }

                if (rot)
                {
                    foreach (GameObject obj in rot.m_Stand)
                    {
                        Vector3 Angle = obj.transform.eulerAngles;
                        obj.transform.eulerAngles = new Vector3(Angle.x, m_Target.transform.eulerAngles.y, Angle.z);
                    }
                }
            }
            else
            {
                m_Target.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }

            if (rot)
            {
                // Hands the final yaw to ZpActorAnimationRotation and detaches the camera from its
                // double-click handler while the view is inactive.
                rot.m_Angle = m_Target.transform.eulerAngles.y;
                rot.m_GetDoubleClick.m_SetCamera = null;
            }

            m_isActive = false;
        }
        yield break;
    }

    public void SetCameraTransform()
    {
        // Only LOBBY sets the distance; other listed views keep the prior distance, and unlisted
        // views change nothing.
        switch (m_CurrentView) 
        { 
        case ZpCameraManager.eCameraList.LOBBY:
                m_fCamDistance = 6.02f;
                this.m_vLookAt = new Vector3(-0.1f, 0.76f, 0.001f);
                m_vCamAngle=new Vector3(0.16f,2.46f,0f);
                break;

        case ZpCameraManager.eCameraList.MYROOM_VEHICLE:
                this.m_vLookAt = new Vector3(-7.29f, 0.572f, 4.99f);
                m_vCamAngle = new Vector3(0.174f, 2.46f, 0f);
                break;
        case ZpCameraManager.eCameraList.MYROOM_AVATAR:
                this.m_vLookAt = new Vector3(6.9f, 0.85f, 5.0f);
                m_vCamAngle = new Vector3(0.116f, 3.14f, 0.0f);
                break;
        }
    }

    /// <summary>
    /// Moves vCurrentPos one step toward vTargetPos, using a spring of rest length fSpringLength
    /// plus a damping term. Example: current (1,0,0), target and previous (0,0,0), step 0.02,
    /// constants 3.5 and 2, rest length 0.0001. The distance is 1, the force is 3.5 × (0.0001 − 1)
    /// ≈ −3.5, the step is −3.5 × 0.02 ≈ −0.07, and the result is (0.93,0,0). With the drag
    /// constants of 10 the same step is about −0.2.
    /// </summary>
    Vector3 SpringDamp(Vector3 vCurrentPos, Vector3 vTargetPos, Vector3 vPrevPos, float fDeltaTime, float fSpringConst, float fDampConst, float fSpringLength)
    {
        Vector3 vSpringDirection = Vector3.zero;
        Vector3 vRelativeVelocity = Vector3.zero;

        float currentLength = 0.0f;
        float retForce = 0.0f;

        vSpringDirection = vCurrentPos - vTargetPos;
        // In Update the previous position is the target from last frame, so this term reflects how
        // far the target moved between frames, scaled by the time step.
        vRelativeVelocity = (vPrevPos - vTargetPos) * fDeltaTime;
        currentLength = Vec3Length(vSpringDirection);

        // Below 0.001 the offset counts as settled. Returning early also avoids dividing by the
        // distance and normalizing a near-zero vector.
        if (0.001f > Mathf.Abs(currentLength))
        {
            return vCurrentPos;
        }

        retForce = fSpringConst * (fSpringLength - currentLength) +
                    fDampConst * (Vec3Dot(vSpringDirection, vRelativeVelocity) / currentLength);

        vSpringDirection.Normalize();
        vSpringDirection *= retForce * fDeltaTime;

        return vCurrentPos + vSpringDirection;
    }

    Vector3 LerpVec3(Vector3 from, Vector3 to, float p)
    {
        Vector3 retVec3 = new Vector3(0.0f, 0.0f, 0.0f);
        retVec3 = from * (1.0f - p) + to * p;

        return retVec3;
    }

    protected void Update()
    {
        if (!m_isActive)
        {
            return;
        }
        KeyProcess();

        // The tiny rest length makes the spring pull almost exactly onto m_vCamAngle.
        m_vCurAngle = SpringDamp(m_vCurAngle, m_vCamAngle, m_vPreAngle, Time.deltaTime, m_fSpringConstR, m_fDampConstR, 0.0001f);
        m_vPreAngle = m_vCamAngle;
        UpdateAngle(m_vCurAngle);

        // The eye sits m_fCamDistance back from the look-at point along m_vWorldAhead, for example
        // 6.02 units back in the LOBBY view.
        m_vEye = m_vLookAt - m_vWorldAhead * m_fCamDistance;
        Matrix4x4 mat = LookAtLH(m_vEye, m_vLookAt, m_vLocalUp);
        Quaternion rot = MatrixToQuaternion(mat);
        m_Camera.transform.position = m_vEye;
        m_Camera.transform.rotation = rot;
    }
}
