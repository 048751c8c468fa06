/*
 * Turns the road under the vehicle into state flags and physics effects.
 * FixedUpdateCheckCurrentRoadType clears the area and drive flags. It then reads this vehicle's
 * road properties from the track manager, or falls back to the tag of the collider hit by a
 * downward raycast, and sets the flags. In that order it applies stick or extra-gravity handling,
 * the bumpy camera shake and the slowdown. Three exception methods cast the same downward ray and
 * overwrite drift, stick and camera flags by exact collider name. The slip side force and drift
 * routines read these flags and speed fields to push and rotate the rigidbody.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;

public partial class ZpVehicleBase : MonoBehaviour
{
    // ------------------------------------- Road Effect Processor ---------------------------------------
    #region OnRoadEffects
    private void OnBumpyAreaEffect()
    {
        // Edge-triggered: m_bOnBumpyAreaEffect records that the shake coroutine is running, so it
        // starts once on entering a bumpy area and stops once on leaving, instead of on every
        // call.
        if (m_bOnBumpyArea)
        {
            if (!m_bOnBumpyAreaEffect)
            {
                // Only the local player's vehicle drives the shared camera; for other vehicles the
                // effect flag stays false, so the exit branch does nothing for them either.
                if (IsPlayerTypeLocal())
                {
                    m_bOnBumpyAreaEffect = true;

                    // Stopping by name before starting keeps a single instance running;
                    // StopCoroutine(string) only stops coroutines started with the string
                    // overload, so every start and stop must keep using the name.
                    StopCoroutine("CoroutineInBumpyAreaEffect");
                    StartCoroutine("CoroutineInBumpyAreaEffect");
                }
            }
        }
        else
        {
            if (m_bOnBumpyAreaEffect)
            {
                m_bOnBumpyAreaEffect = false;
                if (IsPlayerTypeLocal())
                {
                    // The camera shake is stopped together with the coroutine that keeps
                    // re-issuing it.
                    ZpGameGlobals.m_ScriptCamera.StopShake();
                    StopCoroutine("CoroutineInBumpyAreaEffect");
                }
            }
        }
    }

    public void OnTriggerBumpyAreaEffect(bool _bBumpyArea)
    {
        // Switches the same shake from outside; unlike OnBumpyAreaEffect it leaves
        // m_bOnBumpyAreaEffect untouched and restarts the coroutine on every true call.
        if ( _bBumpyArea )
        {
            if (IsPlayerTypeLocal())
            {
                StopCoroutine("CoroutineInBumpyAreaEffect");
                StartCoroutine("CoroutineInBumpyAreaEffect");
            }
        }
        else
        {
            if (IsPlayerTypeLocal())
            {
                ZpGameGlobals.m_ScriptCamera.StopShake();
                StopCoroutine("CoroutineInBumpyAreaEffect");
            }
        }
    }

    IEnumerator CoroutineInBumpyAreaEffect()
    {
        // Offset bounds for each shake; the upper Y bound is m_ConstStartBoosterRatioMIN rather
        // than a literal.
        Vector3 vRandomOffsetMin = new Vector3(-0.1f, -0.3f, -0.2f);
        Vector3 vRandomOffsetMax = new Vector3(0.1f, m_ConstStartBoosterRatioMIN, 0.2f);

        // Runs until stopped by name. Each pass issues one shake with strength 0.1–0.2 and waits
        // 0.05–0.15 s, e.g. strength 0.15 held for 0.1 s before the next random shake.
        while (true)
        {
            // 난수를 발생시킨다.
            float fStrength = UnityEngine.Random.Range(0.1f, 0.2f);
            float fDuration = UnityEngine.Random.Range(0.05f, 0.15f);

            ZpGameGlobals.m_ScriptCamera.Shake(fStrength, vRandomOffsetMin, vRandomOffsetMax);
            yield return new WaitForSeconds(fDuration);
        }
    }

    private void OnSlowDownAreaEffect(int _nLevel)
    {
        // Level 0 means no slowdown property was found in this call; levels 1–3 select a row of
        // the slowdown sensitivity table.
        if (_nLevel > 0)
        {
            // The parameter is rebuilt only when the level changes, so staying in a level-2 area
            // does not restart the slowdown on every call; moving from 2 to 3 starts a new one
            // without a cancel in between.
            if (m_nOnSlowDownAreaLevel != _nLevel)
            {
                m_nOnSlowDownAreaLevel = _nLevel;

                // Decrease percent, decrease per hour and minimum speed are read from the row for
                // the current level. The third argument is Mathf.Infinity, and the effect is ended
                // by CancelSlowDown below when the level drops back to 0.
                ZpTriggerSlowDown.Parameter slowDownParam = ZpTriggerSlowDown.CreateSlowDownParameter
                    (
                        (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlowdownRoadSensitivity, m_nOnSlowDownAreaLevel,
                                                    ZpUtility.ConvertToString(C_SLOWDOWNROADSENSITIVITY.f_DecreasePercent)),
                        (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlowdownRoadSensitivity, m_nOnSlowDownAreaLevel,
                                                    ZpUtility.ConvertToString(C_SLOWDOWNROADSENSITIVITY.f_DecreasePerHour)),
                        Mathf.Infinity,
                        (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlowdownRoadSensitivity, m_nOnSlowDownAreaLevel,
                                                    ZpUtility.ConvertToString(C_SLOWDOWNROADSENSITIVITY.f_MinSlowDownSpeed))
                     );

                StartSlowDown(slowDownParam, true);
            }
        }
        else 
        {
            // Cancels only once, on the transition from a positive level back to 0.
            if (m_nOnSlowDownAreaLevel > 0)
            {
                m_nOnSlowDownAreaLevel = 0;
                CancelSlowDown();
            }
        }
    }

    private void OnWeakenedJumpAreaEffect()
    {
        // Acts only while m_ElapsedFromNonGrounded and the ground hit distance are both positive,
        // and not on a stick area, which FixedUpdateStickGroundBase2 handles instead.
        if (m_bOnWeakenedJumpArea && (!m_bOnStickArea) && (m_ElapsedFromNonGrounded > 0.0f) && (m_GroundHitData.distance > 0.0f))
        {
            float fOnJumpAreaConstGravity = 0;
            // Rising while moving away from the ground normal, the gravity factor depends on
            // height: 0.3 gives 4.5, 0.8 gives 2.5, and from 1.0 up it is distance × 0.75, so 4.0
            // gives 3.0. Rising with velocity against the normal gives 1.5.
            if (m_RigidBody.velocity.y > 0.0f)
            {
                float fDot = Vector3.Dot(m_GroundedNormal, m_RigidBody.velocity);
                if (fDot > 0)
                {
                    if (m_GroundHitData.distance < 0.5f)
                    {
                        fOnJumpAreaConstGravity = 4.5f;   
                    }
                    else if (m_GroundHitData.distance < 1.0f)
                    {
                        fOnJumpAreaConstGravity = 2.5f;   
                    }
                    else
                    {
                        fOnJumpAreaConstGravity = m_GroundHitData.distance * 0.75f;
                    }
                }
                else
                {
                    fOnJumpAreaConstGravity = 1.5f;
                }
            }
            else
            {
                // Falling or level: after 2 s the factor is 2. Otherwise, above 200 km/h it scales
                // with speed, so 250 gives 2.5, and below that it is 1.
                if (m_ElapsedFromNonGrounded > 2.0f)
                {
                    fOnJumpAreaConstGravity = 2.0f;
                }
                else if (m_CurrentSpeedPerHour > 200.0f)
                {
                    fOnJumpAreaConstGravity = m_CurrentSpeedPerHour / 100.0f;
                }
                else
                {
                    fOnJumpAreaConstGravity = 1.0f;
                }
            }

            if (fOnJumpAreaConstGravity > 0)
            {
                // Dragon Rush cuts the extra pull to 1%, e.g. 4.5 becomes 0.045.
                if (m_OnItemEffectDragonRush)
                {
                    fOnJumpAreaConstGravity *= 0.01f;
                }
                // Assigns rather than adds to the ConstantForce, along the negative ground normal.
                // For example, mass 1000, m_ConstGroundNormalForce 10 and factor 2.5 give a
                // magnitude of 25000.
                m_RigidBody.constantForce.force = -m_GroundedNormal * m_RigidBody.mass * m_ConstGroundNormalForce * fOnJumpAreaConstGravity;
            }
        }
    }

    private void OnJumpFallAreaEffect()
    {
        // Uses the same falling table as the weakened-jump area, but only when that area is not
        // also active, so just one of the two writes the ConstantForce.
        if (m_bOnJumpFallArea && (!m_bOnWeakenedJumpArea) && (m_ElapsedFromNonGrounded > 0.0f) && (m_GroundHitData.distance > 0.0f))
        {
            float fOnJumpAreaConstGravity = 0;
            if (m_ElapsedFromNonGrounded > 2.0f)
            {
                fOnJumpAreaConstGravity = 2.0f;
            }
            else if (m_CurrentSpeedPerHour > 200.0f)
            {
                fOnJumpAreaConstGravity = m_CurrentSpeedPerHour / 100.0f;
            }
            else
            {
                fOnJumpAreaConstGravity = 1.0f;
            }

            if (fOnJumpAreaConstGravity > 0 )
            {
                if (m_OnItemEffectDragonRush)
                {
                    fOnJumpAreaConstGravity *= 0.01f;
                }
                m_RigidBody.constantForce.force = -m_GroundedNormal * m_RigidBody.mass * m_ConstGroundNormalForce * fOnJumpAreaConstGravity;
            }
        }
    }
    #endregion OnRoadEffects

    private void ResetRoadAreaInfo()
    {
        // Clears every area flag before the road scan sets them again, so a flag holds only while
        // its property is present in the current call.
        m_bOnRoad = false;
        m_bOnSlipArea = false;
        
        m_bInWaterArea = false;
        m_bOnStickArea = false;
        m_bOnCylinderArea = false;
        m_bOnBumpyArea = false;

        m_bOnWeakenedJumpArea = false;
        m_bOnJumpFallArea = false;

        // A speed-zone flag survives this reset while its trigger flag is set. m_fLimitedMaxSpeed
        // and m_fForcedMaxSpeed are never reset here and keep their last values.
        if (m_bOnLimitedMaxSpeedTrigger == false)
            m_bOnLimitedMaxSpeedZone = false;
        if (m_bOnForcedMaxSpeedTrigger == false)
            m_bOnForcedMaxSpeedZone = false;
    }

    private void ResetRoadDriveInfo()
    {
        // These drive-assist flags are rebuilt by the property switch or by the exception checks.
        m_bOnSteerHelpExceptionArea = false;
        m_bOnForceDriftArea = false;
        m_bOnForceDriftOutArea = false;
        m_bOnForceLeftDriftArea = false;
        m_bOnForceRightDriftArea = false;
    }

    // FixedUpdateCheckCurrentRoadType ------------------------------------------
    protected void FixedUpdateCheckCurrentRoadType()
    {
        // Order matters: flags are cleared first, then set from the current road properties, and
        // only then do the stick, jump, bumpy and slowdown effects read them.
        ResetRoadAreaInfo();
        ResetRoadDriveInfo();

        // The fixed-camera flag lives on the camera script and is cleared on every call, so it
        // holds only while a ROAD_FIXED_CAMERA property is present.
        ZpGameGlobals.m_ScriptCamera.m_bOnFixedCameraArea = false;

        // When the track manager returns null, a one-item list built from the raycast tag is used
        // instead. That path can only yield the default, cylinder, stick or slip properties.
        m_RoadProperty = CheckRoadProperty();
        if (m_RoadProperty == null)
        {
            m_RoadProperty = new List<eRoadProperty>();
            m_RoadProperty.Add(CheckRoadTag());
        }

        int nSlowDownAreaLevel = 0;
        if (m_RoadProperty != null)
        {
            // After Dragon Rush ends, m_OnPrevPlayedDragonRush stays set while the vehicle is
            // still on a weakened-jump or jump-fall surface, so those surfaces keep acting as
            // stick roads. It is cleared once neither property is present.
            if ((!m_OnItemEffectDragonRush) && (m_OnPrevPlayedDragonRush))
            {
                bool bIsWeakenedJumpOrJumpFall = false;
                foreach (eRoadProperty property in m_RoadProperty)
                {
                    if ((property == eRoadProperty.ROAD_WEAKENED_JUMP)
                        || (property == eRoadProperty.ROAD_JUMP_FALL))
                    {
                        bIsWeakenedJumpOrJumpFall = true;
                        break;
                    }
                }

                if (!bIsWeakenedJumpOrJumpFall)
                {
                    m_OnPrevPlayedDragonRush = false;
                }
            }

            // Several properties can set flags at once; for slowdown and speed-limit properties,
            // the last one in the list decides the level or limit.
            foreach (eRoadProperty property in m_RoadProperty)
            {
                switch (property)
                {
                    case eRoadProperty.ROAD_PHY_STICK:
                        m_bOnStickArea = true;
                        break;

                    case eRoadProperty.ROAD_CYLINDER:
                        m_bOnStickArea = true;
                        m_bOnCylinderArea = true;
                        break;

                    case eRoadProperty.ROAD_BUMPY:
                        m_bOnBumpyArea = true;
                        break;

                    case eRoadProperty.ROAD_WEAKENED_JUMP:
                         // With a ground hit during or just after Dragon Rush, the surface is
                         // treated as a stick cylinder; otherwise the weakened-jump gravity
                         // applies.
                         if (m_IsGroundHitSuccess && (m_OnItemEffectDragonRush || m_OnPrevPlayedDragonRush))
                        {
                            m_bOnStickArea = true;
                            m_bOnCylinderArea = true;
                        }
                        else
                        {
                            m_bOnWeakenedJumpArea = true;
                        }
                        break;

                    case eRoadProperty.ROAD_JUMP_FALL:
                        if (m_IsGroundHitSuccess && (m_OnItemEffectDragonRush || m_OnPrevPlayedDragonRush))
                        {
                            m_bOnStickArea = true;
                            m_bOnCylinderArea = true;
                        }
                        else
                        {
                            m_bOnJumpFallArea = true;
                        }
                        break;

                    case eRoadProperty.ROAD_SLOWDOWN_LEVEL1:
                        // The level is only stored here; OnSlowDownAreaEffect applies it after the
                        // loop.
                        nSlowDownAreaLevel = 1;
                        break;

                    case eRoadProperty.ROAD_SLOWDOWN_LEVEL2:
                        nSlowDownAreaLevel = 2;
                        break;

                    case eRoadProperty.ROAD_SLOWDOWN_LEVEL3:
                        nSlowDownAreaLevel = 3;
                        break;

                    case eRoadProperty.ROAD_LIMITS_MAXSPEED_170:
                        m_bOnLimitedMaxSpeedZone = true;
                        m_fLimitedMaxSpeed = 170;
                        break;

                    case eRoadProperty.ROAD_LIMITS_MAXSPEED_180:
                        m_bOnLimitedMaxSpeedZone = true;
                        m_fLimitedMaxSpeed = 180;
                        break;

                    case eRoadProperty.ROAD_LIMITS_MAXSPEED_190:
                        m_bOnLimitedMaxSpeedZone = true;
                        m_fLimitedMaxSpeed = 190;
                        break;

                    case eRoadProperty.ROAD_FORCE_MAXSPEED_100:
                        m_bOnForcedMaxSpeedZone = true;
                        m_fForcedMaxSpeed = 100;
                        break;

                    case eRoadProperty.ROAD_FORCE_MAXSPEED_125:
                        m_bOnForcedMaxSpeedZone = true;
                        m_fForcedMaxSpeed = 125;
                        break;

                    case eRoadProperty.ROAD_FORCE_MAXSPEED_150:
                        m_bOnForcedMaxSpeedZone = true;
                        m_fForcedMaxSpeed = 150;
                        break;

                    case eRoadProperty.ROAD_SLIP_LEVEL1:
                    case eRoadProperty.ROAD_SLIP_LEVEL2:
                    case eRoadProperty.ROAD_SLIP_LEVEL3:
                        // All three slip levels set the same flag; RefreshEachValues reads the
                        // level again from m_RoadProperty.
                        m_bOnSlipArea = true;
                        break;

                    case eRoadProperty.ROAD_DRIFT_DISABLE:
                        m_bOnForceDriftOutArea = true;
                        break;

                    case eRoadProperty.ROAD_DRIFT_ENABLE:
                        m_bOnForceDriftArea = true;
                        break;

                    case eRoadProperty.ROAD_DRIFT_RIGHT:
                        // Left and right forced drift also set the general forced-drift flag.
                        m_bOnForceDriftArea = true;
                        m_bOnForceRightDriftArea = true;
                        break;

                    case eRoadProperty.ROAD_DRIFT_LEFT:
                        m_bOnForceDriftArea = true;
                        m_bOnForceLeftDriftArea = true;
                        break;

                    case eRoadProperty.ROAD_FIXED_CAMERA:
                        ZpGameGlobals.m_ScriptCamera.m_bOnFixedCameraArea = true;
                        break;
                }
            }
        }
        else
        {
            if ((!m_OnItemEffectDragonRush) && (m_OnPrevPlayedDragonRush))
            {
                m_OnPrevPlayedDragonRush = false;
            }
        }
        
        // ROAD_STICK -----------------------------------------------------------------
        if (m_bOnStickArea)
        {
            // One vertical effect runs per call, by priority: stick, then weakened jump, then jump
            // fall. OnJumpFallAreaEffect checks its own flag, so it may do nothing.
            FixedUpdateStickGroundBase2();
        }
        else if (m_bOnWeakenedJumpArea)
        {
            OnWeakenedJumpAreaEffect();
        }
        else
        {
            OnJumpFallAreaEffect();
        }
        
        if (m_bUseForceSlip)
        {
            // Forced slip is set after the switch, so it holds whatever the road properties are.
            m_bOnSlipArea = true;
        }

        // These run last because they react to the flags and the level computed above.
        OnBumpyAreaEffect();
        OnSlowDownAreaEffect(nSlowDownAreaLevel);
    }

    protected void CheckWinterCastleException()
    {
        // Casts from one unit above the vehicle, down its local up axis, with unlimited length. On
        // a hit it overwrites the drift and stick flags from the exact collider name; on a miss
        // the flags stay as the property scan set them.
        RaycastHit roadInfo;
        Vector3 vRayOrigin = m_Transform.position + m_Transform.up;
        Physics.Raycast(vRayOrigin, -m_Transform.up, out roadInfo, Mathf.Infinity, m_LayerMask);
        if (roadInfo.collider != null)
        {
			string colliderName = roadInfo.collider.name;
            if ( colliderName == "Road-16"
                || colliderName == "Road-17"
                || colliderName == "Road-20"
                || colliderName == "Road-21"
                || colliderName == "Road-22")
            {
                // Road-16 and Road-17 are also in the forced-drift list below, so they get forced
                // right drift; the other three names only set the direction.
                m_bOnForceRightDriftArea = true;
                m_bOnForceLeftDriftArea = false;
            }
            else
            {
                m_bOnForceRightDriftArea = false;
                m_bOnForceLeftDriftArea = false;
            }

            if (colliderName == "Road-16"
                || colliderName == "Road-17")
            {
                m_bOnForceDriftArea = true;
            }
            else
            {
                m_bOnForceDriftArea = false;
            }

            if (colliderName == "Road-05"
                || colliderName == "Road-18"
                || colliderName == "Road-19"
                || colliderName == "Line02"
                || colliderName == "Line06"
                || colliderName == "Line07"
                || colliderName == "Road-14"
                || colliderName == "Road-15"
                || colliderName == "Road-32"
                || colliderName == "Road-33"
                || colliderName == "Road-34"
                || colliderName == "Road-35")
            {
                // These names are treated as stick cylinders. Road-14, Road-33, Road-34 and
                // Road-35 are also in the drift-out list below, so they get both.
                m_bOnStickArea = true;
                m_bOnCylinderArea = true;
            }
            else
            {
                m_bOnStickArea = false;
                m_bOnCylinderArea = false;
            }

            if (colliderName == "TW_09_Magicbridge_01"
                || colliderName == "Road-13"
                || colliderName == "Road-14"
                || colliderName == "Road-33"
                || colliderName == "Road-34"
                || colliderName == "Road-35"
                || colliderName == "Road-36"
                || colliderName == "Road-37")
            {
                m_bOnForceDriftOutArea = true;
            }
            else
            {
                m_bOnForceDriftOutArea = false;
            }
        }
    }

    protected void CheckRollerCoasterException()
    {
        // Same downward ray as the other exception checks. The fixed-camera flag changes only for
        // the local player, and only l02 turns it on.
        RaycastHit roadInfo;
        Vector3 vRayOrigin = m_Transform.position + m_Transform.up;
        Physics.Raycast(vRayOrigin, -m_Transform.up, out roadInfo, Mathf.Infinity, m_LayerMask);

        if (IsPlayerTypeLocal()
           && roadInfo.collider != null)
        {
            if (roadInfo.collider.name == "l02")
            {
                ZpGameGlobals.m_ScriptCamera.m_bOnFixedCameraArea = true;
            }
            else
            {
                ZpGameGlobals.m_ScriptCamera.m_bOnFixedCameraArea = false;
            }
        }

        if (roadInfo.collider != null)
        {
			string colliderName = roadInfo.collider.name;
            if (colliderName == "Road-47"
                || colliderName == "l02"
                || colliderName == "l03"
                || colliderName == "Road-65")
			{
                // Left drift is forced on Road-47, l02, l03 and Road-65, and right drift on l01
                // and Road-73. Any other hit clears both flags; a miss leaves them unchanged.
                m_bOnForceLeftDriftArea = true;
                m_bOnForceRightDriftArea = false;
			}
			else if ( colliderName == "l01"
				|| colliderName == "Road-73" )
			{
				m_bOnForceLeftDriftArea = false;
                m_bOnForceRightDriftArea = true;
			}
			else 
			{
                m_bOnForceLeftDriftArea = false;
                m_bOnForceRightDriftArea = false;
			}
        }
    }

    protected void CheckWaterSlidException()
    {
        RaycastHit roadInfo;
        Vector3 vRayOrigin = m_Transform.position + m_Transform.up;
        Physics.Raycast(vRayOrigin, -m_Transform.up, out roadInfo, Mathf.Infinity, m_LayerMask);

        if (roadInfo.collider != null)
        {
			string colliderName = roadInfo.collider.name;
			// The listed even-numbered cylinders force left drift and the odd-numbered ones force
			// right; any other hit clears both flags, and a miss leaves them unchanged.
			if ( colliderName == "Cylinder446" 
				|| colliderName == "Cylinder448" 
				|| colliderName == "Cylinder450" )
			{
                m_bOnForceLeftDriftArea = true;
                m_bOnForceRightDriftArea = false;
			}
			else if ( colliderName == "Cylinder445"
				|| colliderName == "Cylinder447"
				|| colliderName == "Cylinder449"
				|| colliderName == "Cylinder451" )
			{
                m_bOnForceRightDriftArea = true;
                m_bOnForceLeftDriftArea = false;
			}
			else
			{
                m_bOnForceLeftDriftArea = false;
                m_bOnForceRightDriftArea = false;
			}
        }
    }

    protected bool CheckOnTheStickRoad()
    {
        RaycastHit roadInfo;
        Vector3 vRayOrigin = m_Transform.position + m_Transform.up;
        Physics.Raycast(vRayOrigin, -m_Transform.up, out roadInfo, Mathf.Infinity, m_LayerMask);

        // True only when the collider below has the ROAD_PHY_STICK tag; a miss counts as false.
        if (roadInfo.collider != null && roadInfo.collider.tag == "ROAD_PHY_STICK")
        {
            return true;
        }

        return false;
       
    }

    protected bool CheckOnTheCylinderRoad()
    {
        RaycastHit roadInfo;
        Vector3 vRayOrigin = m_Transform.position + m_Transform.up;
        Physics.Raycast(vRayOrigin, -m_Transform.up, out roadInfo, Mathf.Infinity, m_LayerMask);

        // Same check as CheckOnTheStickRoad, for the ROAD_CYLINDER tag.
        if (roadInfo.collider != null && roadInfo.collider.tag == "ROAD_CYLINDER")
        {
            return true;
        }

        return false;
    }

    protected eRoadProperty CheckOnTheSlipRoad()
    {
        RaycastHit roadInfo;
        Vector3 vRayOrigin = m_Transform.position + m_Transform.up;
        Physics.Raycast(vRayOrigin, -m_Transform.up, out roadInfo, Mathf.Infinity, m_LayerMask);

        // Returns the slip level from the tag; any other tag, or no hit, gives ROAD_DEFAULT.
        if (roadInfo.collider != null)
        {
            if (roadInfo.collider.tag == "ROAD_SLIP_LEVEL1")
                return eRoadProperty.ROAD_SLIP_LEVEL1;
            else if (roadInfo.collider.tag == "ROAD_SLIP_LEVEL2")
                return eRoadProperty.ROAD_SLIP_LEVEL2;
            else if (roadInfo.collider.tag == "ROAD_SLIP_LEVEL3")
                return eRoadProperty.ROAD_SLIP_LEVEL3;
            else
                return eRoadProperty.ROAD_DEFAULT;
        }
        else
        {
            return eRoadProperty.ROAD_DEFAULT;
        }

    }


    public eRoadProperty CheckRoadTag()
    {
        RaycastHit roadInfo;
        Vector3 vRayOrigin = m_Transform.position + m_Transform.up;
        Physics.Raycast(vRayOrigin, -m_Transform.up, out roadInfo, Mathf.Infinity, m_LayerMask);

        // Only six tags are recognised. Every other tag, Untagged, or a miss yields ROAD_DEFAULT,
        // which is what the fallback in FixedUpdateCheckCurrentRoadType receives.
        if (roadInfo.collider != null)
        {
            if (roadInfo.collider.tag == "Untagged")
                return eRoadProperty.ROAD_DEFAULT;
            else if (roadInfo.collider.tag == "ROAD_CYLINDER")
                return eRoadProperty.ROAD_CYLINDER;
            else if (roadInfo.collider.tag == "ROAD_PHY_STICK")
                return eRoadProperty.ROAD_PHY_STICK;
            else if (roadInfo.collider.tag == "ROAD_SLIP_LEVEL1")
                return eRoadProperty.ROAD_SLIP_LEVEL1;
            else if (roadInfo.collider.tag == "ROAD_SLIP_LEVEL2")
                return eRoadProperty.ROAD_SLIP_LEVEL2;
            else if (roadInfo.collider.tag == "ROAD_SLIP_LEVEL3")
                return eRoadProperty.ROAD_SLIP_LEVEL3;
            else
                return eRoadProperty.ROAD_DEFAULT;
        }
        else
        {
            return eRoadProperty.ROAD_DEFAULT;
        }

    }

    private bool IsContainRoadProperty(eRoadProperty _property)
    {
        // Linear scan of the list built in FixedUpdateCheckCurrentRoadType; duplicates make no
        // difference.
        foreach (eRoadProperty eProperty in m_RoadProperty)
        {
            if (eProperty == _property)
                return true;
        }
        return false;
    }

    private List<eRoadProperty> CheckRoadProperty()
    {
        // A null result is handled by the caller, which falls back to CheckRoadTag.
        return ZpGameGlobals.m_ScriptTrackM.GetRoadProperty(m_GameObj);
    }

    protected int CheckCerruntRoadSegNum()
    {
        // Returns the m_SegNum of the road-layer collider directly below, or 0 when the ray misses
        // or hits another layer. Each attempt casts the same downward ray.
        int segNum = 0;
        RaycastHit roadInfo;
        Vector3 vRayOrigin = m_Transform.position + m_Transform.up;
        Vector3 vRayDirection = -m_Transform.up;
        Physics.Raycast(vRayOrigin, vRayDirection, out roadInfo, Mathf.Infinity, m_LayerMask);
        if (roadInfo.collider != null)
        {
            if (roadInfo.collider.gameObject.layer == ZpGameGlobals.m_LayerRoad)
            {
                // The road-layer object must carry a ZpRoadPlane for m_SegNum to be read.
                segNum = roadInfo.collider.gameObject.GetComponent<ZpRoadPlane>().m_SegNum;
                return segNum;
            }
        }
        vRayOrigin = m_Transform.position + m_Transform.up;
        vRayDirection = -m_Transform.up;
        Physics.Raycast(vRayOrigin, vRayDirection, out roadInfo, Mathf.Infinity, m_LayerMask);
        if (roadInfo.collider != null)
        {
            if (roadInfo.collider.gameObject.layer == ZpGameGlobals.m_LayerRoad)
            {
                segNum = roadInfo.collider.gameObject.GetComponent<ZpRoadPlane>().m_SegNum;
                return segNum;
            }
        }
        vRayOrigin = m_Transform.position + m_Transform.up;
        vRayDirection = -m_Transform.up;
        Physics.Raycast(vRayOrigin, vRayDirection, out roadInfo, Mathf.Infinity, m_LayerMask);
        if (roadInfo.collider != null)
        {
            if (roadInfo.collider.gameObject.layer == ZpGameGlobals.m_LayerRoad)
            {
                segNum = roadInfo.collider.gameObject.GetComponent<ZpRoadPlane>().m_SegNum;
                return segNum;
            }
        }
        vRayOrigin = m_Transform.position + m_Transform.up;
        vRayDirection = -m_Transform.up;
        Physics.Raycast(vRayOrigin, vRayDirection, out roadInfo, Mathf.Infinity, m_LayerMask);
        if (roadInfo.collider != null)
        {
            if (roadInfo.collider.gameObject.layer == ZpGameGlobals.m_LayerRoad)
            {
                segNum = roadInfo.collider.gameObject.GetComponent<ZpRoadPlane>().m_SegNum;
                return segNum;
            }
        }
        return 0;
    }

    protected void FixedUpdateStickGroundBase2()
    {
        // Keeps a grounded vehicle on the surface while keeping its speed. For example, velocity
        // (0,3,4) with normal (0,1,0) projects to (0,3,0); the remaining (0,0,4) is rescaled to
        // length 5, giving (0,0,5).
        if (m_IsGroundHitSuccess)
        {
            float fVehicleSpeed;
            Vector3 vVelocity = m_RigidBody.velocity;
            fVehicleSpeed = vVelocity.magnitude;
            Vector3 vProjOfVelocity;

            // Scaling the normal by 1000 does not change the projection; only its direction
            // matters.
            Vector3 vProj = m_GroundedNormal * 1000.0f;
            vProjOfVelocity = Vector3.Project(vVelocity, vProj);
            
            // Only velocity pointing away from the surface is corrected; motion into it is left
            // alone.
            if (Vector3.Dot(m_GroundedNormal, vVelocity) > 0)
            {
                vVelocity -= vProjOfVelocity;
                // With no front wheel grounded, the body's up axis is re-aligned to the ground
                // normal and the body is moved 0.1 units toward the surface.
                if (m_NumOfGroundedFront == 0)
                {
                    m_Transform.rotation = Quaternion.LookRotation(m_Transform.forward, m_GroundedNormal);
                    m_Transform.position -= m_Transform.up * 0.1f;
                }
				
                // If the velocity was entirely along the normal, the remainder is zero; normalized
                // then returns a zero vector and the vehicle stops.
                m_RigidBody.velocity = vVelocity.normalized * fVehicleSpeed;
            }
        }
    }

    protected void RefreshEachValues()
    {
        // Picks a column of the side-force tables: 0 for SLIP_LEVEL1, 1 for SLIP_LEVEL2, and 2
        // otherwise, which covers LEVEL3 and roads with no slip property. LEVEL1 wins when several
        // levels are present.
        int level = 0;
        if (IsContainRoadProperty(eRoadProperty.ROAD_SLIP_LEVEL1))
            level = 0;
        else if (IsContainRoadProperty(eRoadProperty.ROAD_SLIP_LEVEL2))
            level = 1;
        else
            level = 2;
        // Every array in m_SideForceValues needs at least three entries.
        m_fSlipStiffness = m_SideForceValues.fStiffness[level];
        m_fStiffnessDriftingOnSlipArea = m_SideForceValues.fStiffnessWhileDrifting[level];
        m_fSideForceMultifly = m_SideForceValues.fSideForceMultifly[level];
        m_fSideForceMultiflyWhenDirectionChanged = m_SideForceValues.fMultiflyWhenDirChanged[level];
        m_fDelayTime = m_SideForceValues.fDelayTime[level];
        m_fTimeToReturnZero = m_SideForceValues.fRerutnTime[level];
        m_fClampForce = m_SideForceValues.fClampForce[level];
        m_fClampForceWhileDrifting = m_SideForceValues.fClampForceWhileDrifting[level];
    }

    protected void FixedUpdateSideForce()
    {
        // No side force is applied without a game master or after the goal.
        if (!ZpGameGlobals.m_ScriptGM)
        {
            return;
        }

        if (ZpGameGlobals.m_ScriptGM.IsGameState(ZpGameMaster.GameState.GOAL_IN))
        {
            return;
        }

        // With m_bUseCustomedSlipStat set, the side-force values keep whatever was last assigned
        // instead of following the road's slip level.
        if (m_bUseCustomedSlipStat == false)
        {
            RefreshEachValues();
        }

        if (m_DriftTransition == DRIFT_STATE.DRIFT_IN)
        {
            if (m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT)
            {
                // While drifting, the force follows the speed ratio. For example, a clamp of 3000
                // at 100 of 200 km/h gives 1500. DRIFT_LEFT pushes along +x and DRIFT_RIGHT along
                // -x.
                m_fSideForceOnSlipArea = m_fClampForceWhileDrifting * (m_CurrentSpeedPerHour / m_CurrentMaxSpeedPerHour);
            }
            else if (m_DriftDirection == DRIFT_DIRECTION.DRIFT_RIGHT)
            {
                m_fSideForceOnSlipArea = -m_fClampForceWhileDrifting * (m_CurrentSpeedPerHour / m_CurrentMaxSpeedPerHour);
            }

            m_RigidBody.AddRelativeForce(Vector3.right * m_fSideForceOnSlipArea);
        }
        else
        {
            // With steering released, the force eases toward zero at rate 1 / m_fTimeToReturnZero
            // and snaps to zero below 100. For example, a 0.5 s return time moves it dt × 2 of the
            // way per step.
            if (Mathf.Abs(m_CurrentSteer) < 0.1f)
            {
                float fFactor = 1.0f / m_fTimeToReturnZero;
                m_fSideForceOnSlipArea = Mathf.Lerp(m_fSideForceOnSlipArea, 0, Time.deltaTime * fFactor);
                if (Mathf.Abs(m_fSideForceOnSlipArea) < 100f)
                {
                    m_fSideForceOnSlipArea = 0f;
                }
                m_RigidBody.AddRelativeForce(Vector3.right * m_fSideForceOnSlipArea);
            }
            else
            {
                // m_iPrevSteerDirection is not updated while steering is released, so releasing
                // left and then steering right still counts as a direction change.
                if (m_CurrentSteer < 0f)
                {
                    m_iCurSteerDirection = -1;
                }
                else
                {
                    m_iCurSteerDirection = 1;
                }

                // The delay scales with the speed ratio: at 100 of 200 km/h with m_fDelayTime 0.4,
                // force build-up waits 0.2 s after a direction change.
                float fDelayTime = m_CurrentSpeedPerHour / m_CurrentMaxSpeedPerHour * m_fDelayTime;

                if ((m_iPrevSteerDirection < 0 && m_iCurSteerDirection > 0)
                    || (m_iPrevSteerDirection > 0 && m_iCurSteerDirection < 0))
                {
                    m_fTimeOfDirectionChanged = Time.realtimeSinceStartup;
                    // A reversal multiplies the current force. If the result exceeds
                    // m_fClampForce, the temporary clamp is raised to its magnitude so the boosted
                    // value is not cut back on the next build-up step.
                    m_fSideForceOnSlipArea *= m_fSideForceMultiflyWhenDirectionChanged;
                    if (Mathf.Abs(m_fSideForceOnSlipArea) > m_fClampForce)
                    {
                        m_fTempClampForce = Mathf.Abs(m_fSideForceOnSlipArea);
                    }
                }
                else if (Time.realtimeSinceStartup
                    - m_fTimeOfDirectionChanged - ZpGameGlobals.m_ScriptGM.GetPausedTime() > fDelayTime)
                {
                    // Elapsed time uses Time.realtimeSinceStartup, which ignores time scale, minus
                    // GetPausedTime(). Force grows by speed × dt × mass × steer × multiplier, so
                    // 30 m/s × 0.02 × 1000 × 1 × 1 adds 600 per step.
                    m_fSideForceOnSlipArea += m_RigidBody.velocity.magnitude * Time.deltaTime
                        * m_RigidBody.mass * m_CurrentSteer * m_fSideForceMultifly;
                    // Once the force is back within m_fClampForce, the temporary clamp returns to
                    // the normal limit.
                    if (Mathf.Abs(m_fSideForceOnSlipArea) < m_fClampForce)
                    {
                        m_fTempClampForce = m_fClampForce;
                    }
                    m_fSideForceOnSlipArea = Mathf.Clamp(m_fSideForceOnSlipArea, -m_fTempClampForce, m_fTempClampForce);
                }
                else
                {
                    // During the delay the force decays at a fixed rate of 2 × dt and snaps to
                    // zero below 100.
                    m_fSideForceOnSlipArea = Mathf.Lerp(m_fSideForceOnSlipArea, 0, Time.deltaTime * 2f);
                    if (Mathf.Abs(m_fSideForceOnSlipArea) < 100f)
                    {
                        m_fSideForceOnSlipArea = 0f;
                    }
                }
                m_RigidBody.AddRelativeForce(Vector3.right * m_fSideForceOnSlipArea);

                // Updated only on steps with steering input.
                m_iPrevSteerDirection = m_iCurSteerDirection;
                
            }
        }
    }

    public void CheckDriftStartRoadType()
    {
        if (m_bDriftStartAtStraightRoad)
        {
            // Counts time in a drift that began on a straight road; leaving that state resets the
            // count.
            m_fStraightRoadDriftAccumTime += m_UpdateDeltaTime;
        }
        else
        {
            m_fStraightRoadDriftAccumTime = 0f;
        }

        // Past m_DriftFreeControlCheckTime the drift is ended. The counter is not reset here, so
        // this repeats on each call while m_bDriftStartAtStraightRoad stays set.
        if (m_fStraightRoadDriftAccumTime > m_DriftFreeControlCheckTime)
        {
            if(m_DriftTransition == DRIFT_STATE.DRIFT_IN)
            {
                DriftOut();
            }
            
            ForceDriftEnd();
        }
    }

    public void FixedUpdateLetTheVehicleShake()
    {
        if (m_bDriftStartAtStraightRoad)
        {
            // Random yaw jitter in degrees around the vehicle's up axis, up to ±speed × dt × 2; at
            // 30 m/s and dt 0.02 that is at most 1.2 degrees per step.
            float fRandomValue = UnityEngine.Random.Range(-1.0f, 1.0f);

            float fActualValueForApplying = (m_RigidBody.velocity.magnitude * fRandomValue * Time.deltaTime) * 2.0f;
            m_Transform.RotateAround(m_Transform.position, m_Transform.up, fActualValueForApplying);
        }
        else
            return;
    }

    public void FixedUpdateCheckAngleDuringDrift()
    {
        // Sums m_fTurnAngle while drifting with a steer magnitude of at least 0.1, and resets on
        // any other call; DynamicDrift compares the sum with m_fPenaltyAngle.
        if ( m_OnDriftState == true
            && Mathf.Abs(m_CurrentSteer) >= 0.1 )
        {
            m_fRotatedAngleWhenDrifting += m_fTurnAngle;
        }
        else
        {
            m_fRotatedAngleWhenDrifting = 0.0f;
        }
    }

    public void FixedUpdateRealisticDrift()
    {
        float kph = m_RigidBody.velocity.magnitude * 3.6f;

        #region DriftInCalculate
        // In a drift: slip first when on a slip area, then counter-steer damping, then
        // DynamicDrift. Outside a drift, the rotation angle is eased back.
        if (m_DriftTransition == DRIFT_STATE.DRIFT_IN)
        {
            if (m_bOnSlipArea)
            {
                DriftSlip();
            }

            if (m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT)
            {
                if (m_CurrentSteer > 0)
                {
                    // Steering against the drift is cut to 60% and the rotation angle eases back.
                    // DRIFT_LEFT damps positive steer and DRIFT_RIGHT damps negative steer.
                    m_CurrentSteer *= 0.6f;
                    ReturnToDefaultRotationAngle(2f);
                }
            }
            else if (m_DriftDirection == DRIFT_DIRECTION.DRIFT_RIGHT)
            {
                if (m_CurrentSteer < 0)
                {
                    m_CurrentSteer *= 0.6f;
                    ReturnToDefaultRotationAngle(2f);
                }
            }

            DynamicDrift();
        }
        else
        {
            ReturnToDefaultRotationAngle(2f);
        }
        #endregion

        // Extra rotation is applied after the drift logic, whether or not a drift is active.
        if (m_bUseAdditionalRotation)
        {
            ApplyAdditionalRotation();
        }
    }

    public void DriftSlip()
    {
        // The turn torque equals the speed in km/h up to m_fStandardSpeedKPH, and the ratio caps
        // it above that. For example, standard 100 at 150 km/h gives 150 × 100/150 = 100.
        float kph = m_RigidBody.velocity.magnitude * 3.6f;
        float turnValue = kph;
        float fRatio = m_fStandardSpeedKPH / kph;

        if (kph > m_fStandardSpeedKPH)
        {
            turnValue *= fRatio;
        }

        // The drifting stiffness comes from the slip level chosen in RefreshEachValues.
        SetStiffnessSideway(m_fStiffnessDriftingOnSlipArea);

        if (m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT)
        {
            turnValue = Mathf.Clamp(turnValue, 0, m_fStandardSpeedKPH);
        }
        else if (m_DriftDirection == DRIFT_DIRECTION.DRIFT_RIGHT)
        {
            // DRIFT_RIGHT turns with negative yaw torque and DRIFT_LEFT with positive.
            turnValue = Mathf.Clamp(-turnValue, -m_fStandardSpeedKPH, 0);
        }

        m_RigidBody.AddRelativeTorque(Vector3.up * turnValue);
    }

    public void DynamicDrift()
    {
        float kph = m_RigidBody.velocity.magnitude * 3.6f;

        // m_fPrevSteer keeps only the sign of the steer: -1, 0 or 1.
        if (m_CurrentSteer == 0)
        {
            m_fPrevSteer = 0;
        }
        else
        {
            m_fPrevSteer = Mathf.Sign(m_CurrentSteer);
        }

        // Above the default max speed the angle multiplier shrinks in proportion: multiplier 2,
        // default 200 and 250 km/h give 1.6.
        float fMaxAngleMultiplier = m_fDynamicDriftAngleMultiplier;
        if (m_MaxSpeedPerHourDefault < kph)
        {
            fMaxAngleMultiplier = m_fDynamicDriftAngleMultiplier * (m_MaxSpeedPerHourDefault / kph);
        }
        else
        {
            fMaxAngleMultiplier = m_fDynamicDriftAngleMultiplier;
        }

        if (Mathf.Abs(m_CurrentSteer) > 0
            && m_bUseAdditionalRotation)
        {
            // While steering with additional rotation on, the ratio grows by multiplier × dt ×
            // 0.25 per step, which is 0.008 at 1.6 and dt 0.02. It is held between
            // m_fDefaultRotationAngleOnDrift and multiplier + 0.5.
            m_MaxRotationAngleRatioOnDrift += fMaxAngleMultiplier * Time.deltaTime * 0.25f;
            m_MaxRotationAngleRatioOnDrift = Mathf.Clamp(m_MaxRotationAngleRatioOnDrift, m_fDefaultRotationAngleOnDrift, fMaxAngleMultiplier + 0.5f);

            // Rotation accumulated by FixedUpdateCheckAngleDuringDrift beyond m_fPenaltyAngle
            // triggers the spin penalty.
            if (Mathf.Abs(m_fRotatedAngleWhenDrifting) > m_fPenaltyAngle)
            {
                FixedUpdateCarSpinPenalty();
            }
        }
        else if (m_MaxRotationAngleRatioOnDrift > m_fDefaultRotationAngleOnDrift)
        {
            // Without steering, a ratio above the default is returned with argument 0.1; at or
            // below the default, 2 is passed as at the other call sites.
            ReturnToDefaultRotationAngle(0.1f);
        }
        else
        {
            ReturnToDefaultRotationAngle(2f);
        }

    }

}
