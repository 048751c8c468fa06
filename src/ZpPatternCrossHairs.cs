/*
 * Moves an on-screen crosshair texture through a four-state machine. DISABLE hides it, IDLE drifts
 * it toward a point ahead of the local vehicle, RUN_AFTER chases the target object, and LOCK_ON
 * pins it to the target with a pulsing fade. Other code steers it by setting m_TargetObject and
 * calling SetNextState. Each state coroutine loops until m_eState changes and then calls
 * NextState, which starts the coroutine named after the new state. Positions are kept in viewport
 * space in m_CurrentCrossHairsPos and turned into pixels when written to guiTexture.pixelInset.
 * Update separately hides the texture while the target is behind the camera.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternCrossHairs : MonoBehaviour
{
    public enum State
    {
        DISABLE,
        IDLE,
        RUN_AFTER,
        LOCK_ON,
    }

    /// <summary>
    /// The running state coroutine reads this on every pass, so changing it ends that coroutine's
    /// loop and hands over to the next state.
    /// </summary>
    State m_eState;
    Camera m_Camera;
    Vector3 m_CurrentCrossHairsPos;

	/// <summary>
	/// Measured in viewport units, not pixels: 0.01 is one percent of the screen, about 19 pixels
	/// across on a 1920-wide screen.
	/// </summary>
	const float m_ConstLockonPixelDistance = 0.01f;

    public float m_DefaultCrossHairsDistance = 25.0f;

    public ZpVehicleBase m_TargetVehicle = null;
    public GameObject m_TargetObject = null;
    public GameObject m_TargetPrevious = null;

    public State GetState()
    {
        return m_eState;
    }
    
    void Start()
    {
        if (ZpGameGlobals.m_ScriptCamera)
        {
            m_Camera = ZpGameGlobals.m_ScriptCamera.GetComponent<Camera>();
        }

        // Start never leaves DISABLE by itself, so some caller must set another state before the
        // crosshair appears.
        SetNextState(State.DISABLE);
        NextState();
	}
	
    //----------------------------------------------------------------
    void Update()
    {
        if (m_TargetObject)
        {
            if (ZpGameGlobals.m_ScriptCamera)
            {
                m_Camera = ZpGameGlobals.m_ScriptCamera.GetComponent<Camera>();
            }
            // A negative dot product means the target lies behind the camera's forward direction,
            // and the texture is hidden. It is shown again only while the state is RUN_AFTER or
            // LOCK_ON.
            float Dot = Vector3.Dot(ZpGameGlobals.m_ScriptCamera.transform.forward, m_TargetObject.transform.position - ZpGameGlobals.GetVehicleLOCAL().transform.position);
            if (Dot < 0)
            {
                guiTexture.enabled = false;
            }
            else if ((m_eState == State.RUN_AFTER || m_eState == State.LOCK_ON))
            {
                guiTexture.enabled = true;
            }
        }
    }

    //----------------------------------------------------------------
    void NextState()
    {
        // Maps the enum name to a coroutine, so RUN_AFTER becomes RUN_AFTER_STATE. Each enum value
        // needs a non-public instance method with exactly that name, because otherwise Info is
        // null and the Invoke call throws.
        string MethodName = m_eState.ToString() + "_STATE";
        System.Reflection.MethodInfo Info = GetType().GetMethod(MethodName,
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        StartCoroutine((IEnumerator)Info.Invoke(this, null));
    }

    public void SetNextState(State InNext)
    {
        m_eState = InNext;
    }

    //----------------------------------------------------------------
    IEnumerator DISABLE_STATE()
    {
        yield return new WaitForFixedUpdate();

        guiTexture.enabled = false;
        m_TargetPrevious = null;

        while (State.DISABLE == m_eState)
        {
            yield return new WaitForSeconds(0.1f);
        }
        // On leaving DISABLE this seeds the position at m_DefaultCrossHairsDistance ahead of the
        // local vehicle, so the next state eases from there and not from a stale value.
        Vector3 CrossHairsPos = ZpGameGlobals.GetVehicleLOCAL().transform.position +
            ZpGameGlobals.GetVehicleLOCAL().transform.forward * m_DefaultCrossHairsDistance;
        m_CurrentCrossHairsPos = m_Camera.WorldToViewportPoint(CrossHairsPos);
        NextState();
    }

    IEnumerator IDLE_STATE()
    {
        yield return new WaitForFixedUpdate();

        guiTexture.enabled = true;
        guiTexture.color = new Color(1, 1, 1, 0.25f);
        m_TargetPrevious = null;
        
        while (State.IDLE == m_eState)
        {
            Vector3 CrossHairsPos = ZpGameGlobals.GetVehicleLOCAL().transform.position +
            ZpGameGlobals.GetVehicleLOCAL().transform.forward * m_DefaultCrossHairsDistance;
            Vector3 TargetPosScreen = m_Camera.WorldToViewportPoint(CrossHairsPos);

            // Each 0.02 s tick covers 10% of the remaining gap. Going from x 0.30 toward 0.50, it
            // moves to 0.32, then 0.338, easing in.
            m_CurrentCrossHairsPos = Vector3.Lerp(m_CurrentCrossHairsPos, TargetPosScreen, 0.1f);
            // Centres the inset on the viewport point converted to pixels. Both width and height
            // come from the current height, which keeps the rect square.
            guiTexture.pixelInset = new Rect(
                m_CurrentCrossHairsPos.x * Screen.width - guiTexture.pixelInset.width / 2.0f,
                m_CurrentCrossHairsPos.y * Screen.height - guiTexture.pixelInset.height / 2.0f,
                guiTexture.pixelInset.height,
                guiTexture.pixelInset.height);

            // A target set by other code moves IDLE into RUN_AFTER at the end of this tick.
            if(m_TargetObject)
            {
                SetNextState(State.RUN_AFTER);
            }

            yield return new WaitForSeconds(0.02f);
        }
        NextState();
    }

    
    IEnumerator RUN_AFTER_STATE()
    {
        yield return new WaitForFixedUpdate();

        guiTexture.enabled = true;
        guiTexture.color = new Color(1, 0, 0, 0.25f);

        while (State.RUN_AFTER == m_eState)
        {
            if (m_TargetObject)
            {

                Vector3 CrossHairsPos = m_TargetObject.transform.position;

                Collider TargetCollider = m_TargetObject.GetComponent<Collider>();
                if(TargetCollider)
                {
                    // Aims at the collider's bounds centre when there is one, otherwise at the
                    // object's pivot.
                    CrossHairsPos = TargetCollider.bounds.center;
                }

                Vector3 TargetPosScreen = m_Camera.WorldToViewportPoint(CrossHairsPos);
				// Each tick halves the gap, then checks the remaining gap, ignoring depth z,
				// against the lock-on threshold. For a still target, a gap of 0.16 becomes 0.08,
				// 0.04, 0.02, 0.01 and then 0.005, so lock-on comes on the fifth tick.
				m_CurrentCrossHairsPos = Vector3.Lerp(m_CurrentCrossHairsPos, TargetPosScreen, 0.5f);

				Vector3 Between = TargetPosScreen - m_CurrentCrossHairsPos;
				Between.z = 0.0f;
				if(Between.magnitude < m_ConstLockonPixelDistance)
					SetNextState(State.LOCK_ON);
				
				guiTexture.pixelInset = new Rect(
                    m_CurrentCrossHairsPos.x * Screen.width - guiTexture.pixelInset.width / 2.0f,
                    m_CurrentCrossHairsPos.y * Screen.height - guiTexture.pixelInset.height / 2.0f,
                    guiTexture.pixelInset.height,
                    guiTexture.pixelInset.height);
                
                m_TargetPrevious = m_TargetObject;
            }
            else
            {
                // Losing the target falls back to IDLE, which keeps m_CurrentCrossHairsPos and
                // eases on from there.
                SetNextState(State.IDLE);
            }

            yield return new WaitForSeconds(0.02f);
        }
        NextState();
    }

    IEnumerator LOCK_ON_STATE()
    {
        yield return new WaitForFixedUpdate();

        // On each 0.02 s tick the alpha drops by 0.025 and the size grows 2%. After about 20 ticks
        // (0.4 s) the alpha goes below zero, with the size near 1.5 times its start, and both
        // reset to begin the next pulse.
        float NextAlpha = 0.5f;
        guiTexture.enabled = true;
        guiTexture.color = new Color(1, 0, 0, 0.5f);
        float WidthCurrent = guiTexture.pixelInset.width;
        float HeightCurrent = guiTexture.pixelInset.height;
        Rect RectOld = guiTexture.pixelInset;

        NextAlpha = 0.5f;
        while (State.LOCK_ON == m_eState)
        {
            if (m_TargetObject)
            {
                //==================================================
                guiTexture.color = new Color(1, 0, 0, NextAlpha);
                NextAlpha -= 0.025f;
                WidthCurrent += WidthCurrent / 50.0f;
                HeightCurrent += HeightCurrent / 50.0f;

                if (NextAlpha < 0.0f)
                {
                    NextAlpha = 0.5f;
                    WidthCurrent = RectOld.width;
                    HeightCurrent = RectOld.height;
                }
                //==================================================
                Vector3 CrossHairsPos = m_TargetObject.transform.position;

                Collider TargetCollider = m_TargetObject.GetComponent<Collider>();
                if (TargetCollider)
                {
                    CrossHairsPos = TargetCollider.bounds.center;
                }
                // Unlike RUN_AFTER there is no easing here: the crosshair snaps to the target on
                // every tick.
                m_CurrentCrossHairsPos = m_Camera.WorldToViewportPoint(CrossHairsPos);

                guiTexture.pixelInset = new Rect(
                    m_CurrentCrossHairsPos.x * Screen.width - WidthCurrent / 2.0f,
                    m_CurrentCrossHairsPos.y * Screen.height - HeightCurrent / 2.0f,
                    WidthCurrent,
                    HeightCurrent);

                m_TargetPrevious = m_TargetObject;
            }
            else
            {
                SetNextState(State.IDLE);
            }

            yield return new WaitForSeconds(0.02f);
        }
        // Whenever LOCK_ON ends, whatever the next state, this restores the pre-pulse size and
        // clears m_TargetVehicle.
        guiTexture.pixelInset = RectOld;
        m_TargetVehicle = null;
        NextState();
    }
}
