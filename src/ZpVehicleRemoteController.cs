/*
 * Drives one car through a ZpVehicleBase subclass in one of three modes picked by player type: AI,
 * local touch input, or remote/ghost replay. Start, Update and FixedUpdate each dispatch to the
 * matching branch, and the Change* methods switch modes at runtime by stopping and restarting
 * coroutines. The AI runs a coroutine state machine whose NORMAL loop rebuilds obstacles, a
 * look-ahead target, detour points and path angle data each cycle. FixedUpdateAI then steers
 * toward a point along that path with a PID controller, so the path lists and target positions are
 * shared between the coroutine and the fixed step. Local control reads touch bits set by
 * event-listener callbacks registered in Awake, while the remote branch only turns state changes
 * into UI notifications and a small drift hop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("BM-Script/ZpVehicleLocal")]
public class ZpVehicleRemoteController : ZpVehicleBase
{
	#region AI_PARAMETERS
	/// <summary>
	/// Serves two purposes: the cap on detour passes in GenerateDrivePath, and the number of
	/// waypoint samples taken in AnalysisDriveWayPoint.
	/// </summary>
	private const int WAYPOINT_CHECK_ANALYSIS_NUMBER = 10;
	private const int WAYPOINT_CHECK_ANALYSIS_NUMBER_DRIFT = 2;
	/// <summary>
	/// Used as a count: AnalysisDriveWayPoint reads the accumulated angle at index 3, which covers
	/// the first four samples (up to 60 m ahead at 15 m spacing).
	/// </summary>
	private const int WAYPOINT_CHECK_ANALYSIS_NUMBER_NEAR = 4;
	/// <summary>
	/// Spacing between the samples in AnalysisDriveWayPoint, so 10 samples reach from 15 m to 150 m
	/// ahead.
	/// </summary>
	private const float WAYPOINT_CHECK_ANALYSIS_DISTANCE = 15.0f;
	private const float PATH_CHECK_ANALYSIS_DISTANCE_NEAR = 25.0f;
	private const float MINIMUM_DRIFT_TRIGGER_ANGLE = 55.0f;
	/// <summary>
	/// In UpdateObstacleList, a vehicle closer than 3 m triggers a brake only after
	/// m_AICurrentRecord has passed this many seconds.
	/// </summary>
	private const float NO_STEER_DURATION_FROM_START = 3.0f;
	private const float START_PEROID = 3.0f;
	/// <summary>
	/// Lerp factor per fixed step in CoroutineSteerHelpON; at a 0.02 s step the factor is 0.7, so
	/// about 70% of the steer is removed each step.
	/// </summary>
	private const float m_ConstSteerToZeroRatio = 35.0f;

	/// <summary>
	/// NextState looks up a private instance method named after the value plus "_STATE", so any
	/// state it is used with needs such a coroutine. UpdateUseItem tests m_AIState &gt;= GOAL, so
	/// GOAL and DISABLE must stay the last values.
	/// </summary>
	private enum StateAI
	{
		READY,
		NORMAL,
		DRIFT_IN,
		DRIFT_COUNT,
		GOAL,
		DISABLE,
	}

	private StateAI m_AIState = StateAI.READY;
	/// <summary>
	/// Created in StartAI with coefficients 5, 0, 0 and handed to ZpUtility.ApplyPIDSteering in
	/// UpdateSteer.
	/// </summary>
	private ZpPIDController m_AIPIDSteering;
	/// <summary>
	/// Far look-ahead point on the chosen waypoint set, snapped to the road and flattened to the
	/// car's local horizontal plane. It is the last point of m_ListAIPath and the fallback result
	/// of CalculateSteerTarget.
	/// </summary>
	private Vector3 m_AIDriveTargetPos = new Vector3();
	/// <summary>
	/// The point m_AISteerTargetOffset metres along the current path. It is recomputed every fixed
	/// step while PID steering runs.
	/// </summary>
	private Vector3 m_AISteerTargetPos = new Vector3();

	/// <summary>
	/// Rebuilt each NORMAL cycle. It starts with the drive target as its only point, and detour
	/// points are inserted in front of it.
	/// </summary>
	private List< Path > m_ListAIPath = new List< Path >();
	/// <summary>
	/// Refilled each NORMAL cycle and sorted nearest-first by m_Distance before detour generation.
	/// </summary>
	private List< ZpObstacle > m_ListAIObstacle = new List< ZpObstacle >();

	/// <summary>
	/// One point on the AI path. GeneratePathData fills in the signed turn angle at the point
	/// (degrees, folded to at most 90), the running angle sum, the length to the next point, and
	/// the distance along the path from the car. m_Type holds the obstacle kind for detour points.
	/// </summary>
	private class Path
	{
		public Vector3 m_Point;
		public float m_Angle;
		public float m_AngleAccumulate;
		public float m_DistanceToNext;
		public float m_DistanceAccumulate;
		public ZpObstacle.Type m_Type;

		public Path( Vector3 InPoint )
		{
			m_Point = InPoint;
		}

		public Path( Vector3 InPoint, ZpObstacle.Type InType )
		{
			m_Point = InPoint;
			m_Type = InType;
		}
	}

	public class DistanceComparer : IComparer< ZpObstacle >
	{
		/// <summary>
		/// Sorts ascending by m_Distance. It returns 1 whenever x is not strictly closer, ties
		/// included.
		/// </summary>
		public int Compare( ZpObstacle _obstacleX, ZpObstacle _obstacleY )
		{
			return ( _obstacleX.m_Distance < _obstacleY.m_Distance ) ? -1 : 1;
		}
	}

	/// <summary>
	/// Hands out the field itself, which NORMAL_STATE clears and refills every cycle.
	/// </summary>
	public System.Collections.Generic.List< ZpObstacle > GetObstacleList
	{
		get
		{
			return m_ListAIObstacle;
		}
	}

	public bool m_IsAIDrawDebugInfo = true;

	public float m_AIStartBoosterPercent = .5f;
	public float m_AIOptimalCoursePercent = .25f;
	public float m_AIDriftAutoPercent = .8f;
	public float m_AIUpgradeItemGainPercent = .2f;
	public float m_AIEvadeObtaclePercent = .5f;
	public float m_AIStartBoosterSpeedupKPS;
	public float m_AIStartBoosterDurationMIN = .75f;
	public float m_AIStartBoosterDurationMAX = 1.5f;
	public float m_AIWayPointCanChangeTime = 5.0f;
	public float m_AICanInstantBoostTime = 1.0f;
	public float m_AISpeedUp1PercentMeterForTop = 30.0f;
	public float m_AIDriftGaugeValuePerDrift = .333f;
	public float m_AISpeedUpPercentForTopMax = 20.0f;

	public float m_AISightDistance = 175.0f;
	public float m_AIDriveOffsetDefault = 15.0f;
	public float m_AIDriveOffsetOnObstacle = 75.0f;
	/// <summary>
	/// Distance along the path to the steering target. ChangeAutoAI sets it to 4 and ChangeLocal
	/// sets it to 7.
	/// </summary>
	public float m_AISteerTargetOffset = m_ConstSkidMarkIntencityMax;

	public float m_AIDriftExitAngle = 15.0f;
	public float m_AIDriftCoolTime = 3.0f;
	public float m_AIDriftActiveSpeedPerDefaultMax = .95f;
	public float m_AIVehicleLockedTime = 5.0f;
	public float m_AIDefaultMaxSpeedPerHour = 130.0f;
	public float m_AIDefaultMinSpeedPerHour = 120.0f;
	public float m_AILastBoostTime;
	public float m_AIBoostCoolTime = 30.0f;
	public float m_AIForceDriftOutRatio = .75f;

	public bool m_IsAIFirstStart = true;
	public bool m_IsAITutorialMode;

	public float m_AIItemGiveupPercent = .333f;

	/// <summary>
	/// Used only in tutorial mode by UpdatePhase. If this car trails the local vehicle by more than
	/// 10 m (a difference below -10), its top speed is raised. If it leads by more than
	/// m_AIPhaseDownDistance, its top speed is lowered.
	/// </summary>
	public float m_AIPhaseUplDistance = -10.0f;
	public float m_AIPhaseDownDistance = 150.0f;
	public float m_AIMaxSpeedUpRatio = 1.35f;
	public float m_AIMaxSpeedDownRatio = .75f;
	public float m_AIMaxSpeedRatio = 1.1f;

	/// <summary>
	/// In tutorial mode, inside this distance to the goal, the AI is slowed by UpdatePhase and may
	/// discard items in UpdateUseItem.
	/// </summary>
	public float m_AIGiveupDistanceOnTutorial = 300.0f;

	/// <summary>
	/// Compared against a random 0..99 value, so 50 succeeds for draws 0..49, about half the time.
	/// </summary>
	public float m_AIExcellentStartPercent = 50.0f;
	/// <summary>
	/// Seconds of non-drift driving needed to fill m_DriftGaugeAccum from 0 to 1 in
	/// UpdateAIIncreaseGaugeOnDrifting.
	/// </summary>
	public float m_AIIncreaseGaugeOnDrive = 60.0f;

	/// <summary>
	/// Lower bound on the vehicle look-around radius in UpdateObstacleList. One tenth of it, in
	/// seconds, is the look-ahead time.
	/// </summary>
	public float m_AIMinSightDistance = 1.0f;
	/// <summary>
	/// 0 keeps the random or nearest waypoint set. 1..6 forces that set through SettingAIWayPoint,
	/// and 7 or more is stored back as 6.
	/// </summary>
	public int m_AIWPointSet;

	[HideInInspector] public int m_AICurrentLap;
	[HideInInspector] public float m_AICurrentRecord;

	/// <summary>
	/// True while CoroutineBreak holds throttle at -1; NORMAL_STATE does not force full throttle
	/// during that time.
	/// </summary>
	private bool m_OnBreak;
	/// <summary>
	/// Set after the first complete NORMAL cycle. FixedUpdateAI waits for it so PID steering never
	/// runs before the path has been built.
	/// </summary>
	private bool m_IsFirstUpdateNormal;
	private bool m_IsFixSteer;
	/// <summary>
	/// Blocks CheckSteerHelp from re-running while CoroutineAISteerHelp's 0.5 s wait is pending.
	/// </summary>
	private bool m_IsCurrentSteerHelp;
	/// <summary>
	/// Segment number at the last waypoint-set decision. ChangeWaypointSet acts only when the
	/// segment changes.
	/// </summary>
	private int m_AISegmentNumberPREV;
	/// <summary>
	/// Detour radius basis. CheckDriveTargetArround treats obstacles within one fifth of this as
	/// lying on the target.
	/// </summary>
	private float m_AICurrentDriveLineOffset = 40.0f;
	private float m_AIMinRotationAngleDefault;
	private float m_AIMaxRotationAngleDefault;
	/// <summary>
	/// Accumulated signed turn across all 10 waypoint samples. m_AIWayPointNeerAngleChange below
	/// covers only the first four.
	/// </summary>
	private float m_AIWayPointTotalAngleChange;
	private float m_AIWayPointNeerAngleChange;
	/// <summary>
	/// Time of the last drift end or declined drift chance. OnDriftAutoState_CAPABLE needs
	/// m_AICanInstantBoostTime to pass after it.
	/// </summary>
	private float m_AILastDriftEndTime;
	/// <summary>
	/// Realtime before which ChangeWaypointSet does nothing.
	/// </summary>
	private float m_AIWPointChangeTime;
	private ZpWayPointManager.SET m_AIWPointCurrentSet;
	private ZpTrackObjectPool m_TrackObjectPool;
	/// <summary>
	/// Latest lap the network confirmed for this AI slot.
	/// </summary>
	private int m_ReveiveLap;

	#endregion

	#region UPDATE_FRAME

	#region INIT
	public override void Start()
	{
		// Base setup runs first so the branch-specific start sees initialised base fields. Player
		// type can change later through the Change* methods.
		base.Start();

		if ( IsPlayerTypeAI() == true )
		{
			StartAI();
		}
		else if ( IsPlayerTypeLocal() == true )
		{
			StartLocal();
		}
		else
		{
			StartRemote();
		}
	}

	public void StartRemote()
	{
		// SetUpGhost returns at once unless the player type is GHOST, so ordinary remote cars get
		// no extra setup.
		SetUpGhost();
	}

	public void StartAI()
	{
		// A new controller is created on every StartAI call, including the ones reached through
		// ChangeAI and ChangeAutoAI.
		m_AIPIDSteering = new ZpPIDController();
		m_AIPIDSteering.SetCoeff( 5.0f, 0.0f, 0.0f );
		m_CurrentMaxSpeedPerHour = m_MaxSpeedPerHourDefault;
		// Stores the starting rotation limits.
		m_AIMaxRotationAngleDefault = m_MaxRotationAngle;
		m_AIMinRotationAngleDefault = m_MinRotationAngle;
		// Integer Range excludes the upper bound, so this picks sets 0..5. READY_STATE later
		// replaces the choice with the set whose first waypoint is nearest.
		m_AIWPointCurrentSet = ( ZpWayPointManager.SET )UnityEngine.Random.Range( 0, 6 );
		// With the test flag set the state machine never starts, so the AI car stays idle.
		if ( ZpGameGlobals.m_ScriptGM.m_TestDisableThrottle == false )
		{
			SetNextState( StateAI.READY );
			NextState();
		}
	}

	public	void	StartLocal()
	{
		// Local play starts with every touch bit cleared and input, steering and throttle
		// disabled. The max-speed UI watcher starts here.
		m_TouchState.SetAll( false );

		EnableInputAll( false );
		EnableSteer( false );
		EnableThrottle( false );

		StartCoroutine( "CoroutineMaxSpeedMessage" );
	}

	/// <summary>
	/// Hands a car to the AI, possibly mid-race. When the game is already on, m_IsAIFirstStart is
	/// cleared so READY_STATE skips the start booster and the 2 s wait. The lap record continues
	/// from the game's elapsed time, so later lap messages include time driven before the switch.
	/// </summary>
	public void ChangeAI()
	{
		StopCoroutine( "CoroutineMaxSpeedMessage" );

		m_PlayerType = BMPlayerType.AI;
		m_IsLocalSimulate = true;
		m_DriftFreeControlEnabled = false;
		m_OnStraightLine = false;
		m_OnSteerHelp = false;

		if ( ZpGameGlobals.m_ScriptGM.IsOnGame() == true )
		{
			m_IsAIFirstStart = false;
		}

		if ( ZpGameGlobals.m_ScriptGM )
		{
			m_AICurrentRecord = ZpGameGlobals.m_ScriptGM.GetStateElapsedTime();
		}

		StartAI();
	}

	/// <summary>
	/// Same handover as ChangeAI, except waypoint set 3 is fixed through m_AIWPointSet. The
	/// look-around minimum rises to 10 m and the steering look-ahead drops to 4 m.
	/// </summary>
	public void ChangeAutoAI()
	{
		StopCoroutine( "CoroutineMaxSpeedMessage" );

		m_PlayerType = BMPlayerType.AI;
		m_IsLocalSimulate = true;
		m_DriftFreeControlEnabled = false;
		m_OnStraightLine = false;
		m_OnSteerHelp = false;
		m_AIWPointSet = 3;
		m_AIMinSightDistance = 10.0f;
		m_AISteerTargetOffset = 4.0f;

		if ( ZpGameGlobals.m_ScriptGM.IsOnGame() == true )
		{
			m_IsAIFirstStart = false;
		}

		if ( ZpGameGlobals.m_ScriptGM )
		{
			m_AICurrentRecord = ZpGameGlobals.m_ScriptGM.GetStateElapsedTime();
		}

		StartAI();
	}

	/// <summary>
	/// Turns the car into a network-driven REMOTE car. DisableAI moves the state machine into
	/// DISABLE_STATE, where it idles, and ClearLists drops the AI path and obstacles.
	/// </summary>
	public void ChangePlayer()
	{
		StopCoroutine( "CoroutineManageGauge" );
		StopCoroutine( "CoroutineMaxSpeedMessage" );

		m_PlayerType = BMPlayerType.REMOTE;
		m_IsLocalSimulate = false;
		m_AIWPointSet = 0;
		m_AIMinSightDistance = 1.0f;

		DisableAI();
		ClearLists();
	}

	/// <summary>
	/// Returns the car to local control and parks the AI state machine. Free drift is enabled only
	/// when the local room player's first vehicle part reports i_FreeDrift above zero in the item
	/// DB.
	/// </summary>
	public void ChangeLocal()
	{
		StopCoroutine( "CoroutineManageGauge" );
		StopCoroutine( "CoroutineMaxSpeedMessage" );

		m_PlayerType = BMPlayerType.LOCAL;
		m_IsLocalSimulate = true;
		m_AIMinSightDistance = 1.0f;
		m_AISteerTargetOffset = 7.0f;

		DisableAI();
		ClearLists();

		ZpRoomPlayer ARoomPlayer = null;

		if ( ZpGlobals.PlayerM )
		{
			ARoomPlayer = ZpGlobals.PlayerM.GetRoomPlayerLocal();
		}

		// With no room player, or a first part id of 0 or less, m_DriftFreeControlEnabled keeps
		// the false value set by ChangeAI.
		if ( ( bool )ARoomPlayer && ARoomPlayer.m_ArrayVehicleParts[ 0 ] > 0 )
		{
			int AFreeDrift = ( int )ZpItemDB.Instance.GetItemDB( ARoomPlayer.m_ArrayVehicleParts[ 0 ], KEY_ITEMDB.i_FreeDrift.ToString() );
			m_DriftFreeControlEnabled = AFreeDrift > 0;
		}

		StartCoroutine( "CoroutineMaxSpeedMessage" );
	}

	#endregion

#region UPDATE
	protected override void Update()
	{
		// The branch is chosen every frame, so a Change* call takes effect on the next frame
		// without re-running Start.
		if ( IsPlayerTypeAI() == true )
		{
			UpdateAI();
		}
		else if ( IsPlayerTypeLocal() == true )
		{
			UpdateLocal();
		}
		else
		{
			UpdateRemote();
		}
	}
#endregion

#region FIXED_UPDATE
	public override void FixedUpdate()
	{
		if ( IsPlayerTypeAI() == true )
		{
			FixedUpdateAI();
		}
		else if ( IsPlayerTypeLocal() == true )
		{
			FixedUpdateLocal();
		}
		else
		{
			FixedUpdateRemote();
		}
	}

	protected override void FixedUpdateSteerHelpBase()
	{
		// While AI steer help is on, the base helper is skipped so two systems do not write
		// m_CurrentSteer at once.
		if ( IsPlayerTypeAI() == true && m_OnSteerHelp == true )
		{
			return;
		}

		base.FixedUpdateSteerHelpBase();
	}
#endregion

#endregion

#region UPDATE_AI

	#region STATE_AI


	/// <summary>
	/// Starts the coroutine for m_AIState by reflection. Each state coroutine loops until m_AIState
	/// changes and then calls NextState itself, so a transition is a SetNextState followed by the
	/// running loop noticing it. A state without a matching method makes MI null, and the Invoke
	/// call throws.
	/// </summary>
	private void NextState()
	{
		string stateFuncName = m_AIState.ToString() + "_STATE";
		System.Reflection.MethodInfo MI = this.GetType().GetMethod (stateFuncName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		// Stops the previous state coroutine so only one state loop drives the car.
		if ( m_StateRoutine != null ) StopCoroutine( m_StateRoutine );
		m_StateRoutine = (IEnumerator)MI.Invoke(this,null);
		StartCoroutine( m_StateRoutine );
	}

	private IEnumerator m_StateRoutine;

	private void SetNextState( StateAI InNext )
	{
		// Only stores the value. The switch happens when the running state loop next checks
		// m_AIState.
		m_AIState = InNext;
	}

	#region ReadyState
	IEnumerator READY_STATE()
	{
		float ConstNoSteerDuration = 2.0f;
	
		// Waits one frame so scene objects are in place before the pool and waypoint lookups.
		yield return new WaitForEndOfFrame();

		m_TrackObjectPool = ( ZpGameGlobals.m_ScriptWPM != null )
			? ZpGameGlobals.m_ScriptWPM.m_TrackObjPool
			: ( ZpTrackObjectPool )FindObjectOfType( typeof( ZpTrackObjectPool ) );

		float NearestLength = Mathf.Infinity;

		m_AIWPointCurrentSet = ZpWayPointManager.SET.S_0;
		ZpRoadInfo MainRoadInfo = ZpGameGlobals.m_ScriptTrackM.GetMainRoadInfo();
		// Tries sets 0..6, the same range ChangeWaypointSet clamps to, and keeps the one whose
		// first waypoint is closest to the car.
		for ( int PathIndex = 0; PathIndex < 7; ++PathIndex )
		{
			List< ZpWayPointManager.WayPoint > ListWPoint = ZpGameGlobals.m_ScriptWPM.GetWayPointList( MainRoadInfo.m_RoadID, ( ZpWayPointManager.SET )PathIndex );

			//	최근접된 WayPointSet을 찾아서 출발
			Vector3 LengthVector = ListWPoint[ 0 ].GetPosition() - m_Transform.position;
				
			if ( LengthVector.magnitude < NearestLength )
			{
				NearestLength = LengthVector.magnitude;
				m_AIWPointCurrentSet = ( ZpWayPointManager.SET )PathIndex;
			}
		}

		Vector3 APositionStart = m_Transform.position;


		// Until the game reaches ON_GAME, each fixed step pins the car to its spawn point with
		// zero velocity, steer and throttle, so physics cannot let it creep.
		while ( m_AIState == StateAI.READY )
		{
			if ( ZpGameGlobals.m_ScriptGM.IsGameState( ZpGameMaster.GameState.ON_GAME ) == true )
			{
				SetNextState( StateAI.NORMAL );
				yield return new WaitForFixedUpdate();
			}

			else
			{
				m_CurrentSteer = 0;
				m_CurrentThrottle = 0;
				m_Transform.position = APositionStart;
				m_RigidBody.velocity = Vector3.zero;
				yield return new WaitForFixedUpdate();
			}
		}

		// From here the state is already NORMAL, but NORMAL_STATE has not started, so nothing
		// steers the car.
		m_CurrentThrottle = 1.0f;
		m_CurrentSteer = 0f;

		SetAIWayPointChangeTime();

		if ( m_IsAIFirstStart == true )
		{
			m_AICurrentRecord = 0.0f;

			if ( ZpGameGlobals.m_ScriptGM.NeedRaceItemSystem() == true )
			{
				StartBoosterOnItemMode();
			}

			else
			{
				yield return new WaitForSeconds( UnityEngine.Random.Range( 0.0f, 0.1f ) );

				// A random 0..99 value below m_AIExcellentStartPercent marks an excellent start. A
				// non-excellent start gets a random ratio between 0.5 and 1.0.
				m_BoostStartupExcellent = ( UnityEngine.Random.Range( 0, int.MaxValue ) % 100 ) < m_AIExcellentStartPercent;
				m_BoostStartupRatioDetermined = ( m_BoostStartupExcellent == true ) ? m_BoostStartupExcellentRatio : UnityEngine.Random.Range( 0.5f, 1.0f );

				StartBoosterOnSpeedMode();
			}

			// Gives two seconds of straight, full-throttle driving before NextState starts path
			// following.
			yield return new WaitForSeconds( ConstNoSteerDuration );
		}

		if ( ZpGameGlobals.m_ScriptGM.NeedDriftSystem() == true )
		{
			// The gauge coroutine runs only in modes with the drift system.
			StartCoroutine( "CoroutineManageGauge" );
		}

		NextState();
	}
	#endregion

	#region NormalState
	/// <summary>
	/// One AI thinking cycle per loop, with frame yields spreading the work over several frames.
	/// The order matters. UpdatePathEndPoint adds the drive target as the only path point, sorting
	/// comes before detour insertion so nearer obstacles are handled first, and path data is
	/// computed last. UpdatePathEndPoint reads m_AIWayPointNeerAngleChange from the previous
	/// cycle's AnalysisDriveWayPoint.
	/// </summary>
	IEnumerator NORMAL_STATE()
	{
		yield return new WaitForEndOfFrame();

		float LastTime = Time.realtimeSinceStartup;

		while ( m_AIState == StateAI.NORMAL )
		{
			if ( ZpGameGlobals.m_ScriptWPM.m_RandomWayPointSelection )
			{
				ChangeWaypointSet();
			}

			// Full throttle unless braking, and m_DisableThrottleInput overrides both.
			if ( m_OnBreak == false )
			{
				m_CurrentThrottle = 1.0f;
			}

			if ( m_DisableThrottleInput == true )
			{
				m_CurrentThrottle = 0.0f;
			}

			// Realtime between cycles, which spans several frames. It drives the lerp of the
			// detour line offset.
			float ElapsedTime = Time.realtimeSinceStartup - LastTime;
			LastTime = Time.realtimeSinceStartup;

			// The lists are empty or partly built between these yields. During that window
			// CalculateSteerTarget falls back to m_AIDriveTargetPos.
			ClearLists();
			UpdateObstacleList( ElapsedTime );
			UpdatePathEndPoint( ElapsedTime );		yield return new WaitForEndOfFrame();
			DistanceSortObstacles( ref m_ListAIObstacle );	yield return new WaitForEndOfFrame();
			GenerateDrivePath();					yield return new WaitForEndOfFrame();

			AnalysisPathData();						yield return new WaitForEndOfFrame();
			AnalysisDriveWayPoint();				yield return new WaitForEndOfFrame();

			if ( m_IsAIDrawDebugInfo == true )
			{
				DrawDebugLine();
			}
			// 드리프트 해제 조건 완료
			if ( m_DriftTransition == DRIFT_STATE.DRIFT_IN )
			{
				// A drift is forced out once its boost level exceeds 2, or once speed falls below
				// m_AIForceDriftOutRatio (75% by default) of the default top speed.
				if( m_DriftTimeBoostLevel > 2 || m_CurrentSpeedPerHour < GetMaxSpeedKPHDefault() * m_AIForceDriftOutRatio )
					DriftOut();
			}

			m_IsFirstUpdateNormal = true;
			yield return new WaitForEndOfFrame();
		}

		NextState();
	}

	/// <summary>
	/// Picks a new waypoint set at most once per random 5 to 10 s window, and only when the car
	/// enters a new track segment. Of the eight buckets, two step +1, two step -1, one steps +2,
	/// one steps -2 and two keep the set. The m_AIOptimalCoursePercent roll then overrides the
	/// result with S_0. For example, set 6 plus 2 gives 8, which the clamp turns back into 6.
	/// </summary>
	private void ChangeWaypointSet()
	{
		if ( Time.realtimeSinceStartup < m_AIWPointChangeTime ) return;

		int SegNumber = ZpGameGlobals.m_ScriptTrackM.GetSegmentNumber( m_GameObj );

		if ( SegNumber != m_AISegmentNumberPREV )
		{
			m_AISegmentNumberPREV = SegNumber;

			int CurrentSet = ( int )m_AIWPointCurrentSet;
			int Probability = UnityEngine.Random.Range( 0, int.MaxValue ) % 8;

			int NewSet
				= ( Probability == 0 ) ? CurrentSet + 1
				: ( Probability == 1 ) ? CurrentSet - 1
				: ( Probability == 2 ) ? CurrentSet + 1
				: ( Probability == 3 ) ? CurrentSet - 1
				: ( Probability == 4 ) ? CurrentSet
				: ( Probability == 5 ) ? CurrentSet + 2
				: ( Probability == 6 ) ? CurrentSet - 2
				: CurrentSet;

			if ( ZpUtility.RandomPercent( m_AIOptimalCoursePercent ) == true )
			{
				m_AIWPointCurrentSet = ZpWayPointManager.SET.S_0;
			}

			else
			{
				m_AIWPointCurrentSet = ( ZpWayPointManager.SET )Mathf.Clamp( NewSet, 0, 6 );
			}

			SetAIWayPointChangeTime();

			// A fixed m_AIWPointSet from 1 to 6 overrides whatever was just chosen.
			SettingAIWayPoint();
		}
	}

	public void SettingAIWayPoint()
	{
		if ( m_AIWPointSet == 0 )
		{
			return;
		}

		if ( m_AIWPointSet >= 7 )
		{
			m_AIWPointSet = 6;
		}

		m_AIWPointCurrentSet = ( ZpWayPointManager.SET )m_AIWPointSet;
	}

	private void SetAIWayPointChangeTime()
	{
		// Schedules the next permitted change at a random delay between 5 and 10 seconds from now.
		m_AIWPointChangeTime = UnityEngine.Random.Range( 10.0f, 5.0f ) + Time.realtimeSinceStartup;
	}
	#endregion

	#region BreakState
	/// <summary>
	/// Stops driving coroutines, resets the car, applies the side brake, then lowers throttle by
	/// one unit per second until it reaches zero. It stays here until the state changes.
	/// </summary>
	IEnumerator GOAL_STATE()
	{
		CancelAllDriveCoroutine();
		ResetVehicle();
		ActiveSideBreak( true );
		m_OnDriving = false;

		while ( m_AIState == StateAI.GOAL )
		{
			m_CurrentThrottle -= Time.deltaTime;

			if ( m_CurrentThrottle < 0.0f ) m_CurrentThrottle = 0.0f;

			yield return new WaitForEndOfFrame();
		}

		NextState();
	}

	IEnumerator DISABLE_STATE()
	{
		// Parks the state machine and does nothing, so the AI no longer moves the car. Another
		// SetNextState restarts it through NextState.
		while ( m_AIState == StateAI.DISABLE )
		{
			yield return new WaitForEndOfFrame();
		}

		NextState();
	}
	#endregion

#endregion

#region UPDATE_AI_PARAM

	private void UpdateAI()
	{
		// Non-local AI cars skip all per-frame work once they reach the goal.
		if ( CheckUpdateGoal() == true ) return;

		UpdateDeltaTimeBase();

		base.Update();

		UpdateSearchTargetBase();

		if ( ZpGameGlobals.m_ScriptGM.NeedRaceItemSystem() == true )
		{
			UpdateUseItem();
		}

		UpdateDistanceBase();
		UpdateDriftSlipBase();
		// UpdatePhase changes top speed only in tutorial mode.
		UpdatePhase();
		UpdateSlipStreamBase();
		if( ZpGameGlobals.m_ScriptGM.NeedDriftSystem() == true )
			UpdateAIIncreaseGaugeOnDrifting();
	}

	/// <summary>
	/// Adds frame time to m_AICurrentRecord, the race time sent in lap messages. A non-local car
	/// stops counting once it is at the goal and returns true so callers skip their work.
	/// </summary>
	public bool CheckUpdateGoal()
	{
		if ( IsVehicleLocal() == false )
		{
			if ( IsGoal() == true ) return true;

			m_AICurrentRecord += Time.deltaTime;
		}

		else
		{
			m_AICurrentRecord += Time.deltaTime;
		}

		return false;
	}

	/// <summary>
	/// Rubber-banding for tutorial mode, checked in priority order. With a default top speed of 100
	/// km/h: within 300 m of the goal it gives 75; trailing the local car by 20 m (difference -20)
	/// gives 135; leading by 200 m gives 75; otherwise 110.
	/// </summary>
	protected void UpdatePhase()
	{
		float DistanceSubtractFromLocal = 0.0f;

		if ( ZpGameGlobals.m_ScriptVL )
		{
			DistanceSubtractFromLocal = m_CurrentDistance - ZpGameGlobals.m_ScriptVL.m_CurrentDistance;
		}

		if ( m_IsAITutorialMode == true )
		{
			if ( m_DistanceToGoal < m_AIGiveupDistanceOnTutorial )
			{
				m_CurrentMaxSpeedPerHour = GetMaxSpeedKPHDefault() * m_AIMaxSpeedDownRatio;
			}

			else if ( DistanceSubtractFromLocal < m_AIPhaseUplDistance )
			{
				m_CurrentMaxSpeedPerHour = GetMaxSpeedKPHDefault() * m_AIMaxSpeedUpRatio;
			}

			else if ( DistanceSubtractFromLocal > m_AIPhaseDownDistance )
			{
				m_CurrentMaxSpeedPerHour = GetMaxSpeedKPHDefault() * m_AIMaxSpeedDownRatio;
			}

			else
			{
				m_CurrentMaxSpeedPerHour = GetMaxSpeedKPHDefault() * m_AIMaxSpeedRatio;
			}
		}
	}
	#endregion

#region AI_ITEM

	/// <summary>
	/// True only in tutorial mode inside the give-up distance, so outside tutorial mode the AI
	/// never discards items.
	/// </summary>
	protected bool IsGiveupPhaseItem()
	{
		bool	IsGiveup = false;

		if ( m_IsAITutorialMode == true )
		{
			if ( m_DistanceToGoal < m_AIGiveupDistanceOnTutorial )
			{
				IsGiveup |= true;
			}
		}

		return IsGiveup;
	}

	/// <summary>
	/// Each frame, starts the item-use coroutine when an item is held and no use coroutine is
	/// active. If the random roll (m_AIItemGiveupPercent) and IsGiveupPhaseItem both pass, the slot
	/// is cleared instead.
	/// </summary>
	protected void UpdateUseItem()
	{
		if ( m_IsUserPlayer == true && m_OnItemEffectDragonRush == true )
		{
			return;
		}

		// GOAL and DISABLE both sort after NORMAL, so item use stops in either of them.
		if ( m_AIState >= StateAI.GOAL )
		{
			StopCoroutine( "CoroutineUseItem" );
			return;
		}

		ZpItemBase CurrentItem = GetCurrentRaceItem();
		int Num = GetCurrentRaceItemNum();

		if ( CurrentItem != null && m_OnActiveItemUseCoroutine == false )
		{
			bool IsGiveup = UnityEngine.Random.Range( 0.0f, 1.0f ) < m_AIItemGiveupPercent;

			IsGiveup &= IsGiveupPhaseItem();

			if ( IsGiveup == true )
			{
				RacingItemClearNum( Num );
			}

			else
			{
				StartCoroutine( "CoroutineUseItem" );
			}
		}
	}

	/// <summary>
	/// Set for the lifetime of CoroutineUseItem so UpdateUseItem does not start a second copy.
	/// </summary>
	bool m_OnActiveItemUseCoroutine;

	/// <summary>
	/// Waits 1 to 5 s, then calls Execute on the current item every 0.5 to 1.5 s. It stops when the
	/// slot empties or the item reports it is no longer valid in the inventory. At that point it
	/// clears the slot and, for the local car, refreshes the item icon and updates career counters.
	/// </summary>
	IEnumerator CoroutineUseItem()
	{
		float StartTime = Time.realtimeSinceStartup;

		m_OnActiveItemUseCoroutine = true;

		ZpItemBase CurrentItem = GetCurrentRaceItem();

		int SlotNum = GetCurrentRaceItemNum();

		if ( CurrentItem != null
			&& CurrentItem.m_BaseType != BMItemType.MISSILE
			&& ZpUtility.RandomPercent( m_AIUpgradeItemGainPercent ) == true )
		{
		}

		yield return new WaitForSeconds( UnityEngine.Random.Range( 1.0f, 5.0f ) );

		while ( true )
		{
			CurrentItem = GetCurrentRaceItem();

			SlotNum = GetCurrentRaceItemNum();

			if ( CurrentItem == null ) break;

			CurrentItem.Execute( 0.01f, true );
			ZpItemBase	AItem = CurrentItem;

			// The item reports itself used up, so its slot is cleared and the loop ends.
			if ( AItem != null && AItem.m_IsValidInInven == false )
			{
				RacingItemClearNum( SlotNum );
				if( IsVehicleLocal() )
				{
					ZpVehicleNotify	noti = new ZpVehicleNotify();
					noti.m_GameObject = gameObject;
					noti.m_Event = ZpVehicleEvent.Create( ZpVehicleEvent.Type.ITEM_ICON_REFRESH );
					noti.m_Event.m_ValueINT = SlotNum;
					ZpNotificationCenter.instance.PostNotification( "VEHICLE_NOTIFICATION", noti );
					
					// 싱글 커리어에서만 아이템 사용을 사용한다.
					if(IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
					{
						// Bumps the total use counter first, then the counter for the item's base
						// type. Types not listed add to the total only.
						ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.ITEM_USE_COUNT, null, false);
						switch(AItem.m_BaseType)
						{
						case BMItemType.BANANA:
							ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.BANANA_ITEM_USE_COUNT, null, false);
							break;
						case BMItemType.HAMMER:
							ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.HAMMER_ITEM_USE_COUNT, null, false);
							break;
						case BMItemType.ICEBALL:
							ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.ICEBALL_ITEM_USE_COUNT, null, false);
							break;
						case BMItemType.MISSILE:
							ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.MISSILE_ITEM_USE_COUNT, null, false);
							break;
						case BMItemType.THUNDER:
							ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.THUNDER_ITEM_USE_COUNT, null, false);
							break;
						case BMItemType.TURTLE:
							ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.TURTLE_ITEM_USE_COUNT, null, false);
							break;
						case BMItemType.WARP:
							ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.WARP_ITEM_USE_COUNT, null, false);
							break;
						case BMItemType.GUARD:
							ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.GUARD_ITEM_USE_COUNT, null, false);
							break;
						case BMItemType.NITRO:
							ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.NITRO_ITEM_USE_COUNT, null, false);
							break;
						}
					}
				}
				

				break;
			}

			yield return new WaitForSeconds( UnityEngine.Random.Range( 0.5f, 1.5f ) );

			yield return new WaitForEndOfFrame();
		}

		m_OnActiveItemUseCoroutine = false;
	}

	/// <summary>
	/// Polls every 0.5 s. When the car is driving, not boosting, not flying, holds at least one
	/// gauge level and is not in a drift transition, it fires the gauge booster and waits an extra
	/// second.
	/// </summary>
	IEnumerator CoroutineManageGauge()
	{
		while ( true )
		{
			if ( m_OnDriving == true
				&& m_OnBoostState == false
				&& m_DriftGaugeLevel > 0
				&& m_DriftTransition == DRIFT_STATE.NONE
				&& m_OnFlyState == false )
			{
				FireGaugeBooster();
				yield return new WaitForSeconds( 1.0f );
			}

			yield return new WaitForSeconds( 0.5f );
		}
	}

	/// <summary>
	/// Fills the item-upgrade gauge for an upgradable, not-yet-upgraded item, filling faster the
	/// further the car is behind the leader. For example, 150 m behind at 30 m per percent gives
	/// 0.05, so fill time shrinks by 5%, capped at m_ItemGaugeIncPercentForTopMax percent. At a
	/// gauge of 1 the item is upgraded.
	/// </summary>
	protected void UpdateIncreaseGaugeForItemUpgrade()
	{
		ZpItemBase CurrentItem = GetCurrentRaceItem();
		bool IsGauge = CurrentItem != null ? true : false;

		// The && short-circuits, so a null item never reaches the m_Upgraded read.
		IsGauge = IsGauge && CurrentItem.m_Upgraded == false ? true : false;
		IsGauge = IsGauge && m_OnHoldGauge == false ? true : false;
		IsGauge = IsGauge && CurrentItem.m_BaseUpgradable == true;

		if ( IsGauge == true )
		{
			float DistanceKM = m_DistanceFromTop / m_ItemGaugeInc1PercentMeterForTop / 100.0f;
			DistanceKM = Mathf.Clamp( DistanceKM, 0.0f, m_ItemGaugeIncPercentForTopMax / 100.0f );

			m_ItemCurrentGauge += m_UpdateDeltaTime / ( m_ItemFullGaugeTime - m_ItemFullGaugeTime * DistanceKM ) * m_ItemGaugeIncreaseCoeff;

			if ( m_ItemCurrentGauge < 1.0f )
			{
				Mathf.Clamp( m_ItemCurrentGauge, 0.0f, 1.0f );
			}

			else if ( CurrentItem != null && CurrentItem.m_Upgraded == false )
			{
				CurrentItem.Upgrade();
			}
		}
	}

	/// <summary>
	/// Fills the AI drift gauge while driving without drifting. With the default 60 it adds dt/60
	/// per frame and reaches 1 after 60 s. Local cars are excluded.
	/// </summary>
	protected void UpdateAIIncreaseGaugeOnDrifting()
	{
		if ( m_OnDriftState == false && m_OnDriving == true && IsVehicleLocal() == false )
		{
			m_DriftGaugeAccum += m_UpdateDeltaTime / m_AIIncreaseGaugeOnDrive;
			m_DriftGaugeAccum = Mathf.Clamp( m_DriftGaugeAccum, 0.0f, 1.0f );
		}
	}

#endregion

#region AI_FIXED_UPDATE

	/// <summary>
	/// AI physics step. It returns early at the goal or when the body is kinematic. Local velocity
	/// is taken before base.FixedUpdate, and the steering, rotation, grounding, reset, fall-down
	/// and drift helpers run in a fixed order. PID steering runs only after the first NORMAL cycle,
	/// only in NORMAL, and not under the paint effect.
	/// </summary>
	private  void  FixedUpdateAI()
	{
		if ( CheckFixedUpdateGoal() == true ) return;

		if ( m_RigidBody.isKinematic == true ) return;

		m_IsGroundHitSuccess = false;

		// Later helpers this step, including FixedUpdateSteeringBase, use this car-space velocity.
		m_VelocityLocal = m_Transform.InverseTransformDirection( m_RigidBody.velocity );

		FixedUpdateDeltaTimeBase();

		base.FixedUpdate();

		// Throttle physics is skipped entirely while throttle input is disabled.
		if ( m_DisableThrottleInput == false )
		{
			FixedUpdateThrottleBase();
		}

		FixedUpdateSteeringBase( m_VelocityLocal );

		FixedUpdateRotationBase();
		FixedUpdateStickGroundBase();
		FixedInpulseTransformBase();
		FixedUpdateCheckResetVolumeBase();
		FixedUpdateCheckFalldownBase();
		FixedUpdateDriftBase();
		FixedUpdateDriftActionBase();

		if ( m_IsFirstUpdateNormal == true && m_AIState == StateAI.NORMAL && m_OnItemEffectPaint == false )
		{
			//	PID 컨트롤로 핸들 조정.
			UpdateSteer( m_FixedUpdateDeltaTime );
		}

		// While airborne, the car's forward direction is eased toward the road direction so it
		// lands facing along the track.
		if ( m_OnFlyState == true )
		{
			Vector3    RoadForwardVector = ZpGameGlobals.m_ScriptTrackM.GetRoadForwardVector( m_GameObj );

			m_Transform.forward = Vector3.Lerp( m_Transform.forward, RoadForwardVector, m_FixedUpdateDeltaTime );
		}

		// Saved last so the next step can compare against this step's final velocity.
		m_PrevVelocity = m_RigidBody.velocity;
	}

	public bool CheckFixedUpdateGoal()
	{
		if ( IsVehicleLocal() == false && IsGoal() == true ) return true;

		return false;
	}

	/// <summary>
	/// Steers from the track line instead of the AI path. It takes road points 15 m ahead and at
	/// the car, in car space, and shrinks the near point by dt*10 before subtracting it. The
	/// right-axis component of the resulting direction times 5, clamped to ±1, is the target steer.
	/// For example, a component of 0.1 gives 0.5.
	/// </summary>
	public void FixedUpdateAISteerHelpBase()
	{
		float					SteerHelp;
		Vector3					TargetForward, TargetReal, TargetForwardLocal, TargetRealLocal;
		Vector3					DummyVector = Vector3.zero;

		TargetForward	= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, 15.0f, out DummyVector );
		TargetReal		= ZpGameGlobals.m_ScriptTrackM.GetForwardPosition( m_GameObj, 0.0f, out DummyVector );

		TargetForwardLocal	= m_Transform.InverseTransformPoint( TargetForward );
		TargetRealLocal		= m_Transform.InverseTransformPoint( TargetReal );

		float	SteerHelpDampingCoeff = ( m_OnDriftState == true ) ? 10.0f : 10.0f;

		TargetRealLocal -= TargetRealLocal * m_FixedUpdateDeltaTime * SteerHelpDampingCoeff;

		TargetForwardLocal -= TargetRealLocal;

		TargetForward.y = 0.0f;

		float	CosHelpAngle = Vector3.Dot( Vector3.right, TargetForwardLocal.normalized );

		float	SteerHelpCoeff = ( m_OnDriftState == true ) ? ( 5.0f ) : ( 5.0f );

		SteerHelp = CosHelpAngle * SteerHelpCoeff;

		SteerHelp = Mathf.Clamp( SteerHelp, -1.0f, 1.0f );
		
		// When the target steer points the other way, the steer is zeroed first so the lerp does
		// not pass slowly through the old direction.
		if ( SteerHelp * m_CurrentSteer < 0.0f )
		{
			m_CurrentSteer = 0.0f;
		}

		float SteerHelpSmoothRatio = 5.0f;

		m_CurrentSteer = Mathf.Lerp( m_CurrentSteer, SteerHelp, ( ( m_OnDriftState == true ) ? 5.0f : SteerHelpSmoothRatio ) * m_FixedUpdateDeltaTime );
	}

	#region FIXED_UPDATE_STEER_HELPER

	/// <summary>
	/// When the path holds a detour (more than one point), steer help is switched off and the check
	/// is blocked for 0.5 s. With only the drive target, steer help is switched on, and UpdateSteer
	/// then leaves m_CurrentSteer alone.
	/// </summary>
	public void	CheckSteerHelp()
	{
		if ( m_IsCurrentSteerHelp == true ) return;
		
		m_IsCurrentSteerHelp = true;
		
		if ( m_ListAIPath.Count > 1 )
		{
			m_OnSteerHelp = false;
			
			StopCoroutine( "CoroutineAISteerHelp" );
			StartCoroutine( "CoroutineAISteerHelp" );
		}
		
		else
		{
			m_OnSteerHelp = true;
			m_IsCurrentSteerHelp = false;
		}
	}

	IEnumerator CoroutineAISteerHelp()
	{
		//	0.5s후 핸들 헬프 모드 변환.
		yield return new WaitForSeconds( 0.5f );
		
		m_IsCurrentSteerHelp = false;
	}

	#endregion

#region AI_OBSTACLE_GENERATOR
	/// <summary>
	/// Nearest-first order makes GenerateDrivePaths detour around the closest blocking obstacle
	/// first.
	/// </summary>
	private void DistanceSortObstacles( ref List< ZpObstacle > InListObstacle )
	{
		if ( InListObstacle.Count > 1 )
		{
			InListObstacle.Sort( new DistanceComparer() );
		}
	}

	/// <summary>
	/// Repeatedly finds the first pair of obstacles with intersecting boundaries, merges the second
	/// into the first and removes it. It then breaks out of both loops, because the list changed
	/// under the enumerators. The outer loop allows at most as many passes as there were obstacles
	/// at the start.
	/// </summary>
	private	void MergeObstaclesBoundary()
	{
		bool IsRecheck = true;
		
		for ( int i = 0, I = m_ListAIObstacle.Count; IsRecheck == true && i < I; i++ )
		{
			IsRecheck = false;
			
			foreach ( ZpObstacle Obs0 in m_ListAIObstacle )
			{
				foreach ( ZpObstacle Obs1 in m_ListAIObstacle )
				{
					bool IsMerge = Obs0 != Obs1 && Obs0.IsBoundaryIntersect( Obs1 );
					
					if ( IsMerge == true )
					{
						IsRecheck = true;
						
						Obs0.MergeBoundary( Obs1, m_Transform );
						m_ListAIObstacle.Remove( Obs1 );
						
						break;
					}
				}
				
				if ( IsRecheck == true )
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Asks the waypoint manager for the point InForward metres ahead on the current set and
	/// returns its surface normal. Under dragon rush it uses set S_3 with shortcut ratio 0. If the
	/// manager fails, it uses a point straight ahead of the car with the car's up vector. With no
	/// current road segment, both results stay zero vectors.
	/// </summary>
	private Vector3 GetForwardPosition( float InForward, out Vector3 OutNormal )
	{
	    ZpRoadPlane TrackSeg	= ZpGameGlobals.m_ScriptTrackM.GetCurrentSeg( gameObject );
	    Vector3     TrackPoint	= new Vector3();

		OutNormal = new Vector3();

		if ( TrackSeg != null )
		{
			ZpWayPointManager Manager			= ZpGameGlobals.m_ScriptWPM;
			float EnterShortcutRatio			= ( m_IsEnterShortcutRoad == true ) ? 1.0f : ( m_OnItemEffectDragonRush == false ) ? m_EnterShortcutRoadRatio : 0.0f;
			bool  CaclulateForwardPosSuccess	= Manager.GetForwardPosition( this
																				, EnterShortcutRatio
																				, InForward
																				, TrackSeg
																				, ( m_OnItemEffectDragonRush == false ) ? m_AIWPointCurrentSet : ZpWayPointManager.SET.S_3
																				, m_Transform.position
																				, out TrackPoint
																				, out OutNormal );

			if ( CaclulateForwardPosSuccess == false )
			{
				TrackPoint = m_Transform.position + m_Transform.forward * InForward;
				OutNormal = m_Transform.up;
			}
		}

	    return TrackPoint;
	}

    /// <summary>
    /// True when the position is within one fifth of the drive line offset of the drive target.
    /// With an offset of 15 that radius is 3 m, so obstacles on the target itself do not cause
    /// detours.
    /// </summary>
    private bool CheckDriveTargetArround( Vector3 InPosition )
    {
    	float RangeToCheck = m_AICurrentDriveLineOffset / 5.0f;
        return ( Vector3.SqrMagnitude( InPosition - m_AIDriveTargetPos ) < RangeToCheck * RangeToCheck );
    }

    /// <summary>
    /// Places the far drive target. Its distance grows with speed as base plus
    /// speed/m_RotationLockSpeedKPH × 22, with a base of 35 m when obstacles exist and
    /// m_AIDriveOffsetDefault otherwise. At the rotation-lock speed with no obstacles that is 15 +
    /// 22 = 37 m.
    /// </summary>
    private void UpdatePathEndPoint( float ElapsedTime )
    {
    	float m_ObstacleAnalysisLength = 35f;

		float		ForwardLength = m_AIDriveOffsetDefault;
		Vector3		ForwardNormal;
		RaycastHit	ForwardHit = new RaycastHit();
		bool		ForThrottle = false;
		int			LayerMask = ( 1 << ZpGameGlobals.m_LayerRoad ) | ( 1 << ZpGameGlobals.m_LayerRoadSide );
		float		SpeedKPH = ZpUtility.ConvertMeterPerSecondToKMPerHour( m_RigidBody.velocity.magnitude );

		if ( m_ListAIObstacle.Count > 0 )
		{
			m_ObstacleAnalysisLength += SpeedKPH / m_RotationLockSpeedKPH * 22.0f;

			float DriveLineCurrent;
			// Narrows the detour line on bends. With m_AIDriveOffsetOnObstacle 75 and a near bend
			// of 45°, the goal is 75 × (1 − 0.5) = 37.5, approached by lerp.
			float DriveLineGoal = m_AIDriveOffsetOnObstacle - m_AIDriveOffsetOnObstacle * Mathf.Clamp01( Mathf.Abs( m_AIWayPointNeerAngleChange ) / 90.0f );

			DriveLineCurrent
				= Mathf.Lerp( m_AICurrentDriveLineOffset, DriveLineGoal, ElapsedTime * 10.0f );

			m_AICurrentDriveLineOffset = DriveLineCurrent;

			if ( ForThrottle == false )
			{
				m_AIDriveTargetPos = GetForwardPosition( m_ObstacleAnalysisLength, out ForwardNormal );

				// Casts down along the negative track normal onto road layers so the target sits
				// on the surface.
				if ( Physics.Raycast( m_AIDriveTargetPos, -ForwardNormal, out ForwardHit, Mathf.Infinity, LayerMask ) == true )
				{
					m_AIDriveTargetPos = ForwardHit.point;
				}
			}
		}

		else
		{
			ForwardLength += SpeedKPH / m_RotationLockSpeedKPH * 22.0f;

			m_AIDriveTargetPos = GetForwardPosition( ForwardLength, out ForwardNormal );

			if ( Physics.Raycast( m_AIDriveTargetPos, -ForwardNormal, out ForwardHit, Mathf.Infinity, LayerMask ) == true )
			{
				m_AIDriveTargetPos = ForwardHit.point;
			}

			m_AICurrentDriveLineOffset = m_AIDriveOffsetDefault;
		}

		Vector3 AIDriveTargetPosLocal = m_Transform.InverseTransformPoint( m_AIDriveTargetPos );

		// Flattening to the car's local plane removes height differences, so steering reacts only
		// to horizontal offset.
		AIDriveTargetPosLocal.y = 0.0f;

		m_AIDriveTargetPos = m_Transform.TransformPoint( AIDriveTargetPosLocal );

		// The lists were cleared at the start of the cycle, so this is the only path point until
		// detours are inserted.
		m_ListAIPath.Add( new Path( m_AIDriveTargetPos ) );
    }

    private void ClearLists()
    {
        m_ListAIPath.Clear();
        m_ListAIObstacle.Clear();
    }

    /// <summary>
    /// Gathers obstacles for this cycle. Track objects within m_AISightDistance become TOBJECT
    /// obstacles carrying their preferred pass side. Nearby cars become VEHICLE obstacles, unless
    /// dragon rush is active. Every obstacle's boundary is then recomputed relative to this car.
    /// </summary>
    private void UpdateObstacleList( float ElapsedTime )
    {
    	if ( m_TrackObjectPool )
    	{
	        //	차선 위에 배치된 오브젝트 스캐닝.
	        List< ZpTrackObject > PoolTrackObjs = new List< ZpTrackObject >();

	        m_TrackObjectPool.GetTrackObjectInRadius( this, m_AISightDistance, ref PoolTrackObjs );

	        foreach ( ZpTrackObject TrackObject in PoolTrackObjs )
	        {
	        	if ( TrackObject && TrackObject.GetCollider() )
	        	{
	            	//	유효한 트랙 오브젝트만 장애물 목록에 추가.
					ZpObstacle Obstacle
						= new ZpObstacle( TrackObject.GetCollider()
										, TrackObject.GetVelocity()
										, ZpObstacle.Type.TOBJECT
										, TrackObject.m_Dir
										, TrackObject.m_OffsetVehicleWidth );
										
					m_ListAIObstacle.Add( Obstacle );
				}
			}
    	}

        // The look-around radius is speed × (min sight / 10) seconds, but never below the min
        // sight. With the default 1, a car at 30 m/s looks 3 m around; after ChangeAutoAI (10) it
        // looks 30 m.
        float ATimeLookAround		= m_AIMinSightDistance / 10.0f;
        float AOffsetFromVehicle	= m_AIMinSightDistance;

        if ( ZpGameGlobals.m_ScriptGM )
        {
        	if ( m_OnItemEffectDragonRush == false )	//	최강 무적 드래곤러쉬시 장애물 취급하지 않음.
        	{
		        Vector3 ThisVelocity		= m_RigidBody.velocity;
		        Vector3 ThisVelocityNormal	= m_RigidBody.velocity.normalized;
				float LookAroundLength		= m_RigidBody.velocity.magnitude * ATimeLookAround;

				if ( LookAroundLength < AOffsetFromVehicle )
				{
					LookAroundLength = AOffsetFromVehicle;
				}

    			List< ZpVehicleBase > ListVehicles = new List< ZpVehicleBase >();
    			
    			ZpGameGlobals.m_ScriptGM.GetVehiclesInRadius( this, LookAroundLength, ref ListVehicles );

				foreach ( ZpVehicleBase ZpVehicle in ListVehicles )
				{
					if ( ZpVehicle )
					{
						Vector3 VelocityStandby		= ZpVehicle.m_RigidBody.velocity;

						Vector3 VehiclePosition  	= ZpVehicle.m_Transform.position - m_Transform.position;
						Vector3 RelativeVelocity 	= VelocityStandby - ThisVelocity;
						
						bool	IsForward			= Vector3.Dot( ThisVelocityNormal, VehiclePosition.normalized ) > 0.0f;

						Vector3 VehiclePositionFuture = VehiclePosition + RelativeVelocity * 0.2f;

    					float	AngleBetweenThisVehicle = Vector3.Angle( VehiclePosition, ThisVelocity );

        				// A car counts as an obstacle when it is ahead, within twice the maximum
        				// rotation angle of our velocity, and closing by more than 10% of the gap
        				// over 0.2 s. For example, 20 m now and 17.5 m projected closes 2.5 m,
        				// which is more than 2, so it qualifies.
        				if ( IsForward == true && AngleBetweenThisVehicle < m_MaxRotationAngle * 2.0f && ( VehiclePosition.magnitude - VehiclePositionFuture.magnitude ) > ( VehiclePosition.magnitude * 0.1f ) )
						{
							ZpObstacle Obstacle = new ZpObstacle( ZpVehicle.m_ColliderBody, VelocityStandby, ZpObstacle.Type.VEHICLE, ZpTrackObject.PathDir.None, 0.0f );
        					m_ListAIObstacle.Add( Obstacle );
        					
        					if ( m_AICurrentRecord > NO_STEER_DURATION_FROM_START && VehiclePosition.magnitude < 3.0f )
        					{
        						// A zero duration still holds reverse throttle for at least one
        						// fixed step.
        						this.Break( 0.0f );
        					}
						}
					}
				}
			}

            foreach ( ZpObstacle Obstacle in m_ListAIObstacle )
            {
                Obstacle.UpdateObstacleBoundary( m_Transform );
            }
        }
    }

	private void DrawDebugLine()
	{
	}
	#endregion

#endregion

#region AI_PATH_GENERATOR

    /// <summary>
    /// Returns true to pass on the left. Track objects can force a side; with no preference, the
    /// side is computed.
    /// </summary>
    private bool IsPathDirObstacle( ZpObstacle InObstacle, Vector3 InPrevDirection, Vector3 InPosCurrent )
    {
    	switch ( InObstacle.m_Dir )
    	{
    	case	ZpTrackObject.PathDir.None:	return IsLeftPathForObstacle( InObstacle, InPrevDirection, InPosCurrent );
    	case	ZpTrackObject.PathDir.Left:	return true;
    	case	ZpTrackObject.PathDir.Right:return false;
    	}

        return false;
    }

    /// <summary>
    /// A moving obstacle is passed on the side it is moving toward. A still one is passed on the
    /// side whose near corner lies closer to the current heading, which is the smaller turn.
    /// </summary>
    private bool IsLeftPathForObstacle( ZpObstacle InObstacle, Vector3 InPrevDirection, Vector3 InPosCurrent )
    {
        if ( InObstacle.IsMoving( InPosCurrent ) == true )
        {
            return InObstacle.IsMoveLeft();
        }

        float DistanceToLeftDotPrev		= Vector3.Dot( InPrevDirection.normalized, ( InObstacle.m_NearLeft - InPosCurrent ).normalized ); //현재 위치->좌측 벡터와 진행 방향을 내적
        float DistanceToRightDotPrev	= Vector3.Dot( InPrevDirection.normalized, ( InObstacle.m_NearRight - InPosCurrent ).normalized ); //현재 위치->우측 벡터와 진행 방향을 내적

        return DistanceToLeftDotPrev > DistanceToRightDotPrev;
    }

    /// <summary>
    /// Walks the path from the car segment by segment. On the first segment crossed by an obstacle
    /// that is not at the drive target, it inserts that obstacle's near and far corner points on
    /// the chosen side before the segment's end point. It then returns false so the caller rescans
    /// the longer path from the start. It returns true once no segment is crossed.
    /// </summary>
    private bool GenerateDrivePaths( ref List< Path > InListPath )
    {
        Vector3 DriveCurrent = m_Transform.position;
        Vector3 DriveForward = m_Transform.forward;

        for ( int i = 0; i < InListPath.Count; ++i )
        {
		    //	장애물 경계선은 이전 주행 방향 기준. 차량 이동 방향에 수직 방향으로 장애물 좌우측 끝을 구한다. 자신의 경계선에는 구슬이 포함되지 않도록 한다.
            foreach ( ZpObstacle Obstacle in m_ListAIObstacle )
            {
            	bool ObstacleIntersect = Obstacle.TestIntersection( DriveCurrent, InListPath[ i ].m_Point ) && CheckDriveTargetArround( Obstacle.m_Center ) == false;
            	
                if ( ObstacleIntersect )
                {
					bool IsLeftPath = IsPathDirObstacle( Obstacle, DriveForward, DriveCurrent );

                    //	장애물에 대한 경계 상자를 포함하도록 장애물 좌우측 방향에 새로운 경로 점 위치를 생성한다.
                    InListPath[ i ].m_Type = Obstacle.m_Type;
				
					// The i++ in each Insert call places the near corner at i and the far corner
					// at i+1, pushing the original point to i+2.
					InListPath.Insert( i++, new Path( ( IsLeftPath ) ? Obstacle.m_NearLeft : Obstacle.m_NearRight, Obstacle.m_Type ) );
					InListPath.Insert( i++, new Path( ( IsLeftPath ) ? Obstacle.m_FarLeft : Obstacle.m_FarRight, Obstacle.m_Type ) );
									
                    return false;
                }
            }

			// The next segment's heading is the direction of the segment just checked, which
			// IsLeftPathForObstacle uses.
			DriveForward	= InListPath[ i ].m_Point - DriveCurrent;
			DriveCurrent	= InListPath[ i ].m_Point;
        }

        return true;
    }

    /// <summary>
    /// Walks the path until the travelled length passes InForward, then interpolates within that
    /// segment. For example, with points 3 m and then 7 m further on, InForward 4 lands 1 m into
    /// the second segment. If the path is shorter or empty, the drive target is returned.
    /// </summary>
    private Vector3 CalculateSteerTarget( float InForward ) //목표지점까지의 거리를 기준으로 적절한 핸들 방향을 수정
    {
        float	AccumulatedLength = 0.0f;
        Vector3 AccumulatedPoint = m_AIDriveTargetPos;
        Vector3 PathStart = m_Transform.position;

        foreach ( Path AIPath in m_ListAIPath )
        {
            float SectionLength = Vector3.Distance( PathStart, AIPath.m_Point );

            if ( AccumulatedLength + SectionLength > InForward )
            {
                AccumulatedPoint = PathStart + ( AIPath.m_Point - PathStart ).normalized * ( InForward - AccumulatedLength );
                break;
            }

            AccumulatedLength += SectionLength;
            PathStart = AIPath.m_Point;
        }

        // Above 200 km/h the world-space result is multiplied by 1 + speed × 5e-7, capped at
        // 1.0001. At 250 km/h, 1.000125 is capped to 1.0001.
        float TargetScale = m_CurrentSpeedPerHour > 200 ? Mathf.Clamp( 1 + m_CurrentSpeedPerHour * 0.0000005f, 1f, 1.0001f ) : 1f;
        return AccumulatedPoint * TargetScale;
    }

    /// <summary>
    /// Each pass adds two detour points. It gives up after 10 passes and returns false, leaving
    /// whatever points were inserted so far.
    /// </summary>
    private bool GenerateDrivePath()
    {
        for ( int i = 0; i < WAYPOINT_CHECK_ANALYSIS_NUMBER; ++i )
        {
            bool IsPath = GenerateDrivePaths( ref m_ListAIPath );

            if ( IsPath == true ) return true;
        }

        return false;
	}

	/// <summary>
	/// Needs at least two points. For each segment it takes the angle between the incoming heading
	/// (the car's forward at first) and the segment, folded into 0..90, so 120° becomes 60°. The
	/// angle is positive when the segment bends to the car's right and negative to its left. The
	/// last point gets angle 0 and copies the previous point's accumulated values.
	/// </summary>
	private void GeneratePathData( ref List< Path > InListPath )
    {
        if ( InListPath.Count > 1 )
        {
			float AngleAccumulate	= 0.0f;
			float Distance			= 0.0f;
        	Vector3	CurrentForward	= m_Transform.forward;

            Distance				= Vector3.Distance( m_Transform.position, InListPath[ 0 ].m_Point );

			for ( int i = 0; i < InListPath.Count - 1; ++i )
            {
                Path	PathPointCurrent	= InListPath[ i ];
                Vector3 PathSegmentCurrent	= InListPath[ i + 1 ].m_Point - PathPointCurrent.m_Point;
				Vector3	CrossToPath			= Vector3.Cross( CurrentForward, PathSegmentCurrent );
				float	Dot					= Vector3.Dot( CrossToPath, m_Transform.up );

				PathPointCurrent.m_Angle = Vector3.Angle( CurrentForward, PathSegmentCurrent );

				if ( PathPointCurrent.m_Angle > 90.0f ) PathPointCurrent.m_Angle = 180.0f - PathPointCurrent.m_Angle;

				if ( Dot < 0.0f ) PathPointCurrent.m_Angle *= -1.0f;

				AngleAccumulate				+= PathPointCurrent.m_Angle;
				PathPointCurrent.m_AngleAccumulate = AngleAccumulate;


                PathPointCurrent.m_DistanceToNext = Vector3.Distance( InListPath[ i + 1 ].m_Point, PathPointCurrent.m_Point );
                // The first point's accumulated distance is its straight distance from the car,
                // and each later point adds the preceding segment length.
                PathPointCurrent.m_DistanceAccumulate = Distance;
                Distance += PathPointCurrent.m_DistanceToNext;

                CurrentForward = PathSegmentCurrent;
            }
            
            InListPath[ InListPath.Count -1 ].m_Angle = 0.0f;
            InListPath[ InListPath.Count -1 ].m_AngleAccumulate = InListPath[ InListPath.Count -2 ].m_AngleAccumulate;
            InListPath[ InListPath.Count -1 ].m_DistanceAccumulate = InListPath[ InListPath.Count -2 ].m_DistanceAccumulate;
        }
	}
	#endregion

#region AI_ANALYSIS

	private void AnalysisPathData()
	{
		GeneratePathData( ref m_ListAIPath );
	}

	/// <summary>
	/// Samples 10 points from 15 m to 150 m ahead on the current waypoint set, snapped and
	/// flattened like the drive target. Their accumulated turn angles become
	/// m_AIWayPointTotalAngleChange and m_AIWayPointNeerAngleChange. Both reset to 0 when the track
	/// manager is missing.
	/// </summary>
	private void AnalysisDriveWayPoint()
	{
		if ( ZpGameGlobals.m_ScriptTrackM )
		{
		    Vector3	ForwardWayPoint;
		    Vector3	ForwardNormal;
		    RaycastHit	ForwardHit;
		    int		LayerMask = ( 1 << ZpGameGlobals.m_LayerRoad ) | ( 1 << ZpGameGlobals.m_LayerRoadSide );
			List< Path > ListAIPath = new List< Path >();
			
		    for ( int i = 1; i < WAYPOINT_CHECK_ANALYSIS_NUMBER + 1; ++i )
		    {
		        ForwardWayPoint =  GetForwardPosition( i * WAYPOINT_CHECK_ANALYSIS_DISTANCE, out ForwardNormal );
		        if ( Physics.Raycast( ForwardWayPoint, -ForwardNormal, out ForwardHit, Mathf.Infinity, LayerMask ) == true ) ForwardWayPoint = ForwardHit.point;

		        ForwardWayPoint = m_Transform.InverseTransformPoint( ForwardWayPoint );
		        ForwardWayPoint.y = 0.0f;
		        ForwardWayPoint = m_Transform.TransformPoint( ForwardWayPoint );
		        
		        ListAIPath.Add( new Path( ForwardWayPoint ) );
		    }

		    GeneratePathData( ref ListAIPath );

		    m_AIWayPointTotalAngleChange = 0.0f;
		    m_AIWayPointNeerAngleChange = 0.0f;

		    if ( ListAIPath.Count > 1 )
		    {
		    	m_AIWayPointTotalAngleChange = ListAIPath[ ListAIPath.Count - 1 ].m_AngleAccumulate;
		    }

			if ( ListAIPath.Count > 5 )
			{
				// The accumulated angle at index 3 covers turns at the first four samples.
				m_AIWayPointNeerAngleChange = ListAIPath[ WAYPOINT_CHECK_ANALYSIS_NUMBER_NEAR - 1 ].m_AngleAccumulate;
			}
		}
	}
#endregion

#region AI_STEER_PUSH

	private void UpdateSteer( float ElapsedTime )
	{
		//	스티어 헬프 온일 경우, 다른 핸들 조정 시스템을 동작 시킴으로 써 갈등 방지.

		if ( m_OnSteerHelp == true )
		{
			return;
		}

        m_AISteerTargetPos = CalculateSteerTarget( m_AISteerTargetOffset );

        // The PID controller writes the steer toward the target, limited by m_MaxRotationAngle.
        ZpUtility.ApplyPIDSteering( this, m_AIPIDSteering, m_AISteerTargetPos, ElapsedTime, m_MaxRotationAngle );

        if ( m_OnFlyState == true )
        {	//	점프 시 핸들 중앙으로
        	// While airborne, steer drifts toward centre at a rate of one unit per elapsed second.
        	m_CurrentSteer = Mathf.Lerp( m_CurrentSteer, 0.0f, ElapsedTime );
        }
	}

	/// <summary>
	/// Locks steering while flying toward a jump target and releases it once the car is back on the
	/// ground.
	/// </summary>
	public	void	CheckSteerState()
	{
		if ( m_OnJumpTarget == true && m_OnFlyState == true )
		{
			m_IsFixSteer = true;
		}

		else if ( m_OnFlyState == false )
		{
			m_IsFixSteer = false;
		}
	}
#endregion

#endregion

#region AI_LOCAL_MOVMENT_CONTROL

#region AI_COLLISION
	protected override void OnCollisionEnter( UnityEngine.Collision InCollisionInfo )
	{

		// Base collision handling runs for every player type; the code after it applies only to AI
		// cars.
		base.OnCollisionEnter( InCollisionInfo );

		if ( IsPlayerTypeAI() == false ) return;

		if ( InCollisionInfo.contacts.Length < 1 ) return;

		if ( InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerVehicle )
		{
			Vector3 AIncomingVector = InCollisionInfo.gameObject.transform.position - m_Transform.position;
			float	ADot = Vector3.Dot( m_RigidBody.velocity.normalized, AIncomingVector.normalized );

			// The other car lies ahead of our direction of travel, so we brake for
			// m_ConstSpeedDownOnAutoSteer seconds.
			if ( ADot > 0 )
			{
				this.Break( m_ConstSpeedDownOnAutoSteer );
			}

			// Reflect force is applied only when the game master allows it and there is no player
			// manager.
			if ( ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.GetUseReflectForce() == true && ZpGlobals.PlayerM == null )
			{
				ZpVehicleBase	AScriptVehicle = InCollisionInfo.gameObject.GetComponent< ZpVehicleBase >();

				ApplyReflectForce( AScriptVehicle, AIncomingVector );
			}
		}
	}

	private void Break( float InDuration )
	{
		// Restarting means a new brake replaces the running one and its duration rather than
		// stacking with it.
		StopCoroutine( "CoroutineBreak" );
		StartCoroutine( "CoroutineBreak", InDuration );
	}

	/// <summary>
	/// Holds throttle at -1 every fixed step until InDuration seconds of realtime pass, with
	/// m_OnBreak set throughout.
	/// </summary>
	IEnumerator CoroutineBreak( float InDuration )
	{
		m_OnBreak = true;

		float StartTime = Time.realtimeSinceStartup;

		while ( true )
		{
			m_CurrentThrottle = -1.0f;

			if ( Time.realtimeSinceStartup - StartTime > InDuration )
			{
				break;
			}

			yield return new WaitForFixedUpdate();
		}

		m_OnBreak = false;
	}
#endregion

	public void Goal()
	{
		SetNextState( StateAI.GOAL );
	}

	public void DisableAI()
	{
		SetNextState( StateAI.DISABLE );
	}

#region EVENT_LISTENER
	/// <summary>
	/// The event is broadcast to every listener, so it first filters on AI type and on being this
	/// car. A drift starts after a 0.5 to 2 s delay only when speed exceeds 95% of default top
	/// speed, at least m_AICanInstantBoostTime has passed since the last drift, and the 80% roll
	/// succeeds. Otherwise the time is stamped, so a declined chance also delays the next one.
	/// </summary>
	void OnDriftAutoState_CAPABLE( ZpVehicleBase InScriptVehicle )
	{
		if ( m_PlayerType != BMPlayerType.AI ) return;
		if ( InScriptVehicle != this ) return;
		if ( m_OnBoostState == true ) return;
		
		if ( m_CurrentSpeedPerHourForward > GetMaxSpeedKPHDefault() * m_AIDriftActiveSpeedPerDefaultMax && Time.realtimeSinceStartup - m_AILastDriftEndTime > m_AICanInstantBoostTime && ZpUtility.RandomPercent( m_AIDriftAutoPercent ) == true )
		{
			StopCoroutine( "CoroutineDriftStart" );
			StartCoroutine( "CoroutineDriftStart", UnityEngine.Random.Range( 0.5f, 2.0f ) );
		}

		else
		{
			m_AILastDriftEndTime = Time.realtimeSinceStartup;
		}
	}

	IEnumerator CoroutineDriftStart( float InDelay )
	{
		yield return new WaitForSeconds( InDelay );

		DriftStart();
	}

	void OnDriftAutoState_ON( ZpVehicleBase InScriptVehicle )
	{
		if ( m_PlayerType != BMPlayerType.AI ) return;
		if ( InScriptVehicle != this ) return;
	}

	void OnDriftAutoState_DEACTIVE( ZpVehicleBase InScriptVehicle )
	{
		if ( m_PlayerType != BMPlayerType.AI ) return;
		if ( InScriptVehicle != this ) return;

		// Marks the drift end so the next auto drift waits m_AICanInstantBoostTime.
		m_AILastDriftEndTime = Time.realtimeSinceStartup;
	}
#endregion

#region NET_WORK
	/// <summary>
	/// Handles the network acknowledgement of this AI slot's lap time and stops the current send.
	/// If the confirmed lap trails the current lap, the next lap is sent. For example, confirmed 1
	/// with current lap 3 sends lap 2, and that lap's confirmation then sends lap 3.
	/// </summary>
	public void OnNETReveiveLapTimeAI( int InSlot, int InLap )
	{
		if ( InSlot == m_PlayerSlot && m_PlayerType == BMPlayerType.AI )
		{
			m_ReveiveLap = InLap;
			StopCoroutine("CoroutineSendLapTime");
			m_OnTrySendLapTime = false;
			ZpLog.Error(ZpLog.E_Category.None, "Receive Lap Time AI - " + InLap.ToString()+" Current Lap - " +m_CurrentLap);
			if ( m_ReveiveLap < m_CurrentLap )
			{
				m_ReveiveLap += 1;
				StartCoroutine("CoroutineSendLapTime", m_ReveiveLap);
			}
			ZpLog.Error(ZpLog.E_Category.None, "Receive Lap Time - " + InLap.ToString());
		}
	}

	public void OnLapTimeOnMultiPlay( int InLap, int InSlot )
	{
		if ( m_PlayerType != BMPlayerType.AI ) return;

		// Only the AI car owning the slot reports, and a newer lap replaces any send in progress.
		if ( InSlot == m_PlayerSlot )
		{
			StopCoroutine( "CoroutineSendLapTime" );
			StartCoroutine( "CoroutineSendLapTime", InLap );
		}
	}
	private	bool	m_OnTrySendLapTime;
	/// <summary>
	/// Sends the current m_AICurrentRecord, waits 0.1 s and clears the flag, so each start sends at
	/// most one message. Sending is skipped without a network, while reconnecting, or in career
	/// mode.
	/// </summary>
	IEnumerator CoroutineSendLapTime( int InLap )
	{
		m_OnTrySendLapTime = true;

		while ( m_OnTrySendLapTime == true )
		{
			if ( ZpGlobals.Network && ZpGameGlobals.m_ScriptGM.IsOnTryReconnect() == false && ZpGameGlobals.m_ScriptGM.IsGameMode(SolleNixMode.CAREER) == false )
			{
				ZpGlobals.Network.SendTCP_Game_LapTime( m_PlayerSlot, InLap, m_AICurrentRecord );
				ZpLog.Error(ZpLog.E_Category.None, "Send Lap Time AI - " + InLap.ToString() + " : " + m_PlayerSlot);
			}

			yield return new WaitForSeconds( 0.1f );
			m_OnTrySendLapTime = false;
		}
	}
#endregion
#endregion

#region UPDATE_REMOTE
	private float	m_HornMinimumExecuteTime = 3.0f;
	private bool	m_UseHorn;
	private	float	m_HornSoundRadius = 20.0f;
	public	float	m_AccelPower = 1.0f;
	/// <summary>
	/// Resetting the change timer keeps ChangeWaypointSet from replacing the set just chosen for
	/// the next 5 to 10 s.
	/// </summary>
	public void SetWPointSet( ZpWayPointManager.SET InWPoint )
	{
		m_AIWPointCurrentSet = InWPoint;
		SetAIWayPointChangeTime();
	}

	/// <summary>
	/// Counts time spent at top speed: within 2 km/h of the default maximum, not dropping more than
	/// 2 km/h per frame, and without boost, slip stream or flight. After more than 0.6 s it
	/// broadcasts the max-speed UI event and sleeps for 10 s. With a 130 km/h default, 128 or more
	/// counts.
	/// </summary>
	IEnumerator	CoroutineMaxSpeedMessage()
	{
		float	ATimeAccumulate = 0.0f;
		int		ACurrentSpeed = 0;
		int		ACurrentSpeedPREV = 0;

		while ( true )
		{
			ACurrentSpeed = (int)m_CurrentSpeedPerHour;

			if ( m_OnBoostState == false && m_OnSlipStreamActive == false && m_OnFlyState == false && ACurrentSpeed >= (int)GetMaxSpeedKPHDefault() - 2 && ACurrentSpeed >= ACurrentSpeedPREV - 2 )
			{
				ATimeAccumulate += Time.deltaTime;
			}

			else
			{
				ATimeAccumulate = 0.0f;
			}

			if ( ATimeAccumulate > 0.6f )
			{
				ZpEventListener.Broadcast( "EVENT_UI_MAXSPEED_MESSAGE" );

				ATimeAccumulate = 0.0f;
				yield return new WaitForSeconds( 10.0f );
			}

			ACurrentSpeedPREV = ACurrentSpeed;

			yield return new WaitForEndOfFrame();
		}
	}

	#region HORN
	protected	void	PlayHorn()
	{
		// m_UseHorn stays set for m_HornMinimumExecuteTime seconds, so presses inside that window
		// are ignored.
		if ( m_UseHorn == false )
		{
			StartCoroutine( "CoroutinePlayHorn", m_HornMinimumExecuteTime );
		}
	}

	IEnumerator CoroutinePlayHorn( float InDuration )
	{
		PlayHornSound();

		m_UseHorn = true;
		yield return new WaitForSeconds( InDuration );
		m_UseHorn = false;
	}

	public void PlayHornOtherVehicle( int InPlayerID )
	{
		ZpVehicleBase ScriptRemoteVehicle = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID( InPlayerID );
		
		// Another car's horn is played only within m_HornSoundRadius (20 m) of this car.
		if ( Vector3.Distance( ScriptRemoteVehicle.transform.position, m_Transform.position ) < m_HornSoundRadius )
		{
			PlayHornSound();
		}
	}

	public void PlayHornSound()
	{
		if ( ZpGameGlobals.m_ScriptSC )
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.HORN_DEFAULT );
		}
	}

	public void OnPlayHorn( object n )
	{
		PlayHorn();
	}
	#endregion HORN

	#region CL_CONTROL
	private	void	UpdateRemote()
	{
		UpdateDeltaTimeBase();
	
		base.Update();

		UpdateRemoteEffect();
	}

	/// <summary>
	/// Turns changes in boost, slip-stream and drift state into UI notifications. The previous
	/// values are updated only after all three comparisons, so each change notifies once. Entering
	/// a drift also starts the visual drift hop.
	/// </summary>
	protected void UpdateRemoteEffect()
	{
		//	Event To UI
		if ( m_OnBoostState != m_OnBoostStatePrev )
		{
			ZpVehicleNotify.SendNotify( ( m_OnBoostState == true ) ? ZpVehicleEvent.Type.BOOST_REMOTE_ON : ZpVehicleEvent.Type.BOOST_REMOTE_OFF, m_GameObj );
		}

		if ( m_OnSlipStreamActive != m_OnSlipStreamAvtivePrev )
		{
			ZpVehicleNotify.SendNotify( ( m_OnSlipStreamActive == true ) ? ZpVehicleEvent.Type.SLIP_STREAM_ON : ZpVehicleEvent.Type.SLIP_STREAM_OFF, m_GameObj );
		}

		if ( m_OnDriftState != m_OnDriftStatePrev )
		{
			ZpVehicleNotify.SendNotify( ( m_OnDriftState == true ) ? ZpVehicleEvent.Type.DRIFT_ON : ZpVehicleEvent.Type.DRIFT_OFF, m_GameObj );

			if ( m_OnDriftState == true )
			{
				m_OnDriftActionJump = true;
			}
		}

		m_OnBoostStatePrev = m_OnBoostState;
		m_OnSlipStreamAvtivePrev = m_OnSlipStreamActive;
		m_OnDriftStatePrev = m_OnDriftState;
	}

	private	bool	m_OnSteerHelpEnd;
	/// <summary>
	/// Remote cars get no throttle, steering or drift logic here, only base physics, rotation and
	/// the drift hop.
	/// </summary>
	private void	FixedUpdateRemote()
	{
		if ( m_RigidBody.isKinematic == true ) return;

		m_IsGroundHitSuccess = false;

		m_VelocityLocal		= m_Transform.InverseTransformDirection( m_RigidBody.velocity );
		
		FixedUpdateDeltaTimeBase();
		
		base.FixedUpdate();

		FixedUpdateRotationBase();

		FixedUpdateDriftActionRemote();

		m_PrevVelocity = m_RigidBody.velocity;
	}

	/// <summary>
	/// Raises the model root for the first half of the hop and lowers it for the second half,
	/// advancing at m_DriftActionTimeSpeed_IN per second. The hop ends once elapsed passes 1.0.
	/// Outside a hop the root is snapped back to its local origin and the timer reset.
	/// </summary>
	private void	FixedUpdateDriftActionRemote()
	{
		if ( m_OnDriftActionJump == true )
		{
			float AElapsedTime = m_FixedUpdateDeltaTime * m_DriftActionTimeSpeed_IN;
			m_DriftActionElapsed += AElapsedTime;

			float ADeltaHeightPerDeltaTime = AElapsedTime * m_DriftActionJumpHeight;

			m_MainRoot.localPosition = m_MainRoot.localPosition + m_MainRoot.up * ADeltaHeightPerDeltaTime * ( ( m_DriftActionElapsed < 0.5f ) ? 1.0f : -1.0f );

			if ( m_DriftActionElapsed > 1.0f )
			{
				m_OnDriftActionJump = false;
			}
		}

		else
		{
			m_MainRoot.localPosition = Vector3.zero;
			m_DriftActionElapsed = 0.0f;
		}
	}

	public void StopRemote()
	{
		ResetVehicle();
	}
	#endregion

	#region UTIL_FUNCTION
	/// <summary>
	/// Moves all front and rear wheel colliders to the ghost layer; other player types are left
	/// unchanged.
	/// </summary>
	public void	SetUpGhost()
	{
		if ( m_PlayerType != BMPlayerType.GHOST ) return;

		foreach ( WheelCollider ColliderFW in m_ListFWCollider )
		{
			ColliderFW.gameObject.layer = ZpGameGlobals.m_LayerVehicleGhost;
		}

		foreach ( WheelCollider ColliderRW in m_ListRWCollider )
		{
			ColliderRW.gameObject.layer = ZpGameGlobals.m_LayerVehicleGhost;
		}
	}
	#endregion
#endregion

#region OBSERVER
	private void Awake()
	{
		base.Awake();

		// Each name matches a handler method on this class. Listeners receive events for every
		// car, so the input handlers check IsVehicleLocal and the AI handlers check type and
		// identity.
		ZpEventListener.AddListener( "OnDriftAutoState_CAPABLE", this );
		ZpEventListener.AddListener( "OnDriftAutoState_ON", this );
		ZpEventListener.AddListener( "OnDriftAutoState_DEACTIVE", this );
		ZpEventListener.AddListener( "OnNETReveiveLapTimeAI", this );
		ZpEventListener.AddListener( "OnLapTimeOnMultiPlay", this );
		ZpEventListener.AddListener( "OnDriftRightPress", this );
		ZpEventListener.AddListener( "OnLeftPress", this );
		ZpEventListener.AddListener( "OnRightPress", this );
		ZpEventListener.AddListener( "OnUseConsume_1", this );
		ZpEventListener.AddListener( "OnUseRaceItem_1", this );
		ZpEventListener.AddListener( "OnUseRaceItem_2", this );
		ZpEventListener.AddListener( "OnBoosterPress", this );
		ZpEventListener.AddListener( "OnStartBoosterPress", this );
		ZpEventListener.AddListener( "OnInitialGaugeComplete", this );
		ZpEventListener.AddListener( "OnPause", this );

		ZpNotificationCenter.instance.AddObserver( this, new ZpNotificationCenter.NTCFunction( OnPlayHorn ), "PLAY_HORN" );
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		
		// Removes every listener registered in Awake along with the horn observer, so no callbacks
		// reach a destroyed object.
		ZpEventListener.RemoveListener( this );
		ZpNotificationCenter.instance.RemoveObserver( this, "PLAY_HORN" );
	}

	private void OnInitialGaugeComplete( float InGaugeValue )
	{
		// Seeds the drift gauge and recomputes its level so boosts become available at once.
		m_DriftGaugeAccum = InGaugeValue;
		CalcDriftGaugeLevel();
	}

	private void OnUseConsume_1()
	{
		if ( IsVehicleLocal() == false ) return;

		ZpEventListener.Broadcast( "EVENT_CONSUME_USE_ITEM_FIRST" );
	}
	
	private void OnUseRaceItem_1( bool IsPressed )
	{
		if ( IsVehicleLocal() == false ) return;

		UseItem( 0 );
	}

	private void OnUseRaceItem_2( bool IsPressed )
	{
		if ( IsVehicleLocal() == false ) return;

		UseItem( 1 );
	}
	
	/// <summary>
	/// A press during a drift ends it, unless the drift hop action is running. A press with no
	/// drift active starts one when auto drift reports CAPABLE.
	/// </summary>
	private void OnDriftRightPress( bool IsPressed )
	{
		if ( IsVehicleLocal() == false ) return;
		if ( m_EnableInputAll == false ) return;
		if ( m_DisableSteerInput == true ) return;
		
		if ( IsPressed == true )
		{
			if ( m_OnDriftAction == false && m_DriftTransition == DRIFT_STATE.DRIFT_IN ) //조이스틱 중앙 이동시 드리프트 연타 남발하는 것 에러.
			{
				DriftOut();
			}

			else if ( m_DriftTransition == DRIFT_STATE.NONE && m_DriftAutoState == DRIFT_AUTO_STATE.CAPABLE )
			{
				StopCoroutine( "CoroutineDriftOut" );
				DriftStart();
			}

			else if ( m_DriftTransition == DRIFT_STATE.NONE )
			{
				m_DriftTransition = DRIFT_STATE.NONE; //재설정
			}
		}

	}

	private void OnLeftPress( bool IsPressed )
	{
		if ( IsVehicleLocal() == false ) return;
		if ( m_EnableInputAll == false ) return;
		if ( m_DisableSteerInput == true ) return;

		// The bit in m_TouchState is what FixedUpdateInput reads; the press also records the last
		// arrow touched on the game master.
		is_left_Active = IsPressed;
		if ( IsPressed == true )
		{
			m_TouchState.Set((int)TOUCH_STATE.LEFT, true);

			// Stops the opposite side's flag coroutine so only the latest arrow is recorded.
			StopCoroutine("SetRightPressedTrue");
			StopCoroutine("SetLeftPressedTrue");
			StartCoroutine("SetLeftPressedTrue");
		}

		else
		{
			m_TouchState.Set((int)TOUCH_STATE.LEFT, false);
		}
	}

	IEnumerator SetLeftPressedTrue()
	{
		// The flags are written on the coroutine's first step, in the same frame StartCoroutine
		// runs.
		if(ZpGameGlobals.m_ScriptGM)
		{
			ZpGameGlobals.m_ScriptGM.m_bLeftArrowTouched = true;
			ZpGameGlobals.m_ScriptGM.m_bRightArrowTouched = false;

			yield return null;
		}
	}

	private void OnRightPress( bool IsPressed )
	{
		if ( IsVehicleLocal() == false ) return;
		if ( m_EnableInputAll == false ) return;
		if ( m_DisableSteerInput == true ) return;

		// Mirrors OnLeftPress for the right side.
		is_right_Active = IsPressed;

		if ( IsPressed == true )
		{
			m_TouchState.Set((int)TOUCH_STATE.RIGHT, true);

			StopCoroutine("SetLeftPressedTrue");
			StopCoroutine("SetRightPressedTrue");
			StartCoroutine("SetRightPressedTrue");
		}

		else
		{
			m_TouchState.Set((int)TOUCH_STATE.RIGHT, false);
		}
	}

	IEnumerator SetRightPressedTrue()
	{
		if(ZpGameGlobals.m_ScriptGM)
		{
			ZpGameGlobals.m_ScriptGM.m_bRightArrowTouched = true;
			ZpGameGlobals.m_ScriptGM.m_bLeftArrowTouched = false;

			yield return null;
		}
	}

	private void OnBoosterPress( bool IsPressed )
	{
		if ( IsVehicleLocal() == false ) return;

		// The gauge booster fires only while driving; FireGaugeBooster handles the rest.
		if ( IsPressed == true && m_OnDriving == true )
		{
			FireGaugeBooster();
		}
	}

	private	void OnStartBoosterPress( bool IsPressed )
	{
		if ( IsVehicleLocal() == false ) return;

		// Timing is judged once, on the first valid press; the valid flag is then cleared and the
		// button hidden. The boost is applied only if the race is already running.
		if ( IsPressed == true && m_BoostStartupValid == true )
		{
			m_BoostStartupExcellent = ZpGameGlobals.m_ScriptGM.GetStartupBoosterRatio( m_BoostStartupCheckTime, m_BoostStartupExcellentTime, m_BoostStartupExcellentRatio, out m_BoostStartupRatioDetermined );
			m_BoostStartupValid = false;
			ZpEventListener.Broadcast( "EVENT_GUI_DISABLE_START_BOOSTER" );

			bool IsOnGame = ZpGameGlobals.m_ScriptGM.IsGameState( ZpGameMaster.GameState.ON_GAME );

			if ( IsOnGame == true )
			{
				StartBoosterOnSpeedMode();
			}
		}
	}

	private void OnPause( bool isPause )
	{
		// Clears both steering bits so a touch held when pausing does not leave the car steering.
		if(isPause)
		{
			m_TouchState.Set((int)TOUCH_STATE.LEFT, false);
			m_TouchState.Set((int)TOUCH_STATE.RIGHT, false);
		}
	}
	#endregion //End OBSERVER

#region PRIVATE
	/// <summary>
	/// END sizes m_TouchState, so new values must be added before it.
	/// </summary>
	public enum TOUCH_STATE
	{
		LEFT,
		RIGHT,
		DRIFT_LEFT,
		DRIFT_RIGHT,
		ACTION,
		ACCEL,
		DEACCEL,
		DASH,
		TRICK,
		END,
	}

    private enum eBTN
    {
        ACTION_XY,
        ACTION_SIZE,
        PAUSE_XY,
        PAUSE_SIZE,
        MAX,
    }

	private	Vector2[]		m_BtnPosition;

	/// <summary>
	/// One bit per TOUCH_STATE value; OnLeftPress, OnRightPress and OnPause write it and
	/// FixedUpdateInput reads it.
	/// </summary>
	protected System.Collections.BitArray				m_TouchState = new System.Collections.BitArray( (int)TOUCH_STATE.END, false );

	private	bool	is_left_Active;
	private	bool	is_right_Active;
	private	bool	m_OnBoostStatePrev;
	private	bool	m_OnDriftStatePrev;
	private	bool	m_OnSlipStreamAvtivePrev;

	/// <summary>
	/// Touch steering. Pressing one side first cuts any opposite steer back to
	/// m_ConstInverseSteerStart for a quick reversal, then ramps by dt/m_SteerIncreaseTime. With
	/// 0.02 s steps and 0.5 s that is 0.04 per step. Pressing both sides eases steer toward zero.
	/// Releasing both starts CoroutineSteerHelpON once, and any new touch cancels it.
	/// </summary>
	protected	void			FixedUpdateInput()
	{
		if ( m_EnableInputAll == false ) return;
		if ( m_DisableSteerInput == true ) return;
		if ( m_OnJumpTarget == true ) return;


		bool	IsTouchLeft		= m_TouchState.Get( (int)TOUCH_STATE.LEFT );
		bool 	IsTouchRight	= m_TouchState.Get( (int)TOUCH_STATE.RIGHT );

		if ( IsTouchLeft == true && IsTouchRight == false )
		{
			m_CurrentSteer = ( m_CurrentSteer > m_ConstInverseSteerStart ) ? m_ConstInverseSteerStart : m_CurrentSteer;
			m_CurrentSteer -= m_FixedUpdateDeltaTime / m_SteerIncreaseTime;
		}

		else if ( IsTouchLeft == false && IsTouchRight == true )
		{
			m_CurrentSteer = ( m_CurrentSteer < -m_ConstInverseSteerStart ) ? -m_ConstInverseSteerStart : m_CurrentSteer;
			m_CurrentSteer += m_FixedUpdateDeltaTime / m_SteerIncreaseTime;
		}

		else if ( IsTouchLeft == true && IsTouchRight == true )
		{
			if ( m_CurrentSteer < 0.0f )
			{
				m_CurrentSteer += m_FixedUpdateDeltaTime / m_SteerIncreaseTime;
			}

			if ( m_CurrentSteer > 0.0f )
			{
				m_CurrentSteer -= m_FixedUpdateDeltaTime / m_SteerIncreaseTime;
			}
		}

		bool	IsNeedSteerHelp = IsTouchLeft == false && IsTouchRight == false && m_DisableDriveHelp == false;

		if ( IsNeedSteerHelp == true && m_OnSteerHelpEnd == false && m_OnSteerHelp == false )
		{
			StartCoroutine( "CoroutineSteerHelpON" );
			m_OnSteerHelpEnd = true;
			m_OnSteerHelp = false;
		}

		else if ( IsNeedSteerHelp == false )
		{
			if ( m_OnSteerHelpEnd == true )
			{
				StopCoroutine( "CoroutineSteerHelpON" );
			}

			m_OnSteerHelpEnd = false;
			m_OnSteerHelp = false;
		}
    
    	// Steer is always clamped to ±1 after these adjustments.
    	m_CurrentSteer = Mathf.Clamp( m_CurrentSteer, -1.0f, 1.0f );
	}

	/// <summary>
	/// Pulls steer toward zero every fixed step. Steer help turns on after 0.5 s with power handle,
	/// or after the first step without it. m_OnSteerHelpEnd is then cleared so a later release can
	/// start it again.
	/// </summary>
	IEnumerator	CoroutineSteerHelpON()
	{
		float	ATimeAccum = 0.0f;

		float	ATimeSteerHelpDelay = ( ZpGameGlobals.m_ScriptGM.IsEnablePowerHandle() == true ) ? 0.5f : 0.0f;
		
		while ( true )
		{
			m_CurrentSteer = Mathf.Lerp( m_CurrentSteer, 0.0f, Time.fixedDeltaTime * m_ConstSteerToZeroRatio );

			if ( ATimeAccum > ATimeSteerHelpDelay )
			{
				break;
			}

			ATimeAccum += Time.deltaTime;

			yield return new WaitForFixedUpdate();
		}

		m_OnSteerHelp = true;
		m_OnSteerHelpEnd = false;
	}

    /// <summary>
    /// Per-frame local work. Input is read before base.Update, and the target search runs only in
    /// item modes.
    /// </summary>
    void	UpdateLocal()
    {
		UpdateDeltaTimeBase();
		
		UpdateInput();

		base.Update();

		if ( ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.NeedDriftSystem() == true )
		{
		}

		UpdateDriftSlipBase();
		UpdateSlipStreamBase();
		UpdateHighLightPointObjInCareerMode();

		if ( ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.NeedRaceItemSystem() == true )
		{
			UpdateSearchTargetBase();
		}
		UpdateDistanceBase();
	}

	/// <summary>
	/// Local physics step. Throttle is full unless input disables it, and touch input applies only
	/// during ON_GAME. Drift steps run before throttle, unlike the AI order. In the air the car
	/// eases toward the road direction; on slip areas a side force is applied.
	/// </summary>
	private void	FixedUpdateLocal()
	{
		if ( m_RigidBody.isKinematic == true ) return;

		m_IsGroundHitSuccess = false;

		m_VelocityLocal		= m_Transform.InverseTransformDirection( m_RigidBody.velocity );

		if ( ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.m_TestDisableThrottle == false )
		{
			m_CurrentThrottle = ( m_DisableThrottleInput == true ) ? 0.0f : 1.0f;
		}

		else
		{
			m_CurrentThrottle = 1.0f;
		}

		FixedUpdateDeltaTimeBase();

		base.FixedUpdate();

		if ( ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.IsGameState( ZpGameMaster.GameState.ON_GAME ) == true )
		{
			FixedUpdateInput();
		}

		FixedUpdateSteeringBase( m_VelocityLocal );
		FixedUpdateDriftBase();
		FixedUpdateDriftActionBase();
		FixedUpdateThrottleBase();
		FixedUpdateRotationBase();
		FixedInpulseTransformBase();
		FixedUpdateCheckResetVolumeBase();
		FixedUpdateCheckFalldownBase();

		m_PrevVelocity = m_RigidBody.velocity;

		if ( m_OnFlyState == true )
		{
			Vector3    RoadForwardVector = ZpGameGlobals.m_ScriptTrackM.GetRoadForwardVector( m_GameObj );

			m_Transform.forward = Vector3.Lerp( m_Transform.forward, RoadForwardVector, m_FixedUpdateDeltaTime );
		}

		else if ( m_bOnSlipArea == true )
		{
			FixedUpdateSideForce();
		}

		// Rotation follows the ground normal unless the car is on a cylinder area (which the road
		// scan always marks as a stick area too) with at least one wheel grounded.
		if ( m_bOnCylinderArea == false || m_bOnStickArea == false || m_IsWheelGroundedAny == false )
		{
			m_Transform.rotation = Quaternion.LookRotation( m_Transform.forward, m_GroundedNormal );
		}
	}

	#region INPUT_CONTROL
    protected void UpdateInput()
    {

    }

	/// <summary>
	/// Marks the drift boost as successful, at the default level, once drift time before and after
	/// release together exceed the minimum.
	/// </summary>
	protected	void	UpdateDriftBoostSuccessTime()
	{
		if ( m_OnDriftState )
		{
			float	ATimeDriftInput	= m_ElapsedFromDriftStarted + m_ElapsedFromDriftEnded;

			if ( ATimeDriftInput > m_DriftInstantBoostSuccessMinTime )
			{
				m_DriftTimeBoostLevel	= m_DriftTimeBoostDefaultLevel;
				m_IsDriftBoostSuccess	= true;
			}
		}
	}
	#endregion

    /// <summary>
    /// 현재 local차량과 가장거리가 40m이내면, HighLight오브젝트를 보여준다. (커리어모드에서만 실행되도록 한다.)
    /// </summary>
    void UpdateHighLightPointObjInCareerMode()
    {
		// Runs only in career mode while the game is on and not paused. Among other cars that are
		// within 40 m, further along the lap than this car and not at the goal, it keeps the
		// nearest highlighted and hides all others.
		if( ZpCareerManager.IsCareerModeGame() == false ||
			( ZpGameGlobals.m_ScriptGM != null && ( ZpGameGlobals.m_ScriptGM.IsOnGame() == false || ZpGameGlobals.m_ScriptGM.IsPause() ) ) )
		{
			return;
		}
		#region 가장 가까운 차량을 찾는다.
		Vector3 forward			= m_Transform.forward;
		Vector3 localVehicle	= m_Transform.position;
		float	minDistance		= float.MaxValue;
		float   distanceFromThis = ZpGameGlobals.m_ScriptTrackM.GetDistanceFromStartOnOneLap( m_GameObj );
		ZpVehicleBase	nearVehicle = null;
		var	dics				= ZpGameGlobals.m_ScriptGM.m_dicVehicles;
		foreach (var item in dics.Values) 
		{
			if(item != null)
			{
				if ( item != null && item.HighLightPointTarget != null && item != this )
				{
					if( item.m_DistanceFromLocalVehicle > 40.0f || 
						( ( distanceFromThis >= ZpGameGlobals.m_ScriptTrackM.GetDistanceFromStartOnOneLap( item.m_GameObj ) ) || item.IsGoal() ) )
					{
						item.HighLightPointTarget.EnableHighLightObj( false );
						item.HighLightPointTarget.IsVisible	= false;
					}
					else if ( minDistance > item.m_DistanceFromLocalVehicle )
					{
						if(nearVehicle != null)
						{
							nearVehicle.HighLightPointTarget.EnableHighLightObj( false );
							nearVehicle.HighLightPointTarget.IsVisible	= false;
						}
						
						minDistance	= item.m_DistanceFromLocalVehicle;
						nearVehicle	= item;
					}
					else
					{
						item.HighLightPointTarget.EnableHighLightObj( false );
						item.HighLightPointTarget.IsVisible	= false;
					}
				}
			}
		}
		#endregion
		// A slip-stream target other than the nearest car takes the highlight. The previous choice
		// is hidden, and the new one is marked not visible so the tween below runs for it.
		if ( nearVehicle != null )
		{
			if ( m_SlipStreamTarget != null && m_SlipStreamTarget != nearVehicle )
			{
			    nearVehicle.HighLightPointTarget.EnableHighLightObj( false );
				nearVehicle.HighLightPointTarget.IsVisible = false;
			    nearVehicle = m_SlipStreamTarget;
			    nearVehicle.HighLightPointTarget.IsVisible = false;
			}


			ZpHighLightPointObj instance = nearVehicle.HighLightPointTarget.HighLightPointObj;

				// Setup and tween run only when the car is newly targeted: not yet visible, no
				// highlight object, or an object still aimed at another transform.
				bool ApplyTween = nearVehicle.HighLightPointTarget.IsVisible == false
					|| instance == null
					|| instance.Target != nearVehicle.m_Transform;

				// 새로운 타겟일 때
				if ( ApplyTween )
				{
					nearVehicle.HighLightPointTarget.IsVisible = true;

					ZpHighLightPointObj	ANew = nearVehicle.HighLightPointTarget.HighLightPointObj;

					if ( ANew != null )
					{
						if ( instance != null && instance.Target == ANew.Target )
						{
							ANew.VisibleAnimation( true, false );
						}

						// Resets scale, orientation and the start and end tween positions before
						// playing the slide-in tween.
						ANew.transform.localScale = Vector3.one * 0.6f;
						ANew.Root.localEulerAngles = new Vector3( 270.0f, 0.0f, 0.0f );

						ANew.m_vOriPos		= new Vector3( 0.0f, 1.5f, -2.0f );
						ANew.m_vTweenPos	= new Vector3( 0.0f, 1.5f, -4.0f );

						ANew.TweenPosAni( true );
					}
				}
		}
    }
#endregion

}
