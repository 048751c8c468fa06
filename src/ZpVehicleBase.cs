/*
 * Holds the data of a Unity vehicle behaviour for racing. It has compile-time tuning constants,
 * then fields for structure lookup, suspension and speed settings, steering, drift and its boost
 * gauge, items and their effects, slipstream, side dash, tricks, road-area flags and a follow
 * camera, plus runtime state flags and timers. No methods are declared here; the fields are shared
 * state for any member of ZpVehicleBase and, where protected, its subclasses. Unity serializes the
 * public fields, so a value saved on a prefab or scene object replaces the initializer written
 * here, while protected and private fields start from their initializers on each new instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using NMSSSV;

public partial class ZpVehicleBase : MonoBehaviour
{
	////////////////////////////////////////////////////
	//ConstFloats
	////////////////////////////////////////////////////
	protected const float m_ConstSuspentionRangeFrontVehicle = 0.1f; // Unity WheelColider Range
	/// <summary>
	/// The four suspension range constants, front and rear for vehicle and bike, are all 0.1, so no
	/// vehicle kind gets a different range from them; each must be edited on its own if the kinds
	/// should differ.
	/// </summary>
	protected const float m_ConstSuspentionRangeRearVehicle = 0.1f; // Unity WheelColider Range
	protected const float m_ConstSuspentionRangeRearBike = 0.1f; // Unity WheelColider Range
	protected const float m_ConstSuspentionRangeFrontBike = 0.1f; // Unity WheelColider Range
	
	/// <summary>
	/// The drift target ratio (10.0) is ten times the normal one (1.0), while the forward distance
	/// stays the same in both modes.
	/// </summary>
	protected const float m_SteerHelpForwardDistance = 15.0f;
	protected const float m_SteerHelpTargetRatioOnDRIFT = 10.0f;
	protected const float m_SteerHelpTargetRatioOnNORMAL = 1.0f;
	

	/// <summary>
	/// Both sensitivities are 5.0, so drift and normal steer help share one value until one of
	/// these constants changes; the DIRFT spelling must be kept when referring to it.
	/// </summary>
	protected const float m_SteerHelpSensitiveOnDIRFT = 5.0f;
	protected const float m_SteerHelpSensitiveOnNORMAL = 5.0f;

	protected const float m_DriftAutoAngleConditionON = 0.1f;

	/// <summary>
	/// Drift uses 5.0, the default is 0.2 and full is 1.0, so the default is a fifth of full; if
	/// any of these is passed as t to Mathf.Lerp, Unity clamps t to 0..1, so 5.0 would act exactly
	/// like 1.0 there.
	/// </summary>
	protected const float m_ConstSteerHelpLerpRatioOnDRIFT = 5.0f;
	protected const float m_ConstSteerHelpLerp_DEFAULT = 0.2f;
	protected const float m_ConstSteerHelpLerp_FULL = 1.0f;

	/// <summary>
	/// The delay is 0.5 in the normal case and 0.0 in the power-disable case, which means no delay
	/// at all.
	/// </summary>
	protected const float m_ConstSteerHelpDelay = 0.5f;
	protected const float m_ConstSteerHelpDelayOnPowerDisable = 0.0f;
	

	/// <summary>
	/// The only public constant in the list, so other classes can read it as
	/// ZpVehicleBase.m_ConstGroundNormalValidHeight; as a C# const its value is copied into each
	/// caller at compile time, so a change reaches callers only when they are recompiled.
	/// </summary>
	public const float m_ConstGroundNormalValidHeight = 5.0f;
	
	/// <summary>
	/// Default stiffness is 27500; m_ConstWaterStiffness is exactly ten times this (275000), and
	/// the public m_DriftStiffness and m_CollideStiffness start lower, at 20000.
	/// </summary>
	protected const float m_ConstDefaultStiffness = 27500.0f;
	protected const float m_ConstResistRolling = 3.0f;
	
	
	protected const float m_ConstGroundNormalSlerpRatio = 5.0f;
	
	protected const float m_ConstGroundNormalSyncHeight = 2.5f;
	
	protected const float m_ConstLimitNormalAngle = 10.0f;
	
	protected const float m_ConstWheelMass = 50.0f;
	
	protected const float m_ConstGroundNormalForce = 20.0f;
	
	protected const float m_ConstStifneessOnCollision = 0.25f;
	
	protected const float m_ConstSuspentionLerpRatio = 0.5f;
	
	protected const float m_ConstGroundNormalAngleMax = 30.0f; //Rear Suspention Into Ground
	
	/// <summary>
	/// Each low-spec maximum is exactly one degree below its normal one (6 to 5 for vehicles, 36 to
	/// 35 for bikes), and the bike maximum is six times the vehicle one.
	/// </summary>
	protected const float m_ConstSupentionActionDegreeMax_VEHICLE = 6.0f;
	protected const float m_ConstSupentionActionDegreeMaxLOWSPEC_VEHICLE = 5.0f;
	protected const float m_ConstSupentionActionDegreeMax_BIKE = 36.0f;
	protected const float m_ConstSupentionActionDegreeMaxLOWSPEC_BIKE = 35.0f;
	protected const float m_ConstSupentionActionDecreaseRatio = 0.25f;
	
	/// <summary>
	/// Partial and drift ground sync share 10.0, twice m_ConstGroundNormalSlerpRatio (5.0).
	/// </summary>
	protected const float m_ConstPartialGroundSyncRatio = 10.0f;
	protected const float m_ConstDriftGroundSyncRatio = 10.0f;
	
	protected const float m_ConstSideBreakConstant = 45000.0f;
	
	protected const float m_ConstConsiderFlyStateTime = 0.2f;
	
	protected const float m_ConstCollideDropTime = 0.5f;
	
	protected const float m_ConstMinSpeedFriction = 15.0f;
	
	/// <summary>
	/// -20 is the only negative value among these constants; flipping its sign would change which
	/// side of zero it sits on.
	/// </summary>
	protected const float m_ConstCheckFalldownLimitSpeed = -20.0f;
	
	protected const float m_ConstResetCheckRadius = 1.0f;
	
	protected const float m_ConstBoostSpeedUpRatio = 70.0f;
	protected const float m_ConstSkidMarkXSpeed = 15.0f;

	protected const float m_ConstSkidMarkIntencityMax = 7.5f;

	protected const float m_ConstSkidMarkPositionOffset = 0.25f;

	/// <summary>
	/// 50000 is far above every other distance-like constant here; the next largest is
	/// m_SteerHelpForwardDistance at 15.
	/// </summary>
	protected const float m_ConstForceResetCheckDistance = 50000.0f;
	
	protected const float m_ConstMaxAllowedTimeStamp = 0.1f;
	
	
	
	protected const float m_ConstDriftSlipResetTime = 0.5f;
	/// <summary>
	/// The graphic steer ratio is 1.125 normally and 2.5 while drifting, more than twice as large.
	/// </summary>
	protected const float m_ConstSteerGraphicRatio = 1.125f;
	protected const float m_ConstSteerGraphicRatioDrift = 2.5f;
	protected const float m_ConstDriftGraphicSteerAngleADD = 60.0f;
	protected const float m_ConstDriftGraphicSteerAngleMAX = 35.0f;
	/// <summary>
	/// The start booster ratio spans 0.7 (MIN) to 1.2 (MAX); MIN must stay below MAX for a range
	/// between them to hold any value.
	/// </summary>
	protected const float m_ConstStartBoosterRatioMIN = 0.7f;
	protected const float m_ConstStartBoosterRatioMAX = 1.2f;
	
	protected const float m_ConstSpeedDownOnAutoSteer = 0.02f;
	protected const float m_ConstInverseSteerStart = 0.35f;
	protected const float m_ConstDriftAngleBike = 40.0f;
	////////////////////////////////////////////////////
	//ConstInts
	////////////////////////////////////////////////////
	protected const int m_ConstUpdateSkipAI = 3;
	/// <summary>
	/// All four skip counts are 3, for Update and FixedUpdate alike and for AI and remote vehicles
	/// alike; being ints, they count calls rather than time.
	/// </summary>
	protected const int m_ConstUpdateSkipRemote = 3;
	protected const int m_ConstFixedUpdateSkipAI = 3;
	protected const int m_ConstFixedUpdateSkipRemote = 3;	
	
	[HideInInspector]
	protected const float m_ConstWaterStiffness = 275000.0f;
	////////////////////////////////////////////////////
	//Basic Info
	////////////////////////////////////////////////////
	public bool m_IsBike;	
	/// <summary>
	/// m_IsBike above is public and shown in the inspector, so it is set per prefab; m_IsUserPlayer
	/// is protected, not serialized, and starts false on every instance.
	/// </summary>
	protected bool m_IsUserPlayer;
	/// <summary>
	/// [HideInInspector] keeps these public fields out of the inspector, but Unity still serializes
	/// them, so values saved on a prefab load into them as well.
	/// </summary>
	[HideInInspector]
	public string m_NickName;
	[HideInInspector]
	public int m_PlayerSlot;
	[HideInInspector]
	public BMTeamColor m_Team;
	[HideInInspector]
	public int m_ThumbnailIndex;
	[HideInInspector]
	public string m_Thumbnail;
	[HideInInspector]
	public int[] m_ArrayParts;
	[HideInInspector]
	public bool m_IsLocalSimulate;
	[HideInInspector]
	public BMPlayerType m_PlayerType;
	[HideInInspector]
	public BMAvatarClass m_ClassAvatar;
	[HideInInspector]
	public SOUND_CLASS m_ClassSound;
	[HideInInspector]
	public int m_AvatarTopID;	
	[HideInInspector]
	public int m_RankCurrent;
	[HideInInspector]
	public int m_RankOnRace;
	[HideInInspector]
	public float m_DistanceFromTop;
	[HideInInspector]
	public float m_DistanceToGoal;
	[HideInInspector]
	public float m_DistanceFromLocalVehicle;
	[HideInInspector]
	public float m_LastStateSendTime;
	[HideInInspector]
	public float m_LastTransformSendTime;
	[HideInInspector]
	public float m_EnterShortcutRoadRatio;
	[HideInInspector]
	public bool m_IsCalculatedEnterShortcutRoad;
	[HideInInspector]
	public bool m_IsEnterShortcutRoad;

	/// <summary>
	/// Result and reward fields have no initializer, so they read 0 until assigned; each ...Prev
	/// field sits beside its current one, as m_RewardExpPrev does beside m_RewardExp, giving two
	/// values per quantity.
	/// </summary>
	[HideInInspector]
	public int m_FinalRank;
	[HideInInspector]
	public float m_FinalRecord;
	[HideInInspector]
	public int m_RewardGold;
	[HideInInspector]
	public int m_RewardGoldBonus;
	[HideInInspector]
	public int m_RewardPoint;
	[HideInInspector]
	public int m_RewardPointBonus;
	[HideInInspector]
	public int m_RewardLeaguePoint;
	[HideInInspector]
	public int m_RewardLeaguePointBonus;
	[HideInInspector]
	public int m_RewardExp;
	[HideInInspector]
	public int m_RewardExpPrev;
	[HideInInspector]
	public int m_WinStrait;	
	[HideInInspector]
	public int m_RewardCharLevel;
	[HideInInspector]
	public int m_RewardCharLevelPrev;
	[HideInInspector]
	public int m_RewardCharExp;
	[HideInInspector]
	public int m_RewardCharExpPrev;
	[HideInInspector]
	public bool m_CharPropertyLock;
	
	/// <summary>
	/// The names of the model's nodes (the ones ZpFactory puts the parts on) and of the nodes that
	/// SetupStructure adds.
	/// </summary>
	public string m_NameCameraTarget = "CameraTarget";
	/// <summary>
	/// Each local position is declared next to the name it goes with and defaults to Vector3.zero.
	/// </summary>
	public Vector3 m_LocalPosCameraTarget;
	public string m_NameCenterOfMass = "CenterOfMass";
	public Vector3 m_LocalPosCenterOfMass;
	/// <summary>
	/// Two names per array, left then right (FL, FR and RL, RR); the arrays are public and
	/// serialized, so an inspector edit can change their length, and code that indexes them should
	/// not assume exactly two entries.
	/// </summary>
	public string[] m_ArrayNameFrontDisk = { "DiscBrakeFL", "DiscBrakeFR" };
	public string[] m_ArrayNameRearDisk = { "DiscBrakeRL", "DiscBrakeRR" };
	/// <summary>
	/// Initializers such as "MainRoot" are only defaults: a string saved on a prefab or scene
	/// object replaces them when Unity loads the component.
	/// </summary>
	public string m_NameMainRoot = "MainRoot";
	public string m_NameBodyRoot = "BodyRoot";
	public string m_NameAvatarRoot = "Avatar_Root";
	public string m_NameCollision = "Collision";
	public string m_NameHandle = "M_Handle_C1";
	
	public float m_RigidBodyMass = 1666.0f;
	
	////////////////////////////////////////////////////
	//Cast Data
	////////////////////////////////////////////////////
	[HideInInspector]
	public GameObject m_ObjectCollider;
	[HideInInspector]
	public Collider m_ColliderBody;
	protected GameObject m_ProjectorShadow;
	////////////////////////////////////////////////////
	//ReferenceInfo
	////////////////////////////////////////////////////
	public ZpWheel[] m_ArrayFWheel;
	/// <summary>
	/// Front wheels are public, but the rear wheel array and both WheelCollider lists are protected
	/// and have no initializer, so the lists are null until assigned.
	/// </summary>
	protected ZpWheel[] m_ArrayRWheel;
	protected List<WheelCollider> m_ListFWCollider;
	protected List<WheelCollider> m_ListRWCollider;
	
	public Transform m_CameraTarget;
	public Transform m_CenterOfMass;
	public Transform m_MainRoot;
	public Transform m_BodyRoot;
	public Transform m_Handle;
	public Transform m_FrontSuspention;
	
	public Transform[] m_ArrayFWheelTransform;
	public Transform[] m_ArrayRWheelTransform;
	
	
	public GameObject m_ObjectAvatarRoot;
	[HideInInspector]
	public GameObject m_GameObj;
	[HideInInspector]
	public Transform m_Transform;	
	[HideInInspector]
	public Rigidbody m_RigidBody;   
	
	/// <summary>
	/// Each light has an off material, an on material and a material array; none is initialised
	/// here, so all of them are null until assigned.
	/// </summary>
	protected MeshRenderer m_RendererFrontLight;
	
	protected Material m_FrontLightMaterialCopyOff;
	
	protected Material m_FrontLightMaterialCopyOn;
	
	protected Material[] m_ArrayFrontLightMaterialCopy;
	
	protected MeshRenderer m_RendererBackLight;
	
	protected Material m_BackLightMaterialCopyOff;
	
	protected Material m_BackLightMaterialCopyOn;
	
	protected Material[] m_ArrayBackLightMaterialCopy;
	
	////////////////////////////////////////////////////
	//BasePhysicsSetting Values
	////////////////////////////////////////////////////
	public float m_SuspentionRangeFront = 0.0f;
	/// <summary>
	/// The suspension ranges start at 0 and are separate fields from the m_ConstSuspentionRange
	/// constants (0.1); a value saved in the inspector replaces the 0.
	/// </summary>
	public float m_SuspentionRangeRear = 0.0f;
	public float m_SuspentionDamper;
	public float m_SuspentionSpringFront;
	public float m_SuspentionSpringRear;
	
	public float m_SuspentionActionDefaultLength = 0.0f;
	
	public float m_SpeedUp1PercentMeterForTop = 0.0f;
	
	public float m_SpeedUpPercentForTopMax = 0.0f;
	
	
	public float m_DriftGaugeInc1PercentMeterForTop = 0.0f;
	public float m_DriftGaugeIncPercentForTopMax = 0.0f;
	
	/// <summary>
	/// Private by default access and not serialized, so every instance starts from an NmssSvFloat
	/// built from 0f, whatever the inspector holds; the type comes from the NMSSSV namespace
	/// imported above.
	/// </summary>
	NmssSvFloat MaxSpeedPerHourDefault = new NmssSvFloat(0f);
	
	public float m_TimeToMaxSpeedForward = 0.0f;
	
	public int m_iBodyType;
	public int m_iSpoilerType;
	public int m_iWheelType;
	
	public float m_fStatAccel;
	public float m_fSpeedUpRatio;
	public float m_fStatTurbo;
	public float m_fTurboRatio;
	public float m_fTurboBaseRatio;
	public float m_fTurboDenominator;
	
	
	public float m_SpeedDecreaseRatioOnSteer; 
	
	/// <summary>
	/// Three gauge boost durations, one per level 1L to 3L, all 0 until set; the instant boost
	/// durations use L0 to L2 instead, so the two sets are numbered from different bases.
	/// </summary>
	public float m_DriftGaugeBoostDuration1L = 0.0f;
	public float m_DriftGaugeBoostDuration2L = 0.0f;
	public float m_DriftGaugeBoostDuration3L = 0.0f;

	public float m_DriftInstantBoostDuration_L0;
	public float m_DriftInstantBoostDuration_L1;
	public float m_DriftInstantBoostDuration_L2;

	public float m_NitroItemBoostDuration = 0.0f;
	public float m_NitroItemBoostDurationUpgrade = 0.0f; 
	

	public int m_iBodyID;

	/// <summary>
	/// A public enum shown in the inspector; with no initializer it starts at the enum's zero
	/// value.
	/// </summary>
	public eLastSpeedUpZone m_eLastSpeedUpZone;
	[HideInInspector]
	public float m_SkillBoosterDurationAddRatio;
	[HideInInspector]
	public float m_SkillBoosterDurationAddMAX;
	[HideInInspector]
	public float m_SkillGaugeIncreaseRatio;
	[HideInInspector]
	public float m_SkillSpeedDecreaseRatioOnSteer;
	[HideInInspector]
	public float m_PassiveValueSlipStreamDurationRatio;
	
	public float m_MaxBackwardSpeedPerHour;
	public float m_TimeToMaxSpeedBackward;
	public float m_SpeedDecreaseRatioPerSec;
	public float m_ReversDriveValidTime;
	public float m_InstanceBoosterAccelKPH;
	
	////////////////////////////////////////////////////
	//Control Values
	////////////////////////////////////////////////////	
	
	[HideInInspector]
	public int m_CurrentLap = 0;
	/// <summary>
	/// Lap and distance start at 0; m_iPrevLap also starts at 0, so the two lap counters begin
	/// equal.
	/// </summary>
	[HideInInspector]
	public float m_CurrentDistance = 0;
	
	[HideInInspector]
	public Vector3 m_DriveDirection;
	[HideInInspector]
	public Vector3 m_DriveDirectionNext;
	
	[HideInInspector]
	public ZpVehicleEventHandler m_EventHandler;
	
	/// <summary>
	/// The radius ratio starts at 1.0, the neutral multiplier, while both radii start at 0, so any
	/// product of a radius and this ratio stays 0 until the radii are set.
	/// </summary>
	public float m_WheelRadiusRatio = 1.0f;
	public float m_WheelRadiusFront = 0;
	public float m_WheelRadiusRear = 0;

	//////////////////////////////////////////////
	//Reset Physiscs Values
	//////////////////////////////////////////////
	public float m_ResetPlaneTime = 0.0f;
	/// <summary>
	/// The reset timings and speeds all default to 0 and are public, so each vehicle prefab
	/// supplies its own values.
	/// </summary>
	public float m_ResetBlinkTime = 0.0f;
	public float m_ResetBlinkTimeForce = 0.0f;
	public float m_ResetBackwardMeter = 0.0f;
	public float m_ResetVehicleSpeed = 0.0f;

	//////////////////////////////////////////////
	//Deleta Time
	//////////////////////////////////////////////

	// Local Variables
	protected int m_UpdateCount = 0;
	/// <summary>
	/// Update and FixedUpdate keep separate counters, deltas and last times because Unity calls the
	/// two at different rates; all start at 0.
	/// </summary>
	protected int m_FixedUpdateCount = 0;
	protected float m_UpdateDeltaTime = 0.0f;
	protected float m_FixedUpdateDeltaTime = 0.0f;
	protected float m_UpdateLast = 0.0f;
	protected float m_FixedUpdateLast = 0.0f;
	
	//////////////////////////////////////////////
	//State Values
	//////////////////////////////////////////////
	[HideInInspector]
	public bool m_OnAccel = false;
	/// <summary>
	/// Each state flag starts false and is an independent bool rather than one enum value, so
	/// several can be true at the same time.
	/// </summary>
	[HideInInspector]
	public bool m_OnBoostState = false;
	[HideInInspector]
	public bool m_OnBoostInstantState = false;
	[HideInInspector]
	public bool m_OnBoostLastSpurt = false;
	[HideInInspector]
	public bool m_OnStartBoostState = false;
	[HideInInspector]
	public bool m_OnSlowDownState = false;
	[HideInInspector]
	public bool m_OnStopState = false;
	[HideInInspector]
	public bool m_OnAutoDrive = false;

	[HideInInspector]
	public bool m_OnDriftState = false;
	[HideInInspector]
	public bool m_OnDriving = false;
	[HideInInspector]
	public bool m_OnResetState = false;
	
	[HideInInspector]
	public bool m_OnFlyState = false;
	[HideInInspector]
	public bool m_OnJumpTarget = false;	
	[HideInInspector]
	public bool m_OnReverseDirve = false;
	[HideInInspector]
	public bool m_OnPhysicsDisable = false;	
	
	[HideInInspector]
	public bool m_OnHideState = false;

	[HideInInspector]
	public bool m_OnHoldGauge = false;
	[HideInInspector]
	public bool m_OnProhibitItemUse = false;
	[HideInInspector]
	public bool m_OnSideDash = false;
	
	[HideInInspector]
	public bool m_OnSteerHelp = false;
	[HideInInspector]
	public bool m_DisableDriveHelp = false;

	[HideInInspector]
	public bool m_OnStraightLine = false;
	[HideInInspector]
	public bool m_OnWarp = false;
	[HideInInspector]
	public bool m_OnFenceCollision = false;
	
	/// <summary>
	/// FloorState is a type nested in ZpRoadPlane; the field has no initializer, so it starts at
	/// that type's default value.
	/// </summary>
	[HideInInspector]
	public ZpRoadPlane.FloorState m_RoadState;
	
	//////////////////////////////////////////////
	//Control Values
	//////////////////////////////////////////////
	[HideInInspector]
	public float m_CurrentSteer = 0.0f;
	
	[HideInInspector]
	public float m_CurrentThrottle = 0.0f;
	
	protected float m_PreSteerAngle;
	protected float m_PreHandleAngle;
	
	//////////////////////////////////////////////
	//Speed Values
	//////////////////////////////////////////////
	[HideInInspector]
	public float m_CurrentSpeedPerHour;
	/// <summary>
	/// Speeds are held in two units side by side, the PerHour fields and the PerSecond fields; no
	/// declaration here links the two, so a pair stays in step only where code assigns both.
	/// </summary>
	[HideInInspector]
	public float m_CurrentSpeedPerHourForward;
	[HideInInspector]
	public float m_CurrentMaxSpeedPerHour;
	[HideInInspector]
	public Vector3 m_VelocityLocal = Vector3.zero;

	protected float m_CurrentMaxSpeedPerSecond;

	/// <summary>
	/// Public and initialised to 0, unlike its protected per-second neighbours, so it is serialized
	/// and shown in the inspector.
	/// </summary>
	public float m_CurrnetSpeedPerSecond = 0.0f;

	protected float m_MaxBackwardSpeedPerSecond;

	protected float m_CurrentMaxSpeedIncreaseRatio;
	
	protected float m_CurrentMaxSpeedIncrease;
	
	protected float m_CurrentMaxSpeedIncreaseZone;

	protected float m_CurrentMaxSpeedDecrease;
	
	protected float m_CurrentMaxSpeedDecreaseZone;
	
	protected float m_CurrentMaxSpeedDecreaseRoadSide;
	protected float m_TimeToMaxSpeedDecreaseRatio;
	
	protected Vector3 m_PrevVelocity;
	
	/// <summary>
	/// An array with no initializer, so it is null until assigned and must be filled before it is
	/// indexed.
	/// </summary>
	protected float[] m_DicRoadSideDecrease;
	
	///////////////////////////////////////////
	//Function Item
	///////////////////////////////////////////	
	protected WheelFrictionCurve m_WFCureveSideway;
	/// <summary>
	/// WheelFrictionCurve is a struct, so both curves start as its default, with every field 0,
	/// until assigned.
	/// </summary>
	protected WheelFrictionCurve m_WFCureveForward;
	
	protected bool m_IsGroundHitSuccess;
	
	[HideInInspector]
	public Vector3 m_GroundedNormal;
	[HideInInspector]
	public int m_CurrentGroundLayerMask;
	
	/// <summary>
	/// RaycastHit and LayerMask are structs, so new gives their default values; a LayerMask of 0
	/// selects no layers, so a raycast using it before assignment hits nothing.
	/// </summary>
	protected RaycastHit m_GroundHitData = new RaycastHit();
	protected LayerMask m_LayerMask = new LayerMask();

	/// <summary>
	/// Built from seven explicit false entries, which is the same as new BitArray(7) used for
	/// m_ListCurrentGroundTag; the two have to keep the same length, and indexing either at 7 or
	/// above throws ArgumentOutOfRangeException.
	/// </summary>
	public BitArray m_HashGroundTag = new BitArray(new bool[]{false, false, false, false, false, false, false});
	/// <summary>
	/// The ground tags the wheels touch now, as many as m_HashGroundTag holds.
	/// </summary>
	public BitArray m_ListCurrentGroundTag = new BitArray(7);
	
	protected float m_CurrentSuspentionAngle = 0.0f;

	protected int m_NumOfGroundedFrontCheck = 0;
	protected int m_NumOfGroundedFront;
	protected int m_NumOfGroundedRear;
	protected float m_ElapsedFromNonGrounded = 0.0f;
	
	/// <summary>
	/// The default is four wheels; the field is hidden in the inspector but serialized, so a saved
	/// value replaces the 4.
	/// </summary>
	[HideInInspector]
	public int m_NumOfTotalWheel = 4;
	[HideInInspector]
	public bool m_IsWheelGroundedAny = false;
	[HideInInspector]
	public bool m_IsWheelGroundedAll = false;
	///////////////////////////////////////////
	//Physics Utility
	///////////////////////////////////////////
	protected ZpUtility.MoveWithInpulse m_MoveWithImpulse = new ZpUtility.MoveWithInpulse();
	/// <summary>
	/// Both impulse helpers are created once per instance when the component is constructed, so
	/// each vehicle keeps its own helper state and neither starts null.
	/// </summary>
	protected ZpUtility.RotateWithInpulse m_RotateWithImpulse = new ZpUtility.RotateWithInpulse();
	///////////////////////////////////////////
	//Item Items!!!
	///////////////////////////////////////////
	
	public int m_MaxRacingInvenItem = 1;
	/// <summary>
	/// The full-gauge time of 59 and the coefficient of 1.0 are public defaults; a coefficient of
	/// 1.0 leaves whatever it multiplies unchanged.
	/// </summary>
	public float m_ItemFullGaugeTime = 59.0f;
	public float m_ItemGaugeIncreaseCoeff = 1.0f;
	public float m_ItemGaugeInc1PercentMeterForTop = 0.0f;
	public float m_ItemGaugeIncPercentForTopMax = 0.0f;
	
	public float m_ItemMinimumExecuteTime = 0.0f;
	public float m_ItemExecutePressedTime = 0.0f;
	
	/// <summary>
	/// Created empty per instance, so items can be added without a null check at start;
	/// m_MaxRacingInvenItem above defaults to 1.
	/// </summary>
	public List<ZpItemBase> m_ListRaceItem = new List<ZpItemBase>(); //ListRaceItems
	
	protected float m_ItemCurrentGauge = 0.0f; //CurrentItemGauge
	
	public float m_ItemGetEffectTime = 3.0f;
	
	/// <summary>
	/// Private and not serialized, so it starts false on every new instance.
	/// </summary>
	bool m_IsPlayedItemGetEffect = false;
	protected GameObject m_LockedOnObject;

	////////////////////////////////////////////
	//ES001 NitroUpgrade
	///////////////////////////////////////////
	[HideInInspector]
	public bool m_OnEffectNitroUpgrade = false;
	
	
	///////////////////////////////////////////
	//Item Usage Items
	///////////////////////////////////////////	
	protected float m_ItemLastExecuteTime = 0.0f;
	[HideInInspector]
	public ZpItemInfoRemote m_CurrentItemEffect = null; //ListCurrentItemEffect

	[HideInInspector]
	public bool m_OnItemEffectGuard = false;//OnEffectGuard
	[HideInInspector]
	public bool m_OnItemEffectGuardUpgrade = false;//OnEffectGuard
	[HideInInspector]
	public bool m_OnItemEffectGodShield = false; //OnGodShield
	[HideInInspector]
	public bool m_OnDefenseSuccessState = false;
	
	[HideInInspector]
	public bool m_OnItemEffectBallon = false;//OnEffectBallon
	
	[HideInInspector]
	public bool m_OnItemEffectDragonRush = false; //OnPrevPlayedDragonRush
	[HideInInspector]
	public bool m_OnPrevPlayedDragonRush = false;
	
	[HideInInspector]
	public bool m_OnItemEffectPaint = false; //OnEffectPaint
	[HideInInspector]
	public bool m_OnItemEffectSeal = false; //OnEffectSeal
	[HideInInspector]
	public bool m_OnItemEffectAdrenaline = false; //OnEffectAdrenaline
	[HideInInspector]
	public bool m_OnItemBox = false; //OnEffectItemBox
	

	public float m_SearchAngle = 0.0f;
	public float m_SearchNearDistance = 0.0f;
	public float m_SearchFarDistance = 0.0f;
	
	/// <summary>
	/// A target count starting at 0 and three target lists (previous, deleted, added), each created
	/// empty per instance so they can be read, compared or cleared without null checks.
	/// </summary>
	protected int m_MissileTargetCount = 0;
	
	protected List<ZpVehicleBase> m_ListMissilePrevTarget = new List<ZpVehicleBase>();
	
	protected List<ZpVehicleBase> m_ListMissileDeletedTarget = new List<ZpVehicleBase>();
	
	protected List<ZpVehicleBase> m_ListMissileAddedTarget = new List<ZpVehicleBase>();
	
	protected float m_UpdateSearchTargetDuration;
	
	protected float m_UpdateSearchTargetLastTime;
	
	
	////////////////////////////////////////////
	//Steer Infos
	////////////////////////////////////////////
	public float m_MaxRotationAngle;
	
	public float m_MinRotationAngle;
	
	public float m_MinRotationAngleClamp;
	
	public float[] m_ArrayPowerHandleValue;
	
	public float m_RotationLockSpeedKPH = 0.0f;
	
	public float m_MaxRotationAngleRatioOnDrift = 0.0f;
	
	public float m_TurnDecreaseRatioOverMaxSpeed;
	
	public float m_SteerIncreaseTime;
	
	public float m_SteerFlyRatio;
	
	/////////////////////////////////////////////
	//DashSideDash
	/////////////////////////////////////////////
		
	public float m_SideDashVelocityPerHour = 0.0f;
	/// <summary>
	/// Side dash tuning is public and mostly defaults to 0, so a prefab that saves no value gets 0
	/// for each of these settings.
	/// </summary>
	public float m_SideDashVelocityPerHourUp = 0.0f;
	
	public float m_SideDashCameraFollowRatio = 0.0f;
	
	public float m_SideDashStiffness = 0.0f;
	public float m_SideDashLockCameraTime = 0.0f;
	public float m_SideDashJumpDelay = 0.0f;
	
	public float m_SideDashCoolTime;
	public float m_SideDashMinSpeedPerHour = 0.0f;
	public float m_SideDashEffectEmitTime;

	public float m_SideDashDelayTime;
		
	public float m_SideDashSlowDownPercent;
	public float m_SideDashHitSlowDownPercent;
	

	public float m_SideDashDoubleClickDuration;
	/// <summary>
	/// Starts at SIDEDASHKEY.NONE; being protected, it is not serialized, so every instance begins
	/// at NONE.
	/// </summary>
	protected SIDEDASHKEY m_SideDashKeyClicked = SIDEDASHKEY.NONE;	


	public Vector3 m_SideDashCameraShakeDir;
	public float m_SideDashCameraShakeStr;

	public Vector3 m_SideDashHitCameraShakeDir;
	public float m_SideDashHitCameraShakeStr;
	
	////////////////////////////////////////////
	//SlipStream Items
	////////////////////////////////////////////
	public float m_SlipStreamActiveTimeCondition = 0.0f;
	
	/// <summary>
	/// The space condition is a Vector3 rather than a float, so it has three components; the
	/// in-space and active flags both start false.
	/// </summary>
	public float m_SlipStreamActiveSpeedCondition;
	public Vector3 m_SlipStreamSpaceCondition;
	public float m_SlipStreamIncreaseRatioMaxSpeedPerHour = 0.0f;
	
	public float m_SlipStreamDecreaseRatioTimeToMaxSpeed = 0.0f;
	
	public float m_SlipStreamGaugeCompensation_Speed = 0.0f;
	
	public float m_SlipStreamGaugeCompensation_Item = 0.0f;
	
	public float m_SlipStreamDuration = 0.0f;
	
	public float m_SlipStreamDurationOnSpeed = 0.0f;
	
	public bool m_InSlipStreamSpace = false;
	public bool m_OnSlipStreamActive = false;
	protected float m_SlipStreamInTime = 0.0f;
	protected float m_SlipStreamStartTime = 0.0f;
	protected float m_SlipStreamDurationMastery = 0.0f;
	
	/// <summary>
	/// The slipstream target starts null, so any reader must handle the case where no target is
	/// set.
	/// </summary>
	protected ZpVehicleBase m_SlipStreamTarget = null;
	
	/// <summary>
	/// Private and not serialized, so it starts null on each instance.
	/// </summary>
	ZpHighLightPointObjTarget m_highLightPointTarget;
	
	////////////////////////////////////////////
	//Instant Slipstream Items Drift Trick
	////////////////////////////////////////////
	public float m_TrickSuccessTime = 0.0f;
	
	public float m_TrickTimeConditionOnFlying = 0.0f;
	
	public float m_TrickNextActivateTimeCondition = 0.0f;
	
	
	public float[] m_ArrayTrickGaugeBonus_Speed;
	
	public float[] m_ArrayTrickGaugeBonus_Item;
	
	public int m_TrickMaxCombo;
	
	public float m_TrickRatioDeAccelerationOnFail;
	
	public float m_TrickDurationDeAccelerationOnFail;
	
	public float m_TrickSlowdownPerSecOnFail;
	

	/// <summary>
	/// Runtime trick state is protected and starts inactive, with combo 0, accumulated gauge 0 and
	/// all three times 0.
	/// </summary>
	protected bool m_TrickActive = false;
	
	protected int m_TrickCurrentCombo = 0;
	
	protected float m_TrickGaugeAccumulated = 0.0f;
	

	protected float m_TrickStartTime = 0.0f;
	protected float m_TrickPrevEndTime = 0.0f;
	protected float m_TrickFlyStartTime = 0.0f;
	
	
	////////////////////////////////////////////
	//Reserve Drive
	////////////////////////////////////////////
	
	protected bool m_ReversedDrive = false;

	protected bool m_bUpDownReverseRoad = false;

	
	protected float m_ElapsedReversed = 0.0f;
	/// <summary>
	/// 1.8 is the only nonzero default among the reverse-drive fields; the flags start false and
	/// the elapsed time starts at 0.
	/// </summary>
	protected float m_ReverseResetTime = 1.8f;
	
	////////////////////////////////////////////
	//Fence
	////////////////////////////////////////////
	
	private GameObject Fender_FL = null;
	/// <summary>
	/// Both fender objects are private, not serialized, and start null.
	/// </summary>
	private GameObject Fender_FR = null;
	
	///////////////////////////////////////////////
	//Drift Valid Valuable
	///////////////////////////////////////////////

	protected bool m_EnableInputAll = false;
	
	/// <summary>
	/// All input and drift-key switches start false.
	/// </summary>
	protected bool m_EnableSideBreak = false;

	protected bool m_DisableThrottleInput = false;
	protected bool m_DisableSteerInput = false;
	
	protected bool m_EnableDriftKey = false;

	/// <summary>
	/// Public defaults that prefabs can override: stiffness 20000 for drift and collision, angular
	/// velocity 5, angular drag 0.05, counter-steer lock 0.25.
	/// </summary>
	public float m_DriftStiffness = 20000.0f;
	public float m_CollideStiffness = 20000.0f;
	
	public float m_MaxAngularVelocity = 5.0f;
	public float m_DefaultAngularDrag = 0.05f;
	public float m_DriftCounterSteerLock = 0.25f;

	protected float m_ElapsedFromDriftStarted = 0.0f;
	protected float m_ElapsedFromDriftEnded = -1.0f;
	
	protected float m_CurrentStiffness = 0.0f;
	protected float m_DriftDeltaStiffness = 0.0f;
	
	protected float m_FreeDriftFailSpeedPenalty = 2000.0f;

	protected float m_FreeDriftFailBtnDelayTime = 0.1f;

	/// <summary>
	/// The drift transition starts at DRIFT_WAIT and the direction starts at NONE.
	/// </summary>
	public DRIFT_STATE m_DriftTransition = DRIFT_STATE.DRIFT_WAIT;
	
	public DRIFT_DIRECTION m_DriftDirection = DRIFT_DIRECTION.NONE;
	
	[HideInInspector]
	public float m_RoadBetweenAngle;
	[HideInInspector]
	public bool m_DriftFreeControlEnabled;
	protected float m_DriftFreeControlAccumTime;
	protected float m_DriftFreeControlCheckTime;
	
	/// <summary>
	/// Boost level thresholds are 1.5 and 1.8 with speed-up ratios of 24 and 26, so level 2 sits
	/// 0.3 above level 1 and adds 2 to the ratio.
	/// </summary>
	public float m_DriftTimeBoostLevel1 = 1.5f;
	public float m_DriftTimeBoostLevel2 = 1.8f;

	public float m_DriftTimeBoostSpeedUpRatio1 = 24.0f;
	public float m_DriftTimeBoostSpeedUpRatio2 = 26.0f;

	public float m_DriftTimeBoostSpeedUpPerSecond;
	public float m_DriftTimeBoostSpeedUpTime;

	public int m_DriftTimeBoostDefaultLevel = 0;
	protected bool m_IsDriftBoostReseted = false;
		
	protected bool m_IsDriftBoostSuccess = false;

	protected int m_DriftTimeBoostLevel = 0;
	protected float m_DriftInstantBoostAngle = 0;
	protected float m_DriftInstantBoostNextTimeLimit = 0.0f;
	
	protected float m_DriftInstantBoostExcellentRatio = 0.0f;
	
	protected float m_DriftInstantBoostExcellentTime = 0.0f;
	
	protected float m_DriftInstantBoostActivateLimit = 0.0f;
	
	protected float m_DriftInstantBoostSuccessMinTime = 0.0f;

	
	/// <summary>
	/// Instant boost speed-up per level is 25, 10 and 30 (L0, L1, L2), so L1 is the lowest, while
	/// accel rises 5, 15, 25; all are protected, so inspector edits cannot change them.
	/// </summary>
	protected float m_DriftInstantBoostSpeedUpKPH_L0 = 25.0f;
	
	protected float m_DriftInstantBoostSpeedUpKPH_L1 = 10.0f;
	protected float m_DriftInstantBoostSpeedUpKPH_L2 = 30.0f;
	
	protected float m_DriftInstantBoostAccelKPH_L0 = 5.0f;
	
	protected float m_DriftInstantBoostAccelKPH_L1 = 15.0f;
	protected float m_DriftInstantBoostAccelKPH_L2 = 25.0f;

	protected int m_DriftGaugeLevel = 0;
	protected int m_DriftGaugeAcitvatLevel = 0;

	protected float m_DriftGaugeFencePenaltyValue = 0.0f;
	protected float m_DriftGaugeStraightPenaltyValue = 0.0f;
	
	protected float m_DriftGaugeBoostSpeed1L = 0.0f;
	protected float m_DriftGaugeBoostSpeed2L = 0.0f;
	protected float m_DriftGaugeBoostSpeed3L = 0.0f;
	
	protected float m_DriftGaugeLimit0_1 = 0.0f;
	protected float m_DriftGaugeLimit1_2 = 0.0f;
	protected float m_DriftGaugeLimit2_3 = 0.0f;
	
	/// <summary>
	/// Both gauge distances default to 200.
	/// </summary>
	protected float m_DriftGaugeExDistance = 200.0f;
	protected float m_DriftGaugeFullDistance = 200.0f;
	
	protected float m_DriftGaugeDefaultIncreasePerSec = 0.0f;
	protected float m_DriftGaugeDefaultIncreaseOnRetired = 0.0f;	
	
	protected float m_DriftGaugeXSpeedCurrent = 0.0f;
	protected float m_DriftXAccumDistance = 0.0f;
	protected float m_DriftGaugeAccumTemp = 0.0f;
	
	/// <summary>
	/// Private and not serialized, so each instance starts from an NmssSvFloat built from 0f.
	/// </summary>
	NmssSvFloat DriftGaugeAccum = new NmssSvFloat(0f);
	
	protected float m_DriftGaugeFirstTouchTime = 0.0f;
	/// <summary>
	/// The gauge update interval is 0.1, and its accumulated time starts at 0.
	/// </summary>
	protected float m_DriftGaugeIncreaseUpdateTime = 0.1f;
	protected float m_DriftGaugeIncreaseAccumTime = 0.0f;
	
	protected float m_DriftGaugeMastery = 0.0f;
	
	protected float m_DriftGaugeIncreaseMastery = 0.0f;

	/// <summary>
	/// Start-up boost defaults: duration 3.0, check time 0.3, excellent window 0.1 (a third of the
	/// check time), and a speed-up ratio of 10 that drops to 5, half as much, on fail.
	/// </summary>
	public float m_BoostStartupDuration = 3.0f;
	public float m_BoostStartupCheckTime = 0.3f;
	public float m_BoostStartupExcellentTime = 0.1f;

	public float m_BoostStartupExcellentRatio = 25.0f;
	public float m_BoostStartupSpeedupKPH = 50.0f;
	public float m_BoostStartupSpeedUpRatio = 10.0f;
	public float m_BoostStartupSpeedUpRatioOnFail = 5.0f;

	/// <summary>
	/// Startup results are protected and begin at ratio 0 with both flags false on each instance.
	/// </summary>
	protected float m_BoostStartupRatioDetermined = 0.0f;
	protected bool m_BoostStartupExcellent = false;
	protected bool m_BoostStartupValid = false;
	
	public ZpSkidMark m_SkidMark;
	public ZpDriftEffect m_DriftEffectLeft;
	public ZpDriftEffect m_DriftEffectLeft2;
	
	[HideInInspector]
	public int m_ItemAffectedIceFieldID;
	
	[HideInInspector]
	public List<ZpPatternItemBase> m_ListItemAffectedPattern = null;
	[HideInInspector]
	public ZpPatternPaint m_ListItemAffectedPaint = null;
	[HideInInspector]
	public ZpPatternGuardSphere m_ItemAffectedGuard = null;
	[HideInInspector]
	public ZpPatternGodShield m_ItemAffectedGodShield = null;
	[HideInInspector]
	public List<ZpPatternBallon> m_ListItemAffectedBallon = null;
	
	[HideInInspector]
	public float m_ItemLastTimeAffected = 0.0f;
	[HideInInspector]
	public bool m_ItemAffectedReduceTime = false;
	
	[HideInInspector]
	public bool m_OnDriftAction = false;
	[HideInInspector]
	public bool m_OnDriftActionJump = false;
	/// <summary>
	/// The three drift action angles start at large values, 10000 for current and 1000 for previous
	/// and gap, rather than at 0.
	/// </summary>
	[HideInInspector]
	public float m_DriftActionCurrentAngle = 10000.0f;
	[HideInInspector]
	public float m_DriftActionPrevAngle = 1000.0f;
	[HideInInspector]
	public float m_DriftActionGapAngle = 1000.0f;
	
	
	[HideInInspector]
	public bool m_bDriftingFromOutCourse = false;
	[HideInInspector]
	public bool m_bUseAdditionalRotation = false;

	public ZpControlSensitivity m_ControlSensitivity;
	
	protected float m_ElapsedDriftAfterTime = 0.0f;
	protected float m_ElapsedDriftOnTime = 0.0f;
	protected float m_ElapsedDriftControlTime = 0.0f;
	
	/// <summary>
	/// Drift action tuning is split: the protected defaults (angle 50, time speeds 42 in and 40
	/// out, decrease 470, on-action speed decrease 550, jump height 3) are fixed per instance,
	/// while the public speed decreases of 350 and 50 can be overridden in the inspector.
	/// </summary>
	protected float m_DriftActionDefaultAngle = 50.0f;
	
	protected float m_DriftActionTimeSpeed_IN = 42.0f;
	
	protected float m_DriftActionTimeSpeed_OUT = 40.0f;
	
	protected float m_DriftActionDecrease = 470.0f;
	
	public float m_DriftActionSpeedDecreaseKPS = 350.0f;
	
	
	public float m_DriftActionSpeedDecreaseKPSBySteer = 50.0f;
	protected float m_DriftActionSpeedDecreaseOnActionKPS = 550.0f;
	
	protected float m_DriftActionJumpHeight = 3.0f;
	
	protected float m_DriftActionTimeSpeed;
	
	protected float m_DriftActionElapsed;
	
	protected float m_DriftActionStartAngle;
	protected float m_DriftActionTargetAngle;
	
	protected float m_TargetSuspentionAngle;
	
	protected float m_DriftActionCapableSpeedMPS;
	
	protected float m_DriftAutoCapableInterval;
	
	protected Vector3 m_DriftAddTorqueCurrent;
	
	protected DRIFT_AUTO_STATE m_DriftAutoState;
	
	protected float m_BodyGraphicCurrentAngle;
	protected float m_BodyGraphicTargetAngle;
	protected float m_BodyGraphicStartAngle;
	protected float m_BodyGraphicDefaultAngle;
	
	/// <summary>
	/// Despite its m_Const prefix, this is an ordinary mutable field starting at 0, while the bike
	/// counterpart m_ConstDriftAngleBike is a real const of 40.
	/// </summary>
	protected float m_ConstDriftAngleVehicle;
	
	/// <summary>
	/// These multipliers and bonuses have no initializer, so they start at 0; a multiplier left at
	/// 0 zeroes anything that is multiplied by it.
	/// </summary>
	[HideInInspector]
	public float m_fMulPowerMove;
	[HideInInspector]
	public float m_fMulNitroOil;
	[HideInInspector]
	public float m_fAdditionalSpeedByLastSpurt;
	[HideInInspector]
	public float m_fAdditionalAccelByLastSpurt;
	[HideInInspector]
	public float m_fDurationLapBooster;
	[HideInInspector]
	public float m_fAdditionalAccelByLapBooster;
	[HideInInspector]
	public float m_fMulLapBoosterMastery;
	
	[HideInInspector]
	public float m_fFastNitroSpeedUpBonus;
	[HideInInspector]
	public float m_fGuardNitroPossibility;
	[HideInInspector]
	public bool m_bGuardNitroCondition;
	[HideInInspector]
	public float m_fLimitlessBoosterBonus;

	[HideInInspector]
	public int m_iPrevLap = 0;
	/// <summary>
	/// Each lap from 1 to 3 has its own recover flag and ratio, starting false and 0.
	/// </summary>
	[HideInInspector]
	public bool m_bRecoverGaugeLap1;
	[HideInInspector]
	public float m_fRecoverGaugeLap1Ratio;
	[HideInInspector]
	public bool m_bRecoverGaugeLap2;
	[HideInInspector]
	public float m_fRecoverGaugeLap2Ratio;
	[HideInInspector]
	public bool m_bRecoverGaugeLap3;
	[HideInInspector]
	public float m_fRecoverGaugeLap3Ratio;
	
	[HideInInspector]
	public float m_fFastStreamRatio;
	[HideInInspector]
	public float m_fStartBoosterSpeedUpBonus;
	[HideInInspector]
	public float m_fDriftBoosterSpeedUpBonus;
	[HideInInspector]
	public float m_fLastSpurtSpeedUpBonus;
	
	public ZpPartsFunction m_PartFunction;
	
	
	/// <summary>
	/// A public int, so Unity serializes it and lists it in the inspector in declaration order,
	/// between the fields before and after it.
	/// </summary>
	public int ______________________________________________________VehicleBaseEnd;
	
	/// <summary>
	/// Created empty per instance, so layer backups can be added without a null check.
	/// </summary>
	protected List<ZpUtility.LayerBackup> m_ListLayerBackup = new List<ZpUtility.LayerBackup>();
	
	//<Added Items>
	[HideInInspector]
	public bool m_OnTriggerRock;
	
	[HideInInspector]
	public int m_CurrentEffectBoostLevel;
	[HideInInspector]
	public int m_CurrentEffectBoostLevelZone;
	
	/// <summary>
	/// A SideForceValues instance is created per vehicle, so the field starts non-null.
	/// </summary>
	public SideForceValues m_SideForceValues = new SideForceValues();
	
	[HideInInspector]
	public int m_iCurrentTrackID;
	
	[HideInInspector]
	public float m_fSlipStiffness;
	
	[HideInInspector]
	public float m_fStiffnessDriftingOnSlipArea;
	
	[HideInInspector]
	public float m_fSideForceOnSlipArea;
	
	[HideInInspector]
	public float m_fSideForceMultiflyWhenDirectionChanged;

	// Direction
	[HideInInspector]
	public int m_iPrevSteerDirection;
	[HideInInspector]
	public int m_iCurSteerDirection;
	[HideInInspector]
	public float m_fTimeOfDirectionChanged;
	
	[HideInInspector]
	public float m_fDelayTime;
	[HideInInspector]
	public float m_fClampForce;
	[HideInInspector]
	public float m_fClampForceWhileDrifting;
	[HideInInspector]
	public float m_fTempClampForce;
	
	[HideInInspector]
	public float m_fSideForceMultifly;
	[HideInInspector]
	public float m_fTimeToReturnZero;
	[HideInInspector]
	protected float m_fCurrentArea;
	[HideInInspector]
	protected float m_fWaterAreaStart;
	[HideInInspector]
	protected float m_fWaterAreaEnd;
	[HideInInspector]
	protected Vector3 cameraTargetPosOrigin;
	[HideInInspector]
	protected Vector3 cameraTargetPosInTheWater;
	
	[HideInInspector]
	protected bool m_bWaterStreamEffectOn;
	
	[HideInInspector]
	protected bool m_bAddTorqueWhenDrifting;
	
	[HideInInspector]
	protected float m_fTimeToTargetAngle;
	
	[HideInInspector]
	protected float m_fStandardSpeedMPS;
	
	[HideInInspector]
	protected float m_fStandardSpeedKPH;
	
	[HideInInspector]
	protected float m_DriftSteerTorqueMultiplier;
	
	[HideInInspector]
	protected float m_fTorqueMaxClamp;
	
	[HideInInspector]
	protected float m_fDynamicDriftAngleMultiplier;
	
	[HideInInspector]
	protected float m_fPenaltyAngle;
	
	[HideInInspector]
	protected float m_fRotatedAngleWhenDrifting;
	
	[HideInInspector]
	protected float m_fTurnAngle;
	
	[HideInInspector]
	protected float m_fPrevSteer;
	
	[HideInInspector]
	protected float m_fDefaultRotationAngleOnDrift;
	
	[HideInInspector]
	protected bool m_bUseDriftResistance = false;
	
	//<Camera Controller>
	[HideInInspector]
	protected float m_fRotationDirection;
	
	[HideInInspector]
	protected float m_fCurrentCameraAngle;
	[HideInInspector]
	protected float m_fTargetCameraAngle;
	[HideInInspector]
	protected eCameraType m_eCameraType;
	[HideInInspector]
	protected float m_fCamStartAngle;
	[HideInInspector]
	protected float m_fCamAngleMultiplier;
	[HideInInspector]
	protected float m_fCamAngleClamp;
	[HideInInspector]
	protected float m_fCamSpeedToTarget;
	[HideInInspector]
	protected float m_fCamSpeedToOrigin;
	[HideInInspector]
	protected Transform m_CameraTransform;
	
	[HideInInspector]
	protected Vector3 m_vVehicleTargetPos; // where the camera is looking at
	[HideInInspector]
	protected Vector3 m_vPrevCameraTargetPos;
	[HideInInspector]
	protected Vector3 m_vCurrCameraTargetPos;
	[HideInInspector]
	protected Vector3 m_vPrevCameraPos;
	[HideInInspector]
	protected Vector3 m_vCurrCameraPos;
	[HideInInspector]
	protected Vector3 m_vPrevCameraLookAt;
	[HideInInspector]
	protected Vector3 m_vCurrCameraLookAt;
	[HideInInspector]
	protected Vector3 m_vCurrUpVector;
	
	[HideInInspector]
	protected float m_fCamFollowSpeed;
	[HideInInspector]
	protected float m_fCamDistanceFromVehicle;
	[HideInInspector]
	protected float m_fCamHeightFromGround;
	[HideInInspector]
	protected float m_fCamDistance;
	[HideInInspector]
	protected float m_fAdditionalHeight;
	[HideInInspector]
	protected bool m_bDriftStartAtStraightRoad;
	[HideInInspector]
	protected float m_fStraightRoadDriftAccumTime;
	
	/// <summary>
	/// The feature toggles from m_bUseForceDrift to m_bUseCustomedSlipStat are protected and start
	/// false, so each stays off unless code sets it.
	/// </summary>
	[HideInInspector]
	protected bool m_bUseForceDrift;
	[HideInInspector]
	protected bool m_bUseRoundBoosterGauge;
	[HideInInspector]
	protected bool m_bUseWaterStream;
	[HideInInspector]
	protected bool m_bUseDynamicPhysicsForDrift;
	[HideInInspector]
	protected bool m_bUseCameraMovement;
	[HideInInspector]
	protected bool m_bUseCustomedSlipStat;
	
	public bool m_bUseDynamicCamera = false;

	/// <summary>
	/// Declared beside m_LocalPosCameraTarget; both default to Vector3.zero, so the two are equal
	/// until one is set.
	/// </summary>
	public Vector3 m_LocalPosCameraTargetMax; 

	/// <summary>
	/// The previous and current lerp ratios are kept as separate floats for X, Y and Z, all
	/// starting at 0.
	/// </summary>
	public float m_fPrevfProjectedMagnitude;
	public float m_fPrevLerpRatioX;
	public float m_fPrevLerpRatioY;
	public float m_fPrevLerpRatioZ;
	public float m_fLerpRatioX;
	public float m_fLerpRatioY;
	public float m_fLerpRatioZ;
	
	/// <summary>
	/// Four groups of camera offsets, each with Default, Max and Boost values; the Far and Low
	/// groups repeat the horizon and height sets.
	/// </summary>
	public float m_OffsetHorizonDefault;
	public float m_OffsetHorizonMax;
	public float m_OffsetHorizonBoost;
	
	public float m_OffsetHorizonDefaultFar;
	public float m_OffsetHorizonMaxFar;
	public float m_OffsetHorizonBoostFar;
	
	public float m_OffsetHeightDefault;
	public float m_OffsetHeightMax;
	public float m_OffsetHeightBoost;
	
	public float m_OffsetHeightDefaultLow;
	public float m_OffsetHeightMaxLow;
	public float m_OffsetHeightBoostLow;
		
	[HideInInspector]
	public List<eRoadProperty> m_RoadProperty;
	
	[HideInInspector]
	public bool m_bOnRoad;
	[HideInInspector]
	public bool m_bOnSlipArea;
	[HideInInspector]
	public bool m_bUseForceSlip;
	[HideInInspector]
	public bool m_bInWaterArea;
	[HideInInspector]
	public bool m_bOnStickArea;
	[HideInInspector]
	public bool m_bOnCylinderArea;
	[HideInInspector]
	public bool m_bOnBumpyArea;
	[HideInInspector]
	public bool m_bOnBumpyAreaEffect;
	
[HideInInspector]
	public bool m_bOnWeakenedJumpArea;
	[HideInInspector]
	public bool m_bOnJumpFallArea;
	
	/// <summary>
	/// An int level rather than a bool, unlike the area flags around it; it starts at 0.
	/// </summary>
	[HideInInspector]
	public int m_nOnSlowDownAreaLevel;
	
	/// <summary>
	/// Limited and forced max speed each have a trigger flag, a zone flag and a float speed, all
	/// starting false or 0.
	/// </summary>
	[HideInInspector]
	public bool m_bOnLimitedMaxSpeedTrigger;
	[HideInInspector]
	public bool m_bOnLimitedMaxSpeedZone;
	[HideInInspector]
	public float m_fLimitedMaxSpeed;
	
	[HideInInspector]
	public bool m_bOnForcedMaxSpeedTrigger;
	[HideInInspector]
	public bool m_bOnForcedMaxSpeedZone;
	[HideInInspector]
	public float m_fForcedMaxSpeed;

	/// <summary>
	/// The steer-help exception and the forced drift area flags are protected, not serialized, and
	/// start false.
	/// </summary>
	[HideInInspector]
	protected bool m_bOnSteerHelpExceptionArea;
	[HideInInspector]
	protected bool m_bOnForceDriftArea;
	[HideInInspector]
	protected bool m_bOnForceDriftOutArea;
	[HideInInspector]
	protected bool m_bOnForceLeftDriftArea;
	[HideInInspector]
	protected bool m_bOnForceRightDriftArea;
	
	[HideInInspector]
	protected bool m_bPortraitMode;
	
	/// <summary>
	/// Explicitly 0, the same value an int field gets by default.
	/// </summary>
	[HideInInspector]
	protected int m_iPrevSensitivity = 0;
}
