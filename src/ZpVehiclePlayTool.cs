/*
 * A player vehicle for a play tool, built on ZpVehicleBase. Start seeds speed limits, drift gauge,
 * physics and animation culling. Update poses wheels, steering and skid effects each frame and
 * averages the lateral speed used by the drift gauge. FixedUpdate runs a fixed order of base
 * physics steps with throttle held at full unless input is disabled. The public Tool methods let a
 * tool start and end drifts, fire gauge boosts, use or add items and toggle wind effects; each
 * boost goes through CancelSpeedUp and then a CommandSpeedUp coroutine started by name.
 */
using UnityEngine;
using System.Collections;

public class ZpVehiclePlayTool : ZpVehicleBase
{
	//////////////////////////////////////////////////////////////////////////////////////////////////////////
	public ZpVehiclePlayTool()
	{;}
	
	//////////////////////////////////////////////////////////////////////////////////////////////////////////
	// Base Override
	//////////////////////////////////////////////////////////////////////////////////////////////////////////
	// PlayVehicle NEED Start() implementation
	public override void Start()
	{
		m_DriftFreeControlCheckTime = 10f;
		// The full-gauge distance grows by the extra distance, and local vehicles broadcast the
		// same extra so the gauge display can resize. Because this uses +=, running Start a second
		// time would add the extra again.
		m_DriftGaugeFullDistance += m_DriftGaugeExDistance;
		if (IsVehicleLocal())
			ZpEventListener.Broadcast( "OnResizeDriftGauge", m_DriftGaugeExDistance);
		
		m_BodyGraphicDefaultAngle = m_IsBike ? 40f : m_ConstDriftAngleVehicle;
		m_NumOfGroundedFrontCheck = m_IsBike ? 0 : 1;	// Bike는 앞바퀴 하나만 Grounding되어있어도 다리를 뻗어줘야한다
		m_SuspentionRangeFront = m_IsBike ? 0.1f : 0.1f;
		m_SuspentionRangeRear = m_IsBike ? 0.1f : 0.1f;
		
		SetupWheels();
		RefreshWheelData();
		if(ZpGameGlobals.m_ScriptTrackM) ZpGameGlobals.m_ScriptTrackM.AddMovingTarget( gameObject );
		
		// m_RigidBody must already be assigned here (SetupStructure assigns it), since it is only
		// re-read from rigidbody near the end of Start. This value replaces the fixed center of
		// mass that SetupStructure sets.
		if ( m_CenterOfMass != null )	m_RigidBody.centerOfMass = m_CenterOfMass.localPosition;
		
		m_CurrentMaxSpeedPerHour = m_MaxSpeedPerHourDefault;
		// Speed caps are kept in km/h and m/s; for example 180 km/h becomes 50 m/s.
		m_CurrentMaxSpeedPerSecond = ZpUtility.ConvertKMPerHourToMetersPerSecond( m_CurrentMaxSpeedPerHour );
		m_MaxBackwardSpeedPerSecond = ZpUtility.ConvertKMPerHourToMetersPerSecond( m_MaxBackwardSpeedPerHour );
		m_CurrentMaxSpeedDecrease = m_MaxSpeedPerHourDefault;
		// Seeding the previous velocity keeps the first physics step from comparing against zero.
		m_PrevVelocity = rigidbody.velocity;
		
		m_RigidBody.maxAngularVelocity = m_MaxAngularVelocity;
		m_MoveWithImpulse = null;
		
		m_RotateWithImpulse = null;
		// The stiffness drop applied while drifting; for example a default of 1.0 and a drift
		// stiffness of 0.6 give 0.4.
		m_DriftDeltaStiffness = m_ConstDefaultStiffness - m_DriftStiffness;
		
		m_CurrentSuspentionAngle = 0f;
		
		m_DriftGaugeXSpeedCurrent = 0f;
		
		m_DriftTransition = ZpVehicleBase.DRIFT_STATE.NONE;
			    
	    // Starts with the END item type and false rather than a real item.
	    m_CurrentItemEffect = new ZpItemInfoRemote( ( int )BMItemType.END, false );
		
		ActiveSideBreak( true );
		
		// Random.Range with int bounds excludes the upper bound, so each counter starts at a phase
		// from 0 to 7.
		m_UpdateCount = Random.Range( 0, 8 );
		m_FixedUpdateCount = Random.Range( 0, 8 );
		m_UpdateLast = Time.realtimeSinceStartup;
		m_FixedUpdateLast = Time.realtimeSinceStartup;
		
		// Every child Animation is culled by clip bounds. The locally simulated vehicle then sets
		// its own root Animation to always animate.
		Animation[] AArrayAnimation = this.GetComponentsInChildren<Animation>();
		foreach(Animation ACompon in AArrayAnimation)
			ACompon.cullingType = AnimationCullingType.BasedOnClipBounds;
		
		if ( IsLocalSimulate())
		{
			Animation AMainAnimation = gameObject.GetComponent< Animation >();
			AMainAnimation.cullingType = AnimationCullingType.AlwaysAnimate;
		}
		
		m_GroundedNormal = transform.up;
		m_Transform = transform;
		m_RigidBody = rigidbody;
		m_OnDriftState = false;
		// Built-in gravity is turned off here, which overrides the true set in SetupStructure if
		// that ran first.
		rigidbody.useGravity = false;

		InitMastery();
		InitRaceItem();
	} // Start()
	
	// Update is called once per frame
	protected override void Update()
	{
		// Frame delta time is refreshed first so that the graphic steps after it use this frame's
		// timing.
		UpdateDeltaTimeBase();
		
		UpdateHandleGraphicBase();
		UpdateWheelGraphicsBase();
		
		UpdateDriftAutoState();
		
		UpdateSuspentionBase();
		UpdateDriftSlipBase();

		
	}
	
	//////////////////////////////////////////////////////////////////////////////////////////////////////////	
	protected override void UpdateWheelGraphicsBase()
	{
		// Bikes use their own wheel routine and skip everything below, including the gauge-speed
		// average.
		if ( m_IsBike )
		{
			UpdateWheelGraphicsBike();
			return;
		}
		// Counts the wheels sampled, front and rear, and is the divisor for the average at the
		// end.
		float ACountFrame = 0f;
		m_DriftGaugeXSpeedCurrent = 0f;	// 폭주타기  게이지 충전량 계산을 위해
		// Ground tags and the roadside speed decrease are cleared each frame before any wheel is
		// read.
		m_ListCurrentGroundTag.SetAll( false );
		m_CurrentMaxSpeedDecreaseRoadSide = 0f;
		
		int AIndex = 0;
		WheelHit AWheelHit = new WheelHit();
		
		Vector3 AVelocity = m_RigidBody.velocity;
		Vector3 AVelocityDir = AVelocity.normalized;
		
		// Front Wheels
		foreach ( ZpWheel AWheel in m_ArrayFWheel )
		{
			WheelCollider ACollider = AWheel.m_Collider;
			ACollider.GetGroundHit( out AWheelHit );
			float ARadius = AWheel.m_WheelRadius;
			Vector3 AFramePos = ACollider.transform.InverseTransformPoint( AWheelHit.point );
			// The suspension offset is the wheel radius plus the hit point's height in collider
			// space; a 0.3 radius with a hit at y = -0.35 gives -0.05.
			float ASuspention = ( ARadius + AFramePos.y );
			
				// A Lerp factor of 0.5 halves the gap each frame: moving from 0 toward 0.1 gives
				// 0.05, then 0.075.
				AWheel.m_CurrentSuspention = Mathf.Lerp( AWheel.m_CurrentSuspention, ASuspention, 0.5f );
			
			// Every wheel gets the same body velocity expressed in the main root's frame, so all
			// wheels share one ground speed.
			AWheel.m_GroundSpeed = m_MainRoot.InverseTransformDirection( AVelocity );
			
			m_DriftGaugeXSpeedCurrent += Mathf.Abs(AWheel.m_GroundSpeed.x);
			ACountFrame += 1f;
			
			// While a drift action animation runs, wheel heights are left alone. Otherwise the
			// height goes to every sibling under the wheel's parent, or to the wheel itself when
			// it has no parent.
			if ( m_OnDriftAction == false )
			{
				if ( AWheel.m_WheelGraphic.parent )
				{
					foreach ( Transform ATrans in AWheel.m_WheelGraphic.parent )
						ATrans.localPosition = new Vector3( ATrans.localPosition.x, AWheel.m_CurrentSuspention, ATrans.localPosition.z );
				}
				else
					AWheel.m_WheelGraphic.localPosition = Vector3.up * AWheel.m_CurrentSuspention;
			}

			
			float AAngle;

			// While drifting, the steer angle is scaled by 2.5, offset by 60 toward the drift side
			// and clamped to ±35. With a max of 30, steer 0.2 on a left drift gives 15 + 60 = 75,
			// which clamps to 35; steer -0.8 gives -24 + 60 = 36, which also clamps to 35.
			if ( m_OnDriftState )
			{
				AAngle = ( m_MaxRotationAngle * m_CurrentSteer ) * 2.5f; 
				AAngle += ( m_DriftDirection == ZpVehicleBase.DRIFT_DIRECTION.DRIFT_LEFT ? 60f : -60f );
				if ( AAngle > 35f )
					AAngle = 35f;
				else if ( AAngle < -35f )
					AAngle = -35f;
			}
			else
				AAngle = ( m_MaxRotationAngle * m_CurrentSteer ) * m_ConstSteerGraphicRatio;
			
			Vector3 AAngleVec = AWheel.m_WheelGraphic.parent.localEulerAngles;
			// m_PreSteerAngle is shared by both front wheels, so the second wheel eases from the
			// first wheel's result. The rate Time.deltaTime*5 is about 0.083 at 60 fps.
			AAngleVec.y = Mathf.Lerp( m_PreSteerAngle, AAngle,  Time.deltaTime * 5f );
			m_PreSteerAngle = AAngleVec.y;
			AWheel.m_WheelGraphic.parent.localEulerAngles = AAngleVec;
			// Spin equals forward speed divided by radius, converted to degrees; 10 m/s on a 0.3
			// radius gives about 33.3 rad/s, roughly 1910 degrees per second.
			AWheel.m_WheelGraphic.Rotate( Vector3.right * ( AWheel.m_GroundSpeed.z / AWheel.m_WheelRadius ) * Time.deltaTime * Mathf.Rad2Deg );
			AIndex ++;
		}
		
		// Rear Wheels
		AIndex = 0;
		
		// Rear wheels repeat the suspension and spin logic without steering, and add drift effects
		// and skid sound.
		foreach( ZpWheel AWheel in m_ArrayRWheel )
		{
			WheelCollider ACollider = AWheel.m_Collider;
			ACollider.GetGroundHit( out AWheelHit );
			float ARadius = AWheel.m_WheelRadius;
			Vector3 AFramePos = ACollider.transform.InverseTransformPoint( AWheelHit.point );
			float ASuspention = ( ARadius + AFramePos.y );
			
				AWheel.m_CurrentSuspention = Mathf.Lerp( AWheel.m_CurrentSuspention, ASuspention, 0.5f );
			
			AWheel.m_GroundSpeed = m_MainRoot.InverseTransformDirection( AVelocity );
			
			m_DriftGaugeXSpeedCurrent += Mathf.Abs(AWheel.m_GroundSpeed.x);
			
			ACountFrame += 1f;
			
			// While m_SkidmarkTime is below m_ConstSpeedDownOnAutoSteer and a last skidmark exists
			// (not -1), only time accumulates. Otherwise effects and sound are emitted.
			if ( AWheel.m_SkidmarkTime < m_ConstSpeedDownOnAutoSteer && AWheel.m_LastSkidmark != -1 )
				AWheel.m_SkidmarkTime += Time.deltaTime;
			else
			{
				if ( m_OnDriftState )
				{
					// The effect spawns 0.3 behind the wheel along the direction of travel and 0.2
					// below it along the body's up axis.
					Vector3 AEffectPos = AWheel.m_WheelGraphic.position - AVelocityDir * 0.3f - transform.up * 0.2f;
					// Lateral speed above 15 sets the intensity; at 20 the intensity is 5, and the
					// ratio is that value divided by the maximum.
					float AIntencity = Mathf.Clamp( Mathf.Abs( AWheel.m_GroundSpeed.x ) - 15f, 0f, m_ConstSkidMarkIntencityMax );
					float ATimeRatio = AIntencity / m_ConstSkidMarkIntencityMax;
					if( IsVehicleLocal() && m_DriftEffectLeft && m_DriftEffectLeft2 )
					{
						// The first rear wheel feeds m_DriftEffectLeft and later wheels feed
						// m_DriftEffectLeft2, which also pass true as the last argument.
						ZpDriftEffect ADriftEffect = ( AIndex != 0 ? m_DriftEffectLeft2 : m_DriftEffectLeft );
						ADriftEffect.AddDriftEffect( m_CameraTarget.position, AEffectPos, AWheelHit.normal, m_Transform.forward
							, ATimeRatio, m_DriftTimeBoostLevel, AIndex != 0 );
					}
				}
				
				// 사운드
				if ( IsVehicleLocal() && ZpGameGlobals.m_ScriptSC && ZpGameGlobals.m_ScriptGM && !ZpGameGlobals.m_ScriptGM.IsPause() )
				{
					
					// Volume is (lateral speed - 5) / 25, clamped to the effect volume; 17.5 gives
					// 0.5. It is set once per rear wheel, so the last rear wheel's value stands.
					ZpGameGlobals.m_ScriptSC.SetSkidVolume(Mathf.Clamp((Mathf.Abs( AWheel.m_GroundSpeed.x ) - 5f)/25f, 0f, ZpGameGlobals.m_SoundVolmn_EFF));
				}
				
				
			} // if ( AWheel.m_SkidmarkTime < ...
			
			if ( m_OnDriftAction == false )
			{
				
				if( AWheel.m_WheelGraphic.parent )
				{
					foreach( Transform ATrans in AWheel.m_WheelGraphic.parent )
						ATrans.localPosition = new Vector3( ATrans.localPosition.x, AWheel.m_CurrentSuspention, ATrans.localPosition.z );
				}
				else
					AWheel.m_WheelGraphic.localPosition = Vector3.up * AWheel.m_CurrentSuspention;
				
				
				
			}
			
			AWheel.m_WheelGraphic.Rotate( Vector3.right * ( AWheel.m_GroundSpeed.z / AWheel.m_WheelRadius ) * Time.deltaTime * Mathf.Rad2Deg );
			AIndex ++;
		}
		
		// Averages lateral speed over the sampled wheels; four wheels summing to 20 give 5. A
		// count of zero yields 0 instead of dividing by zero.
		m_DriftGaugeXSpeedCurrent = ( ACountFrame > 0f ) ? ( m_DriftGaugeXSpeedCurrent / ( ACountFrame ) ) : 0f;
	} // UpdateWheelGraphics()
	
	public override void FixedUpdate()
	{
		// A kinematic body skips the whole physics pipeline, including the rotation realignment.
		if( m_RigidBody.isKinematic )
            return;

        m_IsGroundHitSuccess = false;
        // Local velocity is taken once, before any step changes the body, and is handed to the
        // steering step.
        m_VelocityLocal = m_Transform.InverseTransformDirection( m_RigidBody.velocity );

        // Throttle is full unless input is disabled. With no game manager, or with its test flag
        // set, throttle is always 1.
        if ( ZpGameGlobals.m_ScriptGM && !ZpGameGlobals.m_ScriptGM.m_TestDisableThrottle )
                m_CurrentThrottle = ( m_DisableThrottleInput ? 0f : 1f );
		else
			m_CurrentThrottle = 1f;


        {
            // Delta time updates before the pause check, so timing still advances while paused
            // even though every physics step is skipped.
            FixedUpdateDeltaTimeBase();

            if ( ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsPause( ) )
                return;
            // The steps run in a fixed order: speed, ground hit, wheel grounding, optional steer
            // help, steering, drift, drift action, throttle, then rotation.
            FixedUpdateSpeedBase();
            FixedUpdateGroundHitDataBase();
            FixedUpdateWheelGroundedBase();

            if ( m_OnSteerHelp )
                FixedUpdateSteerHelpBase();
			
            FixedUpdateSteeringBase( m_VelocityLocal );
            FixedUpdateDriftBase();
            FixedUpdateDriftActionBase();

            FixedUpdateThrottleBase( );
            FixedUpdateRotationBase( );

            // The velocity is stored before this step's physics solve; the next step reads it as
            // the previous velocity.
            m_PrevVelocity = m_RigidBody.velocity;

            // Keeps the current forward direction but turns the up axis to m_GroundedNormal.
            m_Transform.rotation = Quaternion.LookRotation( m_Transform.forward, m_GroundedNormal );
        }
        
    } // FixedUpdate
    
    protected override void FixedUpdateWheelGroundedBase()
	{
		// Both grounded counts are fixed at 2. So "all grounded" holds only when the vehicle has 4
		// wheels, "any grounded" is always true, and the airborne timer resets every step.
		m_NumOfGroundedRear = 2;
		m_NumOfGroundedFront = 2;
		
		m_IsWheelGroundedAll 	= ( m_NumOfGroundedFront + m_NumOfGroundedRear == m_NumOfTotalWheel );
		m_IsWheelGroundedAny 	= ( m_NumOfGroundedFront > 0 || m_NumOfGroundedRear > 0 );

		float AElapsedFromNonGroundedPrev = m_ElapsedFromNonGrounded;
		if( m_IsWheelGroundedAny == false )
			m_ElapsedFromNonGrounded += m_FixedUpdateDeltaTime;	// Can not update with Time.deltaTime on FixedUpdate
		else
			m_ElapsedFromNonGrounded = 0f;
		// The fly state is forced false here. The notify branch therefore runs only when something
		// else left it true, and in that case it sends FLY_OFF.
		bool AOnFlyPrevState = m_OnFlyState;
		
		m_OnFlyState = false;

		if( AOnFlyPrevState != m_OnFlyState )
		{
			ZpVehicleNotify.SendNotify( m_OnFlyState ? ZpVehicleEvent.Type.FLY_ON : ZpVehicleEvent.Type.FLY_OFF, m_GameObj );
			
			// Auto smoot turn when fly state has changed
			const float AMultiplyFactor = 0.25f;
			if( IsLocalSimulate() )
			{
				// Angular velocity and steer are cut to a quarter when the state changes; 2 rad/s
				// becomes 0.5.
				m_RigidBody.angularVelocity = m_RigidBody.angularVelocity * AMultiplyFactor;
				m_CurrentSteer = m_CurrentSteer * AMultiplyFactor;
			}
			if( m_OnFlyState == false )
			{
				// The airborne time was captured before the reset above. A landing after more than
				// 0.5 s in the air sends a drop collision.
				if( AElapsedFromNonGroundedPrev > 0.5f )
					ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.COLLIDE, m_GameObj, ( int )CollisionEvent.C_DROP1 );
			}
			else
				m_TrickFlyStartTime = Time.realtimeSinceStartup;
		}
	} // WheelGroundedInfo()
	
	//////////////////////////////////////////////////////////////////////////////////////////////////////////	
	protected override void SetupStructure()
	{
		// for Camera
		GameObject ANewObject = new GameObject( m_NameCameraTarget );
		// A camera target child is placed at the configured local offset with no rotation.
		ANewObject.transform.parent = transform;
		ANewObject.transform.localPosition = m_LocalPosCameraTarget;
		ANewObject.transform.localRotation = Quaternion.identity;
		m_CameraTarget = ANewObject.transform;
		
		// for Mass Sentering
		ANewObject = new GameObject( m_NameCenterOfMass );
		// This helper's local position becomes the rigidbody center of mass in Start.
		ANewObject.transform.parent = transform;
		ANewObject.transform.localPosition = m_LocalPosCenterOfMass;
		m_CenterOfMass = ANewObject.transform;
		
		// for Wheel Rotating
		GameObject AObject = ZpUtility.FindGameObjectByNameRecursive( gameObject, m_ArrayNameFrontDisk[ 0 ] );
		GameObject BObject = ZpUtility.FindGameObjectByNameRecursive( gameObject, m_ArrayNameFrontDisk[ 1 ] );
		
		GameObject CObject = ZpUtility.FindGameObjectByNameRecursive( gameObject, m_ArrayNameRearDisk[ 0 ] );
		GameObject DObject = ZpUtility.FindGameObjectByNameRecursive( gameObject, m_ArrayNameRearDisk[ 1 ] );
		
		// If any of the four disk nodes is missing, an error is logged and the wheel transform
		// arrays are left as they were.
		if( ! AObject || ! BObject || ! CObject || ! DObject )
		{
			ZpLog.Error( ZpLog.E_Category.None, "Can not find disk break node for wheel set up...", gameObject );
		}
		else
		{
			m_ArrayFWheelTransform = new Transform[ 2 ];
			m_ArrayFWheelTransform[ 0 ] = AObject.transform;
			m_ArrayFWheelTransform[ 1 ] = BObject.transform;
			
			m_ArrayRWheelTransform = new Transform[ 2 ];
			m_ArrayRWheelTransform[ 0 ] = CObject.transform;
			m_ArrayRWheelTransform[ 1 ] = DObject.transform;
		}
		
		// KeyRoot
		GameObject AKeyRoot = ZpUtility.FindGameObjectByNameRecursive( gameObject, m_NameMainRoot );
		// When no main root exists, a new one is created under this object, and the child named
		// "KeyRoot" is moved beneath it. That path needs such a child to exist.
		if( AKeyRoot != null )
		{
			m_MainRoot = AKeyRoot.transform;
		}
		else
		{
			GameObject ARootObject = ZpUtility.FindGameObjectByNameRecursive( gameObject, "KeyRoot" );
			
			m_MainRoot = new GameObject( m_NameMainRoot ).transform;
			m_MainRoot.parent = gameObject.transform;
			ARootObject.transform.parent = m_MainRoot.transform;
		}
		
		// for Body Rolling, Squab Angle, Stiffness
        GameObject ABodyRoot = ZpUtility.FindGameObjectByNameRecursive( gameObject, m_NameBodyRoot );
        if ( ABodyRoot != null )
            m_BodyRoot = ABodyRoot.transform;
		
		// for Collider, Rigidbody
		{
			m_ObjectCollider = ZpUtility.FindGameObjectByNameRecursive( gameObject, m_NameCollision );
			if ( m_ObjectCollider != null )
			{
				m_ColliderBody = m_ObjectCollider.GetComponent< Collider >();
				// With no collider on the collision object, a BoxCollider with fixed center and
				// size is added. Either way, the collider gets the vehicle physics material and
				// the vehicle layer.
				if ( ! m_ColliderBody )
				{
					BoxCollider ABoxCollider = m_ObjectCollider.AddComponent< BoxCollider >();
					ABoxCollider.center = new Vector3( 0, 0.5263f, 0.03016f );
					ABoxCollider.size = new Vector3( 1.09938f, 0.6964f, 1.89f );
					
					m_ColliderBody = ABoxCollider;
				}
				m_ColliderBody.material = ZpUtility.FactoryPhysicsMaterial.CreatePMaterialVehicle();
				m_ObjectCollider.layer = ZpGameGlobals.m_LayerVehicle;
			}
			
			m_RigidBody = m_GameObj.GetComponent< Rigidbody >();
			if ( ! m_RigidBody )
			{
				m_RigidBody = m_GameObj.AddComponent< Rigidbody >();
			}
			
			m_RigidBody.mass = m_RigidBodyMass;
			m_RigidBody.drag = 0f;
			m_RigidBody.angularDrag = 0.1f;
			m_RigidBody.useGravity = true;
			// Continuous dynamic collision is used only for the locally simulated vehicle; other
			// vehicles use discrete collision.
			m_RigidBody.collisionDetectionMode =  ( IsLocalSimulate() ) 
				? CollisionDetectionMode.ContinuousDynamic : CollisionDetectionMode.Discrete; 
			m_RigidBody.centerOfMass = new Vector3( 0f, 0.18f, 0.1f );
			// Vertical position is locked by a rigidbody constraint.
			m_RigidBody.constraints = RigidbodyConstraints.FreezePositionY;

			// A ConstantForce is added on every call, so calling this twice leaves two.
			m_GameObj.AddComponent< ConstantForce >( );
		}
		
		// HandleSet Up
		GameObject AHandleSet = ZpUtility.FindGameObjectByNameRecursive( gameObject, m_NameHandle);
		
		if( AHandleSet != null )
		{
			m_Handle = AHandleSet.transform;
			
			// A FrontSuspention child takes the handle's world pose and is parented to the handle.
			GameObject ASuspention = new GameObject( "FrontSuspention" );
			ASuspention.transform.position = m_Handle.position;
			ASuspention.transform.rotation = m_Handle.rotation;
			ASuspention.transform.parent = m_Handle;
			m_FrontSuspention = ASuspention.transform;
		}
	} // SetupStructure()
	
	//////////////////////////////////////////////////////////////////////////////////////////////////////////
	// Public Method
	public void ToolOnInitialGaugeComplete( float InGaugeValue )
	{
		// Sets the gauge directly and recomputes its level, which the next gauge boost reads.
		m_DriftGaugeAccum = InGaugeValue;
		CalcDriftGaugeLevel();
	}

    public void ToolFireGaugeBooster()
    {
        // Stopping by name before starting restarts the boost; StopCoroutine by name only affects
        // coroutines started by that same name.
        StopCoroutine( "CoroutineToolActivateGaugeBooster" );
		StartCoroutine( "CoroutineToolActivateGaugeBooster" );
    }

    /// <summary>
    /// The only yield is yield break, so the whole body runs at once inside StartCoroutine.
    /// BOOST_START is sent and the current speed-up cancelled even when the level turns out
    /// invalid.
    /// </summary>
    IEnumerator CoroutineToolActivateGaugeBooster()
    {

        ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.BOOST_START, m_GameObj );
		CancelSpeedUp( true, 0, 0 );
		float SpeedIncrease = 0f;
		float BoostDuration;
		
		// 지속 시간에 Skill 추가치
		
		if( m_DriftGaugeLevel == 1 )
		{
			BoostDuration = m_DriftGaugeBoostDuration1L;
			m_DriftGaugeAccum -= m_DriftGaugeLimit0_1;
			SpeedIncrease = m_DriftGaugeBoostSpeed1L;
			
			if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
			{
				ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.FIRST_NITRO_USE_COUNT, null);	
			}
		}
		else if( m_DriftGaugeLevel == 2 )
		{
			BoostDuration = m_DriftGaugeBoostDuration2L;
			SpeedIncrease = m_DriftGaugeBoostSpeed2L;
			m_DriftGaugeAccum -= m_DriftGaugeLimit1_2;
			if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
			{
				ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.SECOND_NITRO_USE_COUNT, null);	
			}
		}
		else if( m_DriftGaugeLevel == 3 )
		{
			BoostDuration = m_DriftGaugeBoostDuration3L;
			SpeedIncrease = m_DriftGaugeBoostSpeed3L;
			m_DriftGaugeAccum -= m_DriftGaugeLimit2_3;
			if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
			{
				ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.THIRD_NITRO_USE_COUNT, null);	
			}
		}
		else
		{
			SpeedIncrease = 0f;
			// Any other level ends the boost after the notify and cancel above.
			yield break;
		}
		// The skill adds its maximum times its ratio; a maximum of 2 s at ratio 0.5 adds 1 s.
		BoostDuration += m_SkillBoosterDurationAddMAX * m_SkillBoosterDurationAddRatio;
        ZpTriggerSpeedUp.Parameter Param = ZpTriggerSpeedUp.CreateSpeedUpParameter( ZpUtility.ConvertKMPerHourToMetersPerSecond( SpeedIncrease ),
 			ZpUtility.ConvertKMPerHourToMetersPerSecond(70f), BoostDuration, Vector3.zero, ZpVehicleBase.BOOST.GAUGE, m_DriftGaugeLevel );
		
		// Levels 2 and 3 both record 3 as the activated level; level 1 stays 1.
		m_DriftGaugeAcitvatLevel = m_DriftGaugeLevel > 1 ? 3 : m_DriftGaugeLevel;

		CancelSpeedUp( true, 0, 0 );

		// The speed-up is run by the named CommandSpeedUp coroutine, with the earlier one
		// cancelled just before.
		StartCoroutine("CommandSpeedUp", Param);
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void ToolOnDriftRightPress( bool IsPressed )
	{
		// Only the local vehicle reacts, and only to a press, not a release.
		if ( IsVehicleLocal() == false ) return;
		
		if ( IsPressed )
		{
			// A press while drifting with no drift action running ends the drift. A press when
			// idle and drifts are allowed starts one after stopping any pending drift-out
			// coroutine. A press during drift-out returns straight to NONE.
			if ( m_OnDriftAction == false && m_DriftTransition == ZpVehicleBase.DRIFT_STATE.DRIFT_IN )
				ToolDriftOut();
			else if ( m_DriftTransition == ZpVehicleBase.DRIFT_STATE.NONE && m_DriftAutoState == ZpVehicleBase.DRIFT_AUTO_STATE.CAPABLE )
			{				
				StopCoroutine("CoroutineDriftOut");
				StopCoroutine("ToolCoroutineDriftOut");
				DriftStart();				
			}
			else if( m_DriftTransition == ZpVehicleBase.DRIFT_STATE.DRIFT_OUT )
				m_DriftTransition = ZpVehicleBase.DRIFT_STATE.NONE;
		}
	} // OnDriftRightPress()

	protected void ToolDriftOut( )
	{
		// Local career games count each drift boost, plus one counter per boost level from 1 to 3.
		if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
		{
			ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.DRIFTBOOST_COUNT, false);
			switch (m_DriftTimeBoostLevel)
			{
			case 1:
				ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.FIRST_DRIFTBOOST_COUNT, null);
				break;
			case 2:
				ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.SECOND_DRIFTBOOST_COUNT, null);
				break;
			case 3:
				ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.THIRD_DRIFTBOOST_COUNT, null);
				break;
			}
		}

			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.DRIFT_OFF, m_GameObj);
   
			// Drift-out starts the return animation of the drift action and the body graphic
			// toward angle 0.
			m_DriftTransition = ZpVehicleBase.DRIFT_STATE.DRIFT_OUT;
			m_ElapsedDriftAfterTime = 0f;
			
			m_OnDriftAction = true;
			m_DriftActionElapsed = 0f;
			m_DriftActionStartAngle = m_DriftActionCurrentAngle;
			m_DriftActionTargetAngle = 0f;
			m_BodyGraphicStartAngle = m_BodyGraphicCurrentAngle;
			m_BodyGraphicTargetAngle = 0f;
			
			m_DriftActionTimeSpeed = m_DriftActionTimeSpeed_OUT;
			
			StopCoroutine( "ToolCoroutineDriftOut" );
			// The transition finishes after m_ConstInverseSteerStart seconds; restarting by name
			// drops any earlier pending drift-out.
			StartCoroutine( "ToolCoroutineDriftOut", m_ConstInverseSteerStart );
		
		m_fRotatedAngleWhenDrifting = 0.0f;
	}	
	
	protected IEnumerator ToolCoroutineDriftOut( float InDelay )
	{
		yield return new WaitForSeconds( InDelay );
		// This sets NONE even if a press already did so during the wait.
		m_DriftTransition = ZpVehicleBase.DRIFT_STATE.NONE;
		
		if( m_DriftTimeBoostLevel > 0 )
		{
			if ( IsLocalSimulate() )
				ZpEventListener.Broadcast( "OnIInstantBoostSuccess", m_DriftTimeBoostLevel);
				
			// Boost level 1 uses the L0 values, level 2 the L1 values, and any other positive
			// level the L2 values.
			float ABoostDuration = m_DriftTimeBoostLevel == 1 ? m_DriftInstantBoostDuration_L0
				: m_DriftTimeBoostLevel == 2 ? m_DriftInstantBoostDuration_L1
				: m_DriftInstantBoostDuration_L2;
			float AAccelKPH = m_DriftTimeBoostLevel == 1 ? m_DriftInstantBoostAccelKPH_L0
				: m_DriftTimeBoostLevel == 2 ? m_DriftInstantBoostAccelKPH_L1
				: m_DriftInstantBoostAccelKPH_L2;
			float ASpeedUpKPH = m_DriftTimeBoostLevel == 1 ? m_DriftInstantBoostSpeedUpKPH_L0
				: m_DriftTimeBoostLevel == 2 ? m_DriftInstantBoostSpeedUpKPH_L1
				: m_DriftInstantBoostSpeedUpKPH_L2;
			// The instant boost applies only if the drift action animation has finished by the
			// time the delay ends. The level and steer are reset either way.
			if ( m_OnDriftAction == false )
			{
				CancelSpeedUp( true, 0, 0 );
				ABoostDuration = SetSpeedPartsProperty( PARTS_FUNC.DRIFTBOOSTER_MASTER, ABoostDuration );
				ZpTriggerSpeedUp.Parameter Param = ZpTriggerSpeedUp.CreateSpeedUpParameter( ZpUtility.ConvertKMPerHourToMetersPerSecond( ASpeedUpKPH ),
                    ZpUtility.ConvertKMPerHourToMetersPerSecond(AAccelKPH), ABoostDuration, Vector3.zero,ZpVehicleBase.BOOST.DRIFT, m_DriftTimeBoostLevel);
				StartCoroutine("CommandSpeedUp",Param);
			}
			
			m_DriftTimeBoostLevel = 0;
			m_ElapsedDriftControlTime = 0f;
			m_CurrentSteer = 0f;
			if ( ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.NeedDriftSystem() )
				ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.DRIFT_EXCELLENT, gameObject );
		}
		else
		{
			if ( ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.NeedDriftSystem() )
				ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.DRIFT_EXCELLENT_FAIL, gameObject );
		}

		
		////////// PROPERTY: State
		m_DriftGaugeAccum += m_DriftGaugeAccumTemp;

		// The drift's temporary gauge is banked and capped at m_DriftGaugeMastery; for example 90
		// + 20 with a cap of 100 gives 100.
		if ( m_DriftGaugeAccum > m_DriftGaugeMastery )
			m_DriftGaugeAccum = m_DriftGaugeMastery;
		m_DriftXAccumDistance = 0f;	
		StopCoroutine( "CoroutineGaugeGetOndrift" );
		StartCoroutine( "CoroutineGaugeGetOndrift" );
	}
	
	// Item의 이벤트를 처리하는 함수이므로, 부를 쪽에서 Activation시간 이후 RacingItem을 null처리해주어야 한다
	public void ToolUseItem( BMItemType InType, bool InOut = false )
	{
		// Item types with no matching race item are ignored.
		ZpItemBase AItem = GetRaceItemType( InType );
		if ( AItem == null ) return;
		
		switch( InType )
		{
		case BMItemType.MISSILE:
			{
				ZpItemMissile AItemMissile = AItem as ZpItemMissile;
				ZpPatternMissile.Launch( AItemMissile.m_PrefabMissile, transform.position, transform.rotation, this, gameObject, null, this, 0.0f );
			} break;
		case BMItemType.HAMMER:
			{
				ZpItemHammer AItemHammer = AItem as ZpItemHammer;
				
				// The tool's upgrade test flag picks the upgraded prefab or pattern in most cases
				// below.
				if ( GlobalsPlayTool.m_ScriptTool && GlobalsPlayTool.m_ScriptTool.m_TestUpgradeItem )
				{	
					ZpPatternHammerUpgrade.Throw( AItemHammer.m_PrefabHammerUpgrade, null, this, this, 0.0f );
				} else {
					ZpPatternHammer.Throw( AItemHammer.m_PrefabHammer, null, this, this, 0.0f );
				}
			} break;
		case BMItemType.TURTLE:
			{
				ZpItemTurtle AItemTurtle = AItem as ZpItemTurtle;
				AItemTurtle.ExecuteByNetwork( this, this, 
					GlobalsPlayTool.m_ScriptTool.m_TestUpgradeItem, m_PartFunction.GetPartsFunctionValue( PARTS_FUNC.TURTLE_MASTER, 0.0f ) );
			}break;
		case BMItemType.ICEBALL:
			{
				if ( GlobalsPlayTool.m_ScriptTool && GlobalsPlayTool.m_ScriptTool.m_TestUpgradeItem )
					ZpPatternIceCube.Spawn( ZpItemIceBall.ms_ItemDefault.m_PrefabIceCube,
						m_Transform.position, m_Transform.rotation, m_RigidBody.velocity.normalized * ZpUtility.ConvertKMPerHourToMetersPerSecond( ZpItemIceBall.m_IceCubeSpeedPerHour ),
						this, ZpItemIceBall.m_CapturedTimeIceCube, 0.0f );
				else
					ZpPatternIcePoly.Spawn( ZpItemIceBall.ms_ItemDefault.m_PrefabIcePoly,
						transform.position, m_Transform.rotation, m_RigidBody.velocity.normalized * ZpUtility.ConvertKMPerHourToMetersPerSecond( 30f ),
						this, ZpItemIceBall.m_CapturedTimeIcePoly );
			}break;
		// Banana does nothing here.
		case BMItemType.BANANA:
			{
			}break;
		case BMItemType.THUNDER:
			{
				ZpItemThunder AItemThunder = AItem as ZpItemThunder;
				if ( GlobalsPlayTool.m_ScriptTool && GlobalsPlayTool.m_ScriptTool.m_TestUpgradeItem )
					ZpPatternThunderUpgrade.Spawn( AItemThunder.m_PrefabThunderUpgrade, this, this, ZpItemThunder.m_ThunderTimeUpgade, 0.0f );
				else
					ZpPatternThunder.Spawn( AItemThunder.m_PrefabThunder, this, this, ZpItemThunder.m_ThunderTime, 0.0f );
			}break;
		case BMItemType.GUARD:
			{
				ZpItemGuard AItemGuard = AItem as ZpItemGuard;
				
				if ( GlobalsPlayTool.m_ScriptTool && GlobalsPlayTool.m_ScriptTool.m_TestUpgradeItem )
					ZpPatternGuardSphere.Spawn( AItemGuard.m_PrefabGuardSphereUpgrade, this, 4f, 1, false );
				else
					ZpPatternGuardSphere.Spawn( AItemGuard.m_PrefabGuardSphere, this, 4f, 1, false );
			}break;
		case BMItemType.WARP:
			{
				ZpItemWarp AItemWarp = AItem as ZpItemWarp;
				// The warp target is 100 units ahead along world Z, not along the vehicle's
				// facing.
				Vector3 AWarpTargetPosition = new Vector3( m_Transform.position.x, m_Transform.position.y, m_Transform.position.z + 100.0f );
				
				// InOut chooses between spawning the entry gate and the exit gate.
				if ( InOut )
				{
					if ( GlobalsPlayTool.m_ScriptTool && GlobalsPlayTool.m_ScriptTool.m_TestUpgradeItem )
						ZpPatternWarpGateIn.Spawn( AItemWarp.m_PrefabWarpUpgradeIn, this,
							AWarpTargetPosition, m_Transform.rotation, AWarpTargetPosition, m_Transform.rotation,
							1.0f, 2.0f, true );
					else
						ZpPatternWarpGateIn.Spawn( AItemWarp.m_PrefabWarpIn, this,
							AWarpTargetPosition, m_Transform.rotation, AWarpTargetPosition, m_Transform.rotation,
							1.0f, 2.0f, false );
				}
				else
				{
					if ( GlobalsPlayTool.m_ScriptTool && GlobalsPlayTool.m_ScriptTool.m_TestUpgradeItem )
						ZpPatternWarpGateOut.Spawn( AItemWarp.m_PrefabWarpUpgradeOut, this,
							AWarpTargetPosition, m_Transform.rotation, 2.0f );
					else
						ZpPatternWarpGateOut.Spawn( AItemWarp.m_PrefabWarpOut, this,
							AWarpTargetPosition, m_Transform.rotation, 2.0f );
				}
			}break;
		case BMItemType.BALLON:
			{
				ZpItemBallon AItemBallon = AItem as ZpItemBallon;
				
				bool[] AArrayEnable = { true };
				ZpPatternBallon.Spawn( AItemBallon.m_PrefabBallon, this, AItemBallon.m_BallonDuration, ZpItemBallon.m_BallonPercent, false, AArrayEnable );
			}break;
		case BMItemType.MAGNETIC_FIELD:
			{
				ZpItemMagneticField AItemMagneticField = AItem as ZpItemMagneticField;
				
				if ( GlobalsPlayTool.m_ScriptTool && GlobalsPlayTool.m_ScriptTool.m_TestUpgradeItem )
				{
					// InOut false spawns the field; InOut true spawns the hit effect with the slow
					// time.
					if ( InOut == false )
						ZpPatternMagneticField.Spawn( AItemMagneticField.m_PrefabMagneticField, this, true, 0.0f ); 
				}
				else
				{
					if ( InOut == false )
						ZpPatternMagneticField.Spawn( AItemMagneticField.m_PrefabMagneticField, this, false, 0.0f ); 
				}
				
				if ( InOut )
					ZpPatternMagnetic.Spawn( ZpItemMagneticField.m_PrefabMagneticHit, this, ZpItemMagneticField.m_SlowTime );
			}break;
		case BMItemType.PAINT:
			{
				// A second paint is ignored while a paint effect is active.
				if ( m_OnItemEffectPaint )
					return;
				ZpItemPaint AItemPaint = (ZpItemPaint) AItem;
				if( GlobalsPlayTool.m_ScriptTool && GlobalsPlayTool.m_ScriptTool.m_TestUpgradeItem )
				{
					ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT_UPGRADE, m_GameObj );
					StartCoroutine("CoroutineFlagItemPaint", AItemPaint.m_PaintTimeUpgrade);
				}
				else
				{
					ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT, m_GameObj );
					StartCoroutine("CoroutineFlagItemPaint", AItemPaint.m_PaintTime);
				}
			}break;
		}
	} // UseItem()
	

	public void	ToolAddRaceingItemDelayed( BMItemType InType )
	{
		// Nothing is added when no item pool exists. ToolAddRacingItem called directly does not
		// check this.
		if( ! ZpGameGlobals.m_ScriptItemPool )
			return;
		StartCoroutine("CoroutineToolAddRacingItemDelayed", InType );
	}
	
	/// <summary>
	/// Nothing is yielded before the add, so it runs immediately inside StartCoroutine.
	/// </summary>
	protected IEnumerator CoroutineToolAddRacingItemDelayed( BMItemType InType )
	{
		ToolAddRacingItem( InType );
		yield break;
	}
	
	public void ToolAddRacingItem( BMItemType InType )
	{
		// Stays -1 unless RacingItemAdd reports a parts achievement, and the value is broadcast
		// with the item type.
		int Part_Achievement = -1;
		ZpItemBase AItemBase = ZpGameGlobals.m_ScriptItemPool.Create( InType , this );			
		RacingItemAdd ( AItemBase, out Part_Achievement );
		
		ZpEventListener.Broadcast( "ON_EVENT_ITEM_GET_PARTS_FUNCTION", InType, this, Part_Achievement );
	}
	
	public void ToolOffWindEffect()
    {
        // The wind effect is optional; without a ZpVehicleEffect component these calls do nothing.
        ZpVehicleEffect AVehicleEffect = GetComponent<ZpVehicleEffect>();
        if (AVehicleEffect)
            AVehicleEffect.OffWindEffect();
    }

    public void ToolOnWindEffect(int WindNum)
    {
        ZpVehicleEffect AVehicleEffect = GetComponent<ZpVehicleEffect>();
        if (AVehicleEffect)
            AVehicleEffect.OnWindEffect(WindNum);
    }
	//////////////////////////////////////////////////////////////////////////////////////////////////////////
}
