/*
 * Drives a vehicle's per-physics-step handling: steering while grounded or airborne, re-aligning
 * to the ground normal, keeping the car on the road, reset-volume and fall-down checks,
 * impulse-driven moves, steer assist, and the drift state machine. A drift moves through
 * DRIFT_STATE: DriftStart sets DRIFT_START, DriftIn moves it to DRIFT_IN, and DriftOut sets
 * DRIFT_OUT and starts CoroutineDriftOut, which returns it to NONE and may grant a boost.
 * ForceDriftEnd and the speed check in FixedUpdateDriftBase can end a drift early. While drifting,
 * FixedUpdateDriftActionBase blends a yaw angle and a small hop on m_MainRoot, and DriftTurn
 * applies the change in that angle to the whole vehicle. Drift gauge progress collects in
 * m_DriftGaugeAccumTemp and is added to m_DriftGaugeAccum only when a drift ends, capped at
 * m_DriftGaugeMastery.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ZpVehicleBase : MonoBehaviour
{
	// determine the steer angle by the normal angle of the road.
	protected void FixedUpdateSteeringBase(Vector3 RelativeVelocity)
	{
		// On a jump target, both the grounded and the in-air steering below are skipped for this
		// step.
		if (m_OnJumpTarget)
		{
			return;
		}
		// all wheels grounded, needs steering operation
		if (m_NumOfGroundedFront > m_NumOfGroundedFrontCheck)
		{
			// No steer input and no drift in progress means there is nothing to turn; this return
			// also skips the in-air steering further down.
			if (m_CurrentSteer == 0 && m_DriftTransition == DRIFT_STATE.NONE)
			{
				return;
			}
			float steer = m_CurrentSteer;

			float fMaxAngle, fActualRotationVelocity, fMinAngle, fAngularVelocity, fMinAngleClamp;
			// Index into m_ArrayPowerHandleValue; every angle limit below is scaled by the value
			// at this index.
			int powerHandleLevel = 0;

			// With the dynamic-physics preference on, level 2 is used and the game manager's
			// handling level is not consulted.
			if (PlayerPrefs.GetInt("_USE_DYNAMIC_PHYSICS_", 0) == 1)
			{
				// physics set at low level.
				powerHandleLevel = 2;
			}
			else if(ZpGameGlobals.m_ScriptGM)
			{
				// judge from handling level, not from security option.
				powerHandleLevel = Mathf.Clamp(ZpGameGlobals.m_ScriptGM.GetPowerHandleLevel(), 0, m_ArrayPowerHandleValue.Length-1);
			}

			// Minimum, maximum and clamp floor for the turn rate, all scaled by the same handling
			// factor.
			fMinAngle = m_MinRotationAngle * m_ArrayPowerHandleValue[powerHandleLevel];
			fMaxAngle = m_MaxRotationAngle * m_ArrayPowerHandleValue[powerHandleLevel];
			fMinAngleClamp = m_MinRotationAngleClamp * m_ArrayPowerHandleValue[powerHandleLevel];

			if(m_bUseDynamicPhysicsForDrift && m_OnDriftState)
			{
				// In dynamic drift the turn rate is exactly this drift-scaled maximum, because
				// adding fRemainedAngle back to fMinAngle cancels out.
				fMaxAngle *= m_MaxRotationAngleRatioOnDrift;

				// remained angle between max angle and default angle
				float fRemainedAngle = fMaxAngle - fMinAngle;

				fActualRotationVelocity = fMinAngle + fRemainedAngle;
			}
			else
			{
				if(m_OnDriftState)
				{
					fMaxAngle *= m_MaxRotationAngleRatioOnDrift;
				}

				// turn velocity limitation by max speed
				float fCurrentSpeed = ZpUtility.ConvertMeterPerSecondToKMPerHour(m_RigidBody.velocity.magnitude);

				// Falls linearly from 1 at standstill to 0 at m_RotationLockSpeedKPH and goes
				// negative above it. Example: 100 km/h with a lock speed of 200 gives 0.5.
				float fSpeedRecipRatio = 1.0f - fCurrentSpeed / m_RotationLockSpeedKPH; // 최소 회전각 설정

				// Continuing the example with min 10 and max 30, this gives 0.5 * 20 = 10, so the
				// turn rate becomes 20.
				float fActualRotationDiff = fSpeedRecipRatio * (fMaxAngle - fMinAngle); // fMaxAngle ~ fMinAngle 사이의 회전 각 설정

				// 속도에 대한 최소 회전각 보정
				fActualRotationVelocity = fMinAngle + (fActualRotationDiff < 0 ? fActualRotationDiff * m_TurnDecreaseRatioOverMaxSpeed : fActualRotationDiff);
			}

			// lower limit
			if (fActualRotationVelocity < fMinAngleClamp)
			{
				// Above the lock speed the negative difference can push the rate below the floor,
				// and this keeps it at fMinAngleClamp.
				fActualRotationVelocity = fMinAngleClamp;
			}

			// 3 / sin(90° - a) equals 3 / cos(a), where a = steer * m_ConstGroundNormalAngleMax.
			// This is the distance to the side pivot. Example: steer 1 with a = 30° gives about
			// 3.46, and the value grows as a approaches 90°.
			float fLenOfFCenter2FrontHitPos = 3f / Mathf.Sin((90f - steer*m_ConstGroundNormalAngleMax) * Mathf.Deg2Rad);

			//	calc the velocity of rotation depending on forward velocity of vehicle
			float fAngularVelocityRatio = Mathf.Clamp(RelativeVelocity.z / fLenOfFCenter2FrontHitPos, -fActualRotationVelocity / 10f, fActualRotationVelocity / 10f);

			if(IsPlayerTypeLocal())
			{
				// Only local players record the per-step turn angle in degrees; the rotation
				// itself is applied to every vehicle.
				m_fTurnAngle = fAngularVelocityRatio * Mathf.Rad2Deg * Time.deltaTime * steer;
			}

			// Rotates about a point to the side of the car (right for positive steer, left for
			// negative) around the ground normal, so the car sweeps an arc instead of spinning in
			// place.
			m_Transform.RotateAround(m_Transform.position + m_Transform.right * fLenOfFCenter2FrontHitPos * steer, m_GroundedNormal, fAngularVelocityRatio * Mathf.Rad2Deg * Time.deltaTime * steer);
		}

		// on fly steer
		if (m_OnFlyState)
		{
			if(m_bOnStickArea)
			{
				// Sticky areas block in-air steering entirely.
				return;
			}
			m_Transform.Rotate(m_Transform.up * m_CurrentSteer * m_FixedUpdateDeltaTime * m_SteerFlyRatio);

			// While airborne, the horizontal velocity is slowly turned toward the new heading and
			// its speed and vertical part are kept.
			Vector3 vecVelocity1 = m_RigidBody.velocity;
			Vector3 vecForwardVector = m_Transform.forward;

			Vector3 curVelocity1 = vecVelocity1;
			curVelocity1.y = 0f;

			float t;

			// Below 1 m/s of horizontal speed the velocity direction is too small to steer, so
			// only the body yaw is applied.
			if (curVelocity1.magnitude > 1f)
			{
				Vector3 vecLerpDirection = new Vector3(vecForwardVector.x, 0f, vecForwardVector.z);
				t = curVelocity1.magnitude;

				// Blend factor is one fixed step's delta, so each step moves the direction only a
				// small part of the way toward the heading.
				vecLerpDirection = Vector3.Lerp(curVelocity1.normalized, vecLerpDirection.normalized, m_FixedUpdateDeltaTime * 1f);

				// Lerp between unit vectors shortens the result, so it is rescaled by the original
				// horizontal speed before being written back.
				vecLerpDirection *= t;
				m_RigidBody.velocity = new Vector3(vecLerpDirection.x, vecVelocity1.y, vecLerpDirection.z);
			}
		}
	}

	protected void FixedUpdateRotationBase()
	{
		// Runs only when at least one wheel is off the ground; fully grounded cars are left to the
		// wheel colliders.
		bool bNoGrounded = !m_IsWheelGroundedAll;

		if (bNoGrounded)
		{
			Vector3 vecForwardVector = m_Transform.forward;
			float t;
			// Realigns quickly (rate 10) when some wheel still touches or a drift is active, and
			// slowly (rate 2) when fully airborne.
			t = m_IsWheelGroundedAny ? 10f : m_OnDriftState ? 10f : 2f;

			// weird forward vector with downhill
			Vector3 vecForwardVectorProjected = vecForwardVector - Vector3.Project(vecForwardVector, m_GroundedNormal);
			// Forward is projected onto the ground plane so the target keeps the current heading
			// while matching the surface slope.
			Quaternion rot = Quaternion.LookRotation(vecForwardVectorProjected.normalized, m_GroundedNormal);
			m_Transform.rotation = Quaternion.Slerp(m_Transform.rotation, rot, m_FixedUpdateDeltaTime * t);
		}
	}

	protected void FixedUpdateStickGroundBase()
	{
		// Applies only after a successful ground hit and when the first entry of
		// m_ListCurrentGroundTag is set.
		if (m_IsGroundHitSuccess && m_ListCurrentGroundTag.Get(0))
		{
			float speed;

			Vector3 velocity = m_RigidBody.velocity;
			Vector3 _projVelocity = Vector3.Project(velocity, m_GroundedNormal);
			// Speed is taken before the change so the final velocity keeps its magnitude.
			speed = velocity.magnitude;

			if (Vector3.Dot(m_GroundedNormal, velocity) > 0f)
			{
				// Removing four times the normal part flips it to three times its size toward the
				// ground. Example: normal (0,1,0) and velocity (4,1,0) become (4,-3,0), then
				// rescaled to the original 4.12 m/s, giving about (3.30,-2.47,0).
				velocity -= _projVelocity*4; // magic number.
			}

			// Only the direction changes here; a car already moving along or into the surface
			// keeps its velocity as it was.
			m_RigidBody.velocity = velocity.normalized * speed;
		}
	}

	protected void FixedUpdateCheckResetVolumeBase()
	{
		if(!m_OnResetState )
		{
			// During the dragon-rush effect, reset volumes are ignored while the car is grounded
			// or the track manager still finds it on the road.
			if(m_OnItemEffectDragonRush)
			{
				if(m_IsGroundHitSuccess || ZpGameGlobals.m_ScriptTrackM.IsFindTargetOnRoad(gameObject))
				{
					return;
				}
			}

			LayerMask lymaskReset = 1<<ZpGameGlobals.m_LayerReset;
			// Any reset-layer collider within 1 m of the car's origin triggers a reset. Stopping
			// first ensures only one CoroutineReset runs.
			if (Physics.CheckSphere(m_Transform.position,1f,lymaskReset))
			{
				StopCoroutine("CoroutineReset");
				StartCoroutine("CoroutineReset", false);
			}
		}
	}

	protected void FixedUpdateCheckFalldownBase()
	{
		if (m_OnFlyState)
		{
			// Checks only while airborne and falling faster than the limit speed.
			if (base.rigidbody.velocity.y < m_ConstCheckFalldownLimitSpeed)
			{
				Vector3 vehicleVelocity = m_RigidBody.velocity;
				Vector3 vehiclePos = m_Transform.position;

				// Distance the car will drop during this fixed step at its current vertical speed.
				float dist = -vehicleVelocity.y * m_FixedUpdateDeltaTime;
				bool hit = Physics.Raycast(vehiclePos, -m_Transform.up, out m_GroundHitData, Mathf.Infinity, m_LayerMask);

				// If that drop would carry the car past the ground below, it is placed on the hit
				// point and its fall speed is set to the limit, so it cannot pass through the
				// surface in one step.
				if (hit && dist > m_GroundHitData.distance)
				{
					m_RigidBody.velocity = new Vector3(vehicleVelocity.x, m_ConstCheckFalldownLimitSpeed, vehicleVelocity.z);
					m_Transform.position = new Vector3(vehiclePos.x, m_GroundHitData.point.y, vehiclePos.z);
				}
			}
		}
	}

	// decide force.
	protected void FixedInpulseTransformBase()
	{
		// Move and rotate impulses can both be active in the same step and are updated
		// independently.
		bool bComplete = false;

		if (m_MoveWithImpulse != null)
		{
			// Update reports completion by returning true, and the finished impulse is then
			// dropped.
			bComplete = m_MoveWithImpulse.Update(gameObject);
			if (bComplete)
			{
				m_MoveWithImpulse = null;
			}
			if (IsVehicleLocal())
			{
				// While an impulse is driving the local player's vehicle, steer input is zeroed
				// every step.
				m_CurrentSteer = 0f;
			}
		}
		if (m_RotateWithImpulse != null)
		{
			bComplete = m_RotateWithImpulse.Update(gameObject);
			if (bComplete)
			{
				m_RotateWithImpulse = null;
			}
			if (IsVehicleLocal())
			{
				m_CurrentSteer = 0f;
			}
		}
	}

	protected virtual void FixedUpdateSteerHelpBase()
	{
		Vector3 forwardPos;
		Vector3 currPos;
		Vector3 fowardPosLocalSpace;
		Vector3 currPosLocalSpace;
		float fhelpingAngle;

		Vector3 branch;
		// Looks ahead by m_SteerHelpForwardDistance along the track and takes the track point
		// level with the car; the branch output is not used.
		forwardPos = ZpGameGlobals.m_ScriptTrackM.GetForwardPosition(m_GameObj, m_SteerHelpForwardDistance, out branch); // current look forward
		currPos = ZpGameGlobals.m_ScriptTrackM.GetForwardPosition(m_GameObj, 0f, out branch); // current position dot cross
		fowardPosLocalSpace = m_Transform.InverseTransformPoint(forwardPos);
		currPosLocalSpace = m_Transform.InverseTransformPoint(currPos);

		// smoothing of projpos: calc artificial projpos - currpos
		float t =0;
		t = m_OnDriftState ? m_SteerHelpTargetRatioOnDRIFT : m_SteerHelpTargetRatioOnNORMAL; // be strict less look forward on drifting.
		// Pulls the current-point offset toward the car by dt * t before subtracting it, so the
		// look-ahead target drifts only partly back toward the track line.
		currPosLocalSpace -= currPosLocalSpace * (m_FixedUpdateDeltaTime * t);
		fowardPosLocalSpace -= currPosLocalSpace;

		// vector dot to find angle
		fhelpingAngle = Vector3.Dot(Vector3.right , fowardPosLocalSpace.normalized);

		t = m_OnDriftState ? m_SteerHelpSensitiveOnDIRFT : m_SteerHelpSensitiveOnNORMAL; // smoothing on drifting.
		fhelpingAngle *= t;

		// does not work in opposite steer (pevent infinite rotation)
		if(fhelpingAngle * m_CurrentSteer<0f)
		{
			// If the assist points against the player's steer, steer is zeroed instead of blended,
			// so the two don't fight into continuous rotation.
			m_CurrentSteer = 0f;
		}

		// helping calc at low speed
		if(ZpGameGlobals.m_ScriptGM.IsEnablePowerHandle())
		{
			// Blend rate depends on whether power handling is enabled.
			t = m_ConstSteerHelpLerp_DEFAULT;
		}
		else
		{
			t = m_ConstSteerHelpLerp_FULL;
		}

		// determine steer degree.
		if(m_bUseDynamicPhysicsForDrift || m_bOnSteerHelpExceptionArea)
		{
			// Dynamic drift and exception areas skip the blend, although the opposite-steer
			// zeroing above has already been applied.
			return;
		}
		else
		{
			// Moves steer toward the assist angle, using a drift-specific rate while drifting.
			m_CurrentSteer = Mathf.Lerp(m_CurrentSteer, fhelpingAngle, (m_OnDriftState ? m_ConstSteerHelpLerpRatioOnDRIFT : t) * m_FixedUpdateDeltaTime);
		}
	}

	protected void DriftStart()
	{
		// A drift can start only from NONE and above m_DriftActionCapableSpeedMPS; otherwise the
		// call does nothing.
		if(m_DriftTransition == DRIFT_STATE.NONE)
		{
			if(m_RigidBody.velocity.magnitude > m_DriftActionCapableSpeedMPS)
			{
				// remove the boost on drifting
				if(m_OnBoostInstantState)
				{
					// Any instant boost is cancelled when the drift starts.
					CancelSpeedUp(true);
				}

				m_DriftTransition = DRIFT_STATE.DRIFT_START;
				// FixedUpdateDriftBase uses this timer to drop DRIFT_START back to NONE after 0.3
				// s if DriftIn has not run.
				m_ElapsedDriftOnTime = 0f;

				if(IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
				{
					ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.DRIFTBOOST_COUNT, true);
				}

				// cannot turning wheel while drifting
				m_CurrentSteer = 0f;
			}
		}
	}

	//============================================================================================================================================
	// vehicle state
	//----------------------------------------------------------------------------------------------------------------------
	protected void DriftIn(bool IsLeft)
	{
		// if speed is so low, cancel drift
		if(m_RigidBody.velocity.sqrMagnitude < m_DriftActionCapableSpeedMPS * m_DriftActionCapableSpeedMPS)
		{
			// A car below the drift speed is returned to NONE from any state. Squared values are
			// compared, giving the same result as the magnitude test.
			m_DriftTransition = DRIFT_STATE.NONE;
			return;
		}
		// /if speed is so low, cancel drift
		
		if(m_DriftTransition != DRIFT_STATE.DRIFT_START)
			return;

		// Priority: with forced or free drift control, touch arrows or steer sign decide, then
		// IsLeft; otherwise forced drift areas decide, then IsLeft.
		DRIFT_DIRECTION InSelectedDrfiftDirection;

		// enabled drift control
		if( m_bUseForceDrift || m_DriftFreeControlEnabled)
		{
			if((ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.m_bLeftArrowTouched) || m_CurrentSteer < 0)
			{
				InSelectedDrfiftDirection = DRIFT_DIRECTION.DRIFT_LEFT;
			}
			else if((ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.m_bRightArrowTouched) || m_CurrentSteer > 0)
			{
				InSelectedDrfiftDirection = DRIFT_DIRECTION.DRIFT_RIGHT;
			}
			else
			{
				InSelectedDrfiftDirection = IsLeft ? DRIFT_DIRECTION.DRIFT_LEFT : DRIFT_DIRECTION.DRIFT_RIGHT;
			}
		}
		// driftarea is absolute.
		else if(m_bOnForceLeftDriftArea)
		{
			InSelectedDrfiftDirection = DRIFT_DIRECTION.DRIFT_LEFT;
		}
		else if(m_bOnForceRightDriftArea)
		{
			InSelectedDrfiftDirection = DRIFT_DIRECTION.DRIFT_RIGHT;
		}
		else
		{
			InSelectedDrfiftDirection = IsLeft ? DRIFT_DIRECTION.DRIFT_LEFT : DRIFT_DIRECTION.DRIFT_RIGHT;
		}


		// not available drift action on no slowdown mode or stop mode
		if(m_OnSlowDownState || m_OnStopState)
		{
			// The early returns from here on leave the state at DRIFT_START, so the 0.3 s timeout
			// can still cancel the drift.
			return;
		}

		// incompleted driftzone
		if(m_NumOfGroundedFront <= 0 || m_NumOfGroundedRear <=0 )
		{
			// Both front and rear wheels must be grounded to enter a drift.
			return;
		}


		m_DriftDirection = InSelectedDrfiftDirection;
		m_DriftTimeBoostLevel = 0;

		m_OnDriftState = true;
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.DRIFT_ON, gameObject);

// Gauge progress for this drift starts at zero; DecreaseDriftGaugeAccumTemp can scale it down, and
// it is committed when the drift ends.
m_DriftGaugeAccumTemp = 0.0f;
		
		// apply drfit action element.
		m_OnDriftAction = true;
		m_DriftActionElapsed = 0.0f;
		m_DriftActionTimeSpeed = m_DriftActionTimeSpeed_IN;
		m_OnDriftActionJump = true;

		m_DriftActionStartAngle = m_DriftActionCurrentAngle;
		if(m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT)
		{
			// Action yaw is negative for left and positive for right.
			m_DriftActionTargetAngle = -m_DriftActionDefaultAngle;
		}
		else
		{
			m_DriftActionTargetAngle = m_DriftActionDefaultAngle;
		}

		m_BodyGraphicStartAngle = m_BodyGraphicCurrentAngle;
		if(m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT)
		{
			// Body graphic target has the opposite sign to the action angle. Example: action
			// default 30 and body default 10 give action -30 and body 20 for a left drift.
			m_BodyGraphicTargetAngle = m_DriftActionDefaultAngle - m_BodyGraphicDefaultAngle;
		}
		else
		{
			m_BodyGraphicTargetAngle = m_BodyGraphicDefaultAngle - m_DriftActionDefaultAngle;
		}
		// /apply drift action element.

		if(m_OnStraightLine)
		{
			// Records whether the drift began on a straight section.
			m_bDriftStartAtStraightRoad = true;
		}
		else
		{
			m_bDriftStartAtStraightRoad = false;
		}

		// 선형보간 과정에서 m_fTurnAngle의 일부가 섞이는거 방지
		m_fRotatedAngleWhenDrifting = 0.0f; 

		// set max rotation limit to default.
		m_MaxRotationAngleRatioOnDrift = m_fDefaultRotationAngleOnDrift;

		// DRIFT_IN is set last, so a call that returned early never reaches it.
		m_DriftTransition = DRIFT_STATE.DRIFT_IN;
	}
	
	// add coursecheck
	protected void CheckInCourseOrOutCourse()
	{
		// Outside dynamic drift, or on a straight, the car never counts as coming from the out
		// course.
		if( !m_bUseDynamicPhysicsForDrift || m_OnStraightLine)
		{
			m_bDriftingFromOutCourse = false;
			return;
		}

		Vector3 currForward;

		Vector3 branch;
		Vector3 vehicleCurrentPos = ZpGameGlobals.m_ScriptTrackM.GetForwardPosition(m_GameObj,0f,out branch); // 현재 위치(후방)

		// Sign of the track point's local x shows which side of the car the track line lies on.
		currForward = m_Transform.InverseTransformPoint(vehicleCurrentPos);

		if(m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT)
		{
			// For a left drift, a track point to the right means in course and one on or to the
			// left means out course. Right drifts use the reverse.
			if(currForward.x > 0f)
				m_bDriftingFromOutCourse = false;
			else
				m_bDriftingFromOutCourse = true;
		}
		else
		{
			if(currForward.x > 0f)
				m_bDriftingFromOutCourse = true;
			else
				m_bDriftingFromOutCourse = false;
		}
	}

	protected void DriftOut()
	{
		if(IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
		{
			ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.DRIFTBOOST_COUNT, false);

			// Career counters exist for boost levels 1 to 3 only; level 0 records none of them.
			switch(m_DriftTimeBoostLevel)
			{
				case 1:
				{
					ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.FIRST_DRIFTBOOST_COUNT);
					break;
				}
				case 2:
				{
					ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.SECOND_DRIFTBOOST_COUNT);
					break;
				}
				case 3:
				{
					ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.THIRD_DRIFTBOOST_COUNT);
					break;
				}
			}
		}

		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.DRIFT_OFF, m_GameObj);
		// DRIFT_OUT lasts until CoroutineDriftOut sets NONE after its delay.
		m_DriftTransition = DRIFT_STATE.DRIFT_OUT;
		m_ElapsedDriftAfterTime = 0.0f;

		// set cameramode.
		if(m_bUseCameraMovement)
		{
			// force cameraposition.
			StopCoroutine("CoroutineDriftOutMasterMode");
			// With camera movement, the action reset waits for the end of the frame in the
			// coroutine below.
			StartCoroutine("CoroutineDriftOutMasterMode");
		}
		else
		{
			// apply drift action element.
			m_OnDriftAction = true;
			m_DriftActionElapsed = 0.0f;

			m_DriftActionStartAngle = m_DriftActionCurrentAngle;
			// Starts a blend from the current angles back to zero at the drift-out speed.
			m_DriftActionTargetAngle = 0.0f;

			m_BodyGraphicStartAngle = m_BodyGraphicCurrentAngle;
			m_BodyGraphicTargetAngle = 0.0f;
			m_DriftActionTimeSpeed = m_DriftActionTimeSpeed_OUT;
			// /apply drift action element.

			// set onstraightline for restoring turn.
			m_OnStraightLine = false;
		}

		StopCoroutine("CoroutineDriftOut");
		// Restarted so that only one pending drift end runs, with m_ConstInverseSteerStart as its
		// delay in seconds.
		StartCoroutine("CoroutineDriftOut", m_ConstInverseSteerStart);

		// add sidewalk velocity on slip area
		if(IsPlayerTypeLocal() && PlayerPrefs.GetInt("_USE_DYNAMIC_PHYSICS_", 0) == 1)
		{
			// Local players with dynamic physics get the drift rotation limits reset here too, as
			// DriftIn does.
			m_MaxRotationAngleRatioOnDrift = m_fDefaultRotationAngleOnDrift;
			m_fRotatedAngleWhenDrifting = 0.0f; 
			m_bUseAdditionalRotation = false;
		}

		m_fSideForceOnSlipArea = 0.0f;
	}

	private IEnumerator CoroutineDriftOutMasterMode()
	{
		// Zeroes the start angles as well as the targets, so the blend holds at zero from the
		// first step instead of easing back.
		yield return new WaitForEndOfFrame();

		// apply drift action element.
		m_OnDriftAction = true;
		m_DriftActionElapsed = 0.0f;

		m_DriftActionStartAngle = 0.0f; 
		m_DriftActionTargetAngle = 0.0f;

		m_BodyGraphicStartAngle = 0.0f;
		m_BodyGraphicTargetAngle = 0.0f;
		m_DriftActionTimeSpeed = m_DriftActionTimeSpeed_OUT;
		// /apply drift action element.

		yield return null;
	}

	private IEnumerator CoroutineDriftOut(float InDelay)
	{
		// When the delay ends the drift is over; the boost and gauge are handled in the same step.
		yield return new WaitForSeconds(InDelay);
		m_DriftTransition = DRIFT_STATE.NONE;

		if(m_DriftTimeBoostLevel > 0)
		{
			// add effect
			if(IsLocalSimulate())
			{
				// The boost-success event is broadcast only for locally simulated vehicles.
				ZpEventListener.Broadcast("OnIInstantBoostSuccess", m_DriftTimeBoostLevel);
			}

			float ABoostDuration = 0.0f;
			float AAccelKPH = 0.0f;
			float ASpeedUpKPH = 0.0f;

			// Level 1 uses the L0 values, level 2 uses L1, and any higher level uses L2.
			ABoostDuration = m_DriftTimeBoostLevel == 1 ? m_DriftInstantBoostDuration_L0 : ( m_DriftTimeBoostLevel == 2 ? m_DriftInstantBoostDuration_L1 : m_DriftInstantBoostDuration_L2);
			AAccelKPH = m_DriftTimeBoostLevel == 1 ? m_DriftInstantBoostAccelKPH_L0 : ( m_DriftTimeBoostLevel == 2 ? m_DriftInstantBoostAccelKPH_L1 : m_DriftInstantBoostAccelKPH_L2);
			ASpeedUpKPH = m_DriftTimeBoostLevel == 1 ? m_DriftInstantBoostSpeedUpKPH_L0 : ( m_DriftTimeBoostLevel == 2 ? m_DriftInstantBoostSpeedUpKPH_L1 : m_DriftInstantBoostSpeedUpKPH_L2);

			ASpeedUpKPH += m_fDriftBoosterSpeedUpBonus;

			// The boost fires only if the drift-out blend has already finished. If the action is
			// still running, the boost is lost, but the level is still cleared below.
			if(!m_OnDriftAction)
			{
				CancelSpeedUp(true);

				// good booster effect display setting
				ABoostDuration = (SetSpeedPartsProperty(PARTS_FUNC.DRIFTBOOSTER_MASTER, ABoostDuration));
				ZpTriggerSpeedUp.Parameter Param = ZpTriggerSpeedUp.CreateSpeedUpParameter(ZpUtility.ConvertKMPerHourToMetersPerSecond(ASpeedUpKPH), ZpUtility.ConvertKMPerHourToMetersPerSecond(AAccelKPH), ABoostDuration, Vector3.zero, BOOST.DRIFT, m_DriftTimeBoostLevel);
				StartCoroutine("CommandSpeedUp", Param);
			}

			// Clearing the level here means a later ForceDriftEnd or the NONE branch finds nothing
			// left to award.
			m_DriftTimeBoostLevel = 0;
			m_ElapsedDriftControlTime = 0.0f;

			// set default steerring after excellent state
			m_CurrentSteer = 0;

			if(ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.NeedDriftSystem())
			{
				ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.DRIFT_EXCELLENT, gameObject);
			}
		}
		else
		{
			if(ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.NeedDriftSystem())
			{
				ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.DRIFT_EXCELLENT_FAIL, gameObject);
			}
		}

		if(ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.NeedDriftSystem())
		{
			m_DriftGaugeAccum += m_DriftGaugeAccumTemp;
			// Committed gauge is capped at m_DriftGaugeMastery.
			if(m_DriftGaugeAccum > m_DriftGaugeMastery)
			{
				m_DriftGaugeAccum = m_DriftGaugeMastery;
			}
			// clear driftxaccumdistance
			m_DriftXAccumDistance = 0.0f;

			// slowmotion with drift gauge
			StopCoroutine("CoroutineGaugeGetOndrift");
			// Restarted so the gauge animation and sound run once per commit.
			StartCoroutine("CoroutineGaugeGetOndrift");
		}
	}

	public void ForceDriftEnd()
	{
		// From DRIFT_START the state simply returns to NONE. From DRIFT_IN everything is cleared
		// at once, with no boost. DRIFT_OUT and NONE are left unchanged.
		if(m_DriftTransition == DRIFT_STATE.DRIFT_START)
		{
			m_DriftTransition = DRIFT_STATE.NONE;
		}
		else if(m_DriftTransition == DRIFT_STATE.DRIFT_IN)
		{
			// Unlike the normal exit, the drift flag is cleared at once instead of waiting for the
			// NONE branch of FixedUpdateDriftBase.
			m_OnDriftState = false;

			m_DriftTimeBoostLevel = 0;
			m_ElapsedDriftControlTime = 0.0f;
			m_DriftTransition = DRIFT_STATE.NONE;

			if(ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.NeedDriftSystem())
			{
				m_DriftGaugeAccum += m_DriftGaugeAccumTemp;
				if(m_DriftGaugeAccum > m_DriftGaugeMastery)
				{
					m_DriftGaugeAccum = m_DriftGaugeMastery;
				}
				// clear driftxaccumdistance
				m_DriftXAccumDistance = 0.0f;

				// Temporary gauge is cleared here so a later commit cannot add it twice.
				m_DriftGaugeAccumTemp=0;
				// slowmotion with drift gauge
				StopCoroutine("CoroutineGaugeGetOndrift");
				StartCoroutine("CoroutineGaugeGetOndrift");
			}
			// The visual drift angle blends back to zero at the drift-out speed.
			m_OnDriftAction = true;
			m_DriftActionElapsed = 0.0f;
			m_DriftActionTargetAngle = 0.0f;
			m_DriftActionStartAngle = m_DriftActionCurrentAngle;
			m_BodyGraphicTargetAngle = 0.0f;
			m_BodyGraphicStartAngle = m_BodyGraphicCurrentAngle;
			m_DriftActionTimeSpeed = m_DriftActionTimeSpeed_OUT;
			m_OnStraightLine = false;

			m_bUseAdditionalRotation = false;
		}

		// DRIFT_OFF is sent in every case, including when no drift was active.
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.DRIFT_OFF, m_GameObj);
	}

	void DecreaseDriftGaugeAccumTemp(float percent)
	{
		if(m_OnDriftState)
		{
			// Percent is a multiplier (0.5 halves the pending gauge), and it applies only while
			// drifting.
			m_DriftGaugeAccumTemp *= percent;
		}
	}

	IEnumerator CoroutineGaugeGetOndrift()
	{

		if(IsVehicleLocal())
		{
			// The GUI gauge is paused and its effect played for 0.5 s before the new level is
			// computed and shown.
			ZpEventListener.Broadcast("EVENT_GUI_DRIFT_GAUGE_UPDATE_ENABLE",false);
			ZpEventListener.Broadcast("EVENT_GUI_DRIFT_GAUGE_EFFECT");
		}

		// wait 0.5 seconds and then build gauge
		yield return new WaitForSeconds(0.5f);

		if (IsVehicleLocal())
		{
			ZpEventListener.Broadcast("EVENT_GUI_DRIFT_GAUGE_UPDATE_ENABLE",true);
		}

		// run immediately
		CalcDriftGaugeLevel();

		if(IsVehicleLocal())
		{
			ZpEventListener.Broadcast("EVENT_GUI_DRIFT_GAUGE",m_DriftGaugeAccum);
			// sound effect in booster gauge
			if(ZpGameGlobals.m_ScriptSC)
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.GAUGE_GET);
			}
		}
	}

	protected void FixedUpdateDriftBase()
	{
		// The dragon-rush effect suspends all drift handling, including the camera control at the
		// end.
		if(m_OnItemEffectDragonRush)
		{
			return;
		}

		// should not remain on drift start state too long time
		if(m_DriftTransition == DRIFT_STATE.DRIFT_START)
		{
			m_ElapsedDriftOnTime += m_FixedUpdateDeltaTime;
			// A drift that stays in DRIFT_START for more than 0.3 s of fixed time is dropped.
			if(m_ElapsedDriftOnTime > 0.3f)
			{
				m_DriftTransition = DRIFT_STATE.NONE;
			}
		}
		else if(m_DriftTransition == DRIFT_STATE.DRIFT_IN)
		{
			// if vehicle's speed is so low, break the drift immediately
			if(m_RigidBody.velocity.magnitude < m_DriftActionCapableSpeedMPS)
			{
				// Falling below the drift speed ends the drift at once through ForceDriftEnd, with
				// no boost.
				ForceDriftEnd();
				return;
			}

			m_ElapsedDriftControlTime += m_FixedUpdateDeltaTime;

			// apply realistic drift.
			if(m_bUseDynamicPhysicsForDrift && IsPlayerTypeLocal())
			{
				// Only local players run the angle check and then the realistic drift, in that
				// order.
				FixedUpdateCheckAngleDuringDrift();
				FixedUpdateRealisticDrift();
			}
		}
		else if(m_DriftTransition == DRIFT_STATE.NONE)
		{
			m_OnDriftState = false;
			// Time since the drift ended; after 0.5 s the boost level, control time and all visual
			// drift angles are reset.
			m_ElapsedDriftAfterTime += Time.deltaTime;

			// restore rigidbody stiffeness
			FixedUpdateReturnToDefaultStiffness();

			m_fRotatedAngleWhenDrifting = 0.0f;
			// general default value
			if(m_ElapsedDriftAfterTime > 0.5f)
			{
				m_DriftTimeBoostLevel = 0;
				m_ElapsedDriftControlTime = 0.0f;

				// Also snaps m_MainRoot back to an unrotated pose.
				m_MainRoot.localEulerAngles = Vector3.zero;
				m_DriftActionCurrentAngle = 0.0f;
				m_BodyGraphicCurrentAngle = 0.0f;
			}
		}

		// control camera movement
		if(IsPlayerTypeLocal() && m_bUseDynamicPhysicsForDrift && m_bUseCameraMovement)
		{
			FixedUpdateControlCameraMovement();
		}
	}

	/// <summary>
	/// Handle the progress of drift action in this function in every frame (local only)
	/// </summary>
	protected void FixedUpdateDriftActionBase()
	{
		float fActionTargetAngle;
		if( m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT )
		{
			fActionTargetAngle = -m_DriftActionDefaultAngle;
		}
		else
		{
			fActionTargetAngle = m_DriftActionDefaultAngle;
		}

		// Restarts the blend toward the drift direction's angle when drifting, no blend is
		// running, the angle is off target, and the post-action rotation flag is not set.
		if( !m_OnDriftAction && m_DriftTransition == DRIFT_STATE.DRIFT_IN && m_DriftActionCurrentAngle != fActionTargetAngle && !m_bUseAdditionalRotation)
		{
			// initialize the drift action information
			m_OnDriftAction = true;
			m_DriftActionElapsed = 0.0f;
			
			m_DriftActionStartAngle = m_DriftActionCurrentAngle;
			m_BodyGraphicStartAngle = m_BodyGraphicCurrentAngle;
			
			if( m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT )
			{
				m_DriftActionTargetAngle = -m_DriftActionDefaultAngle;
				m_BodyGraphicTargetAngle = m_DriftActionDefaultAngle - m_BodyGraphicDefaultAngle;
			}
			else
			{
				m_DriftActionTargetAngle = m_DriftActionDefaultAngle;
				m_BodyGraphicTargetAngle = m_BodyGraphicDefaultAngle - m_DriftActionDefaultAngle;
			}			
		}
		
		// if the drift action is progressing now
		if( m_OnDriftAction )
		{
			float fTimeProgress;

			if(m_bUseDynamicPhysicsForDrift) 
			{
				// speed up transition during 'drift_in' state

				if(m_DriftTransition == DRIFT_STATE.DRIFT_START || m_DriftTransition == DRIFT_STATE.DRIFT_IN)
				{
					// Dynamic drift: entering takes m_fTimeToTargetAngle seconds; exiting takes
					// one step with camera movement (2 exceeds 1) or 0.25 s otherwise.
					fTimeProgress = m_FixedUpdateDeltaTime / m_fTimeToTargetAngle;
				}
				else
				{
					if(m_bUseCameraMovement)
					{
						fTimeProgress = 2f;
					}
					else
					{
						fTimeProgress = m_FixedUpdateDeltaTime / 0.25f;
					}
				}
			}
			else
			{
				// Otherwise progress is the step time scaled by the in or out speed set when the
				// blend started.
				fTimeProgress = m_FixedUpdateDeltaTime * m_DriftActionTimeSpeed;
			}

			m_DriftActionElapsed += fTimeProgress;
			// Once progress passes 1, the angles snap to their targets, the hop ends, and the
			// root's local position is reset to zero.
			if( m_DriftActionElapsed > 1.0f )
			{
				m_DriftActionPrevAngle = 0.0f;
				// Prevents this function from starting a new blend until the flag is cleared
				// again.
				m_bUseAdditionalRotation = true;
				m_OnDriftAction = false;
				m_OnDriftActionJump = false;
				m_DriftActionCurrentAngle = m_DriftActionTargetAngle;
				m_BodyGraphicCurrentAngle = m_BodyGraphicTargetAngle;
				m_MainRoot.localEulerAngles = new Vector3( 0.0f, m_DriftActionCurrentAngle, 0.0f );
				m_MainRoot.localPosition = Vector3.zero;

				Vector3 vehicleVelocity = m_RigidBody.velocity;
				// Each completed action takes speed along the velocity direction. Example: 36 km/h
				// removes 10 m/s.
				m_RigidBody.velocity = vehicleVelocity -  vehicleVelocity.normalized * ZpUtility.ConvertKMPerHourToMetersPerSecond( m_DriftActionSpeedDecreaseOnActionKPS );
			}
			else
			{
				// calculate the angle of drift form disk
				m_DriftActionCurrentAngle = m_DriftActionStartAngle * ( 1.0f - m_DriftActionElapsed ) + m_DriftActionTargetAngle * m_DriftActionElapsed;
				// Linear blend between start and target by progress; at 0.25 the angle is three
				// quarters start and one quarter target.
				m_BodyGraphicCurrentAngle = m_BodyGraphicStartAngle * ( 1.0f - m_DriftActionElapsed ) + m_BodyGraphicTargetAngle * m_DriftActionElapsed;

				if( m_OnDriftActionJump && !m_bOnCylinderArea )
				{
					float fJumpDistance;
					// The hop rises during the first half of the progress and falls by the same
					// amounts during the second, so total height gain is about half of
					// m_DriftActionJumpHeight. Cylinder areas skip it.
					fJumpDistance = fTimeProgress * m_DriftActionJumpHeight;
					
					// if the current angle is on the first half.
					m_MainRoot.localPosition += m_MainRoot.up * fJumpDistance * ( m_DriftActionElapsed < 0.5f ?1.0f : -1.0f );
				}

				// apply drift action
				m_MainRoot.localEulerAngles = new Vector3( 0f, m_DriftActionCurrentAngle, 0f );
			}
		}
	}


	//============================================================================================================================================
	// drift action
	//--------------------------------------------------------------------------------------------------
	public void DriftTurn()
	{
		if ( m_DriftTransition == DRIFT_STATE.DRIFT_IN )
		{
			// Change in the action angle since the last call, applied as yaw about the ground
			// normal.
			m_DriftActionGapAngle = ( m_DriftActionCurrentAngle - m_DriftActionPrevAngle );
			if( Mathf.Abs( m_CurrentSteer ) <= 0.1f )
			{
				// The yaw is applied only when steer is near zero (at most 0.1 in magnitude);
				// otherwise it is dropped, because the previous angle is updated either way.
				m_Transform.RotateAround( m_Transform.position, m_GroundedNormal, m_DriftActionGapAngle );
			}
			m_DriftActionPrevAngle = m_DriftActionCurrentAngle;
		}
	}

	public void StartBoosterOnItemMode()
	{
		Debug.Log("StartBoosterOnItemMode");
		// Uses a random start ratio between the min and max constants and the excellent speed-up
		// ratio.
		StartCoroutine(CoroutineStartBooster(Random.Range( m_ConstStartBoosterRatioMIN, m_ConstStartBoosterRatioMAX),m_BoostStartupSpeedUpRatio));
	}

	public void StartBoosterOnSpeedMode()
	{
		// real excellent / fail determined in vehiclelocal.cs
		if(m_BoostStartupRatioDetermined > 0)
		{
			// Runs only once a positive ratio has been set; the excellent flag picks between the
			// full and the fail speed-up ratio.
			float speedUpRatio = m_BoostStartupExcellent ? m_BoostStartupSpeedUpRatio : m_BoostStartupSpeedUpRatioOnFail;
			StartCoroutine(CoroutineStartBooster(m_BoostStartupRatioDetermined,speedUpRatio));

			if(IsVehicleLocal())
			{
				if(m_BoostStartupExcellent)
				{
					// Only the local vehicle broadcasts the UI event and plays the matching voice.
					ZpEventListener.Broadcast("EVENT_UI_START_EXCELLENT");

					// apply start booster sound 
					if(ZpGameGlobals.m_ScriptSC)
					{
						ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.SYSV_INGAME_STARTBOOSTER_NICE);
					}
				}
				else
				{
					// apply start booster sound
					if(ZpGameGlobals.m_ScriptSC)
					{
						ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.SYSV_INGAME_STARTBOOSTER);
					}
				}
			}
		}
	}

	public void SetFreeDriftButtonState()
	{
		if(m_DriftFreeControlEnabled)
		{
			// Broadcasts the capable event only when free drift control is enabled.
			ZpEventListener.Broadcast("OnDriftAutoState_CAPABLE", this);
		}
	}

	public void SetStiffnessSidewayREMOTE()
	{
		// Remote vehicles get zero sideways stiffness.
		SetStiffnessSideway(0);
	}

	public void SetStiffnessSideway(float InStiffness)
	{
		// The same curve is reused with the new stiffness and assigned to every front and rear
		// wheel collider. WheelFrictionCurve is a struct, so each assignment copies it.
		m_CurrentStiffness = InStiffness;
		// front
		foreach (ZpWheel zp in m_ArrayFWheel)
		{
			m_WFCureveSideway.stiffness = InStiffness;
			zp.m_Collider.sidewaysFriction = m_WFCureveSideway;
		}
		// rear
		foreach (ZpWheel zp in m_ArrayRWheel)
		{
			m_WFCureveSideway.stiffness = InStiffness;
			zp.m_Collider.sidewaysFriction = m_WFCureveSideway;
		}
	}

	public bool IsLocalSimulate()
	{
		return m_IsLocalSimulate;
	}

	public bool IsPlayerTypeLocal()
	{
		return m_PlayerType == BMPlayerType.LOCAL;
	}
	
	public bool IsPlayerTypeRemote()
	{
		return m_PlayerType == BMPlayerType.REMOTE;
	}

	public bool IsPlayerTypeAI()
	{
		return m_PlayerType == BMPlayerType.AI;
	}

    public void DeleteVehicleCamera()
    {
        // Finds the first camera on this object or its children and destroys its GameObject; does
        // nothing if none is found.
        Camera camera = GetComponentInChildren<Camera>();

        if (camera)
        {
            Destroy(camera.gameObject);
        }
    }

	public bool IsVehicleLocal()
	{
		// Compares against the global local vehicle by reference.
		if (this == ZpGameGlobals.GetVehicleLOCAL())
		{
			return true;
		}
		return false;
	}

	// side break
	public void ActiveSideBreak(bool InAcitveSide)
	{
		// Applies m_ConstSideBreakConstant as brake torque to every wheel when enabled, and zero
		// when disabled.
		m_EnableSideBreak = InAcitveSide;

		foreach (ZpWheel zp in m_ArrayFWheel)
		{
			zp.m_Collider.brakeTorque = m_EnableSideBreak ? m_ConstSideBreakConstant : 0.0f;
		}
		// rear
		foreach (ZpWheel zp in m_ArrayRWheel)
		{
			zp.m_Collider.brakeTorque = m_EnableSideBreak ? m_ConstSideBreakConstant : 0.0f;
		}
	}

}
