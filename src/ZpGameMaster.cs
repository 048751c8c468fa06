/*
 * Runs one race scene and owns its clock, lap counts and network watch. Awake takes the lap count,
 * physics step and handle level from the room, the career conditions or the inspector. Start
 * builds the scene roots, binds per-mode Start_, FixedUpdate_ and Update_ routines by name, finds
 * the start points and sets the lap distances; Unity's FixedUpdate and Update then forward to
 * those routines. The object registers as ZpGameGlobals.m_ScriptGM and listens for named events
 * whose handlers share the disconnection flag, ping time and confirmed lap with coroutines that
 * ping the server and resend load-done and lap-time packets. Many inspector fields are tuning
 * values that vehicles and the camera read back through getters, and OnDestroy restores the
 * physics step and clears the global references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using AldaRo;
using NMSSSV;

public partial class ZpGameMaster : ZpGM {
	const float m_ConstRetireCount = 10f;
	const float m_ConstUpdateIntervalOnGame = 0.1f;
	const float m_ConstEndRaceTime = 0.5f;

	const float m_ConstWaitRaceTime = 15.0f;
	/// <summary>
	/// Physics step that Awake sets when LOWSPEC is off: 0.015 s gives about 66.7 physics steps per
	/// second.
	/// </summary>
	public const float m_ConstFixedTimeOnHighSpec = 0.015f;
	/// <summary>
	/// Low-spec physics step: 0.02 s gives 50 steps per second, so there is less physics work per
	/// second of play.
	/// </summary>
	public const float m_ConstFixedTimeOnLOWSpec = 0.02f;
	public const float m_ConstFixedTimeOnFlying = 0.01f;
	const string kNameGameUIprefab = "prefabGameUI";
	/// <summary>
	/// CoroutineNetworkCheck only compares against this after each ping wait. A silence longer than
	/// 60 s is therefore noticed up to one 5 s interval later.
	/// </summary>
	const float m_ConstWaitPingTimeMax = 60f;
	const float m_ConstPingInterval = 5f;
	/// <summary>
	/// Resend period for both the load-done packet and the lap-time packet until the server
	/// answers.
	/// </summary>
	const float m_ConstReconnectInterval = 5f;
	const float m_ConstReconnectTimeMAX = 60f;
	
	private bool m_IsNotCompletedRace = false;	
	
	/// <summary>
	/// Saved by OnDestroy as PlayerPrefs "_AUTOMODE_", 1 when on and 0 when off.
	/// </summary>
	bool m_IsAuto = false;	
	private bool m_IsPause = false;
	/// <summary>
	/// Total seconds spent paused. GetRaceTime subtracts it so that pauses do not count toward the
	/// race clock.
	/// </summary>
	private float m_PausedTime = 0f;
	private float m_PauseStartTime = 0f;

	public bool m_TestDisableThrottle = false;
	public bool m_TestUpgradeItem = false;
	/// <summary>
	/// Only takes effect in STANDALONE mode, where IsEnableAutoFullSteer returns it instead of the
	/// settings value.
	/// </summary>
	public bool m_TestUseAutoSteerFull = false;	
	public bool m_TestUseSpecificItem = false;
	public BMItemType m_SpecificItemType = BMItemType.TURTLE;
	
	/// <summary>
	/// Racers keyed by room slot. Start creates the dictionary or clears it, InstantiatePlayer
	/// fills it, and ApplyTeamColor and BroadcastNavigationThumbnail iterate it.
	/// </summary>
	public Dictionary<int, ZpVehicleBase> m_dicVehicles = null;
	
	/// <summary>
	/// Inspector default for scenes run without a player manager. SetGameMode overwrites it from
	/// ZpGlobals.PlayerM, and its name picks the bound routines.
	/// </summary>
	public SolleNixMode m_GameMode = SolleNixMode.ITEM;

	public GameObject m_PrefabItemPool = null;	
	public GameObject m_PrefabRaceCamera = null;	
	public GameObject m_PrefabFPS = null;
	
	/// <summary>
	/// Only the presence of this prefab is checked. The music played is chosen by track ID in
	/// InstantiateActor.
	/// </summary>
	public GameObject m_PrefabBGM;
	public string m_NameStartPoints = "@StartPointRoot";
	public string m_NameAStartPoint = "@StartPoint";
	public string m_NameLevelItemBox = "@LevelItemBox";
	public int m_StartCount = 2;
	/// <summary>
	/// The inspector value is used offline outside career. Multiplayer and career overwrite it in
	/// Awake, and Start multiplies it by m_LapDistance; for example, 3 laps of 1200 give
	/// m_TotalDistance 3600.
	/// </summary>
	public int m_TotalLaps = 2;

	[HideInInspector]
	public bool m_OnWaitLoadDone = true;	
	[HideInInspector]
	public bool m_OnWaitCountDown = true;
	[HideInInspector]
	public bool m_IsStartCameraDone = false;
	[HideInInspector]
	public bool m_bLevelup = false;
	[HideInInspector]
	public float m_LapDistance = -1f;
	[HideInInspector]
	public float m_TotalDistance = -1f;	

	/// <summary>
	/// Read from PlayerPrefs in Awake, with negatives raised to 0. Without a network object the
	/// inspector's Gm_HandleSensitivity replaces it, and any value above 0 turns the power handle
	/// on.
	/// </summary>
	int m_PowerHandleLevel = 0;
	
	GameObject	m_PlayerRoot		= null;
	GameObject	m_InstanceRoot		= null;
	GameObject	m_GameUIRoot		= null;
	
	int			m_TotalPlayer		= 8;
	int			m_CurrentRank		= 1;
	int			m_FinalRankNET		= 1;
	BMTeamColor	m_TeamWin			= BMTeamColor.RED;
	
	/// <summary>
	/// Update checks for WAITING to allow the idle tap reaction.
	/// </summary>
	ZpGameMaster.GameState m_eState;	
	float		m_StateWaitTime		= 5f;
	float		m_StateEndRaceTime	= 5f;
	float		m_StateRecordTime	= 6f;
	bool		m_IsRetired			= true;
	
	ZpStartCameraControl	m_StartCamera;	
	ZpTriggerObjectControl	m_TriggerObject			= null;
	Camera					m_MainCamera			= null;	
	/// <summary>
	/// Advanced in Update by the scaled Time.deltaTime, unlike GetRaceTime, which uses real time.
	/// </summary>
	float					m_StateElapsedTime		= 0f;
	float					m_InGameElapsedTime		= 0f;
	float					m_StartSignalTime		= 0f;
	NmssSvInt				CurrentLap				= new NmssSvInt(0);
	NmssSvInt				ReveiveLap				= new NmssSvInt(0);
	/// <summary>
	/// The lap counters are held in NmssSvInt objects and reached only through these properties'
	/// get and set.
	/// </summary>
	int						m_CurrentLap{
		get{ return CurrentLap.get(); }
		set{ CurrentLap.set(value); }
	}
	/// <summary>
	/// Highest lap the server has confirmed. CoroutineSendLapTime keeps resending while this is
	/// below the lap it sends.
	/// </summary>
	int						m_ReveiveLap{
		get{ return ReveiveLap.get(); }
		set{ ReveiveLap.set(value); }
	}
	int						m_CheatLap				= 1;
	float	m_Record					= 0f;
	float 	m_RecordServer				= 0f;
	float 	m_RecordError				= 0f;
	float	m_BestLapTime				= 0f;
	float 	m_DeltaTimeforRankDisplay	= 0f;

	GameObject						m_StartPoints			= null;
	/// <summary>
	/// Indexed by room slot in InstantiatePlayer, so start point n places the racer in slot n.
	/// </summary>
	List<Transform>					m_ListStartPoint		= null;
	float							m_RankDisplayUpdateTime	= 0.5f;
	List<ZpVehicleBase>				m_ListLocalSimulate		= null;
	/// <summary>
	/// Next rank handed out to an offline finisher. It starts at 1 and rises by one per finish in
	/// CheckOffRetireCount.
	/// </summary>
	int								m_OfflineRank			= 1;	
	System.Collections.IComparer	m_RankCompaerer			= null;
	ArrayList						m_ArrayVehicleSORT		= null;
	bool							m_IsFirstGoalNET		= true;
	/// <summary>
	/// Suffix used to find the per-mode routines, e.g. "SPEED" binds Start_SPEED, FixedUpdate_SPEED
	/// and Update_SPEED.
	/// </summary>
	string							m_ModePostfix			= null;
	delegate void Delegate_START();
	delegate void Delegate_FIXEDUPDATE();
	delegate void Delegate_UPDATE();
	/// <summary>
	/// Bound in InitializeMode or InitializeCareerMode. Null until then, and FixedUpdate and Update
	/// skip null ones.
	/// </summary>
	Delegate_START					m_Delegate_START		= null;
	Delegate_FIXEDUPDATE			m_Delegate_FIXEDUPDATE	= null;
	Delegate_UPDATE					m_Delegate_UPDATE		= null;
	
	List<SolleNixResult>				m_ListGameResult	= null;
	/// <summary>
	/// Created in Start. Before that, DetermineItemAI, DetermineItem and SetNextItemForLocal do
	/// nothing.
	/// </summary>
	ZpRandomCubeBox					m_RandomBoxDecision	= null;

	/// <summary>
	/// Physics step in force before this scene changed it. OnDestroy puts it back so the scenes
	/// that follow keep their own rate.
	/// </summary>
	float m_FixedDeltaPREV = 0;
	/// <summary>
	/// Real time of the race start. While it is 0, GetRaceTime reports 0.
	/// </summary>
	float m_TimeStartRace = 0f;
	GameObject m_GhostPlayer = null;

	[HideInInspector]
	public bool m_bUsingTouchScreenA = false;
	[HideInInspector]
	public bool m_bUsingLeftHand = false;
	[HideInInspector]
	public bool m_bLeftArrowTouched = false;
	[HideInInspector]
	public bool m_bRightArrowTouched = false;
	[HideInInspector]
	public bool m_bUseManualControl = false;
	[HideInInspector]
	public int m_fManualControlSensitivity = 0;
	[HideInInspector]
	public float m_fMaxMulDurationForFailedStartBooster = 1.1f;
	[HideInInspector]
	public float m_fDistanceActivateLastSpurt = 80f;
	[HideInInspector]
	public bool m_bStartSignalDone = false;
	
	
	//stick
	public ePowerHandleSensitivity Gm_HandleSensitivity;
	
	bool m_EnableHelp = false;
	int m_CameraTargetCurrent = 0;
	/// <summary>
	/// Tap throttle: while is_mouse_down is set, further taps in WAITING are ignored until
	/// mouse_down_time counts down.
	/// </summary>
	bool is_mouse_down = false;
	float mouse_down_time = 0;
	GameObject obj_startpoint;
	GameObject obj_career_startpoint;

	/// <summary>
	/// Set by a ping timeout, the disconnect event or CheckResponsePairEnd. It ends the ping and
	/// lap-time loops, makes CheckNetwork true and makes CheckOffLineMode show its dialog.
	/// </summary>
	bool m_Disconnected = false;
	bool m_OnTryReconnect = false;
	/// <summary>
	/// True only while CoroutineSendLapTime is running its send loop.
	/// </summary>
	bool m_OnTrySendLapTime = false;
	/// <summary>
	/// Real time of the last ping answer, or of the start of the network check.
	/// </summary>
	float m_TimeRecentPing;

	bool m_bReceiveRewardItem = false;

	public int m_STANDALONE_BodyLevel_LOCAL = 20;
	public BMAvatarClass m_STANDALONE_Class_LOCAL = BMAvatarClass.RIO;
	public int[] m_Array_STANDALONE_Consume = new int[]{50000001, 50000002, 50000003, 50000005};
	public int m_STANDALONE_ConsumeRandomID_FIRST = 51000004;
	public int m_STANDALONE_ConsumeRandomID_SECOND = 51000010;
	public int m_STANDALONE_BodyLevel_AI = 5;
	/// <summary>
	/// When set, Start uses the career start points even outside career mode.
	/// </summary>
	public bool is_AI_Limit = false;
	public int m_TeamNum = 0;
	/// <summary>
	/// Track used when there is no player manager, both for the main BGM and for GetCurrentTrackID.
	/// </summary>
	public int m_STANDALONE_TrackIndex = 80200000;
	public bool m_STANDALONEBOOSTOn = false;
	public bool m_ChangeCameraDistance = false;
	public bool m_UseDynamicCamera = false;
	public bool m_UseDynamicPhysics = false;
	[Range(0f, 10f)]
	public int m_Sensitivity = 0;
	[Range(0.05f, 0.2f)]
	public float m_RaceCameraFollowX = 0.13f;
	[Range(0f, 100f)]
	public float m_TargetAngleOfBody = 45f;
	[Range(0f, 5f)]
	public float m_TimeToTargetAngle = 0.31f;
	[Range(0f, 500f)]
	public float m_StandardSpeedKPH = 150f;
	[Range(0f, 10f)]
	public float m_TorqueMultiplier = 4f;
	[Range(0f, 2000f)]
	public float m_MaxTorque = 250f;
	[Range(0f, 10f)]
	public float m_AngleMultiplier = 1f;
	[Range(0f, 720f)]
	public float m_PenaltyAngle = 720f;
	public bool m_UseCameraMovement = false;
	public ZpVehicleBase.eCameraType CameraType = ZpVehicleBase.eCameraType.MoveOutside;
	[Range(0f, 100f)]
	public float m_CamStartAngle = 0f;
	[Range(0f, 100f)]
	public float m_CamAngleMultiplier = 20f;
	[Range(0f, 360f)]
	public float m_CamAngleClamp = 15f;
	[Range(0f, 20f)]
	public float m_CamSpeedToTarget = 3f;
	[Range(0f, 20f)]
	public float m_CamSpeedToOrigin = 7f;
	[Range(100f, 1500f)]
	public float m_CamFar = 300f;
	/// <summary>
	/// Landscape and portrait pairs are picked by GetCameraDistance and GetBoostCameraDistance from
	/// the screen's width and height.
	/// </summary>
	[Range(0f, 50f)]
	public float m_DefaultCamDistLandscape = 3.5f;
	[Range(0f, 50f)]
	public float m_BoostCamDistLandscape = 5f;
	[Range(0f, 50f)]
	public float m_DefaultCamDistPortrait = 6f;
	[Range(0f, 50f)]
	public float m_BoostCamDistPortrait = 7.5f;
	public bool m_UseAutoDrive = false;
	public bool m_UseAccelPowerType = false;
	[Range(0f, 10f)]
	public float m_AccelBaseRatio = 1f;
	[Range(0f, 1000f)]
	public float m_AccelDenominator = 350f;
	[Range(0f, 1f)]
	public float m_AccelBonusRatio = 0.001f;
	[Range(0f, 10f)]
	public float m_TurboBaseRatio = 1f;
	[Range(0f, 1000f)]
	public float m_TurboDenominator = 350f;
	[Range(1f, 10f)]
	public float m_TurboBonusRatio = 0.001f;
	public bool m_UseReflectForce = false;
	public float m_ReflectForce = 100000f;
	public float m_ReflectForceOnSlipArea = 100000f;
	public bool m_UseStickToRoad = false;
	public bool m_UseCylinderRoad = false;
	public bool m_UseForceDrift = false;
	public bool m_UseVehicleSlip = false;
	public bool m_UseRoundBoosterGauge = false;
	public bool m_UseWaterStream = false;
	public int m_PlayerMaxSpeed = 0;
	public int m_PlayerAcceleration = 0;
	public int m_PlayerAHandlingAccum = 0;
	public int m_PlayerATurboAccum = 0;
	public bool m_UseCustomedSlipStat = false;
	public float m_SlipStiffness = 5000f;
	public float m_DriftSlipStiffness = 10000f;
	public float m_MulSideForce = 1.25f;
	public float m_MulSideForceDirChanged = 1.1f;
	public float m_DelayTime = 0.3f;
	public float m_TimeToReturnZeroForce = 2f;
	public float m_ClampForce = 5000f;
	public float m_DriftSideForce = 800f;
	public bool m_UseCustomStats = false;
	/// <summary>
	/// Only applied when there is no player manager. Otherwise the saved LOWSPEC setting stands.
	/// </summary>
	public bool ForceLOWSPEC = false;
	public bool OnFreeDrift = false;

	void Awake()
	{
		ZpInGameDB InGameDB		= ZpInGameDB.Instance;
		if(!ZpConst.IS_INIT) new ZpConst();	
		
		// Registered first, so that code reached from ZpGameGlobals during setup finds this
		// master.
		ZpGameGlobals.m_ScriptGM = this;
		m_RankCompaerer			= new RankComparer();
		m_ArrayVehicleSORT		= new ArrayList();
		m_ListGameResult		= new List<SolleNixResult>();
	
		// In multiplayer the room sets the lap count. A room value of -1 falls back to the track's
		// lap entry in the item DB.
		if( ZpGameGlobals.OnMultiPlay() )
		{
			ZpRoomData RoomData	= ZpGlobals.PlayerM.GetRoomData();
			m_TotalLaps			= RoomData.GetTrackMaxLapCount();
			if(m_TotalLaps == -1){
				m_TotalLaps		= (int)ZpItemDB.Instance.GetItemDB( RoomData.m_TrackID,KEY_ITEMDB.i_TrackLap) ;			
			}
		}
		else
		{
			// Offline with a player manager, the mode is read here. Multiplayer reads it in Start,
			// so the career check below only sees offline modes.
			if(ZpGlobals.PlayerM)
			{
				SetGameMode();
			}
			
			// Without a player manager the scene was started on its own. Global text, the asset
			// manager and the CSV data are then set up here before anything uses them.
			if(ZpGlobals.PlayerM == null)
			{
				ZpGlobalText.Instance.Initialize();
				ZpAssetManager.CreateIfNotExist(this.gameObject);	
				ZpGlobals.s_ScriptCSVDataPool.InitAllData();
			}

			if( IsGameMode(SolleNixMode.CAREER) )
			{
				ZpRoomData RoomData	= ZpGlobals.PlayerM.GetRoomData();
				m_TotalLaps			= (int)ZpItemDB.Instance.GetItemDB( RoomData.m_TrackID,KEY_ITEMDB.i_TrackLap);
				// A time-limited sudden-death career run multiplies the laps by ten; for example,
				// a 3-lap track becomes 30 laps.
				if(ZpSingleton<ZpCareerManager>.instance.IsContainCondition(ConditionType.TIME_LIMITED_SUDDENDEATH))
				{
					m_TotalLaps *= 10;
				}
			}
		}
		
		// Saved before either step is written below, so OnDestroy can restore it.
		m_FixedDeltaPREV = Time.fixedDeltaTime;

		if(ZpGlobals.PlayerM == null && ForceLOWSPEC)
		{
			ZpSingleton<ZpSettingManager>.instance.LOWSPEC = Setting.ON;
		}
		else if(ZpGlobals.PlayerM == null && ForceLOWSPEC == false)
		{
			ZpSingleton<ZpSettingManager>.instance.LOWSPEC = Setting.OFF;
		}
		
		// If the setting manager instance is missing, the high-spec step is used.
		if(ZpSingleton<ZpSettingManager>.instance && ZpSingleton<ZpSettingManager>.instance.LOWSPEC == Setting.ON)
		{
			Time.fixedDeltaTime = m_ConstFixedTimeOnLOWSpec;
		}
		else
		{
			Time.fixedDeltaTime = m_ConstFixedTimeOnHighSpec;
		}

		m_PowerHandleLevel	= PlayerPrefs.GetInt("_POWER_HANDLE_LEVEL_", 0);

		if(m_PowerHandleLevel < 0)
		{
			m_PowerHandleLevel = 0;
		}

		// Without a network object, the inspector's sensitivity replaces the saved level and a
		// TestScript with its FPS display is added.
		if(ZpGlobals.Network == null)
		{
			Debug.LogWarning("GM Mode HandleSensitivity Setting is : " + Gm_HandleSensitivity );

			m_PowerHandleLevel = (int)Gm_HandleSensitivity;

			TestScript TestScript = gameObject.AddComponent<TestScript>();
			TestScript.IsActiveFPS = true;
		}

		ZpLog.Normal(ZpLog.E_Category.ixbeTor,"PowerHandleLevel : " + m_PowerHandleLevel);

		// Touch and arrow state always starts cleared for a new race.
		m_bUsingTouchScreenA = false;
		m_bUsingLeftHand = false;
		m_bLeftArrowTouched = false;
		m_bRightArrowTouched = false;
	}
	
	void OnEnable()
	{
		// Several of these names match handlers of this class, such as OnNETClientPingTest,
		// OnNETReveiveLapTime, RetryGameStart and NET_CAREER_ENTER_WORLDMAP. TutorialCheck is only
		// added in Start.
		ZpEventListener.AddListener("OnNETErrorDisconeected", this);
		ZpEventListener.AddListener("OnNETClientPingTest", this);
		ZpEventListener.AddListener("OnNETReveiveLapTime", this);
		ZpEventListener.AddListener("EnterSceneFromGame", this);
		ZpEventListener.AddListener("RetryGameStart", this);
		ZpEventListener.AddListener("NextGameStart", this);		
		ZpEventListener.AddListener("OnPause", this);	
		ZpEventListener.AddListener("OnAuto", this);	
		ZpEventListener.AddListener(NETEVENT.NET_CAREER_ENTER_WORLDMAP.ToString(), this);	
	}

	void OnDestroy()
	{
		if(m_IsAuto)
		{
			PlayerPrefs.SetInt("_AUTOMODE_", 1);
		}
		else
		{
			PlayerPrefs.SetInt("_AUTOMODE_", 0);
		}

		ZpNotificationCenter.instance.RemoveObserver(this, "GAMEMENU_PAUSE");
		ZpEventListener.RemoveListener(this);
		
		// A retry keeps the multiplayer and retry flags so that the reloaded race starts in the
		// same mode. Any other exit clears both.
		if( !ZpGameGlobals.GetIsRetryPlay() )
		{
			ZpGameGlobals.SetMultiPlay(false);
			ZpGameGlobals.SetIsRetryPlay(false);
		}
		
		// Cleared so that nothing reaches this master or the local vehicle through the globals
		// after the scene is gone.
		ZpGameGlobals.m_ScriptGM		= null;
		ZpGameGlobals.m_ScriptVL		= null;

		Time.fixedDeltaTime = m_FixedDeltaPREV;

		System.GC.Collect();
	}

	void Start()
	{
		// Builds the @PLAYER and @INSTANCE roots first; InstantiatePlayer parents karts to
		// @PLAYER.
		InstantiateActor();
		
		SetRetired(true);
			
		m_ListLocalSimulate				= new List<ZpVehicleBase>();
		m_RandomBoxDecision				= new ZpRandomCubeBox();

		// Multiplayer reads the mode only here, and the ping watch is started only for modes other
		// than TUTORIAL and STANDALONE.
		if(ZpGameGlobals.OnMultiPlay())
		{
			SetGameMode();
			
			if( IsGameMode(SolleNixMode.TUTORIAL) == false && IsGameMode(SolleNixMode.STANDALONE) == false)
			{
				StartNetworkCheck();
			}
		}

		if(ZpGlobals.TutorialSystemIsNull() == false)
		{
			// Only at career tutorial progress 2 does the result's check event reach
			// TutorialCheck.
			int ProgressCareer = ZpPlayerPrefs.GetInt(eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE.ToString(), 0);
			if( ProgressCareer == 2 )
				ZpEventListener.AddListener("TutorialCheck", this);

			if(GetGameMode() != SolleNixMode.CAREER)
				ZpGlobals.TutorialSystem.StartTutorial_INGAME(m_GameMode, ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE);
		}
		
		m_RandomBoxDecision.Initiaize();		

		if(!ZpGameGlobals.m_ScriptTrackM) ZpLog.Error(ZpLog.E_Category.None,"ZpGameMaster - Start_SINGLE : Track System is missing...");
		
		// An existing dictionary is reused but emptied, so no racer from a previous setup remains.
		if(m_dicVehicles == null)
		{
			m_dicVehicles	= new Dictionary<int, ZpVehicleBase>();
		}
		else
		{
			m_dicVehicles.Clear();
		}

		// Routines are bound before the start points are found, and the bound Start_ routine runs
		// later, after the lap distances are known.
		if( IsGameMode(SolleNixMode.CAREER) )
		{
			InitializeCareerMode();
		}
		else
		{
			InitializeMode();
		}

		if( !IsGameMode(SolleNixMode.CAREER) && !is_AI_Limit )
		{
			FindStartPoints();
		}
		else
		{
			FindStartPointsForCareer();
		}

		// Lap and distance values are set before m_Delegate_START runs, so the mode's Start_
		// routine can use them.
		m_CurrentLap	= 0;
		m_LapDistance	= ZpGameGlobals.m_ScriptTrackM.GetLapDistance();
		m_TotalDistance	= m_TotalLaps * m_LapDistance;
		m_StartCamera	= FindObjectOfType( typeof(ZpStartCameraControl) ) as ZpStartCameraControl;

		EtcSetting();

		if(m_Delegate_START!=null) {
			m_Delegate_START();
		}
		
		// The load-scene cleanup only runs when a scene manager exists, since the coroutine reads
		// ZpGlobals.SceneM.
		if(!ZpGlobals.SceneManagerIsNull()) {
			StartCoroutine("CoroutineDestroyLoadScene");
		}
		
		if (m_InstanceRoot != null)
		{
			// The UI camera found under @INSTANCE is inserted first among the UI cameras.
			UICamera uicam = m_InstanceRoot.GetComponentInChildren<UICamera>();
			UICamera.FirstIndexInsertCamera(uicam);
		}
		
		// Out-of-game notifications are switched off for the race.
		ZpNotification.SetEnableShowNoti( false );
		ZpRewardNotification.SetEnableShowNoti( false );

		LocalPlayerRenewalExp();
		
		if(m_skillTool != null)
			GameObject.Destroy(m_skillTool.gameObject);
	}
	
	/// <summary>
	/// Records the player's EXP before the race on the local kart. When the selected original
	/// avatar has at least one property, it also records that property's mastery level and EXP as
	/// both the current and previous values, so they start out equal. Nothing is done without a
	/// player manager or a local vehicle.
	/// </summary>
	public void LocalPlayerRenewalExp()
	{
		ZpVehicleBase LocalVehicle = ZpGameGlobals.GetVehicleLOCAL();
		
		if(ZpGlobals.PlayerM != null && LocalVehicle != null)
		{
			LocalVehicle.m_RewardExpPrev = ZpGlobals.PlayerM.Exp;
			
			AldaRo.KMUserItem kmUserItem=null;
			
			bool hasOriginalAvatar = false;
			
			hasOriginalAvatar = ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue(
				ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType,out kmUserItem);
			if(hasOriginalAvatar==true && kmUserItem.PropertyInfoArray != null && kmUserItem.PropertyInfoArray.Length>0)
			{
				KMPropertyInfo kmPropInfo = kmUserItem.PropertyInfoArray[0];
				LocalVehicle.m_RewardCharLevel		= kmPropInfo.MasteryLevel;
				LocalVehicle.m_RewardCharExp		= kmPropInfo.MasteryExp;
				LocalVehicle.m_RewardCharLevelPrev	= kmPropInfo.MasteryLevel;
				LocalVehicle.m_RewardCharExpPrev	= kmPropInfo.MasteryExp;
				LocalVehicle.m_CharPropertyLock		= kmPropInfo.IsLock;
			}
		}
	}
	
	/// <summary>
	/// Fades out for 0.4 s and waits the same time, then unloads the track, character and vehicle
	/// assets and fades back in. Finally it stops the waiting circle and destroys the loader root,
	/// so the loading scene's objects are gone once the race shows.
	/// </summary>
	IEnumerator CoroutineDestroyLoadScene()
	{
		zpPrefabLoadUtil.ClearCache();
		
		if(!ZpGlobals.GlobalGUIIsNull()) {
			ZpGlobals.GlobalGUI.FadeOut( 0.4f );
		}
		yield return new WaitForSeconds(0.4f);
		if(ZpGlobals.AssetM) {
			ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.TRACK, false);
			ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.CHARACTER_P, false);
			ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.VEHICLE, false);
			ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.CHARACTER_D, false);
		}
		
		if(!ZpGlobals.GlobalGUIIsNull()) {
			ZpGlobals.GlobalGUI.FadeIn( 0.4f );
		}
		if(!ZpGlobals.GlobalGUIIsNull()) {
			ZpGlobals.GlobalGUI.StopWaitingCircle();
		}
		
		if( ZpGlobals.SceneM.m_RootOfLoader )
		{
			Destroy( ZpGlobals.SceneM.m_RootOfLoader );
			ZpGlobals.SceneM.m_RootOfLoader = null;
		}
		
		yield return null;
	}
	
	void InstantiateActor()
	{
		m_PlayerRoot						= new GameObject("@PLAYER");
		m_InstanceRoot						= new GameObject("@INSTANCE");
		
		if(m_PrefabRaceCamera)		{ GameObject race_camera	= (GameObject)Instantiate(m_PrefabRaceCamera);	race_camera.transform.parent	= m_InstanceRoot.transform; }
		if(m_PrefabFPS)				{ }
		if(m_PrefabItemPool)		{ GameObject item_pool		= (GameObject)Instantiate(m_PrefabItemPool	);	item_pool.transform.parent		= m_InstanceRoot.transform;	}		
		
		// m_InstanceRoot is reassigned to what PrefabLoad returns, and Start later searches that
		// object for the UICamera.
		m_InstanceRoot = zpPrefabLoadUtil.PrefabLoad(m_InstanceRoot,zpPrefabLoadUtil.kPathPrefabs + kNameGameUIprefab);
		
		if(m_PrefabBGM)
		{
			if(ZpGlobals.PlayerM != null)
			{
				ZpInGame_BGM_Controll.PlayMAINBGM(ZpGlobals.PlayerM.GetRoomData().m_TrackID);
			}
			else
			{
				ZpInGame_BGM_Controll.PlayMAINBGM(m_STANDALONE_TrackIndex);
			}
		}
	}	

	void SetGameMode()
	{
		m_GameMode = ZpGlobals.PlayerM.GetGameMode();
	}

	void InitializeMode()
	{
		// Any mode not listed keeps its own name as the suffix. For example, GRANDPRIX_SPEED maps
		// to "SPEED" and so binds Start_SPEED.
		m_ModePostfix	= m_GameMode.ToString();
		
		switch(m_GameMode)
		{
		case SolleNixMode.LEAGUE_ITEM:
			m_ModePostfix = SolleNixMode.ITEM.ToString();
			break;
		case SolleNixMode.LEAGUE_SPEED:
		case SolleNixMode.GRANDPRIX_SPEED:
			m_ModePostfix = SolleNixMode.SPEED.ToString();
			break;
		case SolleNixMode.GRANDPRIX_ITEM:
			m_ModePostfix = SolleNixMode.ITEM.ToString();
			break;
		}

		// The method is looked up by name on this class, so Start_, FixedUpdate_ and Update_ plus
		// the postfix must exist with the delegate's signature, or CreateDelegate throws and Start
		// stops here. The league and grand prix modes reuse the ITEM and SPEED routines.
		m_Delegate_START		= (Delegate_START)Delegate.CreateDelegate(typeof(Delegate_START),this,"Start_" + m_ModePostfix);
		m_Delegate_FIXEDUPDATE	= (Delegate_FIXEDUPDATE)Delegate.CreateDelegate(typeof(Delegate_FIXEDUPDATE),this,"FixedUpdate_" + m_ModePostfix);	
		m_Delegate_UPDATE		= (Delegate_UPDATE)Delegate.CreateDelegate(typeof(Delegate_UPDATE),this,"Update_" + m_ModePostfix);
	}	

	/// <summary>
	/// Start_ is bound from the plain mode name, so every career track uses one Start_CAREER. The
	/// update routines then get "_" and the track's mode appended, giving names like
	/// FixedUpdate_CAREER_ plus that mode.
	/// </summary>
	void InitializeCareerMode()
	{
		m_ModePostfix	= m_GameMode.ToString();
		m_Delegate_START	= (Delegate_START)Delegate.CreateDelegate(typeof(Delegate_START),this,"Start_" + m_ModePostfix);
		m_ModePostfix = m_ModePostfix + "_" + ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.track.GetGameMode(-1);
			
		m_Delegate_FIXEDUPDATE	= (Delegate_FIXEDUPDATE)Delegate.CreateDelegate(typeof(Delegate_FIXEDUPDATE),this,"FixedUpdate_" + m_ModePostfix);	
		m_Delegate_UPDATE		= (Delegate_UPDATE)Delegate.CreateDelegate(typeof(Delegate_UPDATE),this,"Update_" + m_ModePostfix);			
	}

	/// <summary>
	/// These three calls forward item choices to the random-box logic and do nothing before Start
	/// has created it.
	/// </summary>
	public void DetermineItemAI(ZpVehicleBase InVehicle, BMItemType InItemType)
	{
		if(m_RandomBoxDecision != null)
		{
			m_RandomBoxDecision.DetermineItemAI(InVehicle, InItemType);
		}
	}
	
	public void DetermineItem(BMItemType InItemType)
	{
		if(m_RandomBoxDecision != null)
		{
			m_RandomBoxDecision.DetermineItem(InItemType);
		}
	}
	
	public void SetNextItemForLocal(BMItemType InType)
	{
		if(m_RandomBoxDecision != null)
		{
			m_RandomBoxDecision.SetNextItemBoxLocal(InType);
		}
	}

	/// <summary>
	/// STANDALONE follows the test flag and TUTORIAL always steers fully. Every other mode follows
	/// the AUTO_STEER setting.
	/// </summary>
	public bool IsEnableAutoFullSteer()
	{
		if( GetGameMode() == SolleNixMode.STANDALONE )	
		{
			return m_TestUseAutoSteerFull;
		}
		else if( GetGameMode() == SolleNixMode.TUTORIAL )
		{
			return true;
		}

		return ZpSingleton<ZpSettingManager>.instance.AUTO_STEER == Setting.ON;
	}

	public bool IsEnablePowerHandle()
	{
		// Level 0, which is also where negative saved values end up, turns the power handle off.
		return 0 < m_PowerHandleLevel;
	}
	
	public void SetPowerHandleLevel(int iSensitivity)
	{
		m_PowerHandleLevel = iSensitivity;
	}

	public int GetPowerHandleLevel()
	{
		return m_PowerHandleLevel;
	}

	
	/// <summary>
	/// Runs the mode's bound FixedUpdate_ routine at the physics step chosen in Awake.
	/// </summary>
	void FixedUpdate()
	{
		if(m_Delegate_FIXEDUPDATE!=null) m_Delegate_FIXEDUPDATE();
	}
	
	void Update()
	{
		// Both timers use scaled time, so they stop advancing when Time.timeScale is 0.
		m_StateElapsedTime += Time.deltaTime;
		m_InGameElapsedTime += Time.deltaTime;

		if(m_Delegate_UPDATE!=null) m_Delegate_UPDATE();
		
		if(Input.GetKeyDown(KeyCode.Mouse0) && m_eState == GameState.WAITING && is_mouse_down==false )
		{
			// Random.Range on integers excludes the upper bound, so this yields 0 to 3. Values 0,
			// 1 and 2 play a random idle animation (3 in 4), and 3 plays the waiting effect (1 in
			// 4).
			int result = UnityEngine.Random.Range(0,4);
			if(result <3 )
			{
				ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.CHARACTER_RANDOM_IDLE_ANI,ZpGameGlobals.GetVehicleLOCAL_OBJECT());
			}
			else
			{

				ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.VEHICLE_WAITING_EFFECT,ZpGameGlobals.GetVehicleLOCAL_OBJECT());
			}
			is_mouse_down= true;
		}
		
		// mouse_down_time starts at 0, so the first frame sets it to 1 s. After a tap it counts
		// down from 1, and once it reaches 0 the throttle clears, so the next tap is accepted
		// about one second later.
		if(mouse_down_time <= 0)
		{
			mouse_down_time = 1.0f;
			is_mouse_down = false;
		}
		
		if(is_mouse_down == true)
		{
			mouse_down_time -= Time.deltaTime;
		}

		// In a single race, the first Escape opens the pause popup and an Escape while paused asks
		// to exit.
		if(Input.GetKeyDown(KeyCode.Escape) && IsSingleMode())
		{
			if(!IsPause())
			{
				OnApplicationPause(true);
			}
			else
			{
				ZpGlobals.GlobalGUI.CreateExitDialog();
			}
		}
	}

	#region Race settings read by the vehicles and the camera
	public ZpVehicleBase.eCameraType GetCamType()	{ return CameraType; }
	public int		GetSensitivity()				{ return m_Sensitivity; }
	public float	GetTargetAngleOfBody()			{ return m_TargetAngleOfBody; }
	public float	GetTimeToTargetAngle()			{ return m_TimeToTargetAngle; }
	public float	GetStandardSpeedKPH()			{ return m_StandardSpeedKPH; }
	public float	GetTorqueMultiplier()			{ return m_TorqueMultiplier; }
	public float	GetMaxTorque()					{ return m_MaxTorque; }
	public float	GetAngleMultiplier()			{ return m_AngleMultiplier; }
	public float	GetPenaltyAngle()				{ return m_PenaltyAngle; }
	public bool		GetUseCameraMovement()			{ return m_UseCameraMovement; }
	public float	GetCamStartAngle()				{ return m_CamStartAngle; }
	public float	GetCamAngleMultiplier()			{ return m_CamAngleMultiplier; }
	public float	GetCamAngleClamp()				{ return m_CamAngleClamp; }
	public float	GetCamSpeedToTarget()			{ return m_CamSpeedToTarget; }
	public float	GetCamSpeedToOrigin()			{ return m_CamSpeedToOrigin; }
	public float	GetCamFar()						{ return m_CamFar; }
	/// <summary>
	/// The camera distances have a landscape and a portrait value, by the screen's shape.
	/// </summary>
	public float	GetCameraDistance()				{ return Screen.width >= Screen.height ? m_DefaultCamDistLandscape : m_DefaultCamDistPortrait; }
	/// <summary>
	/// As with GetCameraDistance, a square screen (width equal to height) counts as landscape.
	/// </summary>
	public float	GetBoostCameraDistance()		{ return Screen.width >= Screen.height ? m_BoostCamDistLandscape : m_BoostCamDistPortrait; }
	public bool		GetUseAutoDrive()				{ return m_UseAutoDrive; }
	public bool		GetUseAccelPowerType()			{ return m_UseAccelPowerType; }
	public float	GetAccelBaseRatio()				{ return m_AccelBaseRatio; }
	public float	GetAccelDenominator()			{ return m_AccelDenominator; }
	public float	GetAccelBonusRatio()			{ return m_AccelBonusRatio; }
	public float	GetTurboBaseRatio()				{ return m_TurboBaseRatio; }
	public float	GetTurboDenominator()			{ return m_TurboDenominator; }
	public float	GetTurboBonusRatio()			{ return m_TurboBonusRatio; }
	public bool		GetUseReflectForce()			{ return m_UseReflectForce; }
	public float	GetReflectForce()				{ return m_ReflectForce; }
	public bool		GetUseForceDrift()				{ return m_UseForceDrift; }
	public bool		GetUseVehicleSlip()				{ return m_UseVehicleSlip; }
	public bool		GetUseDynamicCamera()			{ return m_UseDynamicCamera; }
	public bool		GetUseDynamicPhysics()			{ return m_UseDynamicPhysics; }
	public bool		GetUseCustomedSlipStat()		{ return m_UseCustomedSlipStat; }
	public float	GetSlipStiffness()				{ return m_SlipStiffness; }
	public float	GetDriftSlipStiffness()			{ return m_DriftSlipStiffness; }
	public float	GetMulSideForce()				{ return m_MulSideForce; }
	public float	GetMulSideForceDirChanged()		{ return m_MulSideForceDirChanged; }
	public float	GetDelayTime()					{ return m_DelayTime; }
	public float	GetTimeToReturnZeroForce()		{ return m_TimeToReturnZeroForce; }
	public float	GetClampForce()					{ return m_ClampForce; }
	public float	GetDriftSideForce()				{ return m_DriftSideForce; }
	#endregion

	#region Race clock and state
	[HideInInspector]
	public bool m_IsTestMode = false;

	/// <summary>
	/// Seconds since the start signal, less the time spent paused; 0 before the start.
	/// </summary>
	public float GetRaceTime()
	{
		// Uses real time, so time scale changes do not affect it. For example, a start at 100 s, a
		// current time of 190 s and 15 s paused give 75 s.
		return (m_TimeStartRace > 0f) ? Time.realtimeSinceStartup - m_TimeStartRace - m_PausedTime : 0f;
	}

	public float GetPausedTime()		{ return m_PausedTime; }
	public float GetStateElapsedTime()	{ return m_StateElapsedTime; }
	public bool IsOnTryReconnect()		{ return m_OnTryReconnect; }

	public int GetCurrentTrackID()
	{
		// The room's track when the player manager has room data, otherwise the standalone track.
		return (ZpGlobals.PlayerM != null && ZpGlobals.PlayerM.GetRoomData()) ? ZpGlobals.PlayerM.GetRoomData().m_TrackID : m_STANDALONE_TrackIndex;
	}

	public bool IsSameTeam(ZpVehicleBase InVehicleA, ZpVehicleBase InVehicleB)
	{
		// Outside team mode this is false even when both karts carry the same m_Team.
		return IsTeamMode() && InVehicleA.m_Team == InVehicleB.m_Team;
	}

	public void ApplyTeamColor()
	{
		foreach(int ASlot in m_dicVehicles.Keys)
			ApplyTeamColor(ASlot);
	}

	/// <summary>
	/// Slots without a kart and races outside team mode are skipped.
	/// </summary>
	public void ApplyTeamColor(int InSlot)
	{
		ZpVehicleBase AVehicle = GetVehicleFromPlayerID(InSlot);
		if(IsTeamMode() && AVehicle)
			AVehicle.ApplyTeamColor();
	}

	/// <summary>
	/// Road distance from B to A (positive when A is ahead); unsigned with InAbsolute.
	/// </summary>
	public float GetDistanceByRoadDistance(bool InAbsolute, ZpVehicleBase InVehicleA, ZpVehicleBase InVehicleB)
	{
		// For example, A at 1500 and B at 1200 give 300, while swapping them gives -300 unless
		// InAbsolute is set.
		float ADistance = InVehicleA.m_CurrentDistance - InVehicleB.m_CurrentDistance;
		return InAbsolute ? Mathf.Abs(ADistance) : ADistance;
	}

	/// <summary>
	/// On tracks whose road distance does not follow the race (crossings, shortcuts) the straight
	/// distance is used, positive when A ranks ahead of B.
	/// </summary>
	public float GetDistanceAtExceptionTrack(bool InAbsolute, ZpVehicleBase InVehicleA, ZpVehicleBase InVehicleB)
	{
		float ADistance = (InVehicleA.transform.position - InVehicleB.transform.position).magnitude;
		// A larger m_RankCurrent means A ranks behind B, so the distance turns negative. With
		// equal ranks it stays positive.
		if(!InAbsolute && InVehicleA.m_RankCurrent > InVehicleB.m_RankCurrent)
			ADistance = -ADistance;
		return ADistance;
	}

	void EtcSetting()
	{
		// Either may be null when the scene has no such object or no camera tagged main.
		m_TriggerObject	= FindObjectOfType(typeof(ZpTriggerObjectControl)) as ZpTriggerObjectControl;
		m_MainCamera	= Camera.main;
	}

	/// <summary>
	/// Broadcasts every racer once so its picture can be set from the kart's thumbnail data.
	/// </summary>
	void BroadcastNavigationThumbnail()
	{
		foreach(ZpVehicleBase AVehicle in m_dicVehicles.Values)
			ZpEventListener.Broadcast("EVENT_SET_PLAYER_PICTURE", AVehicle);
	}

	void CheckShowResult()
	{
		ZpNotificationCenter.instance.PostNotification("UI_SHOW_RESULT", null);
	}

	/// <summary>
	/// Offline, a computer driver's finish is ranked here and the first one starts the retire
	/// count; online the server does both.
	/// </summary>
	void CheckOffRetireCount(ZpVehicleBase InVehicle)
	{
		if(ZpGameGlobals.OnMultiPlay())
			return;
		if(m_OfflineRank == 1)
			StartRetireCount();
		// The first offline finisher also starts the retire count. The third finisher, for
		// example, gets rank 3 and leaves m_OfflineRank at 4, and its record is the race clock at
		// that moment.
		InVehicle.m_FinalRank = m_OfflineRank++;
		InVehicle.m_FinalRecord = GetRaceTime();
	}

	/// <summary>
	/// Grand prix uses the career goal check unchanged.
	/// </summary>
	void UpdateAICheckGoal_GRANDPRIX()
	{
		UpdateAICheckGoal_CAREER();
	}

	void OnApplicationPause(bool InPause)
	{
		// Going to the background pauses a single race the way the pause button does.
		if(InPause && IsSingleMode() && !IsPause())
		{
			zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabIngame_Pause");
			ZpEventListener.Broadcast("OnPause", true);
		}
	}

	void EnterSceneFromGame(ZpSceneManager.RMScene InScene)
	{
		// Time scale is reset before leaving, so a paused or slowed race does not carry into the
		// next scene.
		Time.timeScale = 1f;
		ZpGlobals.SceneM.EnterScene(InScene);
	}

	/// <summary>
	/// The career result's exit and next stage: back to the world map.
	/// </summary>
	void NET_CAREER_ENTER_WORLDMAP()
	{
		EnterSceneFromGame(ZpSceneManager.RMScene.CAREER_MODE);
	}

	/// <summary>
	/// Runs the race again on the room's track; the room and its players are kept.
	/// </summary>
	void RetryGameStart()
	{
		ZpGameGlobals.SetIsRetryPlay(true);
		EnterSceneFromGame(ZpSceneManager.RMScene.LOADER);
	}

	/// <summary>
	/// The next race reloads through the loader exactly as a retry does.
	/// </summary>
	void NextGameStart()
	{
		RetryGameStart();
	}

	/// <summary>
	/// The career result's check, heard at progress 2 (the career tutorial's favour step passed,
	/// its sequence only closed): the career race completes the career tutorial, as a tutorial's
	/// completion does (ZpTutorial_INORDER_PROGRESS.SendPacketCompleteTutorial, offline on the
	/// spot), and progress 3 has the career map show the completion when the player returns to it.
	/// </summary>
	void TutorialCheck()
	{
		ZpPlayerPrefs.SetInt(eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE.ToString(), 3);
		ZpGlobals.PlayerM.SetTutorialState(KMTutorialType.CAREER_MODE_TUTORIAL, false);
		if (ZpGlobals.UsingNetwork)
			ZpGlobals.Network.SendTCP_REQ_TutorialComplete(KMTutorialType.CAREER_MODE_TUTORIAL, false);
	}
	#endregion

	#region Network during the race
	void StartNetworkCheck()
	{
		// The timeout is measured from the start of the check, so a server that never answers is
		// flagged after about 60 s.
		m_TimeRecentPing = Time.realtimeSinceStartup;
		StartCoroutine("CoroutineNetworkCheck");
	}

	/// <summary>
	/// Pings the server every m_ConstPingInterval seconds; with no answer for m_ConstWaitPingTimeMax
	/// seconds the race counts as disconnected.
	/// </summary>
	IEnumerator CoroutineNetworkCheck()
	{
		while(!m_Disconnected)
		{
			// Without a network object nothing is sent, but the timeout still runs.
			if(ZpGlobals.Network)
				ZpGlobals.Network.SendTCP_Ping_CLIENT();

			yield return new WaitForSeconds(m_ConstPingInterval);

			if(Time.realtimeSinceStartup - m_TimeRecentPing > m_ConstWaitPingTimeMax)
				m_Disconnected = true;
		}
	}

	void OnNETClientPingTest()
	{
		// Any ping answer resets the timeout.
		m_TimeRecentPing = Time.realtimeSinceStartup;
	}

	void OnNETErrorDisconeected()
	{
		m_Disconnected = true;
	}

	/// <summary>
	/// True when the race need not wait for the server: it is played offline or the connection is
	/// gone.
	/// </summary>
	bool CheckNetwork()
	{
		// For example, an online race that is still connected returns false and keeps waiting for
		// the server.
		return !ZpGlobals.UsingNetwork || m_Disconnected;
	}

	/// <summary>
	/// The server stopped answering: the race is disconnected and goes on offline.
	/// </summary>
	public void CheckResponsePairEnd()
	{
		m_Disconnected = true;
	}

	/// <summary>
	/// Tells the server this client has loaded the track, again every m_ConstReconnectInterval
	/// seconds until it answers that every client has (StopPacketLoadDone).
	/// </summary>
	void SendPacketLoadDone()
	{
		// Stopped first so that a second call restarts the loop instead of running two loops at
		// once.
		StopCoroutine("CoroutineSendPacketLoadDone");
		if(ZpGlobals.Network)
			StartCoroutine("CoroutineSendPacketLoadDone");
	}

	IEnumerator CoroutineSendPacketLoadDone()
	{
		// Runs until StopPacketLoadDone stops it or Unity stops this object's coroutines.
		while(true)
		{
			ZpGlobals.Network.SendTCP_Game_LoadDone();
			yield return new WaitForSeconds(m_ConstReconnectInterval);
		}
	}

	public void StopPacketLoadDone()
	{
		StopCoroutine("CoroutineSendPacketLoadDone");
	}

	/// <summary>
	/// Sends a finished lap's time until the server confirms that lap (OnNETReveiveLapTime).
	/// </summary>
	IEnumerator CoroutineSendLapTime(int InLap)
	{
		m_OnTrySendLapTime = true;
		// Taken once, so every resend carries the time at which the lap ended, not a later one.
		float ALapTime = GetRaceTime();
		// The loop ends once the server confirms this lap or a later one, or when the network
		// object is gone or the race is disconnected. For example, lap 2 stops after the next wait
		// once m_ReveiveLap reaches 2.
		while(ZpGlobals.Network && m_ReveiveLap < InLap && !m_Disconnected)
		{
			ZpGlobals.Network.SendTCP_Game_LapTime(ZpGameGlobals.GetVehicleLOCAL().m_PlayerSlot, InLap, ALapTime);
			yield return new WaitForSeconds(m_ConstReconnectInterval);
		}
		m_OnTrySendLapTime = false;
	}

	void OnNETReveiveLapTime(int InSlot, int InLap)
	{
		// The latest confirmed lap replaces the previous value.
		m_ReveiveLap = InLap;
	}

	/// <summary>
	/// While waiting for the other racers, a lost connection asks the player to finish the race
	/// offline; true ends the wait.
	/// </summary>
	bool CheckOffLineMode()
	{
		if(!m_Disconnected)
			return false;

		// The dialog has no close button; its OffLineMode choice leads to OffLineMode.
		ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.OffLineMode,
		                                 ZpGlobalText.Instance.GetString("Network_Disconnection_Message"), ZpGlobalText.Instance.GetString("Notice"), string.Empty);
		return true;
	}

	/// <summary>
	/// The player agreed to finish offline: the race leaves the multiplayer session and ends here.
	/// </summary>
	public void OffLineMode()
	{
		// Multiplayer is switched off first, so later checks such as CheckOffRetireCount treat the
		// race as offline and rank finishers locally.
		ZpGameGlobals.SetMultiPlay(false);
		OffLineResultProcess();
	}

	/// <summary>
	/// Ends the race without the server: the remaining racers are finished and the results are
	/// shown from the local ranks.
	/// </summary>
	public void OffLineResultProcess()
	{
		// The retire countdown is stopped before the state moves to ENDING and is advanced.
		StopCoroutine("CoroutineRetireCount");
		SetNextState(GameState.ENDING);
		NextState();
	}
	#endregion

	#region Racers
	public ZpSkillTool m_skillTool = null;
	public int[] m_Array_STANDALONE_AI_ID = new int[0];
	public int m_STANDALONE_Lane_LOCAL = 0;
	public int m_STANDALONE_CostumeIDCharacter_LOCAL = ZpFactory.m_ConstDefaultFacePartsIndex;
	public int m_LOCAL_BODY = ZpFactory.m_ConstDefaultBodyID_VEHICLE;
	public int m_LOCAL_SPOILER = 0;
	public int m_LOCAL_WHEEL = 0;
	public int m_LOCAL_PAINT = 0;
	ZpRoomPlayer m_STANDALONE_PlayerInfo_LOCAL = null;
	List<ZpRoomPlayer> m_List_STANDALONE_PlayerInfo_AI = null;

	/// <summary>
	/// Builds a room player's kart with its driver at the start point of its slot, and registers it
	/// by slot (the local one as ZpGameGlobals.m_ScriptVL). The kart's skills go to its parts
	/// function.
	/// </summary>
	void InstantiatePlayer(ZpRoomPlayer InPlayer)
	{
		GameObject AVehicleObject = ZpFactory.CreateVehicle(InPlayer.m_ArrayVehicleParts, InPlayer.m_PlayerType);
		// If the factory builds no kart, the player gets no entry in m_dicVehicles.
		if(AVehicleObject == null)
			return;

		AVehicleObject.transform.parent = m_PlayerRoot.transform;
		// A slot with no start point keeps the position the factory gave the kart.
		if(m_ListStartPoint != null && InPlayer.m_Slot < m_ListStartPoint.Count)
		{
			AVehicleObject.transform.position = m_ListStartPoint[InPlayer.m_Slot].position;
			AVehicleObject.transform.rotation = m_ListStartPoint[InPlayer.m_Slot].rotation;
		}

		ZpVehicleBase AVehicle = AVehicleObject.GetComponent<ZpVehicleBase>();
		AVehicle.m_PlayerSlot		= InPlayer.m_Slot;
		AVehicle.m_PlayerType		= InPlayer.m_PlayerType;
		// Every player type other than REMOTE is simulated on this device.
		AVehicle.m_IsLocalSimulate	= InPlayer.m_PlayerType != BMPlayerType.REMOTE;
		AVehicle.m_NickName			= InPlayer.m_Nick;
		AVehicle.m_Team				= InPlayer.m_Team;
		AVehicle.m_ThumbnailIndex	= InPlayer.m_ProfileImgIndex;
		AVehicle.m_Thumbnail		= InPlayer.m_Thumbnail;
		AVehicle.m_ArrayParts		= InPlayer.m_ArrayVehicleParts;
		AVehicle.m_ClassAvatar		= InPlayer.m_AvatarClass;
		AVehicle.m_AvatarTopID		= InPlayer.m_CharacterTopID;
		AVehicle.m_WinStrait		= InPlayer.m_WinStrait;
		// Starts above any finishing rank until the racer finishes.
		AVehicle.m_FinalRank		= int.MaxValue;

		AVehicle.m_PartFunction = AVehicleObject.AddComponent<ZpPartsFunction>();
		AVehicle.m_PartFunction.SetSkill(InPlayer.m_skillInfoValidList);

		GameObject ACharacter = ZpFactory.CreateCharacter(InPlayer.m_AvatarClass, InPlayer.m_CharacterTopID);
		if(ACharacter)
			AVehicle.SetupChratacter(ACharacter);

		// A repeated slot replaces the earlier kart in the dictionary.
		m_dicVehicles[InPlayer.m_Slot] = AVehicle;
		if(InPlayer.m_PlayerType == BMPlayerType.LOCAL)
			ZpGameGlobals.m_ScriptVL = AVehicle;
	}

	/// <summary>
	/// A simulated racer's kart takes the speed, acceleration and turbo of its room player.
	/// </summary>
	void ApplyPlayerStatsForSimulate(ZpRoomPlayer InPlayer)
	{
		// Needs the kart to be registered in m_dicVehicles already, so it must run after
		// InstantiatePlayer for the same slot.
		ZpVehicleBase AVehicle = GetVehicleFromPlayerID(InPlayer.m_Slot);
		if(!AVehicle)
			return;

		ZpVehicleStats AStats = AVehicle.GetComponent<ZpVehicleStats>();
		if(AStats == null)
			AStats = AVehicle.gameObject.AddComponent<ZpVehicleStats>();

		AStats.SetPartsID(InPlayer.m_ArrayVehicleParts[(int)ZpInventory.VEHICLE_PARTS.BODY],
		                  InPlayer.m_ArrayVehicleParts[(int)ZpInventory.VEHICLE_PARTS.SPOILER],
		                  InPlayer.m_ArrayVehicleParts[(int)ZpInventory.VEHICLE_PARTS.WHEEL]);
		// The stats are given in the order max speed, acceleration, 0, turbo.
		AStats.InitializeStats(new int[] { InPlayer.MaxSpeed, InPlayer.Accel, 0, InPlayer.Turbo }, ZpVehicleStats.TYPE.PARTS);
		AStats.Apply();
	}

	void ApplyPlayerStatsForSimulateForCareerMode(ZpRoomPlayer InPlayer)
	{
		ApplyPlayerStatsForSimulate(InPlayer);
	}

	/// <summary>
	/// The offline local racer takes the inspector stats when m_UseCustomStats is on.
	/// </summary>
	void SetStandAloneStat()
	{
		if(m_UseCustomStats)
		{
			// The byte casts keep only the low 8 bits, so 300 becomes 44. Values above 255 do not
			// carry over.
			m_STANDALONE_PlayerInfo_LOCAL.MaxSpeed	= (byte)m_PlayerMaxSpeed;
			m_STANDALONE_PlayerInfo_LOCAL.Accel		= (byte)m_PlayerAcceleration;
			m_STANDALONE_PlayerInfo_LOCAL.Turbo		= (byte)m_PlayerATurboAccum;
		}
		ApplyPlayerStatsForSimulate(m_STANDALONE_PlayerInfo_LOCAL);
	}

	/// <summary>
	/// Gives the kart its consumable items: the passive ones and the random pair.
	/// </summary>
	void ApplyConsumeItemInfo(GameObject InVehicle, int[] InConsumeIDs, ZpConsumeItemsRace InRandomItems)
	{
		ZpConsumeItems AConsumeItems = InVehicle.GetComponent<ZpConsumeItems>();
		if(AConsumeItems == null)
			AConsumeItems = InVehicle.AddComponent<ZpConsumeItems>();

		if(InConsumeIDs != null)
		{
			foreach(int AConsumeID in InConsumeIDs)
			{
				// Zero and negative IDs are skipped, and a null ID array or null random pair is
				// allowed.
				if(AConsumeID > 0)
					AConsumeItems.AddPassiveItem(AConsumeID);
			}
		}
		if(InRandomItems != null)
			AConsumeItems.SetRandomItem(InRandomItems);
	}

	void AttachAurora(int InBodyLevel, GameObject InVehicle)
	{
		// Adds a new aurora component on every call.
		InVehicle.AddComponent<ZpVehicleAurora>().Play(InBodyLevel, InVehicle.transform);
	}

	void DetachAuroraAll()
	{
		// Stops every aurora that GetComponentsInChildren finds under the @PLAYER root, across all
		// karts.
		foreach(ZpVehicleAurora AAurora in m_PlayerRoot.GetComponentsInChildren<ZpVehicleAurora>())
			AAurora.Stop();
	}
	#endregion
}
