/*
 * Camera placement, drift camera angle, body rotation easing, spin penalty and sideway stiffness
 * recovery for the vehicle. FixedUpdateControlCameraMovement picks the path: in FollowRoad mode it
 * positions the camera from track samples returned by the track manager (or a chase point behind
 * the vehicle while flying) and saves previous positions for the next call; in the other modes it
 * sets a target yaw from the drift state and eases the global camera script's m_CameraControlAngle
 * toward it. FixedUpdateCameraTarget shifts the camera target's local position and writes offset
 * values into that same global camera script. Nearly all smoothing is Mathf.Lerp scaled by the
 * frame delta, so each result depends on state carried over from the previous call.
 */
using UnityEngine;

public partial class ZpVehicleBase : MonoBehaviour
{

	protected enum SIDEDASHKEY
	{
		LEFT = 0,
		RIGHT,	
		
		NONE,
	}
	
	/// <summary>
	/// FixedUpdateCarSpinPenalty treats every value except DRIFT_LEFT, including NONE, as the
	/// right-hand case.
	/// </summary>
	public enum DRIFT_DIRECTION
	{
		DRIFT_LEFT = 0,
		DRIFT_RIGHT,	
		NONE,
	}

    public enum DRIFT_AUTO_STATE
    {
        DEACTIVE = 0,
        CAPABLE,
        ON
    }

	public enum eCameraType
	{
		MoveInside = 0,
		MoveOutside,		
		FollowRoad,
	}

    public enum BOOST
    {
        ZONE,
        INSTANT,
        GAUGE,
        START,
        DRIFT,
        NONE,
    };

	/// <summary>
	/// DRIFT_WAIT is declared after NONE, so its underlying value is 5 and NONE is 4; code here
	/// compares these states only by name.
	/// </summary>
	public enum DRIFT_STATE
	{
		DRIFT_START,
		DRIFT_IN,
		DRIFT_OUT,
		DRIFT_PENALTY,
		NONE,
		DRIFT_WAIT,
	}
	
	public enum SOUND_CLASS
	{
		BOY,
		GIRL,
		CAT,
		END,
	}

    public class ItemEffectFlag
    {
        public float Time;
        public int ItemType;
        public bool Upgraded;

        public ItemEffectFlag( float InTime, int InItemType, bool InUpgraded )
        {
            Time = InTime;
            ItemType = InItemType;
            Upgraded = InUpgraded;
        }
    } 

	/// <summary>
	/// Both angles close deltaTime*10 of the remaining gap per call, for example 20% at 0.02 s;
	/// Lerp clamps its t to 1, so any frame longer than 0.1 s snaps straight to the target.
	/// </summary>
	public void ApplyAdditionalRotation()
	{
		float DriftTargetAngle		= 0.0f;
		float BodyGraphicTargetAngle	= 0.0f;
		
		DriftTargetAngle				= Mathf.Lerp( m_DriftActionCurrentAngle, (m_DriftActionTargetAngle * m_MaxRotationAngleRatioOnDrift), Time.deltaTime * 10.0f );
		BodyGraphicTargetAngle			= Mathf.Lerp( m_BodyGraphicCurrentAngle, (m_BodyGraphicTargetAngle * m_MaxRotationAngleRatioOnDrift), Time.deltaTime * 10.0f );
		
		m_DriftActionCurrentAngle		= DriftTargetAngle;
		m_BodyGraphicCurrentAngle		= BodyGraphicTargetAngle;
		// Only the drift angle reaches the transform, as a yaw on m_MainRoot; the body graphic
		// angle is only stored.
		m_MainRoot.localEulerAngles		= new Vector3(0.0f, m_DriftActionCurrentAngle, 0.0f);
	}
	
	/// <summary>
	/// Pulls the drift rotation ratio back toward its default; with lerpRatio 5 and deltaTime 0.02
	/// each call closes 10% of the gap.
	/// </summary>
	protected void ReturnToDefaultRotationAngle( float lerpRatio )
	{
		m_MaxRotationAngleRatioOnDrift	= Mathf.Lerp( m_MaxRotationAngleRatioOnDrift, m_fDefaultRotationAngleOnDrift, Time.deltaTime * lerpRatio );
	}

	public void UseTwoPoint( ref Vector3 vNormal, ref Vector3 vUp )
	{
		// Samples the track behind and ahead of the vehicle by the camera distance and raises both
		// points along the vehicle's up axis; vNormal keeps the normal from the second sample.
		m_vCurrCameraTargetPos		= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, -m_fCamDistanceFromVehicle, out vNormal );
		m_vCurrCameraTargetPos		= m_vCurrCameraTargetPos + m_Transform.up * m_fCamHeightFromGround;

		m_vVehicleTargetPos			= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, m_fCamDistanceFromVehicle, out vNormal );
		m_vVehicleTargetPos			= m_vVehicleTargetPos + m_Transform.up * m_fCamHeightFromGround;

		// With t equal to deltaTime, e.g. 0.02, the target moves only 2% of the way from the
		// behind point toward the ahead point.
		m_vCurrCameraTargetPos		= Vector3.Lerp( m_vCurrCameraTargetPos, m_vVehicleTargetPos, Time.deltaTime );	// Use Two point.
		m_vCurrCameraPos			= Vector3.Lerp( m_vPrevCameraPos, m_vCurrCameraTargetPos, Time.deltaTime * m_fCamFollowSpeed );
		m_CameraTransform.position	= m_vCurrCameraPos;
	}

	public void IgnoreSuddenChange( ref Vector3 vNormal, ref Vector3 vUp )
	{
		m_vCurrCameraTargetPos		= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, -m_fCamDistanceFromVehicle, out vNormal );

		// While the race is running, a target that jumps more than 1.5 units on x or z from the
		// previous target keeps its previous value on that axis.
		if( (ZpGameGlobals.m_ScriptGM.IsGameState(ZpGameMaster.GameState.ON_GAME) == true) ) {
			if( Mathf.Abs(m_vCurrCameraTargetPos.x - m_vPrevCameraTargetPos.x) > 1.5f ) {
				m_vCurrCameraTargetPos.x = m_vPrevCameraTargetPos.x;
			}

			if( Mathf.Abs(m_vCurrCameraTargetPos.z - m_vPrevCameraTargetPos.z) > 1.5f ) {
				m_vCurrCameraTargetPos.z = m_vPrevCameraTargetPos.z;
			}
		}
		
		// Slerp treats the two positions as vectors from the world origin, not as a straight path
		// between them.
		m_vCurrCameraPos			= Vector3.Slerp( m_vPrevCameraPos, m_vCurrCameraTargetPos, Time.deltaTime * m_fCamFollowSpeed );

		if( (ZpGameGlobals.m_ScriptGM.IsGameState(ZpGameMaster.GameState.ON_GAME) == true) ) {
			if( Mathf.Abs(m_vCurrCameraPos.x - m_vPrevCameraPos.x) > 1.0f ) {
				m_vCurrCameraPos.x = m_vPrevCameraPos.x;
			}

			if( Mathf.Abs(m_vCurrCameraPos.z - m_vPrevCameraPos.z) > 1.0f ) {
				m_vCurrCameraPos.z = m_vPrevCameraPos.z;
			}
		}
		
		// Height is reset to the vehicle's own height plus the camera height, whatever height the
		// track sample had, and the final position eases from where the camera actually is.
		m_vCurrCameraTargetPos.y	= m_Transform.position.y + m_fCamHeightFromGround;
		m_vCurrCameraPos			= Vector3.Lerp( m_CameraTransform.position, m_vCurrCameraTargetPos, Time.deltaTime * m_fCamFollowSpeed );

		m_CameraTransform.position	= m_vCurrCameraPos;
	}

	/// <summary>
	/// Quadratic Bezier through the behind, current and ahead track points at t = 0.25, giving
	/// weights 0.5625, 0.375 and 0.0625, so the point stays close to the behind sample.
	/// </summary>
	public void BezierCurve2( ref Vector3 vNormal, ref Vector3 vUp )
	{
		Vector3 pos0				= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, -m_fCamDistanceFromVehicle, out vNormal );
		Vector3 pos1				= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, 0.0f, out vNormal );
		Vector3 pos2				= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, m_fCamDistanceFromVehicle, out vNormal );

		float ratio					= 0.25f;		// CurveRatio.

		Vector3 curvePos			= ((1.0f-ratio)*(1.0f-ratio)) * pos0 + 2.0f * ratio * (1.0f-ratio) * pos1 + ratio * ratio * pos2;
		
		m_vCurrCameraTargetPos		= curvePos + m_Transform.up * m_fCamHeightFromGround;
		m_vCurrCameraTargetPos.y	= m_Transform.position.y + m_fCamHeightFromGround;
		m_vCurrCameraPos			= Vector3.Lerp( m_CameraTransform.position, m_vCurrCameraTargetPos, Time.deltaTime * m_fCamFollowSpeed );
		m_CameraTransform.position	= m_vCurrCameraPos;

	}

	/// <summary>
	/// Cubic Bezier at t = 0.5 over samples at -d, 0, d and 2d, weighted 0.125, 0.375, 0.375 and
	/// 0.125; if the samples lie evenly along a straight line this lands d/2 ahead of the vehicle's
	/// track position.
	/// </summary>
	public void BezierCurve3( ref Vector3 vNormal, ref Vector3 vUp )
	{
		m_vPrevCameraPos.y			= 0.0f;

		Vector3 pos0				= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, -m_fCamDistanceFromVehicle, out vNormal );
		Vector3 pos1				= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, 0.0f, out vNormal );
		Vector3 pos2				= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, m_fCamDistanceFromVehicle, out vNormal );
		Vector3 pos3				= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, m_fCamDistanceFromVehicle*2.0f, out vNormal );
		
		float ratio					= 0.5f;		// CurveRatio.

		Vector3 curvePos			= Mathf.Pow(1.0f-ratio, 3.0f)*pos0 + (3.0f*ratio)*Mathf.Pow(1.0f-ratio, 2.0f)*pos1 + (3.0f*Mathf.Pow(ratio, 2.0f))*(1.0f-ratio)*pos2 + Mathf.Pow(ratio, 3.0f)*pos3;

		m_vCurrCameraTargetPos		= curvePos + m_Transform.up * m_fCamHeightFromGround;
		// The blend factor here is deltaTime alone, without m_fCamFollowSpeed, so this path eases
		// at a different rate than the other camera methods.
		m_vCurrCameraPos			= Vector3.Lerp( m_CameraTransform.position, m_vCurrCameraTargetPos, Time.deltaTime );
		m_CameraTransform.position	= m_vCurrCameraPos;
	}
	
	/// <summary>
	/// Only while the race is running: keeps the length of the target's step since the previous
	/// call but turns it to lie along the road's forward direction.
	/// </summary>
	public void UseProjection( ref Vector3 vNormal, ref Vector3 vUp )
	{
		if( ZpGameGlobals.m_ScriptGM.IsGameState(ZpGameMaster.GameState.ON_GAME) == true )
		{	
			Vector3 forwardVector		= ZpGameGlobals.m_ScriptTrackM.GetRoadForwardVector( m_GameObj );
			m_vCurrCameraTargetPos		= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, -m_fCamDistanceFromVehicle, out vNormal );

			Vector3 targetPrevTargetVec	= m_vCurrCameraTargetPos - m_vPrevCameraTargetPos;
			forwardVector				*= 10000.0f;
			float vecMagnitude			= targetPrevTargetVec.magnitude;

			// Project depends only on the direction of forwardVector, so scaling it by 10000 keeps
			// the same result while keeping its squared length far from the near-zero case where
			// Unity returns zero.
			Vector3 targetPrevTargetVecProj	= Vector3.Project( targetPrevTargetVec, forwardVector );
			
			// If the step is perpendicular to the road, the projection is zero, normalized stays
			// zero, and the target does not move.
			targetPrevTargetVec			= targetPrevTargetVecProj.normalized * vecMagnitude;
			m_vCurrCameraTargetPos		= m_vPrevCameraTargetPos + targetPrevTargetVec;

			Vector3 cameraTargetPos		= m_vCurrCameraTargetPos + m_Transform.up * m_fCamHeightFromGround;
			
			m_vCurrCameraPos			= Vector3.Lerp( m_CameraTransform.position, cameraTargetPos, Time.deltaTime * m_fCamFollowSpeed );
			m_CameraTransform.position	= m_vCurrCameraPos;
		}
	}

	
	
	protected void FixedUpdateControlCameraMovement()
	{	
		if( m_eCameraType == eCameraType.FollowRoad )
		{
			Vector3 vNormal			= Vector3.zero;
			Vector3 vUp				= Vector3.up;

			// On the ground the camera follows the cubic curve and looks at a track point 10
			// ahead; while flying it chases a point behind the vehicle along its own forward axis
			// and looks one unit above it.
			if( m_OnFlyState == false ) {
				BezierCurve3( ref vNormal, ref vUp );
				m_vCurrCameraLookAt	= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, 10, out vNormal );
				m_vCurrCameraLookAt	+= m_Transform.up * m_fCamHeightFromGround;
				
			}
			else{

				m_vCurrCameraTargetPos		= m_Transform.position - m_Transform.forward * m_fCamDistanceFromVehicle + m_Transform.up * m_fCamHeightFromGround;
				m_vCurrCameraPos			= Vector3.Lerp( m_vPrevCameraPos, m_vCurrCameraTargetPos, Time.deltaTime * m_fCamFollowSpeed );
				m_CameraTransform.position	= m_vCurrCameraPos;

				m_vCurrCameraLookAt			= m_Transform.position + m_Transform.up;
				m_vCurrCameraLookAt			= Vector3.Lerp( m_vPrevCameraLookAt, m_vCurrCameraLookAt, Time.deltaTime * m_fCamFollowSpeed );
				
			}

			// These saved values are what the next call's chase lerp, UseTwoPoint,
			// IgnoreSuddenChange and UseProjection read as previous positions.
			m_vPrevCameraPos			= m_vCurrCameraPos;
			m_vPrevCameraTargetPos		= m_vCurrCameraTargetPos;


			vUp							= m_Transform.up;
			// The camera roll eases toward the vehicle's up vector at deltaTime per call, so on
			// banked track it tilts gradually.
			m_vCurrUpVector				= Vector3.Lerp( m_vCurrUpVector, vUp, Time.deltaTime );
			m_CameraTransform.LookAt( m_vCurrCameraLookAt, m_vCurrUpVector );

			m_vPrevCameraLookAt			= m_vCurrCameraLookAt;
		}
		else
		{
			if( m_DriftTransition == DRIFT_STATE.DRIFT_IN )
			{
				// Below the drift-capable speed the method returns early, leaving the camera angle
				// where it was for this step.
				if( m_RigidBody.velocity.magnitude < m_DriftActionCapableSpeedMPS )
					return;

				if( m_eCameraType == eCameraType.MoveInside )
				{
					// Example: start angle 0, steer 1, ratio 0.5, multiplier 20 gives -10 degrees,
					// which the clamp below then limits.
					m_fTargetCameraAngle		= m_fCamStartAngle + (-m_CurrentSteer * (m_MaxRotationAngleRatioOnDrift * m_fCamAngleMultiplier) );
				}
				else if( m_eCameraType == eCameraType.MoveOutside )
				{
					if( m_DriftDirection == DRIFT_DIRECTION.DRIFT_RIGHT )
					{
						m_fTargetCameraAngle	= m_fCamStartAngle + m_fCamAngleClamp;
					}
					else if( m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT )
					{
						// Left drift negates the whole sum; with start 5 and clamp 15, right gives
						// 20 and left -20, both then clamped to ±15.
						m_fTargetCameraAngle	= -(m_fCamStartAngle + m_fCamAngleClamp);
					}
					else
					{
						m_fTargetCameraAngle	= 0.0f;
					}
				}
				m_fTargetCameraAngle			= Mathf.Clamp( m_fTargetCameraAngle, -m_fCamAngleClamp, m_fCamAngleClamp );
				CameraMoveForDriftIn();
			}
			else if( m_DriftTransition == DRIFT_STATE.DRIFT_OUT || m_DriftTransition == DRIFT_STATE.NONE )
			{
				m_MaxRotationAngleRatioOnDrift	= m_fDefaultRotationAngleOnDrift;
				
				m_fTargetCameraAngle			= 0.0f;
				CameraMoveForDriftOut();
			}
			
			
		}
		
		
	}
	
	
	protected void CameraMoveForDriftIn()
	{
		// LerpAngle takes the shorter way around 360 degrees; the result is pushed to the global
		// camera script on every call.
		m_fCurrentCameraAngle					= Mathf.LerpAngle( m_fCurrentCameraAngle, m_fTargetCameraAngle, Time.deltaTime * m_fCamSpeedToTarget );
		
		ZpGameGlobals.m_ScriptCamera.m_CameraControlAngle	= m_fCurrentCameraAngle;
	}
	/// <summary>
	/// Same easing as CameraMoveForDriftIn, but driven by the return speed m_fCamSpeedToOrigin
	/// instead.
	/// </summary>
	protected void CameraMoveForDriftOut()
	{
		m_fCurrentCameraAngle								= Mathf.LerpAngle( m_fCurrentCameraAngle, m_fTargetCameraAngle, Time.deltaTime * m_fCamSpeedToOrigin );
		
		ZpGameGlobals.m_ScriptCamera.m_CameraControlAngle	= m_fCurrentCameraAngle;
	}
	
	
	
	
	
	
	
	public void FixedUpdateCameraTarget()
	{
		Vector3 m_V	= m_LocalPosCameraTarget; 

		// Inside a fixed camera area the target's local position and all six offsets ease back to
		// this vehicle's base values at deltaTime per call.
		if( ZpGameGlobals.m_ScriptCamera.m_bOnFixedCameraArea ) {

			Vector3 LocalPos	= new Vector3( 0.0f, 0.0f, 0.0f );

			LocalPos.x			= Mathf.Lerp( m_CameraTarget.localPosition.x, m_V.x, Time.deltaTime);
			LocalPos.y			= Mathf.Lerp( m_CameraTarget.localPosition.y, m_V.y, Time.deltaTime);
			LocalPos.z			= Mathf.Lerp( m_CameraTarget.localPosition.z, m_V.z, Time.deltaTime);

			m_CameraTarget.localPosition = LocalPos;

			ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonDefault		= Mathf.Lerp( ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonDefault,	m_OffsetHorizonDefault,	Time.deltaTime);
			ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonMax			= Mathf.Lerp( ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonMax,		m_OffsetHorizonMax,		Time.deltaTime);
			ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonBoost		= Mathf.Lerp( ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonBoost,	m_OffsetHorizonBoost,	Time.deltaTime);

			ZpGameGlobals.m_ScriptCamera.m_OffsetHeightDefault	= Mathf.Lerp( ZpGameGlobals.m_ScriptCamera.m_OffsetHeightDefault,	m_OffsetHeightDefault,	Time.deltaTime);
			ZpGameGlobals.m_ScriptCamera.m_OffsetHeightMax		= Mathf.Lerp( ZpGameGlobals.m_ScriptCamera.m_OffsetHeightMax,		m_OffsetHeightMax,		Time.deltaTime);
			ZpGameGlobals.m_ScriptCamera.m_OffsetHeightBoost	= Mathf.Lerp( ZpGameGlobals.m_ScriptCamera.m_OffsetHeightBoost, 	m_OffsetHeightBoost, 	Time.deltaTime);

		}
		else {
			// projectedMag ends up as the signed vertical part of the vehicle's up vector: about 1
			// when upright, 0 on its side, -1 when upside down.
			Vector3 projectV		= Vector3.Project( m_Transform.up, Vector3.up );
			float projectedMag		= 0.0f;
			if( Vector3.Dot(m_Transform.up, Vector3.up) > 0.0f) {
				projectedMag		= projectV.magnitude;
			}
			else {
				projectedMag		= -projectV.magnitude;
			}
			
			projectedMag			= Mathf.Lerp( m_fPrevfProjectedMagnitude, projectedMag, Time.deltaTime * 10.0f );
			m_fPrevfProjectedMagnitude = projectedMag;
			
			if( m_DriftTransition == DRIFT_STATE.DRIFT_IN ) {
				// Max x is set to ±0.5 only during DRIFT_IN; afterwards it keeps its last sign
				// while the ratio shrinks.
				if( m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT ) {
					m_LocalPosCameraTargetMax.x = -0.5f;
				}
				else {
					m_LocalPosCameraTargetMax.x = 0.5f;
				}
				
				// The x ratio rises at 0.5 per second and falls at 1 per second, so the side
				// offset takes 2 s to reach full and 1 s to clear.
				m_fLerpRatioX 				+= Time.deltaTime * 0.5f;
			}
			else {
				m_fLerpRatioX -= 	Time.deltaTime * 1.0f;
			}
			m_fLerpRatioX				= Mathf.Clamp( m_fLerpRatioX, 0.0f, 1.0f );
			
			if( projectedMag > 0.0f ) {
				// Upright (1) gives 0.5 - 0.6 = -0.1, clamped to 0; half tilted (0.5) gives 0.2;
				// upside down (-1) gives 1.5, clamped to 1.
				m_fLerpRatioY = 0.5f - (projectedMag*0.6f);
			}
			else {
				m_fLerpRatioY = 0.5f - projectedMag;
			}
			
			m_fLerpRatioY				= Mathf.Clamp( m_fLerpRatioY, 0.0f, 1.0f );
			
			m_V.x = Mathf.Lerp( m_LocalPosCameraTarget.x, m_LocalPosCameraTargetMax.x, m_fLerpRatioX );
			m_V.y = Mathf.Lerp( m_LocalPosCameraTarget.y, m_LocalPosCameraTargetMax.y, m_fLerpRatioY );
			m_CameraTarget.localPosition = m_V;

			ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonDefault		= Mathf.Lerp( m_OffsetHorizonDefault,	m_OffsetHorizonDefaultFar,	m_fLerpRatioY);
			ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonMax			= Mathf.Lerp( m_OffsetHorizonMax,		m_OffsetHorizonMaxFar,		m_fLerpRatioY);
			ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonBoost		= Mathf.Lerp( m_OffsetHorizonBoost,		m_OffsetHorizonBoostFar,	m_fLerpRatioY);

			// Height offsets use the ratio times 1.5, so they reach their Low values once the
			// ratio passes 2/3, where Lerp clamps.
			ZpGameGlobals.m_ScriptCamera.m_OffsetHeightDefault		= Mathf.Lerp( m_OffsetHeightDefault,  m_OffsetHeightDefaultLow,	m_fLerpRatioY*1.5f);
			ZpGameGlobals.m_ScriptCamera.m_OffsetHeightMax			= Mathf.Lerp( m_OffsetHeightMax,  m_OffsetHeightMaxLow,			m_fLerpRatioY*1.5f);
			ZpGameGlobals.m_ScriptCamera.m_OffsetHeightBoost		= Mathf.Lerp( m_OffsetHeightBoost, m_OffsetHeightBoostLow,		m_fLerpRatioY*1.5f);

		}
			
	}
	
	
    /// <summary>
    /// Sends a left or right spin-penalty collision notice, starts an impulse move and a 360-degree
    /// impulse spin, cuts velocity to 30%, and clears the drift rotation and camera target angle.
    /// </summary>
    protected void FixedUpdateCarSpinPenalty()
    {
        CollisionEvent collisionType = CollisionEvent.NONE;
        collisionType = ( m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT ? CollisionEvent.DRIFT_SPIN_PENALTY_LEFT : CollisionEvent.DRIFT_SPIN_PENALTY_RIGHT );

        // bLeft is true for every drift direction except DRIFT_LEFT.
        bool bLeft = ( m_DriftDirection == DRIFT_DIRECTION.DRIFT_LEFT ? false : true );

        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.COLLIDE, m_GameObj, (int)collisionType);

        float curSpeedMPS = m_RigidBody.velocity.magnitude;
        // The impulse is built from the speed before the cut below; e.g. at 30 m/s it gets 30 and
        // 0.3, then the body is left at 9 m/s.
        m_MoveWithImpulse = new ZpUtility.MoveWithInpulse(m_Transform.forward, curSpeedMPS, curSpeedMPS / 100.0f);

        m_RotateWithImpulse = new ZpUtility.RotateWithInpulse(bLeft, m_Transform.up, 360.0f, 1.0f);

        Vector3 curSpeed = m_RigidBody.velocity;
        curSpeed *= 0.3f;
        m_RigidBody.velocity = curSpeed;

        m_MaxRotationAngleRatioOnDrift = m_fDefaultRotationAngleOnDrift;
        m_fRotatedAngleWhenDrifting = 0.0f;
		
		m_fTargetCameraAngle = 0.0f;
    }
	

	
	public struct FlattenParam
	{
		public float SpringK;
		public float DampingK;
		public float FlattenScale;
	}
	
	
	
	
	
	/// <summary>
	/// Each fixed step eases sideway stiffness toward slip stiffness in a slip area, toward water
	/// stiffness only on track 80400010 while in water, and toward default otherwise; a step of
	/// 0.02 closes 2% of the gap.
	/// </summary>
	protected void FixedUpdateReturnToDefaultStiffness()
	{
		if( m_bOnSlipArea ) {
			SetStiffnessSideway( Mathf.Lerp( m_CurrentStiffness, m_fSlipStiffness, m_FixedUpdateDeltaTime ) );
		}	
		else {
			if( m_iCurrentTrackID == 80400010 && m_bInWaterArea ) {
				SetStiffnessSideway( Mathf.Lerp( m_CurrentStiffness, m_ConstWaterStiffness, m_FixedUpdateDeltaTime ) );
			}		
			else {
				SetStiffnessSideway( Mathf.Lerp( m_CurrentStiffness, m_ConstDefaultStiffness, m_FixedUpdateDeltaTime ) );
			}
		}
	}
	
	
}
