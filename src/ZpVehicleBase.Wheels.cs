/*
 * Builds wheel colliders and wheel records for a vehicle, then each frame turns their ground
 * contacts into suspension offsets, wheel spin, steering angles, drift effects, skid marks and
 * skid sound. SetupWheels must run first, because it creates m_ArrayFWheel and m_ArrayRWheel,
 * which every wheel update iterates, and it inserts the steering columns that the front-wheel code
 * rotates. Update calls a fixed chain of sub-updates, and the wheel pass also averages lateral
 * ground speed into m_DriftGaugeXSpeedCurrent. Separate helpers pick the frame time, detect
 * driving against the road direction, keep a diffed missile target list, and read track distance
 * and laps, adding gauge bonuses when the lap changes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
 
public partial class ZpVehicleBase : MonoBehaviour
{
    /// <summary>
    /// Each wheel transform gets a new collider object parented to the vehicle root, and the
    /// resulting ZpWheel holds both the collider and the graphic transforms. Each wheel transform
    /// needs at least one descendant, and that descendant needs a first child with a renderer, or
    /// the index and GetChild calls below throw. The front and rear arrays keep the order of
    /// m_ArrayFWheelTransform and m_ArrayRWheelTransform.
    /// </summary>
    public void SetupWheels()
    {
        int index = 0; 
        
        // Define side-way wheel friction curve
        m_WFCureveSideway = new WheelFrictionCurve();
        // Sideways grip rises to m_ConstSpeedDownOnAutoSteer at slip 1.0 and falls to 0.01 at slip
        // 2.0, so a wheel sliding at twice the peak slip keeps almost no lateral grip. This method
        // assigns no stiffness to this curve.
        m_WFCureveSideway.extremumSlip = 1.0f;
        m_WFCureveSideway.extremumValue = m_ConstSpeedDownOnAutoSteer;
        m_WFCureveSideway.asymptoteSlip = 2.0f;
        m_WFCureveSideway.asymptoteValue = 0.01f;

        // Define forward-way wheel friction curve
        m_WFCureveForward = new WheelFrictionCurve();
        m_WFCureveForward.extremumSlip = 1.0f; 
        m_WFCureveForward.extremumValue = m_ConstSpeedDownOnAutoSteer;
        m_WFCureveForward.asymptoteSlip = 2.0f;
        m_WFCureveForward.asymptoteValue = 0.01f;
        // Only the forward curve gets m_ConstDefaultStiffness here.
        m_WFCureveForward.stiffness = m_ConstDefaultStiffness;

        // Runs after both curves are filled and before the loops copy them into colliders.
        // WheelFrictionCurve is a struct, so any change this call makes to the curve fields
        // reaches the new colliders only because it runs first.
        UseLesserStiffness();

        // Setup front wheels.
        index = 0;
        m_ListFWCollider = new List<WheelCollider>();
        // Sized from the transform array, so wheel i here belongs to transform i.
        m_ArrayFWheel = new ZpWheel[m_ArrayFWheelTransform.Length];
        foreach(Transform t in m_ArrayFWheelTransform) {

            //
            // Make Collider Game Object =====

            GameObject clone = new GameObject(t.name+ "Collider");
            // The collider is parented first and then given world position and rotation, which
            // puts it exactly on the wheel whatever the vehicle's own transform is.
            clone.transform.parent = transform;
            clone.transform.position = t.position;
            clone.transform.rotation = t.rotation;
            // For a scaled wheel, the collider is lowered by 1.6 times the height change the Y
            // scale would cause. Example: local y 0.5 and scale y 1.2 give lp 0.6 and df 0.1, so
            // the new y is 0.5 - 0.1 - 0.06 = 0.34. A scale below 1 makes df negative and raises
            // the collider instead.
            if(t.localScale != Vector3.one) {
                float lp = clone.transform.localPosition.y * t.localScale.y;
                float df = lp - clone.transform.localPosition.y; 
                Vector3 ov = clone.transform.localPosition;
                ov.y = ov.y - df - df * 0.6f;
                clone.transform.localPosition = ov;
            }
            clone.layer = ZpGameGlobals.m_LayerWheel;

            // Add Wheel Collider
            WheelCollider colf = (clone.AddComponent(typeof(WheelCollider)) as WheelCollider);
            colf.suspensionDistance    = m_SuspentionRangeFront;
            // JointSpring is a struct, so it is read out, edited and written back by the
            // assignment below; editing a field of colf.suspensionSpring directly would not
            // compile.
            JointSpring spring = colf.suspensionSpring;
            spring.spring              = m_SuspentionSpringFront;
            spring.damper              = m_SuspentionDamper;
            // The target position is a fifth of the travel; for example, a suspension distance of
            // 0.3 gives 0.06.
            spring.targetPosition      = m_SuspentionRangeFront / 5.0f;
            colf.suspensionSpring      = spring;
            colf.mass                  = m_ConstWheelMass;
            m_ListFWCollider.Add(colf);


            //
            // Initialize Wheel ======

            // Initialize Zp_Wheel object.
            ZpWheel wh                       = new ZpWheel();
            wh.m_Collider                    = colf;
            // Both curves are copied by value, so later edits to m_WFCureveSideway or
            // m_WFCureveForward do not reach this collider unless they are assigned again.
            wh.m_Collider.sidewaysFriction   = m_WFCureveSideway; // Default Value
            wh.m_Collider.forwardFriction    = m_WFCureveForward; // Default Value
            wh.m_WheelGraphic                = t;  
            // GetComponentsInChildren includes t itself at index 0, so index 1 is the first
            // descendant found. The wheel radius is half the world-space bounds height of that
            // descendant's first child; a tire 0.6 tall gives 0.3. This radius drives the
            // penetration and spin math in the update methods.
            wh.m_TireGraphic                 = t.GetComponentsInChildren<Transform>()[1];
            Transform tireGraphic                  = wh.m_TireGraphic.GetChild(0);
            wh.m_WheelRadius                 = tireGraphic.renderer.bounds.size.y/2; 
            // The physics radius comes from m_WheelRadiusFront times m_WheelRadiusRatio, not from
            // the measured m_WheelRadius, so the two can differ.
            wh.m_Collider.radius             = m_WheelRadiusFront * m_WheelRadiusRatio; // Revise the preferable radiusf
            wh.m_CurrentSuspention           = m_SuspentionRangeFront;

            // Make steering column game object for rotation graphics
            GameObject column                = new GameObject(t.name+ "SteerColumn");
            column.transform.position        = t.position;
            column.transform.rotation        = t.rotation;
            column.transform.parent          = t.parent;
            // Reparenting keeps the wheel's world position, so its local position under the column
            // is zero until the column is moved below.
            t.parent                         = column.transform;
            Vector3 floatCol                 = column.transform.localPosition;
            floatCol.y                       = 0;
            column.transform.localPosition   = floatCol;

            m_ArrayFWheel[index++]            = wh;
        }
        
        // Setup back wheels.
        index = 0;
        // Rear wheels go through the same steps with the rear range, spring and radius, but they
        // get no steering column. Their graphic's parent stays the original parent, so the
        // suspension update writes the local Y of every child of that parent.
        m_ListRWCollider = new List<WheelCollider>();
        m_ArrayRWheel = new ZpWheel[m_ArrayRWheelTransform.Length];
        foreach(Transform t in m_ArrayRWheelTransform) {

            //
            // Make Collider Game Object =====

            GameObject clone = new GameObject(t.name+ "Collider");
            clone.transform.parent = transform;
            clone.transform.position = t.position;
            clone.transform.rotation = t.rotation;
            if(t.localScale != Vector3.one) {
                float lp = clone.transform.localPosition.y * t.localScale.y;
                float df = lp - clone.transform.localPosition.y; 
                Vector3 ov = clone.transform.localPosition;
                ov.y = ov.y - df - df * 0.6f;
                clone.transform.localPosition = ov;
            }
            clone.layer = ZpGameGlobals.m_LayerWheel;

            // Add Wheel Collider
            WheelCollider colr = (clone.AddComponent(typeof(WheelCollider)) as WheelCollider);
            colr.suspensionDistance    = m_SuspentionRangeRear;
            JointSpring spring = colr.suspensionSpring;
            spring.spring              = m_SuspentionSpringRear;
            spring.damper              = m_SuspentionDamper;
            spring.targetPosition      = m_SuspentionRangeRear / 5.0f;
            colr.suspensionSpring      = spring;
            colr.mass                  = m_ConstWheelMass;
            m_ListRWCollider.Add(colr);


            //
            // Initialize Wheel for rear =====

            // Initialize Zp_Wheel object.
            ZpWheel wh                       = new ZpWheel();
            wh.m_Collider                    = colr;
            wh.m_Collider.sidewaysFriction   = m_WFCureveSideway; // Default Value
            wh.m_Collider.forwardFriction    = m_WFCureveForward; // Default Value
            wh.m_WheelGraphic                = t; 
            wh.m_TireGraphic                 = t.GetComponentsInChildren<Transform>()[1];
            Transform tireGraphic                  = wh.m_TireGraphic.GetChild(0);
            wh.m_WheelRadius                 = tireGraphic.renderer.bounds.size.y/2; 
            wh.m_Collider.radius             = m_WheelRadiusRear * m_WheelRadiusRatio; // Revise the preferable radiusf
            wh.m_CurrentSuspention           = m_SuspentionRangeRear;

            m_ArrayRWheel[index++]            = wh;
        }
        
        m_NumOfTotalWheel = m_ArrayRWheel.Length + m_ArrayFWheel.Length;
    }
    
    /// <summary>
    /// Local vehicles use the engine's frame time. Other vehicles measure real time since the
    /// previous non-local call, which ignores Time.timeScale, and cap it at 0.1 s, so a 0.25 s gap
    /// counts as 0.1.
    /// </summary>
    protected void UpdateDeltaTimeBase()
    {
        if(IsVehicleLocal()) {
            m_UpdateDeltaTime = Time.deltaTime;
        }
        else {
            m_UpdateDeltaTime = Time.realtimeSinceStartup - m_UpdateLast;
            if(m_UpdateDeltaTime > 0.1f) m_UpdateDeltaTime = 0.1f;
            m_UpdateLast = Time.realtimeSinceStartup;
        } 
    }
    /// <summary>
    /// Same scheme for the physics step, with its own timestamp in m_FixedUpdateLast.
    /// </summary>
    protected void FixedUpdateDeltaTimeBase()
    {
        if(IsVehicleLocal()) {
            m_FixedUpdateDeltaTime = Time.fixedDeltaTime;
        }
        else {
            m_FixedUpdateDeltaTime = Time.realtimeSinceStartup - m_FixedUpdateLast;
            if(m_FixedUpdateDeltaTime > 0.1f) m_FixedUpdateDeltaTime = 0.1f;
            m_FixedUpdateLast = Time.realtimeSinceStartup;
        } 
    }
	/// <summary>
	/// The wheel pass runs before the drift and suspension calls, so m_DriftGaugeXSpeedCurrent
	/// already holds this frame's average for any later call in the chain. UpdateDriveStateBase
	/// reads m_UpdateDeltaTime and m_DriveDirection, which UpdateDeltaTimeBase and
	/// UpdateDistanceBase set; neither of those is called here.
	/// </summary>
	protected virtual void Update () 
    {
        UpdateCheckForceResetDistance();
        UpdateHandleGraphicBase();
        UpdateWheelGraphicsBase(); 
        UpdateDriveStateBase();
        UpdateDriftAutoState();
        UpdateSuspentionBase();
        UpdateShadowProjector();

        // The drift gauge grows only for the local vehicle, and only when a game manager exists
        // and reports that the drift system is needed.
        if(IsVehicleLocal() && ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.NeedDriftSystem()) {
            UpdateIncreaseGaugeOnDrifting();
            UpdateDriftGaugeIncreaseLocal();
        }

    }

    protected void UpdateCheckForceResetDistance()
    {
        if(IsLocalSimulate()) {
            // The squared distance from the world origin is compared with 2.5e9, which is a
            // distance of 50,000 units. The check is skipped while m_OnResetState is set. The
            // reset coroutine is stopped by name before it is restarted, so two copies do not run
            // at once.
            if(m_Transform.position.sqrMagnitude > 2500000000.0f && !m_OnResetState) {
                ZpLog.Error(ZpLog.E_Category.None, "UpdateCheckForceResetDistance");
                StopCoroutine("CoroutineReset");
                StartCoroutine("CoroutineReset",false);
            }
        }
    }
    // Update handle rotation.
    protected void UpdateHandleGraphicBase()
    {
        // Only bikes that have a handle transform are updated.
        if(!m_IsBike || m_Handle == null) return;

        float val = 0f;
        // While drifting, the angle uses the drift ratio plus a fixed bias toward the drift side,
        // positive for left and negative otherwise, and is then clamped to plus or minus
        // m_ConstDriftGraphicSteerAngleMAX. Example: 30 * 0.5 * 1 = 15, plus a bias of 10 for a
        // left drift gives 25, which is cut to 20 if the maximum is 20.
        if(m_OnDriftState) {
            val = m_MaxRotationAngle * m_CurrentSteer * m_ConstSteerGraphicRatioDrift; 
            val += (m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT) ? m_ConstDriftGraphicSteerAngleADD : -m_ConstDriftGraphicSteerAngleADD;
            if(val > m_ConstDriftGraphicSteerAngleMAX) val = m_ConstDriftGraphicSteerAngleMAX;
            if(val < -m_ConstDriftGraphicSteerAngleMAX) val = -m_ConstDriftGraphicSteerAngleMAX;
        }
        else {
            val = m_MaxRotationAngle * m_CurrentSteer * m_ConstSteerGraphicRatio;
        }

        Vector3 lea = m_Handle.localEulerAngles;
        // Lerps from the stored m_PreHandleAngle instead of reading back localEulerAngles, which
        // reports angles from 0 to 360 and would turn -5 into 355. With t = deltaTime * 5, a 60
        // fps frame closes about 8% of the remaining gap.
        lea.y = Mathf.Lerp(m_PreHandleAngle,val,Time.deltaTime * 5.0f); 
        m_PreHandleAngle = lea.y;
        m_Handle.localEulerAngles = lea;
    }

    /// <summary>
    /// Bike variant of the wheel pass. Like the car path, it computes suspension, spin, drift
    /// effects, skid sound and the lateral-speed average. It makes no skid marks, though, and it
    /// holds the graphics' local Y at 0 instead of applying the suspension offset. In the air,
    /// front wheels settle toward 0 and rear wheels toward minus the rear range.
    /// </summary>
    protected void UpdateWheelGraphicsBike()
    {
        // Update Parameters for lerping the angle, suspention.
        int count = 0;
        // motorMatch counts grounded wheels and becomes the divisor for the lateral-speed average
        // at the end.
        float motorMatch = 0f;

        // calculate gauge full by the speed except height speed(xSpeed)
        m_DriftGaugeXSpeedCurrent = 0f;

        // Update Current Wheel Contact Surfaces
        m_ListCurrentGroundTag.SetAll(false);
        // The contact-surface flags and the road-side speed reduction are reset at the start of
        // every pass, and nothing in this method sets them again.
        m_CurrentMaxSpeedDecreaseRoadSide = 0f;

        // Update front wheel graphics.
        count = 0;
        WheelHit hit = new WheelHit();
        // The body velocity is read once and shared, so every grounded wheel gets the same
        // m_GroundSpeed: the vehicle velocity in m_MainRoot's local axes, not a per-contact
        // velocity.
        Vector3 hitVelocity = m_RigidBody.velocity;
        Vector3 hitDirection = hitVelocity.normalized;
        foreach(ZpWheel wh in m_ArrayFWheel) {
            WheelCollider cd = wh.m_Collider;

            // An airborne wheel keeps its last m_GroundSpeed, because that field is only written
            // on contact, so the wheel keeps spinning at that rate.
            if(cd.GetGroundHit(out hit)) {
                // suspention calculate, invsWheel is transform of inverse state of the wheel from the wheel hit point.
                float hitPenetrateRate = wh.m_WheelRadius;
                // In collider space, the hit point has a negative y below the centre, so radius
                // plus y is the penetration. A hit at y -0.25 with radius 0.3 gives +0.05, and a
                // hit exactly one radius below gives 0. The Lerp with 0.5 then moves the stored
                // value halfway each frame, for example 0 to 0.025 to 0.0375.
                Vector3 invsWheel = cd.transform.InverseTransformPoint(hit.point);
                float penetrateDist = hitPenetrateRate + invsWheel.y; // Plus means penetrating.

                //Suspension 
                wh.m_CurrentSuspention = Mathf.Lerp(wh.m_CurrentSuspention,penetrateDist,0.5f); 

                // Get wheel forward speeds in local coordination space.
                wh.m_GroundSpeed = m_MainRoot.InverseTransformDirection(hitVelocity);

                // for check drift. middle speed is not.
                m_DriftGaugeXSpeedCurrent += Mathf.Abs(wh.m_GroundSpeed.x);
            
                motorMatch += 1.0f;
            }
            else {
                // Make to be suspention of wheel while it is in the air.
                wh.m_CurrentSuspention = Mathf.Lerp(wh.m_CurrentSuspention,0f,0.5f); 
            }
            
            // Rearrange Suspsention Children when the parent is suspended.
            if(!m_OnDriftAction) {
                // Outside drift action, every child of the wheel's parent has its local Y forced
                // to 0; a wheel with no parent is reset itself.
                if(wh.m_WheelGraphic.parent) {
                    foreach(Transform t in wh.m_WheelGraphic.parent) {
                        t.localPosition = new Vector3(t.localPosition.x,0f,t.localPosition.z); 
                    }
                }
                else {
                    wh.m_WheelGraphic.localPosition = Vector3.up * 0f;
                }
            }

            // Steer the graphic to the heading direction.
            float targetAngle = 0f;
            if(m_OnDriftState) {
                targetAngle = m_MaxRotationAngle * m_CurrentSteer * m_ConstSteerGraphicRatioDrift; 
                targetAngle += (m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT) ? m_ConstDriftGraphicSteerAngleADD : -m_ConstDriftGraphicSteerAngleADD;
                if(targetAngle > m_ConstDriftGraphicSteerAngleMAX) targetAngle = m_ConstDriftGraphicSteerAngleMAX;
                if(targetAngle < -m_ConstDriftGraphicSteerAngleMAX) targetAngle = -m_ConstDriftGraphicSteerAngleMAX;


            }
            else {
                targetAngle = m_MaxRotationAngle * m_CurrentSteer * m_ConstSteerGraphicRatio;
            }
            Vector3 tmpEulerValL = wh.m_WheelGraphic.parent.localEulerAngles;
            tmpEulerValL.y = Mathf.Lerp(m_PreSteerAngle,targetAngle,Time.deltaTime * 5.0f); 
            m_PreSteerAngle = tmpEulerValL.y;

            // Update Wheel rotational speed graphic.
            wh.m_WheelGraphic.Rotate(Vector3.right * (wh.m_GroundSpeed.z / wh.m_WheelRadius) * Time.deltaTime * Mathf.Rad2Deg);

            count++;
        }

        // Update back wheel graphics.
        count = 0;
        foreach(ZpWheel wh in m_ArrayRWheel) {
            WheelCollider cr = wh.m_Collider;

            // Ground Hit -> With ground. Wheel Graphic will follow the Collider graphic.
            if(cr.GetGroundHit(out hit)) {
                // suspention calculate
                float hitPenetrateRate = wh.m_WheelRadius;
                Vector3 invsWheel = cr.transform.InverseTransformPoint(hit.point);
                float penetrateDist = hitPenetrateRate + invsWheel.y; // Plus means penetrating.

                //Suspension 
                wh.m_CurrentSuspention = Mathf.Lerp(wh.m_CurrentSuspention,penetrateDist,0.5f); 
                //
                // Get wheel forward speeds in local coordination space.
                wh.m_GroundSpeed = m_MainRoot.InverseTransformDirection(hitVelocity);

                // calculate gauge full by the speed except height speed(xSpeed)
                m_DriftGaugeXSpeedCurrent += Mathf.Abs(wh.m_GroundSpeed.x);
            
                motorMatch += 1.0f;

                // A rear wheel with an existing mark chain (m_LastSkidmark not -1) only
                // accumulates time until m_SkidmarkTime reaches m_ConstSpeedDownOnAutoSteer. After
                // that, or when there is no chain, effects and sound run on every grounded frame.
                // Nothing in this method sets m_SkidmarkTime back to zero.
                if(wh.m_SkidmarkTime < m_ConstSpeedDownOnAutoSteer && wh.m_LastSkidmark != -1) {
                    wh.m_SkidmarkTime += Time.deltaTime;
                }
                else {

                    // Make drift effect to rear wheel as proper position of the tangent plane on the ground.
                    if(m_OnDriftState) {
                        // The effect sits 0.3 behind the wheel along the travel direction and 0.2
                        // down along the vehicle's up axis.
                        Vector3 pointPos = wh.m_WheelGraphic.position - hitDirection * 0.3f - transform.up * 0.2f;
                        // Strength maps lateral speed above m_ConstSkidMarkXSpeed into 0 to 1.
                        // With threshold 5 and maximum 10, a lateral speed of 12 gives 7/10 = 0.7,
                        // and anything below 5 gives 0.
                        float speedDegree = Mathf.Clamp(Mathf.Abs(wh.m_GroundSpeed.x)-m_ConstSkidMarkXSpeed,0f,m_ConstSkidMarkIntencityMax);
                        float drfitStrength = speedDegree/m_ConstSkidMarkIntencityMax;

                        if(IsVehicleLocal() && m_DriftEffectLeft && m_DriftEffectLeft2) {
                            // The first rear wheel uses m_DriftEffectLeft and every later one uses
                            // m_DriftEffectLeft2, with the last argument true for those later
                            // wheels. Both effects must exist for either one to be fed.
                            ZpDriftEffect dfe = (count == 0) ? m_DriftEffectLeft : m_DriftEffectLeft2 ;
                            dfe.AddDriftEffect(
                                    m_CameraTarget.position, pointPos, hit.normal, m_Transform.forward,
                                    drfitStrength, m_DriftTimeBoostLevel,(count != 0)
                            );
                        }
                    }

                    // Skidmark sound.
                    if(!m_OnItemEffectDragonRush && IsVehicleLocal() && ZpGameGlobals.m_ScriptSC && ZpGameGlobals.m_ScriptGM && !ZpGameGlobals.m_ScriptGM.IsPause()) {
                        // Volume is (lateral speed - 5) / 25, clamped between 0 and the effect
                        // volume setting, so 20 gives 0.6 and 5 or below gives 0. It is skipped
                        // while the dragon-rush item effect is active or the game is paused.
                        ZpGameGlobals.m_ScriptSC.SetSkidVolume(Mathf.Clamp((Mathf.Abs(wh.m_GroundSpeed.x)-5f)/25f,0f,ZpGameGlobals.m_SoundVolmn_EFF)); 
                    }

                }
                
            }
            else {
                // Make to be suspention of wheel while it is in the air.
                wh.m_CurrentSuspention = Mathf.Lerp(wh.m_CurrentSuspention,-m_SuspentionRangeRear,0.5f);
                
                // Leaving the ground cuts the mark chain, so the next mark starts fresh.
                wh.m_LastSkidmark = -1;
            }

            // Rear Wheel Exceptional Suspention.
            if(!m_OnDriftAction) {
                if(wh.m_WheelGraphic.parent) {
                    foreach(Transform t in wh.m_WheelGraphic.parent) {
                        t.localPosition = new Vector3(t.localPosition.x,0f,t.localPosition.z); 
                    }
                }
                else {
                    wh.m_WheelGraphic.localPosition = Vector3.up * 0f;
                }
            }

            // Update Wheel rotational speed graphic.
            wh.m_WheelGraphic.Rotate(Vector3.right * (wh.m_GroundSpeed.z / wh.m_WheelRadius) * Time.deltaTime * Mathf.Rad2Deg);

            count++;
        }

        // Averages lateral speed over grounded wheels, so 4 and 6 give 5. With no wheel grounded
        // the result is 0 instead of a division by zero.
        m_DriftGaugeXSpeedCurrent = (motorMatch > 0f) ? m_DriftGaugeXSpeedCurrent/motorMatch : 0f;
    }

    /// <summary>
    /// Car path. Unlike the bike variant, it applies suspension values to the graphics' local Y,
    /// steers front wheels through their columns, lets optional fenders follow, and lays chained
    /// skid marks on rear wheels while drifting.
    /// </summary>
    protected virtual void UpdateWheelGraphicsBase()
    {
        if(m_IsBike) {
            UpdateWheelGraphicsBike();
        }
        else {
            // Update Parameters for lerping the angle, suspention.
            int count = 0;
            float motorMatch = 0f;

            // calculate gauge full by the speed except height speed(xSpeed)
            m_DriftGaugeXSpeedCurrent = 0f;

            // Update Current Wheel Contact Surfaces
            m_ListCurrentGroundTag.SetAll(false);
            m_CurrentMaxSpeedDecreaseRoadSide = 0f;

            // Update front wheel graphics.
            count = 0;
            WheelHit hit = new WheelHit();
            Vector3 hitVelocity = m_RigidBody.velocity;
            Vector3 hitDirection = hitVelocity.normalized;
            foreach(ZpWheel wh in m_ArrayFWheel) {
                WheelCollider cr = wh.m_Collider;

                if(cr.GetGroundHit(out hit)) {
                    // suspention calculate
                    float hitPenetrateRate = wh.m_WheelRadius;
                    Vector3 invsWheel = cr.transform.InverseTransformPoint(hit.point);
                    float penetrateDist = hitPenetrateRate + invsWheel.y; // Plus means penetrating.

                    //Suspension 
                    wh.m_CurrentSuspention = Mathf.Lerp(wh.m_CurrentSuspention,penetrateDist,0.5f); 

                    // Get wheel forward speeds in local coordination space.
                    wh.m_GroundSpeed = m_MainRoot.InverseTransformDirection(hitVelocity);

                    // for check drift. middle speed is not.
                    m_DriftGaugeXSpeedCurrent += Mathf.Abs(wh.m_GroundSpeed.x);

                    motorMatch += 1.0f;
                }
                else {
                    // Make to be suspention of wheel while it is in the air.
                    wh.m_CurrentSuspention = Mathf.Lerp(wh.m_CurrentSuspention,-(m_SuspentionRangeFront),0.5f);
                }
                
                // Rearrange Suspsention Children when the parent is suspended.
                if(!m_OnDriftAction) {
                    // The column sits at the parent's base height, so setting each child's local Y
                    // to m_CurrentSuspention raises a penetrating wheel and lowers an airborne one
                    // toward minus the front range.
                    if(wh.m_WheelGraphic.parent) {
                        foreach(Transform t in wh.m_WheelGraphic.parent) {
                            t.localPosition = new Vector3(t.localPosition.x,wh.m_CurrentSuspention,t.localPosition.z); 
                        }
                    }
                    else {
                        wh.m_WheelGraphic.localPosition = Vector3.up * wh.m_CurrentSuspention;
                    }
                }

                // Steer the graphic to the heading direction.
                float targetAngle = 0f;
                if(m_OnDriftState) {
                    targetAngle = m_MaxRotationAngle * m_CurrentSteer * m_ConstSteerGraphicRatioDrift;
                    targetAngle += (m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT) ? m_ConstDriftGraphicSteerAngleADD : -m_ConstDriftGraphicSteerAngleADD;
                    if(targetAngle > m_ConstDriftGraphicSteerAngleMAX) targetAngle = m_ConstDriftGraphicSteerAngleMAX;
                    if(targetAngle < -m_ConstDriftGraphicSteerAngleMAX) targetAngle = -m_ConstDriftGraphicSteerAngleMAX;

                }
                else {
                    targetAngle = m_MaxRotationAngle * m_CurrentSteer * m_ConstSteerGraphicRatio;
                }
                // m_PreSteerAngle is one field shared by all front wheels, so each wheel's lerp
                // starts from the angle the previous wheel stored this frame.
                Vector3 tmpEulerValL = wh.m_WheelGraphic.parent.localEulerAngles;
                tmpEulerValL.y = Mathf.Lerp(m_PreSteerAngle,targetAngle,Time.deltaTime * 5.0f); 
                m_PreSteerAngle = tmpEulerValL.y;

                // The column takes the steering angle, while Rotate on the wheel below adds spin.
                // Forward speed over radius gives rad/s, and times deltaTime and Rad2Deg gives
                // this frame's degrees: 10 m/s with radius 0.3 is 33.3 rad/s, about 31.8 degrees
                // at 60 fps. m_WheelRadius must be nonzero.
                wh.m_WheelGraphic.parent.localEulerAngles = tmpEulerValL;

                // Update Wheel rotational speed graphic.
                wh.m_WheelGraphic.Rotate(Vector3.right * (wh.m_GroundSpeed.z / wh.m_WheelRadius) * Time.deltaTime * Mathf.Rad2Deg);

                // Fender_FR is written whenever Fender_FL is set, so the two must be assigned
                // together. lRot.y is the quaternion's y component, copied from the column's local
                // rotation, while x, z and w keep the fender's own values. The last front wheel in
                // the loop decides the result.
                if(Fender_FL != null) {

                    var lRot = Fender_FL.transform.localRotation;
                    lRot.y = wh.m_WheelGraphic.parent.localRotation.y;
                    Fender_FL.transform.localRotation = lRot;
                    Fender_FR.transform.localRotation = lRot;
                }

                count++;
            }
            
            // Update back wheel graphics.
            count = 0;
            foreach(ZpWheel wh in m_ArrayRWheel) {
                WheelCollider cr = wh.m_Collider;

                // Ground Hit -> With ground. Wheel Graphic will follow the Collider graphic.
                if(cr.GetGroundHit(out hit)) {
                    // suspention calculate
                    float hitPenetrateRate = wh.m_WheelRadius;
                    Vector3 invsWheel = cr.transform.InverseTransformPoint(hit.point);
                    float penetrateDist = hitPenetrateRate + invsWheel.y; // Plus means penetrating.

                    //Suspension 
                    wh.m_CurrentSuspention = Mathf.Lerp(wh.m_CurrentSuspention,penetrateDist,0.5f); 

                    //
                    // Get wheel forward speeds in local coordination space.
                    wh.m_GroundSpeed = m_MainRoot.InverseTransformDirection(hitVelocity);

                    // calculate gauge full by the speed except height speed(xSpeed)
                    m_DriftGaugeXSpeedCurrent += Mathf.Abs(wh.m_GroundSpeed.x);
                
                    motorMatch += 1.0f;

                    if(wh.m_SkidmarkTime < m_ConstSpeedDownOnAutoSteer && wh.m_LastSkidmark != -1) {
                        wh.m_SkidmarkTime += Time.deltaTime;
                    }
                    else {

                        // Make skid mark to rear wheel as proper position of the tangent plane on the ground.
                        float skidElapsed = (wh.m_SkidmarkTime == 0) ? Time.deltaTime : wh.m_SkidmarkTime;
                        // skidElapsed above is the accumulated gap, or this frame's delta when
                        // nothing has accumulated. speedDegree is not clamped and goes negative
                        // when lateral speed is below m_ConstSkidMarkXSpeed.
                        float speedDegree = Mathf.Abs(wh.m_GroundSpeed.x)-m_ConstSkidMarkXSpeed;

                        if(m_OnDriftState) {
                            Vector3 pointPos = wh.m_WheelGraphic.position - hitDirection * 0.3f - transform.up * 0.2f;
                            float centVelo = Mathf.Clamp(Mathf.Abs(wh.m_GroundSpeed.x)-m_ConstSkidMarkXSpeed,0f,m_ConstSkidMarkIntencityMax);
                            float drfitStrength = centVelo/m_ConstSkidMarkIntencityMax;

                            if(IsVehicleLocal() && m_DriftEffectLeft && m_DriftEffectLeft2) {
                                ZpDriftEffect dfe = (count == 0) ? m_DriftEffectLeft : m_DriftEffectLeft2 ;
                                dfe.AddDriftEffect(
                                        m_CameraTarget.position, pointPos, hit.normal, m_Transform.forward,
                                        drfitStrength, m_DriftTimeBoostLevel,(count != 0)
                                );
                            }

                            if(m_SkidMark && IsVehicleLocal()) {
                                // The mark point is pushed ahead along the velocity by the elapsed
                                // gap; 20 m/s over 0.05 s is 1 unit. Intensity is speedDegree *
                                // 0.1, scaled by hit force over spring strength clamped to 0..1. A
                                // lateral speed of 15 with threshold 5 gives 1.0, halved when the
                                // force is half the spring value. The returned value is stored and
                                // passed back on the next call, so marks link into a chain.
                                wh.m_LastSkidmark = m_SkidMark.AddSkidMark (
                                        hit.point + base.rigidbody.velocity * skidElapsed, hit.normal,
                                        (float)(speedDegree*0.1) * Mathf.Clamp01(hit.force / cr.suspensionSpring.spring),
                                        wh.m_LastSkidmark,m_DriftTimeBoostLevel); 
                            }
                        }
                        else {
                            // When not drifting, -1 is stored so no chain continues.
                            wh.m_LastSkidmark = -1;
                        }

                        // Skidmark sound.
                        if(!m_OnItemEffectDragonRush && IsVehicleLocal() && ZpGameGlobals.m_ScriptSC && ZpGameGlobals.m_ScriptGM && !ZpGameGlobals.m_ScriptGM.IsPause()) {
                            ZpGameGlobals.m_ScriptSC.SetSkidVolume(Mathf.Clamp((Mathf.Abs(wh.m_GroundSpeed.x)-5f)/25f,0f,ZpGameGlobals.m_SoundVolmn_EFF)); 
                        }

                    }
                    
                }
                else {
                    // Make to be suspention of wheel while it is in the air.
                    wh.m_CurrentSuspention = Mathf.Lerp(wh.m_CurrentSuspention,-m_SuspentionRangeRear,0.5f);
                    
                    wh.m_LastSkidmark = -1;
                }

                // Rear Wheel Exceptional Suspention.
                if(!m_OnDriftAction) {
                    if(wh.m_WheelGraphic.parent) {
                        foreach(Transform t in wh.m_WheelGraphic.parent) {
                            t.localPosition = new Vector3(t.localPosition.x,wh.m_CurrentSuspention,t.localPosition.z); 
                        }
                    }
                    else {
                        wh.m_WheelGraphic.localPosition = Vector3.up * wh.m_CurrentSuspention;
                    }
                }

                // Update Wheel rotational speed graphic.
                wh.m_WheelGraphic.Rotate(Vector3.right * (wh.m_GroundSpeed.z / wh.m_WheelRadius) * Time.deltaTime * Mathf.Rad2Deg);
                
                count++;
            }

            // Same grounded-wheel average as in the bike variant.
            m_DriftGaugeXSpeedCurrent = (motorMatch > 0f) ? m_DriftGaugeXSpeedCurrent/motorMatch : 0f;
        }
    }

    /// <summary>
    /// Only the local vehicle evaluates reversing. m_DriveDirection comes from UpdateDistanceBase;
    /// a zero vector normalizes to zero, which gives a dot of 0 and no reversal.
    /// </summary>
    protected void UpdateDriveStateBase()
    {
        if(IsVehicleLocal()) {
            // An up axis pointing below the horizontal flags the vehicle as upside down, which
            // suppresses reversed-drive detection below.
            if(Vector3.Dot(m_Transform.up,Vector3.up) < 0) {
                m_bUpDownReverseRoad = true;
            }
            else {
                m_bUpDownReverseRoad = false;
            }

            bool pre = m_ReversedDrive;
            bool RD_FD = Vector3.Dot(m_Transform.forward,m_DriveDirection.normalized) < 0.0f;
            // Reversed needs both facing against the road and moving against it. A stopped vehicle
            // has a zero normalized velocity and a dot of 0, which is not below -float.Epsilon, so
            // it never counts as moving backward.
            bool RD_RV = Vector3.Dot(m_RigidBody.velocity.normalized,m_DriveDirection.normalized) < -float.Epsilon;

            m_ReversedDrive = RD_FD && RD_RV;
            // Entering the reversed state restarts the timer; leaving it does not clear the timer
            // here.
            if(pre != m_ReversedDrive) {
                if(m_ReversedDrive) {
                    m_ElapsedReversed = 0f;
                }
            }
 
            //                 RVDRIVER DETECTION        UPDOWN RVDRIVER DETECT SHUTDOWN
            if(m_ReversedDrive && !m_bUpDownReverseRoad) {
                // Once reversing has lasted longer than m_ReversDriveValidTime, REVERSED_ON is
                // sent once and the reset coroutine starts, stopped by name first so only one
                // runs. Time is added after the check, so the event fires on the frame after the
                // threshold is passed.
                if(m_ElapsedReversed > m_ReversDriveValidTime && !m_OnReverseDirve) {
                    m_OnReverseDirve = true;
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.REVERSED_ON,m_GameObj); 
                    StopCoroutine("CoroutineReverseReset");
                    StartCoroutine("CoroutineReverseReset");
                }

                m_ElapsedReversed += m_UpdateDeltaTime;
            }
            else {
                // Any frame that is not reversed, or is upside down, ends the state: REVERSED_OFF
                // is sent once and the coroutine is stopped.
                if(m_OnReverseDirve) {
                    m_OnReverseDirve = false;
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.REVERSED_OFF,m_GameObj); 
                    StopCoroutine("CoroutineReverseReset");
                }
            }
        }
    }

    /// <summary>
    /// Runs at most once per m_UpdateSearchTargetDuration of real time. It rebuilds the missile
    /// item's target list from the other vehicles, diffs it against m_ListMissilePrevTarget into
    /// added and deleted lists, and keeps m_MissileTargetCount in step.
    /// </summary>
    protected void UpdateSearchTargetBase()
    {
        // Missile Target SEARCH =======
        if(Time.realtimeSinceStartup - m_UpdateSearchTargetLastTime < m_UpdateSearchTargetDuration) {
            return;
        }
        m_UpdateSearchTargetLastTime = Time.realtimeSinceStartup;

        ZpItemBase item = GetRaceItemType(BMItemType.MISSILE); 

        // With no previous targets and no missile item there is nothing to add or delete, so the
        // method returns early. With previous targets it continues even without an item, so they
        // are all reported as deleted.
        if(m_ListMissilePrevTarget.Count == 0) {
            if(item == null || item.m_BaseType != BMItemType.MISSILE) {
                return;
            }
        }
        
        // Clear the list!
        if(item) {
            item.m_ListTarget.Clear();
        }
        
        // m_BaseMaxTarget only gates the search; every vehicle that passes the filters is added,
        // with no cut to that count here.
        if(item && item.m_BaseMaxTarget > 0) {
            float targetAngle = 0;
            Vector3 diff;
            Vector3 myPos = m_Transform.position;
            Vector3 myForward = m_Transform.forward;
            // bReverse stays false in this method, so the cone is taken around the forward axis.
            bool bReverse = false;

            item.m_ListTarget.Clear();
            ArrayList array = new ArrayList();

            foreach(ZpVehicleBase c in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values) {
                if(c && c != this) {

                    // VIEW MODE :: discard if the character not looking mek closer. =========
                    diff = c.transform.position - myPos;
                    // Vector3.Angle returns 0 to 180 degrees, so m_SearchAngle is the cone's
                    // half-angle; with 30, a vehicle 40 degrees off the nose is skipped.
                    targetAngle = Vector3.Angle(bReverse ? -myForward : myForward,diff);
                    if(targetAngle > m_SearchAngle) continue;
                    
                    // RANGE MODE :: discard if too close or far =============================
                    if(diff.magnitude < m_SearchNearDistance || diff.magnitude > m_SearchFarDistance) continue;
                    
                    // TEAM MODE :: discard if same team ==================
                    if(ZpGameGlobals.m_ScriptGM.IsTeamMode() && c.m_Team == m_Team) continue;
                    
                    
                    array.Add(c);
                }
            }
            // Candidates are ordered by SearchComparer, built from this vehicle's forward vector
            // and position, before being copied into the item.
            IComparer sorter = new SearchComparer(myForward,myPos); 
            array.Sort(sorter);
            for(int i = 0; i < array.Count; i++) {
                item.m_ListTarget.Add(array[i] as ZpVehicleBase);
            }
        }

        // Example: previous targets {A, B} and current targets {B, C} give added {C} and deleted
        // {A}, so the count changes by +1 - 1. If the item exists but its search did not run, its
        // list was cleared above, so every previous target is deleted.
        m_ListMissileAddedTarget.Clear();
        m_ListMissileDeletedTarget.Clear();
        if(item) {
            foreach(ZpVehicleBase c in item.m_ListTarget) {
                if(!m_ListMissilePrevTarget.Contains(c)) {
                    m_ListMissileAddedTarget.Add(c);
                }
            }
            foreach(ZpVehicleBase c in m_ListMissilePrevTarget) {
                if(!item.m_ListTarget.Contains(c)) {
                    m_ListMissileDeletedTarget.Add(c);
                }
            }
        }
        else {
            foreach(ZpVehicleBase c in m_ListMissilePrevTarget) {
                m_ListMissileDeletedTarget.Add(c);
            }
        }
        
        m_MissileTargetCount += m_ListMissileAddedTarget.Count;
        m_MissileTargetCount -= m_ListMissileDeletedTarget.Count;

        // The current list becomes the baseline for the next search.
        m_ListMissilePrevTarget.Clear();
        if(item) {
            foreach(ZpVehicleBase c in item.m_ListTarget) {
                m_ListMissilePrevTarget.Add(c);
            }
        }

    }

    /// <summary>
    /// Needs both the track system and the game manager, or nothing is updated. Distance to goal is
    /// the race total minus the distance from the start.
    /// </summary>
    protected void UpdateDistanceBase()
    {  
        if(ZpGameGlobals.m_ScriptTrackM && ZpGameGlobals.m_ScriptGM) {
            ZpTrackSystem track = ZpGameGlobals.m_ScriptTrackM;
            m_CurrentDistance   = track.GetDistanceFromStart(m_GameObj);
            m_DriveDirection    = track.GetRoadForwardVector(m_GameObj);
            m_DriveDirectionNext = track.GetRoadForwardVectorNext(m_GameObj);
            m_DistanceToGoal    = ZpGameGlobals.m_ScriptGM.m_TotalDistance-m_CurrentDistance;
            // The lap count is read for non-AI vehicles and for any locally simulated vehicle.
            if(m_PlayerType != BMPlayerType.AI || IsVehicleLocal()) {
                m_CurrentLap        = track.GetLapCount(m_GameObj);
            }

            // Lap1 Recover System
            if(IsPlayerTypeLocal()) {
                // The start-signal flag lives on the shared game manager and is cleared here, so
                // the first local player to see it takes the lap-1 bonus, and takes it once.
                if(m_CurrentLap == 0 && m_bRecoverGaugeLap1 && ZpGameGlobals.m_ScriptGM.m_bStartSignalDone) {
                    m_DriftGaugeAccum += m_fRecoverGaugeLap1Ratio;
                    ZpGameGlobals.m_ScriptGM.m_bStartSignalDone = false;
                }

                // Lap2, Lap3 Recover System
                if(m_iPrevLap != m_CurrentLap) {
                    // Laps are zero-based here: lap index 1 pays the Lap2 bonus and index 2 pays
                    // the Lap3 bonus, each when the lap value changes. Moving from 0 to 1 adds
                    // m_fRecoverGaugeLap2Ratio.
                    if(m_CurrentLap == 1 && m_bRecoverGaugeLap2) {
                        m_DriftGaugeAccum += m_fRecoverGaugeLap2Ratio;
                    }
                    if(m_CurrentLap == 2 && m_bRecoverGaugeLap3) {
                        m_DriftGaugeAccum += m_fRecoverGaugeLap3Ratio;
                    }

                    // The previous lap is updated on any change, including a drop, so a bonus is
                    // paid again if the lap value returns to that lap.
                    m_iPrevLap = m_CurrentLap;
                }

            }
        }

    }

}
