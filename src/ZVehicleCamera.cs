/*
 * Places and aims the race camera behind the player's vehicle and runs its screen shake,
 * motion-blur toggling and finish-line orbit. SetTargetVehicle must be called first: it snaps the
 * camera behind the target, resets the follow state and computes the boost speed limit, and
 * FixedUpdate does nothing until a vehicle is set. FixedUpdate then picks a follow distance from
 * the vehicle's state and speed and eases the camera toward it in the target's local space, one
 * axis at a time. LateUpdate sets the field of view separately. Shake and CoroutineShake write an
 * offset into the look-at point that FixedUpdate adds each step.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("BM-Script/ZVehicleCamera")]
public class ZVehicleCamera : MonoBehaviour
{
    /// <summary>
    /// Speed in km/h below which FixedUpdate uses the finish orbit, once EnableFinishCamera has
    /// been called.
    /// </summary>
    private const float	m_ConstFinishCameraSpeedKPH = 10.0f;

	/// <summary>
	/// Divisor for the normal speed ratio; SetTargetVehicle also raises it by m_BoostMaxSpeedRatio
	/// to get m_BoostMaxSpeed.
	/// </summary>
	public float m_DefaultMaxSpeed = 95.0f;
	public float m_BoostMaxSpeedRatio = 0.2f;
	/// <summary>
	/// Horizon offsets are distances behind the target and height offsets are distances above it.
	/// FixedUpdate blends from the default toward the Max, Boost or Dragon value by the speed
	/// ratio.
	/// </summary>
	public float m_OffsetHorizonDefault = 3.5f;
	public float m_OffsetHorizonMax = 4.0f;
	public float m_OffsetHorizonBoost = 5.0f;
	public float m_OffsetHeightDefault = 0.6f;
	public float m_OffsetHeightMax = 0.7f;
	public float m_OffsetHeightBoost = 0.8f;
	public float m_FOVDefault = 60.0f;
	public float m_FOVMax = 60.0f;
	public float m_FOVBoost = 65.0f;
	public float m_FOVDrift = 50.0f;
	public float m_FOVLerpRatio = 3f;

	/// <summary>
	/// Normal driving camera follow speed.
	/// </summary>
	public float m_RatioFollowNormalX = 0.05f;
	public float m_RatioFollowNormalY = 0.1f;
	public float m_RatioFollowNormalZ = 1.0f;

  [HideInInspector]
  public float m_fCurSideOffset = 0;

	/// <summary>
	/// Drift camera follow speed.
	/// </summary>
	[HideInInspector]
	public float m_fRatioFollowManualDriftX	= 0.13f;
	/// <summary>
	/// Drift X follow rate, used unless dynamic physics is on; in that case
	/// m_fRatioFollowManualDriftX is used.
	/// </summary>
	public float m_RatioFollowDriftX = 0.013f;

	[HideInInspector]
	public float m_fSlerpMultiplier	= 1.0f;					  

	public float m_RatioFollowDriftY = 0.1f;
	public float m_RatioFollowDriftZ = 1.0f;

	/// <summary>
	/// Fly state camera follow speed.
	/// </summary>
	public float m_RatioFollowFlyX = 0.1f;
	public float m_RatioFollowFlyY = 0.5f;
	public float m_RatioFollowFlyZ = 1.0f;
    
	/// <summary>
	/// Last position.
	/// </summary>
	private Vector3 m_PrevPos;

	/// <summary>
	/// Shaking camera.
	/// </summary>
	public float m_SpringK = 2000.0f;
	public float m_DampingK = 7.0f;
	public float m_SpringVelocity = 250.0f;

	/// <summary>
	/// Shake direction, already scaled by strength; CoroutineShake multiplies it by the spring
	/// output.
	/// </summary>
	private Vector3 m_RandomOffset = Vector3.zero;
	public float m_MaxShakeTime = 2.5f;
	public float m_SpringPositionTarget = 0.00f;
	public float m_SpringPostionStart = 0.00f;

	private Transform m_TargetObject;
	/// <summary>
	/// Added to the look-at point; only the shake coroutine sets it to a non-zero value.
	/// </summary>
	private Vector3 m_TargetAddPosition;

	/// <summary>
	/// Local Z of the last follow position; FixedUpdate eases the new Z from this value, which adds
	/// a second layer of smoothing.
	/// </summary>
	private float m_PrevZOffset;
	private float m_PrevFOV;
	[HideInInspector]
	public bool m_OnBoostState = false;

	[HideInInspector]
	public bool m_OnDriftState = false;

	[HideInInspector]
	public bool m_OnDragon = false;

  [HideInInspector]
  public bool m_InSquare = false;

	[HideInInspector]
	public float m_CameraControlAngle = 0.0f;	
    
	/// <summary>
	/// Only set in SetTargetVehicle, before FixedUpdate can divide by it.
	/// </summary>
	private float m_BoostMaxSpeed;

	private Camera	m_Camera;
	/// <summary>
	/// Smoothed up vector for LookAt; it is slerped toward the vehicle's ground normal so the
	/// camera tilts gradually on slopes.
	/// </summary>
	private Vector3 m_CurrentUp;

	private bool m_LockSideDash;
	/// <summary>
	/// X follow rate carried between steps, so a change of state eases in rather than jumping.
	/// </summary>
	private float m_RatioFollowXCurrent;

	private float m_CurrentFollowY;

	[HideInInspector]
  public AmplifyMotionEffect m_AmplifyMotionEffect;

	[HideInInspector]
	public bool m_IsUpdate = true;

  private ZpVehicleBase m_TargetVehicle;
  private AudioListener m_Listener;

  public Animation m_FinishAnimation;
  public Camera m_FinishCamera;
  public Camera m_VehicleCamera;

  [HideInInspector]
  public bool m_bOnFixedCameraArea;

  public bool m_SwitchCamera = false;

  [HideInInspector]
  public bool m_bFollowRoad;

  [HideInInspector]
  public bool m_bRaceAlmostOver;

  [HideInInspector]
  public bool m_UpdateInterpolate = true;

  [HideInInspector]
  public float m_RatioZOffset = 1.5f;
  
  [HideInInspector]
  public float m_OffsetHorizonDragon = 7.0f;
  [HideInInspector]
  public float m_OffsetHeightDragon = 1.6f;
  [HideInInspector]
  public float m_FOVDragon = 65.0f;

  [HideInInspector]
  public float m_CameraControlZoomRatio = 1.0f;

  //결승선에 들어왔을때 위치고정시켜주는 변수
  private bool	m_EnableFinishCamera = false;

  private float	m_PreRotataion = 0.0f;//기운다고 느껴질정도로 변화를 줄 수 있다.

  private float m_XOffsetOnDriftTemp = 0;//드리프트시 카메라 위치 이동을 위해
  private float m_XOffsetOnDrift = 0.5f;//카메라의 이동 정도

  private Color m_ColorAmbinent = Color.black;
  private Transform m_Transform;

  /// <summary>
  /// Fetches the Camera lazily, so this works even before SetTargetVehicle or SetCameraOnOff have
  /// cached it.
  /// </summary>
  public Vector3 WorldToScreenPoint( Vector3 InWorldPos )
  {
    if( m_Camera == null )
    {
      m_Camera = GetComponent< Camera >();
    }

    return m_Camera.WorldToScreenPoint( InWorldPos );
  }

  /// <summary>
  /// Started by name so that UnlockSideDash can stop it by the same string and clear the flag at
  /// once.
  /// </summary>
  public void LockSideDash( float InDuration )
  {
    StartCoroutine( "CoroutineLockSideDash", InDuration );
  }

  public void UnlockSideDash()
  {
    StopCoroutine( "CoroutineLockSideDash" );
    m_LockSideDash = false;
  }

  private IEnumerator CoroutineLockSideDash( float InDuration )
  {
    m_LockSideDash = true;
    yield return new WaitForSeconds( InDuration );
    m_LockSideDash = false;
  }

  /// <summary>
  /// Ignored while the component is disabled, and Awake disables it. The hammer-crash event only
  /// triggers a strength-5 shake after 0.25 seconds, along a direction drawn from the item's range.
  /// </summary>
  void ProcessVehicleEvent( ZpVehicleEvent InEvent )
  {
    //Disabled
    if( !enabled )
    {
      return;
    }

    ZpVehicleEvent.Type eventType = InEvent.m_Type;

    switch( eventType )
    {
    case ZpVehicleEvent.Type.ITEM_HAMMER_CAMERA_CRASH:
      {
        Vector3 RandDir = new Vector3();
        RandDir.x = Random.Range( ZpItemBase.m_CamShakeMinDirUpgrade.x, ZpItemBase.m_CamShakeMaxDirUpgrade.x );
        RandDir.y = Random.Range( ZpItemBase.m_CamShakeMinDirUpgrade.y, ZpItemBase.m_CamShakeMaxDirUpgrade.y );
        RandDir.z = Random.Range( ZpItemBase.m_CamShakeMinDirUpgrade.z, ZpItemBase.m_CamShakeMaxDirUpgrade.z );
        StartCoroutine( CoroutineDelayedShake( 5f, 0.25f, RandDir ) );
      }
      break;
    }
  }

	/// <summary>
	/// Motion blur is set up only when low-spec mode is off and the component exists. The boost
	/// listeners are registered only in that case, so LOCAL_BOOST_ON and LOCAL_BOOST_OFF rely on
	/// it.
	/// </summary>
	void Awake()
	{        
		if( ZpSingleton<ZpSettingManager>.instance && ZpSingleton<ZpSettingManager>.instance.LOWSPEC != Setting.ON )
		{
			m_AmplifyMotionEffect = GetComponent<AmplifyMotionEffect>();
			if( m_AmplifyMotionEffect != null  )
			{
				m_AmplifyMotionEffect.enabled	= false;
				ZpEventListener.AddListener("LOCAL_BOOST_ON", this);
				ZpEventListener.AddListener("LOCAL_BOOST_OFF", this);
			}
		}

		ZpGameGlobals.m_ScriptCamera = this;

		// The camera stays inactive until something enables it; FixedUpdate and LateUpdate do not
		// run before then.
		enabled = false;
		m_ColorAmbinent = RenderSettings.ambientLight;                        //카메라가 파괴될때 원래 색으로 돌려주기 위해서 초기화해준다.

		m_Transform = transform;

		//Setting Camera Far
		SettingCameraFar();
		OtherSetting();
	}

	void Start()
	{
		if(ZpSingleton<ZpSettingManager>.instance && ZpSingleton<ZpSettingManager>.instance.LOWSPEC != Setting.ON)
		{
			StartCoroutine("CachingMotionBlur");
		}		
	}

	/// <summary>
	/// Turns the blur on for one frame and then off, so it stays off until LOCAL_BOOST_ON.
	/// </summary>
	IEnumerator CachingMotionBlur()
	{
		if( m_AmplifyMotionEffect != null )
			m_AmplifyMotionEffect.enabled = true;

		yield return null;

		if( m_AmplifyMotionEffect != null )
			m_AmplifyMotionEffect.enabled = false;
	}

	/// <summary>
	/// Blur is only enabled when graphics blit is supported; turning it off has no such check.
	/// </summary>
	void LOCAL_BOOST_ON()
	{
    if( ZpSingleton<ZpSettingManager>.instance && ZpSingleton<ZpSettingManager>.instance.LOWSPEC != Setting.ON && !ZpUtility.IsNotSupportGrapicsBlit() )
    {
      m_AmplifyMotionEffect.enabled	= true;
    }
	}

	void LOCAL_BOOST_OFF()
	{ 
    if( ZpSingleton<ZpSettingManager>.instance && ZpSingleton<ZpSettingManager>.instance.LOWSPEC != Setting.ON )
    {
      m_AmplifyMotionEffect.enabled	= false;
    }
	}

  /// <summary>
  /// Restores the ambient light captured in Awake.
  /// </summary>
  void OnDestroy()
  {
    ZpGameGlobals.m_ScriptCamera = null;
    RenderSettings.ambientLight = m_ColorAmbinent;    //변경 된 ambient 색을 원상 태로 돌려준다.
  }

  /// <summary>
  /// Camera Far Setting
  /// </summary>
  public void SettingCameraFar()
  {
    // With no PlayerM, the far plane comes from the game master if one exists. Otherwise the
    // track's item-DB value is used, and a value of zero or less leaves the current far plane
    // unchanged.
    Camera SelfCamera = GetComponent<Camera>();
    if( ZpGlobals.PlayerM == null )
    {
      if( ZpGameGlobals.m_ScriptGM )
      {
        SelfCamera.farClipPlane = ZpGameGlobals.m_ScriptGM.GetCamFar();
      }
      return;
    }

    ZpRoomData RoomData = ZpGlobals.PlayerM.GetRoomData();
    if( RoomData == null )
    {
      return;
    }

    int CameraFar = ( int )ZpItemDB.Instance.GetItemDB( RoomData.m_TrackID , KEY_ITEMDB.i_CameraFar );
    if( CameraFar <= 0 )
    {
      return;
    }

    SelfCamera.farClipPlane = CameraFar;
  }

	/// <summary>
	/// 카메라 끄고-키기
	/// </summary>
	public void SetCameraOnOff ( bool visible )
	{
		// Also toggles the separate vehicle camera so that both switch together.
		if ( m_Camera == null ) m_Camera = GetComponent<Camera>();
		m_Camera.enabled = visible;

    //Vehicle Camera Setting
    if( m_VehicleCamera )
    {
      m_VehicleCamera.enabled = visible;
    }
	}

  /// <summary>
  /// 기타 셋팅들
  /// </summary>
  public void OtherSetting()
  {
    // In tool mode the vehicle camera clears depth only.
    if( m_VehicleCamera != null && GlobalsPlayTool.bToolState == true )
    {
      m_VehicleCamera.clearFlags = CameraClearFlags.Depth;
    }
  }

	/// <summary>
	/// Resets all follow history so the first FixedUpdate starts from a snapped pose rather than
	/// easing from an old position. Example: with the defaults the camera sits 3.5 behind and 0.6
	/// above the target, and the up vector is the target's right crossed with that offset's
	/// direction.
	/// </summary>
	public void SetTargetVehicle( ZpVehicleBase InTarget )
	{
		m_TargetVehicle = InTarget;
		m_TargetObject = m_TargetVehicle.m_CameraTarget;

		Vector3 okPOs = m_OffsetHorizonDefault * -m_TargetObject.forward + m_OffsetHeightDefault * m_TargetObject.up;
		Vector3 TempUp = Vector3.Cross(m_TargetObject.right,okPOs.normalized);
		m_Transform.position = ( m_TargetObject.position + okPOs );
		m_Transform.LookAt( m_TargetObject.position, TempUp );

		m_PrevPos = transform.position;
		m_PrevZOffset = -m_OffsetHorizonDefault;

		m_Camera = GetComponent<Camera>();
		m_PrevFOV = m_FOVDefault;
		m_TargetAddPosition = Vector3.zero;	

		if( m_TargetObject == null )
		{
			ZpLog.Error( ZpLog.E_Category.None, "Assign camera target.", gameObject );
		}

		if( ZpGameGlobals.GetVehicleLOCAL() == null )
		{
			ZpLog.Error( ZpLog.E_Category.None, "Can not find vehicle script.", gameObject );
		}

		// Example: 95 + 95 × 0.2 = 114.
		m_BoostMaxSpeed = m_DefaultMaxSpeed + ( m_DefaultMaxSpeed * m_BoostMaxSpeedRatio );

		m_CurrentUp = Vector3.up;

		m_CurrentFollowY = m_RatioFollowNormalY;

		m_PreRotataion = 0.0f;
	}

  /// <summary>
  /// 결승선 들어왔을때 카메라 별도 설정
  /// </summary>
  public void EnableFinishCamera()
  {
    m_EnableFinishCamera = true;
  }
  
  
  /// <summary>
  /// Moves toward the target at 5 units per second only while it is farther than 5 units. It orbits
  /// the vehicle's up axis at 30 degrees per second and keeps looking at the target.
  /// </summary>
  void FixedUpdateFinishCamera()
  {
	  //카메라 위치 조절
	  Vector3 vecNowToTarget = m_TargetObject.position - m_Transform.position;
	  if (vecNowToTarget.sqrMagnitude > 5.0f*5.0f)
	  {
		vecNowToTarget = vecNowToTarget.normalized * Time.fixedDeltaTime * 5.0f;
		m_Transform.position = m_Transform.position + vecNowToTarget;
	  }

	  //카메라 회전
	  m_Transform.RotateAround(m_TargetVehicle.transform.position, m_TargetVehicle.transform.up, Time.fixedDeltaTime * 30.0f);

	  //타겟 방향
	  m_Transform.LookAt(m_TargetObject.position, m_TargetVehicle.transform.up);
  }

	/// <summary>
	/// Runs in the fixed step. It picks target offsets, converts both the goal and the last
	/// position into the target's local space, and lerps each axis with its own rate. It then
	/// converts back, aims with the smoothed up vector, and stores this step's position and Z for
	/// the next step.
	/// </summary>
	void FixedUpdate()
	{
		if( !m_TargetVehicle )
		{	return;	}
		
		//결승선 들어올 경우
		if (m_EnableFinishCamera && m_TargetVehicle.m_CurrentSpeedPerHourForward < m_ConstFinishCameraSpeedKPH)
		{
			// The finish orbit replaces the normal follow entirely.
			FixedUpdateFinishCamera();
			return;
		}
     

		if( !m_IsUpdate )
			return;
        
        // The vehicle updates its camera target before it is read, so this step uses the current
        // target pose.
        if( m_TargetVehicle.m_bUseDynamicCamera )
        {
            m_TargetVehicle.FixedUpdateCameraTarget();
        }

		float DeltaTime = Time.fixedDeltaTime;
		
    // With either m_bFollowRoad or m_bRaceAlmostOver set, the rest of the follow is skipped.
    if( m_bFollowRoad && !m_bRaceAlmostOver )
    {
      return;
    }

    if( m_bRaceAlmostOver )
    {
      return;
    }

    float DistHeight		= 0;
    float DistHorizon		= 0;
		// Scales per-step rates to a 0.015 s step. At a fixed step of 0.02 s it is about 1.333.
		float DeltaDeltaTime	= DeltaTime / 0.015f; // 프레임 보상 동차원화 상수 60FPS
		
		m_OnBoostState	= m_TargetVehicle.m_OnBoostState;
		m_OnDriftState	= m_TargetVehicle.m_OnDriftState;

		if( m_TargetObject == null )
		{
			ZpLog.Error( ZpLog.E_Category.None, "Assign camera target.", gameObject );
		}

		if( ZpGameGlobals.GetVehicleLOCAL() == null )
		{
			ZpLog.Error( ZpLog.E_Category.None, "Can not find vehicle script.", gameObject );
		}
		
		// Boost 상태의 최대속도와 현재속도 비율을 통한 : [0, 1]값 
		// 여기서는 DeltaDeltaTime을 곱해 프레임 보상값으로 처리해 줍니다.
		float BoostRatioLimitFPS	= ( m_TargetVehicle.m_CurrentSpeedPerHour / m_BoostMaxSpeed ) * DeltaDeltaTime;
	    // 일반 상태의 최대속도와 현재속도 비율을 통한 : [0, 1]값
	    // 여기서는 DeltaDeltaTime을 곱해 프레임 보상값으로 처리해 줍니다.
		float NormalRatioLimitFPS	= ( m_TargetVehicle.m_CurrentSpeedPerHour / m_DefaultMaxSpeed ) * DeltaDeltaTime;
		
    // Mathf.Lerp clamps its t value to [0, 1], so past the max speed the offset stays at the upper
    // value. Example: at 57 km/h with a 0.02 s step, the normal ratio is 57/95 × 1.333 = 0.8,
    // giving a horizon of lerp(3.5, 4.0, 0.8) = 3.9. Dragon mode takes priority over boost, and
    // boost over drift. While a boost is starting, the normal ratio and the Max offsets are used
    // instead.
    if ( m_OnDragon )
		{
			DistHeight	=  Mathf.Lerp( m_OffsetHeightDefault, m_OffsetHeightDragon, BoostRatioLimitFPS );
			DistHorizon	=  Mathf.Lerp( m_OffsetHorizonDefault, m_OffsetHorizonDragon, BoostRatioLimitFPS );
		}
		else if( m_OnBoostState == true )
		{
			//부스트 진입시 최대속도를 뛰어넘었다가 살아오면서 현재속도가 줄어듬으로 인해 부스트 비율이 떨어지는 현상 막기
			if( m_TargetVehicle.m_OnStartBoostState == true )
			{
				DistHeight	=  Mathf.Lerp( m_OffsetHeightDefault, m_OffsetHeightMax, NormalRatioLimitFPS );
				DistHorizon	=  Mathf.Lerp( m_OffsetHorizonDefault, m_OffsetHorizonMax, NormalRatioLimitFPS );
			}
			else
			{
				DistHeight	=  Mathf.Lerp( m_OffsetHeightDefault, m_OffsetHeightBoost, BoostRatioLimitFPS );
				DistHorizon	=  Mathf.Lerp( m_OffsetHorizonDefault, m_OffsetHorizonBoost, BoostRatioLimitFPS );
			}
		}
		else if( m_OnDriftState )
		{	
			DistHeight	= Mathf.Lerp( m_OffsetHeightDefault, m_OffsetHeightMax * 1.2f, NormalRatioLimitFPS );
			DistHorizon	= Mathf.Lerp( m_OffsetHorizonDefault, m_OffsetHorizonMax, NormalRatioLimitFPS );
		}
		else						
		{
			DistHeight	= Mathf.Lerp( m_OffsetHeightDefault, m_OffsetHeightMax, NormalRatioLimitFPS );
			DistHorizon	= Mathf.Lerp( m_OffsetHorizonDefault, m_OffsetHorizonMax, NormalRatioLimitFPS );
		}

		float TempDistHorizon = DistHorizon;
		Vector3 vecRotX = -m_TargetObject.forward;
		// m_CameraControlAngle swings the back direction around the target's up axis, and the zoom
		// ratio scales only the horizontal distance.
		vecRotX = ( Quaternion.AngleAxis( m_CameraControlAngle, m_TargetObject.up ) * vecRotX );
        
		TempDistHorizon *= m_CameraControlZoomRatio;
        
		Vector3 vecPosLocalJustCator = ( TempDistHorizon * vecRotX ) + ( DistHeight * m_TargetObject.up );

		Vector3 vecToCamera = vecPosLocalJustCator + (m_fCurSideOffset * m_TargetObject.right);

		Vector3 vecPosLocalSum = vecToCamera + m_TargetObject.position;
        
		// Local Vector !!! 
		Vector3 vecPosLocalDest	= ( m_TargetObject.transform.InverseTransformPoint( vecPosLocalSum ) );  
		// The previous position is expressed relative to the target's current pose, so the easing
		// follows the target as it turns.
		Vector3 vecPosLocalPrev	= ( m_TargetObject.transform.InverseTransformPoint( m_PrevPos ) );

		// 타원 추종 비율 
		float	RatioFollowXTemp	= m_RatioFollowNormalX * DeltaDeltaTime;
		float	RatioFollowYTemp	= m_RatioFollowNormalY * DeltaDeltaTime;
		float	RatioFollowZTemp	= m_RatioFollowNormalZ * DeltaDeltaTime;

		// Drift replaces all three rates. The X rate depends on dynamic physics, read from
		// PlayerPrefs when PlayerM exists and from the game master otherwise. Fly state, checked
		// after this, overrides drift.
		if( m_OnDriftState == true )
		{
      if( ZpGlobals.PlayerM != null )
      {
        if( PlayerPrefs.GetInt("_USE_DYNAMIC_PHYSICS_") == 1 )
        {
          RatioFollowXTemp = m_fRatioFollowManualDriftX * DeltaDeltaTime;
        }
        else
        {
          RatioFollowXTemp = m_RatioFollowDriftX * DeltaDeltaTime;
        }
      }
      else
      {
        if( ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.GetUseDynamicPhysics() )
        {
          RatioFollowXTemp = m_fRatioFollowManualDriftX * DeltaDeltaTime;
        }
        else
        {
		      RatioFollowXTemp = m_RatioFollowDriftX * DeltaDeltaTime;
        }
      }
			RatioFollowYTemp = m_RatioFollowDriftY * DeltaDeltaTime;
			RatioFollowZTemp = m_RatioFollowDriftZ * DeltaDeltaTime;
		}

		if( m_TargetVehicle.m_OnFlyState )
		{
			RatioFollowXTemp = m_RatioFollowFlyX * DeltaDeltaTime;
			RatioFollowYTemp = m_RatioFollowFlyY * DeltaDeltaTime;
			RatioFollowZTemp = m_RatioFollowFlyZ * DeltaDeltaTime;
		}

		//측면공격, 아이템 사용등에 의한 경우 카메라 전후 거리 증가
		if( m_LockSideDash == true )
		{
			// 1.5 × DeltaDeltaTime is more than 1, so the clamped lerp snaps the X axis straight
			// to its goal during a side-dash lock.
			m_RatioFollowXCurrent		= 1.5f;		
		}
		else
		{
			m_RatioFollowXCurrent		= Mathf.Lerp( m_RatioFollowXCurrent,RatioFollowXTemp, DeltaTime*5);
		}


        // The Y rate itself eases toward its target rate by DeltaTime each step, so Y follow speed
        // changes gradually between states.
        float tempFollowY = Mathf.Lerp( m_CurrentFollowY, RatioFollowYTemp, DeltaTime );
		if (m_OnDriftState)
		{
			// Drift direction 0 shifts the camera by -m_XOffsetOnDrift; any other value shifts it
			// by +m_XOffsetOnDrift. The shift returns to 0 after the drift.
			float		xOffset = ((int)m_TargetVehicle.m_DriftDirection == 0) ? -m_XOffsetOnDrift : m_XOffsetOnDrift;
			m_XOffsetOnDriftTemp = Mathf.Lerp(m_XOffsetOnDriftTemp ,xOffset, DeltaTime*2.0f);
		}
		else
			m_XOffsetOnDriftTemp = Mathf.Lerp(m_XOffsetOnDriftTemp ,0, DeltaTime*2.0f);

		vecPosLocalDest.x += m_XOffsetOnDriftTemp;


		Vector3 vecPosLocalFollow;

		vecPosLocalFollow.x		= Mathf.Lerp( vecPosLocalPrev.x, vecPosLocalDest.x, m_RatioFollowXCurrent * DeltaDeltaTime );      
		vecPosLocalFollow.y		= Mathf.Lerp( vecPosLocalPrev.y, vecPosLocalDest.y, tempFollowY );
		vecPosLocalFollow.z		= Mathf.Lerp( vecPosLocalPrev.z, vecPosLocalDest.z, RatioFollowZTemp );   

		m_CurrentFollowY = tempFollowY;
		// The eased Z is eased again from last step's Z at DeltaTime × 1.5.
		vecPosLocalFollow.z = Mathf.Lerp( m_PrevZOffset, vecPosLocalFollow.z, DeltaTime * 1.5f );

		Vector3 vecToPos = m_TargetObject.transform.TransformPoint( vecPosLocalFollow ); 

		m_Transform.position = vecToPos;

    Vector3 DestDown = m_TargetVehicle.m_GroundedNormal;

    m_CurrentUp = Vector3.Slerp( m_CurrentUp, DestDown, DeltaTime * m_fSlerpMultiplier );

		m_Transform.LookAt( m_TargetObject.position + m_TargetAddPosition, m_CurrentUp );

		m_PrevPos		= m_Transform.position;
		m_PrevZOffset   = vecPosLocalFollow.z;

    //기운다고 느껴질정도로 변화를 줄 수 있다.
    if( ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.GetGameState() != ZpGameMaster.GameState.ON_GAME )
    {
      // Outside ON_GAME each step keeps 60% of the previous roll value and rolls by that value ×
      // 60 degrees.
      float GoalRot = Mathf.Lerp( m_PreRotataion, 0f, 0.4f);
      m_Transform.Rotate( 0, 0, GoalRot*60f );
      m_PreRotataion = GoalRot;
    }
	}

	public void SetOffsetOnDrift( float OffsetOnDrift )
	{
		m_XOffsetOnDrift = OffsetOnDrift;
	}

  /// <summary>
  /// m_PrevPos gets vPos, while the camera itself is placed 3 units above it along the target's up.
  /// </summary>
  public void SetCameraPosWhenRaceOver( Vector3 vPos )
  {
    m_PrevPos = vPos;
    m_Transform.position = ( vPos + ( m_TargetObject.up * 3f ) );
    m_Transform.LookAt( m_TargetObject.position + m_TargetAddPosition, m_CurrentUp );
  }

  /// <summary>
  /// Position is set in the fixed step; FOV is set per frame here and skipped once
  /// m_bRaceAlmostOver is set.
  /// </summary>
  void LateUpdate()
  {
    if( m_Camera == null )
    {
      return;
    }

    //카메라 위치는 Fixed에서 처리 해 주고,
    //카메라 FOV는 LateUpdate에서 해 줍니다..
    if( m_bRaceAlmostOver == false )
    {
      SetCameraFov();
    }
	
	}

  void SetCameraFov()
  {
    float ToFov;

    // The FOV priority is dragon, then drift, then boost. This differs from the distance choice in
    // FixedUpdate, where boost outranks drift.
    if( m_OnDragon )
		{
			ToFov = m_FOVDragon;
		}
		else if ( m_OnDriftState )
		{
			ToFov = m_FOVDrift;
		}
		else if ( m_OnBoostState )
		{
			ToFov = m_FOVBoost;
		}
		else
		{
			ToFov = m_FOVDefault;
		}

		// Eases by deltaTime × 3, about 0.05 per frame at 60 FPS. The vehicle camera copies the
		// result.
		m_Camera.fieldOfView = Mathf.Lerp( m_PrevFOV, ToFov, Time.deltaTime * m_FOVLerpRatio );
		m_PrevFOV = m_Camera.fieldOfView;

    //Vehicle FOV Setting
    if( m_VehicleCamera != null )
    {
      m_VehicleCamera.fieldOfView = m_Camera.fieldOfView;
    }
  }

	/// <summary>
	/// Draws each axis of the direction from the given range, then defers to the two-argument
	/// overload.
	/// </summary>
	public void Shake( float InStrength , Vector3 InRandomOffsetMin , Vector3 InRandomOffsetMax )
	{
		Vector3 RandomOffset;
		
		RandomOffset = new Vector3();

		RandomOffset.x = Random.Range( InRandomOffsetMin.x, InRandomOffsetMax.x );
		RandomOffset.y = Random.Range( InRandomOffsetMin.y, InRandomOffsetMax.y );
		RandomOffset.z = Random.Range( InRandomOffsetMin.z, InRandomOffsetMax.z );

		Shake( InStrength , RandomOffset );
	}

	public void Shake( float InStrength, Vector3 InRandomOffset )
	{
		if( ZpUtility.GetActive( gameObject ) )
		{
			m_RandomOffset = InRandomOffset;
			// Only the direction of the offset is kept: its length becomes strength / 25. Example:
			// strength 5 gives 0.2. A shake already running is restarted. Nothing happens while
			// the object is inactive.
			m_RandomOffset = ( m_RandomOffset.normalized * InStrength ) / 25f;
			StopCoroutine( "CoroutineShake" );
			StartCoroutine( "CoroutineShake",  InStrength );
		}
	}

  /// <summary>
  /// 마무리 일 할당시에 진동 세게 하기 전에 적절한 호흡을 위해
  /// </summary>
  public IEnumerator CoroutineDelayedShake( float InStrength, float InDelay, Vector3 InRandomOffset )
  {
    yield return new WaitForSeconds( InDelay );
    Shake( InStrength, InRandomOffset );
  }
    
	/// <summary>
	/// Uses a random direction whose vertical part is drawn from a narrower range than the
	/// horizontal parts.
	/// </summary>
	public void Shake( float InStrength )
	{
		m_RandomOffset.x = Random.Range( -1.0f, 1.0f );
		m_RandomOffset.y = Random.Range( -0.25f, 0.25f );
		m_RandomOffset.z = Random.Range( -1.0f, 1.0f );

		m_RandomOffset = ( m_RandomOffset.normalized * InStrength ) / 25f;

		StopCoroutine( "CoroutineShake" );
		StartCoroutine( "CoroutineShake",  InStrength );
	}

    /// <summary>
    /// Clears the offset as well, because a stopped coroutine never reaches its own reset.
    /// </summary>
    public void StopShake()
    {
        StopCoroutine( "CoroutineShake" );
        m_TargetAddPosition = Vector3.zero;
    }

  /// <summary>
  /// Setting m_PrevPos makes the next follow step ease from this point rather than snap back.
  /// </summary>
  public void MoveToCamera( Vector3 InPos )
  {
    m_PrevPos = InPos;
    transform.position = InPos;
  }

  /// <summary>
  /// Hands off to the animated finish camera.
  /// </summary>
  public void ActiveFinishCamera()
  {
    camera.enabled        = false;
    m_FinishAnimation.enabled = true;
    m_FinishAnimation.Play();
    m_FinishCamera.enabled      = true;
  }

  /// <summary>
  /// Steps a spring built from the inspector constants every 0.02 s and scales the shake direction
  /// by its output. It ends after about m_MaxShakeTime seconds, then clears the offset.
  /// </summary>
  private IEnumerator CoroutineShake( float InStrength )
	{
		float AccumTime	= 0f;
		float DelTime	= 0.020f;
	                    		
		ZpUtility.Spring1D ASpring1D	= ZpUtility.Spring1D.Create( m_SpringK, m_DampingK, m_SpringVelocity, m_SpringPostionStart, m_SpringPositionTarget );

		while( true )
		{
			float CurrentPos	= ASpring1D.Update( DelTime );
			Vector3	Offset		= CurrentPos * m_RandomOffset;

			m_TargetAddPosition	= Offset;

			if ( CurrentPos == float.PositiveInfinity )
			{ break; }

			if ( AccumTime > m_MaxShakeTime ) 
			{ break; }

			AccumTime += DelTime;

			yield return new WaitForSeconds( DelTime );
		}

		m_TargetAddPosition = Vector3.zero;
	}
}
