/*
 * Runs the vehicle's timed effects as Unity coroutines that share the rigidbody, the transform and
 * a set of state flags. The effects cover slow-down zones, forced stops, drift and gauge boosts,
 * spring-driven flattening and restoring of the body's Y scale, resets with a blinking hide/show
 * phase, temporary collision ignoring, and timed item and gauge locks. Most effects are started
 * and stopped by string name, so a restart first stops any running copy of the same name.
 * Durations are mostly measured with Time.realtimeSinceStartup, so Time.timeScale does not stretch
 * them. CoroutineBodyStateCheck watches wheel contact and movement during play and starts
 * ForceReset, which runs CoroutineReset.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class ZpVehicleBase : MonoBehaviour {
  /// <summary>
  /// Never ends by itself, so it runs until something stops it from outside. Each fixed step it
  /// brakes only the forward component of the velocity, and only while that component is faster
  /// than m_CurrentMaxSpeedPerSecond. The braking is InDecreasePerHour converted to per-second
  /// units, times the real seconds since the last step.
  /// </summary>
  public IEnumerator CommandSlowDownZone(ZpTriggerSlowDown.Parameter InParam) {
    // Paused time is subtracted here and in every later reading, so a pause never shows up as one
    // large braking step.
    float LastTime = Time.realtimeSinceStartup - ZpGameGlobals.m_ScriptGM.GetPausedTime();
    m_OnSlowDownState = true;
    
    ZpVehicleNotify Noti = new ZpVehicleNotify();
		Noti.m_GameObject = gameObject;
		Noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.SLOWDOWN_ON);
		ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", Noti);
    
    // A turbo ratio above one weakens the braking. For example, a ratio of 2 turns 40 into 20.
    if(m_fTurboRatio > 1.0f) {
      InParam.InDecreasePerHour /= m_fTurboRatio;
    }
    
    // Stores the zone's percent for other code. This loop brakes by the per-hour amount only.
    m_CurrentMaxSpeedDecreaseZone = InParam.InDecreasePercent;
    
    while(true) {
      if(ZpGameGlobals.m_ScriptGM.IsPause()) {
        yield return new WaitForFixedUpdate();
      }
      // Real time is used, so the braking amount does not follow Time.timeScale; the time spent
      // paused is left out.
      float DeltaTime = Time.realtimeSinceStartup - ZpGameGlobals.m_ScriptGM.GetPausedTime() - LastTime;
        
      Vector3 VelocityForward = Vector3.Project(m_RigidBody.velocity, m_Transform.forward);
      float DotProduct = Vector3.Dot(m_RigidBody.velocity, m_Transform.forward);
      // A positive dot product means the car moves forward, so subtracting along forward slows it.
      // A negative one means it moves backward, so adding along forward slows it. In both cases
      // the forward speed shrinks toward the limit.
      if(DotProduct > 0.0f) {
        if(VelocityForward.magnitude > m_CurrentMaxSpeedPerSecond) {
          m_RigidBody.velocity = m_RigidBody.velocity - (m_Transform.forward * ZpUtility.ConvertKMPerHourToMetersPerSecond(InParam.InDecreasePerHour) * DeltaTime );
        }
      }
      else {
        if(VelocityForward.magnitude > m_CurrentMaxSpeedPerSecond) {
          m_RigidBody.velocity = m_RigidBody.velocity + (m_Transform.forward * ZpUtility.ConvertKMPerHourToMetersPerSecond(InParam.InDecreasePerHour) * DeltaTime );
        }
      }

      // Taken after braking, so the next DeltaTime covers a single step.
      LastTime = Time.realtimeSinceStartup - ZpGameGlobals.m_ScriptGM.GetPausedTime();
      yield return new WaitForFixedUpdate();
    }
  }

  /// <summary>
  /// The stop is by name, so it only halts a CommandStop that was started by string. It also
  /// restores throttle input and clears the stop flag, and CommandStop calls it on its own exit.
  /// </summary>
  public void CancelStop() {
    StopCoroutine("CommandStop");
    m_DisableThrottleInput = false;
    m_OnStopState = false;
  }
  
  /// <summary>
  /// For InDuration real seconds, each fixed step removes the whole forward velocity component and
  /// leaves sideways and vertical motion as they are. The duration check comes after the velocity
  /// change, so even a zero or negative duration gets one braking pass.
  /// </summary>
  public IEnumerator CommandStop(float InDuration) {
    float StartTime = Time.realtimeSinceStartup;
    m_DisableThrottleInput = true;
    m_OnStopState = true;
    while(true) {
      float ElapsedTime = Time.realtimeSinceStartup - StartTime;

      Vector3 VelocityForward = Vector3.Project(m_RigidBody.velocity, m_Transform.forward);
      // Velocity is written only on non-kinematic bodies.
      if (m_RigidBody.isKinematic == false)
      {
        m_RigidBody.velocity = m_RigidBody.velocity - VelocityForward;
      }
      if(ElapsedTime > InDuration) {
        break;
      }
      yield return new WaitForFixedUpdate();
    }
    CancelStop();
  }
  
  /// <summary>
  /// The Vector3 packs three inputs: x is the speed-up fraction, y is the gain in km/h, and z is
  /// the duration in real seconds.
  /// </summary>
  public IEnumerator CommandDriftSpeedUp(Vector3 InVector3) {
    float InSpeedUpPercent = InVector3.x;
    float InIncreasePerSecond = ZpUtility.ConvertKMPerHourToMetersPerSecond(InVector3.y);
    float InDuration = InVector3.z;
    
    float StartTime = Time.realtimeSinceStartup;
    float LastTime = Time.realtimeSinceStartup;
    // The cap is fixed at start as the current speed times (1 + fraction). For example, 20 m/s
    // with 0.3 gives a cap of 26 m/s.
    float MaxSpeed = (m_RigidBody.velocity.magnitude) + (m_RigidBody.velocity.magnitude * InSpeedUpPercent );
    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.DRIFT_SPEED_UP, m_GameObj);
    
    if(ZpGameGlobals.m_ScriptGM) {
      // DontRequireReceiver keeps SendMessage from erroring when nothing handles the message.
      ZpGameGlobals.m_ScriptGM.SendMessage("PlayBoosterInstant", SendMessageOptions.DontRequireReceiver);
    }
    
    while(true) {
      float ElapsedTime = Time.realtimeSinceStartup - StartTime;
      float DeltaTime = Time.realtimeSinceStartup - LastTime;
      if (m_RigidBody.isKinematic == false)
      {
        // Speed is added along the current direction only while speed is at or below
        // m_CurrentMaxSpeedPerSecond, and it is then clamped to the start-time cap. At zero
        // velocity the normalized vector is zero, so nothing is added.
        if(m_RigidBody.velocity.magnitude <= m_CurrentMaxSpeedPerSecond) {
          m_RigidBody.velocity = m_RigidBody.velocity + (m_RigidBody.velocity.normalized * InIncreasePerSecond * DeltaTime);
          if(m_RigidBody.velocity.magnitude > MaxSpeed) {
            m_RigidBody.velocity = m_RigidBody.velocity.normalized * MaxSpeed;
          }
        }
      }
      LastTime = Time.realtimeSinceStartup;
      
      if(ElapsedTime > InDuration) {
        break;
      }
      // Steps are spaced by m_ConstSpeedDownOnAutoSteer in scaled time, and DeltaTime above
      // measures the real gap.
      yield return new WaitForSeconds(m_ConstSpeedDownOnAutoSteer);
    }
  }

  /// <summary>
  /// Two watchdogs run while the game state is ON_GAME. The first catches a car resting on only
  /// some of its wheels with unchanged counts. The second catches a car that moved less than 1.5
  /// units over a 5-second window. Either one starts ForceReset.
  /// </summary>
  IEnumerator CoroutineBodyStateCheck()
  {
    float ADurationErrorWheel = 0;
    float ADurationErrorPosition = 0;
    int NumOfGroundedFrontPREV = 0;
    int NumOfGroundedRearPREV = 0;
    // The MaxValue sentinel makes the first distance check overflow to infinity, so it never
    // triggers a reset.
    Vector3 APositionPREV = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);

    yield return new WaitForEndOfFrame();

    while(true)
    {
      if(ZpGameGlobals.m_ScriptGM.IsGameState(ZpGameMaster.GameState.ON_GAME))
      {
        int AGroundedSum = m_NumOfGroundedFront + m_NumOfGroundedRear;
        // The condition needs some wheels grounded but not all, with both counts equal to those of
        // the previous frame.
        bool ConditionWheelProblem = AGroundedSum > 0 &&
                                     AGroundedSum != (m_ArrayFWheel.Length + m_ArrayRWheel.Length) &&
                                     NumOfGroundedFrontPREV == m_NumOfGroundedFront &&
                                     NumOfGroundedRearPREV == m_NumOfGroundedRear;
        if(ConditionWheelProblem && !m_OnItemEffectDragonRush)
        {
          // The accumulator is not cleared when the condition fails, so it sums every matching
          // frame, not only consecutive ones.
          ADurationErrorWheel += Time.deltaTime;
          if(ADurationErrorWheel > 5.0f)
          {
            ADurationErrorWheel = 0;
            if(m_iCurrentTrackID != 80400009) // nolli_semetery에서는 끼어도 리셋이 되지 않게 처리
            {
              // 자석핀이 발동된 상태라면 스틱 상태에 머물러도 미션처리를 하지 않는 조건을 뒀음. (자석핀 사용 조건)
              if(!m_bOnStickArea)
              {
                StartCoroutine("ForceReset");
              }
            }
          }
        }
        // Updated every frame, so the "unchanged" test always compares against the frame before.
        NumOfGroundedFrontPREV = m_NumOfGroundedFront;
        NumOfGroundedRearPREV = m_NumOfGroundedRear;

        ADurationErrorPosition += Time.deltaTime;
        // Slow-down or stop states re-arm the sentinel, so the next 5-second check cannot reset a
        // car that was meant to be slow.
        if(m_OnSlowDownState || m_OnStopState)
        {
          APositionPREV = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        }
        if(ADurationErrorPosition > 5.0f)
        {
          float ASqrLength = Vector3.SqrMagnitude(APositionPREV - m_Transform.position);
          APositionPREV = m_Transform.position;
          ADurationErrorPosition = 0;
          // The comparison uses squared distances. For example, moving 1.2 units gives 1.44, which
          // is below 2.25 and triggers a reset.
          if(ASqrLength < 1.5f * 1.5f)
          {
            StartCoroutine("ForceReset");
          }
        }
      }
      yield return new WaitForEndOfFrame();
    }
  }

  /// <summary>
  /// If no wheel touches the ground for longer than m_ConstSkidMarkIntencityMax seconds in total,
  /// the car is lifted 0.5 units along its own up axis and the timer restarts. Any grounded wheel
  /// clears the timer.
  /// </summary>
  IEnumerator CoroutineWheelCheckREMOTE()
  {
    float ATimeAccumulate = 0;

    while (true)
    {
      int AGroundedSum = m_NumOfGroundedFront + m_NumOfGroundedRear;

      if (AGroundedSum == 0)
        ATimeAccumulate += Time.deltaTime;
      else
        ATimeAccumulate = 0;

      if (ATimeAccumulate > m_ConstSkidMarkIntencityMax)
      {
        m_Transform.position += m_Transform.up * 0.5f;
        ATimeAccumulate = 0;
      }

      yield return new WaitForEndOfFrame();
    }
  }

  /// <summary>
  /// Restarting by name means a new hit replaces a running hammer effect instead of stacking with
  /// it.
  /// </summary>
  public void SetVehicleFlatten(float InDuration)
  {
    StopCoroutine("CoroutineHammerEffect");
    StartCoroutine("CoroutineHammerEffect", InDuration);
  }

  public void SetVehicleFlatten(ZpTriggerRock InRock)
  {
    StopCoroutine("CoroutineRockEffect");
    StartCoroutine("CoroutineRockEffect", InRock);
  }

  /// <summary>
  /// Stops the hammer, flatten and restore coroutines, then snaps the main root and the avatar
  /// root's first child back to unit scale. CoroutineRockEffect is not stopped here.
  /// </summary>
  public void StopVehicleFlatten()
  {
    StopCoroutine("CoroutineHammerEffect");
    StopCoroutine("CoroutineFlatten");
    StopCoroutine("CoroutineRestore");
    
    Transform AMainRoot = m_MainRoot;
    Vector3 ALocalScale = AMainRoot.localScale;
    ALocalScale.x = 1.0f;
    ALocalScale.y = 1.0f;
    ALocalScale.z = 1.0f;
    AMainRoot.localScale = ALocalScale;

    Transform AAvatar = null;
    if (m_ObjectAvatarRoot.transform.childCount > 0)
    {
      AAvatar = m_ObjectAvatarRoot.transform.GetChild(0);
    }
    if (AAvatar)
    {
      AAvatar.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
  }

  /// <summary>
  /// Only one spring should drive scale.y, so any running restore or flatten is stopped first. The
  /// flatten then runs for InDuration real seconds, after which the restore spring takes over.
  /// </summary>
  public IEnumerator CoroutineHammerEffect(float InDuration)
  {
    StopCoroutine("CoroutineRestore");
    StopCoroutine("CoroutineFlatten");

    // FlattenParam is a struct filled field by field. The hammer's values come from static fields
    // on ZpItemHammer.
    FlattenParam Param;
    Param.SpringK = ZpItemHammer.m_FlatternSpringK;
    Param.DampingK = ZpItemHammer.m_FlatternSpringDamp;
    Param.FlattenScale = ZpItemHammer.m_FlatternScale;
    StartCoroutine("CoroutineFlatten", Param);

    float StartTime = Time.realtimeSinceStartup;
    while (true)
    {
      if (Time.realtimeSinceStartup - StartTime > InDuration)
      {
        StopCoroutine("CoroutineFlatten");
        break;
      }
      yield return new WaitForSeconds(m_ConstSpeedDownOnAutoSteer);
    }

    StopCoroutine("CoroutineRestore");
    StartCoroutine("CoroutineRestore", Param);
  }

  /// <summary>
  /// Follows the same order as the hammer effect, but takes the spring values and the duration
  /// (m_FlattenTime) from the rock that was hit.
  /// </summary>
  public IEnumerator CoroutineRockEffect(ZpTriggerRock InRock)
  {
    StopCoroutine("CoroutineRestore");
    StopCoroutine("CoroutineFlatten");

    FlattenParam Param;
    Param.SpringK = InRock.m_FlatternSpringK;
    Param.DampingK = InRock.m_FlatternSpringDamp;
    Param.FlattenScale = InRock.m_FlatternScale;
    StartCoroutine("CoroutineFlatten", Param);

    float StartTime = Time.realtimeSinceStartup;
    while (true)
    {
      if (Time.realtimeSinceStartup - StartTime > InRock.m_FlattenTime)
      {
        StopCoroutine("CoroutineFlatten");
        break;
      }
      yield return new WaitForSeconds(m_ConstSpeedDownOnAutoSteer);
    }

    StopCoroutine("CoroutineRestore");
    StartCoroutine("CoroutineRestore", Param);
  }

  /// <summary>
  /// Integrates a damped spring, with acceleration -K(x-P) - M·v, starting at x=1. Velocity is
  /// updated first and position then uses the new velocity. For example, with K=100, M=10, P=0.5
  /// and dt=0.02, the first step gives D=-50, V=-1 and x=0.98.
  /// </summary>
  IEnumerator CoroutineFlatten(FlattenParam InParam)
  {
    Transform ALocalPoint = m_MainRoot;
    float K = InParam.SpringK;
    float M = InParam.DampingK;
    float P = InParam.FlattenScale;
    float V = 0;
    float LocalFixedDeltaTime = m_ConstSpeedDownOnAutoSteer;
    float PositionCur = 1.0f;
    float PositionPre = PositionCur;

    while (true)
    {
      float D = (PositionCur - P) * -K - V * M;
      V += D * LocalFixedDeltaTime;
      PositionCur += V * LocalFixedDeltaTime;

      // It stops once both the step size and the distance to the target are under 0.01. The value
      // from the breaking step is not applied, so scale.y ends close to P but not exactly on it.
      if (Mathf.Abs(PositionPre - PositionCur) < 0.01f && Mathf.Abs(P - PositionCur) < 0.01f)
        break;

      Vector3 ALocalScale = ALocalPoint.localScale;
      ALocalScale.y = PositionCur;
      ALocalPoint.localScale = ALocalScale;
      PositionPre = PositionCur;
      yield return new WaitForSeconds(LocalFixedDeltaTime);
    }
  }

  /// <summary>
  /// The same spring pulls toward 1, from a fixed start of 0.5. For example, with K=100, M=10 and
  /// dt=0.02, the first step gives D=50, V=1 and x=0.52.
  /// </summary>
  IEnumerator CoroutineRestore(FlattenParam InParam)
  {
    Transform ALocalPoint = m_MainRoot;
    float K = InParam.SpringK;
    float M = InParam.DampingK;
    float P = 1.0f;
    float V = 0;
    float LocalFixedDeltaTime = m_ConstSpeedDownOnAutoSteer;
    // The start is 0.5 whatever FlattenScale was, so a different flatten target makes scale.y jump
    // to 0.5 on the first step.
    float PositionCur = 0.5f;
    float PositionPre = PositionCur;

    while (true)
    {
      float D = (PositionCur - P) * -K - V * M;
      V += D * LocalFixedDeltaTime;
      PositionCur += V * LocalFixedDeltaTime;

      Vector3 ALocalScale = ALocalPoint.localScale;
      ALocalScale.y = PositionCur;
      ALocalPoint.localScale = ALocalScale;

      if (Mathf.Abs(PositionPre - PositionCur) < 0.01f && Mathf.Abs(P - PositionCur) < 0.01f)
        break;
      PositionPre = PositionCur;

      yield return new WaitForSeconds(LocalFixedDeltaTime);
    }

    // After convergence, all three axes are forced to exactly 1, along with the avatar's first
    // child.
    Vector3 ALocalScaleA = ALocalPoint.localScale;
    ALocalScaleA.x = 1.0f;
    ALocalScaleA.y = 1.0f;
    ALocalScaleA.z = 1.0f;
    ALocalPoint.localScale = ALocalScaleA;

    Transform AAvatar = null;
    if (m_ObjectAvatarRoot.transform.childCount > 0)
    {
      AAvatar = m_ObjectAvatarRoot.transform.GetChild(0);
    }
    if (AAvatar)
    {
      AAvatar.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
  }

  public void StartTimeBombReset(float InDelayTime)
  {
    StopCoroutine("TimeBombReset");
    StartCoroutine("TimeBombReset", InDelayTime);
  }

  /// <summary>
  /// Stops the car, calls CancelAllDriveCoroutine and ResetVehicle, then blinks it for InDelayTime
  /// real seconds before moving it to the track's current reset point.
  /// </summary>
  IEnumerator TimeBombReset(float InDelayTime)
  {
    m_RigidBody.velocity = Vector3.zero;
    m_RigidBody.angularVelocity = Vector3.zero;
    
    if(ZpGameGlobals.m_ScriptSC)
    {
      ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.RESET);
    }

    CancelAllDriveCoroutine();
    ResetVehicle();
    m_OnResetState = true;
    // The fade lasts 10% longer than the delay. For example, a delay of 2 gives a fade of 2.2.
    ZpNotificationCenter.instance.PostNotification("DISPLAYRESETFADEIN", InDelayTime * 1.1f);

    yield return new WaitForEndOfFrame();
    ActiveSideBreak(true);
    float StartTime = Time.realtimeSinceStartup;
    while (true)
    {
      HideVehicle();
      yield return new WaitForSeconds(0.2f);
      ShowVehicle();
      // Each exit check comes after ShowVehicle, so the car is always visible when the loop ends.
      if (Time.realtimeSinceStartup - StartTime > InDelayTime)
        break;
      
      yield return new WaitForSeconds(0.3f);

      if (Time.realtimeSinceStartup - StartTime > InDelayTime)
        break;
    }

    Quaternion TargetRotation;
    m_Transform.position = ZpGameGlobals.m_ScriptTrackM.GetCurrentResetPoint(gameObject, out TargetRotation);
    m_Transform.rotation = TargetRotation;

    ActiveSideBreak(false);
    m_OnResetState = false;
    ShowVehicle();
  }

  protected void FireGaugeBooster()
  {
    StopCoroutine("CoroutineActivateGaugeBooster");
    StartCoroutine("CoroutineActivateGaugeBooster");
  }
  /// <summary>
  /// Gauge levels 1 to 3 each pick a duration, a speed and the amount subtracted from
  /// m_DriftGaugeAccum. Any other level ends early, after the BOOST_START notification and
  /// CancelSpeedUp have already run.
  /// </summary>
  IEnumerator CoroutineActivateGaugeBooster()
  {

    ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.BOOST_START, m_GameObj );
    CancelSpeedUp(true);
    float SpeedIncrease = 0;

    bool bCareerMode = IsVehicleLocal() && ZpCareerManager.IsCareerModeGame() == true;
    if(bCareerMode == true)
    {
      ZpSingleton<ZpCareerManager>.instance.ShowCareerModeConditionGuide(false, ZpSingleton<ZpCareerManager>.instance.GetCareerConditionTypeList_NitroBooster());
    }

    float BoostDuration;
    if (m_DriftGaugeLevel == 1)
    {
      BoostDuration = m_DriftGaugeBoostDuration1L;
      SpeedIncrease = m_DriftGaugeBoostSpeed1L;
      m_DriftGaugeAccum -= m_DriftGaugeLimit0_1;

      if(bCareerMode == true)
        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.FIRST_NITRO_USE_COUNT, null, false);
    }
    else if (m_DriftGaugeLevel == 2)
    {
      BoostDuration = m_DriftGaugeBoostDuration2L;
      SpeedIncrease = m_DriftGaugeBoostSpeed2L;
      m_DriftGaugeAccum -= m_DriftGaugeLimit1_2;
      
      if(bCareerMode == true)
        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.SECOND_NITRO_USE_COUNT, null, false);
    }
    else if (m_DriftGaugeLevel == 3)
    {
      BoostDuration = m_DriftGaugeBoostDuration3L;
      SpeedIncrease = m_DriftGaugeBoostSpeed3L;
      m_DriftGaugeAccum -= m_DriftGaugeLimit2_3;
      
      if(bCareerMode == true)
        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.THIRD_NITRO_USE_COUNT, null, false);
    }
    else
    {
      SpeedIncrease = 0;
      yield break;
    }

    SpeedIncrease += m_fLimitlessBoosterBonus;
    // The skill adds max times ratio to the duration. For example, a max of 1 s at a ratio of 0.5
    // adds 0.5 s.
    BoostDuration += m_SkillBoosterDurationAddMAX * m_SkillBoosterDurationAddRatio;
    // Both the speed and m_ConstBoostSpeedUpRatio are converted from km/h before CommandSpeedUp
    // receives them.
    ZpTriggerSpeedUp.Parameter Param = ZpTriggerSpeedUp.CreateSpeedUpParameter(ZpUtility.ConvertKMPerHourToMetersPerSecond(SpeedIncrease),
                                                                               ZpUtility.ConvertKMPerHourToMetersPerSecond(m_ConstBoostSpeedUpRatio),
                                                                               BoostDuration,
                                                                               Vector3.zero,
                                                                               BOOST.GAUGE,
                                                                               m_DriftGaugeLevel);
    // Saved after the accumulator deduction but before CalcDriftGaugeLevel runs.
    m_DriftGaugeAcitvatLevel = m_DriftGaugeLevel;
    CancelSpeedUp(true);
    StartCoroutine("CommandSpeedUp", Param);

    CalcDriftGaugeLevel();

    // Only the local vehicle updates the gauge GUI.
    if (IsVehicleLocal())
    {
      ZpEventListener.Broadcast("EVENT_GUI_DRIFT_GAUGE", m_DriftGaugeAccum);
      ZpEventListener.Broadcast("EVENT_GUI_DRIFT_GAUGE_TEMP", m_DriftGaugeAccum, true);
    }
  }
  /// <summary>
  /// The boost duration is the startup duration times InBoostRatio, passed through the START_MASTER
  /// part property. InSpeedupRatio goes to the parameter unconverted.
  /// </summary>
  IEnumerator CoroutineStartBooster(float InBoostRatio, float InSpeedupRatio)
  {
    CancelSpeedUp(true);

    float Duration = m_BoostStartupDuration * InBoostRatio;
    Duration = SetSpeedPartsProperty(PARTS_FUNC.START_MASTER, Duration);

    ZpTriggerSpeedUp.Parameter Param = ZpTriggerSpeedUp.CreateSpeedUpParameter(
                                                        ZpUtility.ConvertKMPerHourToMetersPerSecond( m_BoostStartupSpeedupKPH + m_fStartBoosterSpeedUpBonus ),
                                                        InSpeedupRatio,
                                                        Duration,
                                                        Vector3.zero,
                                                        BOOST.START);

    float StartTime = Time.realtimeSinceStartup;
    StartCoroutine("CommandSpeedUp", Param);

    yield return new WaitForSeconds(0.01f);

    while (true)
    {
      // The wait uses m_BoostStartupDuration without InBoostRatio. The loop only waits and changes
      // nothing.
      if (Time.realtimeSinceStartup - StartTime > m_BoostStartupDuration)
        break;
      yield return new WaitForSeconds(m_ConstSpeedDownOnAutoSteer);
    }
  }

  /// <summary>
  /// Wraps CoroutineReset(false) so it can be started by string name.
  /// </summary>
  IEnumerator ForceReset()
  {
    StartCoroutine("CoroutineReset", false);
    yield break;
  }

  /// <summary>
  /// Teleports first and then waits m_ResetBlinkTimeForce real seconds with the side brake on. This
  /// loop never hides the car, but it is shown at the end.
  /// </summary>
  IEnumerator ForceResetAI()
  {
    Quaternion TargetRotation;
    m_Transform.position = ZpGameGlobals.m_ScriptTrackM.GetCurrentResetPoint(gameObject, out TargetRotation);
    m_Transform.rotation = TargetRotation;

    m_RigidBody.velocity = Vector3.zero;
    m_RigidBody.angularVelocity = Vector3.zero;

    CancelAllDriveCoroutine();
    ResetVehicle();
    m_OnResetState = true;

    yield return new WaitForEndOfFrame();
    ActiveSideBreak(true);
    float StartTime = Time.realtimeSinceStartup;
    while (true)
    {
      yield return new WaitForSeconds(0.2f);
      yield return new WaitForEndOfFrame();
      if (Time.realtimeSinceStartup - StartTime > m_ResetBlinkTimeForce)
        break;
      
      yield return new WaitForSeconds(0.3f);

      yield return new WaitForEndOfFrame();
      if (Time.realtimeSinceStartup - StartTime > m_ResetBlinkTimeForce)
        break;
    }

    ActiveSideBreak(false);
    m_OnResetState = false;
    ShowVehicle();
  }

  /// <summary>
  /// Skipped once the goal is reached. Physics is off while the car is moved, and only the local
  /// car plays sound, freezes the camera and fades.
  /// </summary>
  IEnumerator CoroutineReset(bool InReverse)
  {
    if (IsGoal())
      yield break;

    if (rigidbody.isKinematic == false)
    {
      rigidbody.velocity        = Vector3.zero;
      rigidbody.angularVelocity = Vector3.zero;
    }
    EnablePhysics(false);

    if (IsLocalSimulate())
    {
      ZpEventListener.Broadcast("OnReset");
    }
    float StartTime = Time.realtimeSinceStartup;

    m_OnResetState = true;

    yield return new WaitForEndOfFrame();

    if (IsVehicleLocal())
    {
      if(ZpGameGlobals.m_ScriptSC)
      {
        ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.RESET);
      }

      ZpGameGlobals.m_ScriptCamera.m_IsUpdate = false;
      ZpNotificationCenter.instance.PostNotification("DISPLAYRESETFADEIN", m_ResetPlaneTime * 1.1f);
      if (ZpGameGlobals.m_ScriptSC)
      {
        ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ClassSound, SOUND_FX.BOY_RESET);
        ZpGameGlobals.m_ScriptSC.PauseEngineSound(true);
      }
      yield return new WaitForSeconds(0.8f);
    }

    Quaternion RotationSpawn;
    Vector3 PointSpawn = ZpGameGlobals.m_ScriptTrackM.GetCurrentResetPoint(gameObject, out RotationSpawn);
    transform.position = new Vector3(PointSpawn.x, PointSpawn.y, PointSpawn.z);
    transform.rotation = RotationSpawn;

    while (true)
    {
      float ElapsedTime = Time.realtimeSinceStartup - StartTime;
      // StartTime is taken before the 0.8 s wait, so that wait counts toward m_ResetPlaneTime. If
      // m_ResetPlaneTime is shorter, this loop exits at once.
      if (ElapsedTime > m_ResetPlaneTime)
        break;

      yield return new WaitForSeconds(0.01f);
    }

    EnablePhysics(true);
    ResetVehicle();
    m_RigidBody.velocity = Vector3.zero;
    m_RigidBody.angularVelocity = Vector3.zero;

    yield return new WaitForEndOfFrame();

    m_OnResetState = false;

    ZpGameGlobals.m_ScriptCamera.m_IsUpdate = true;

    // 아래에서 m_ResetBlinkTime 시간동안 투명효과 애니메이션 중에, 리셋된 속도로 움직일 수 있도록 추가.
    StartTime = Time.realtimeSinceStartup;
    m_RigidBody.velocity = Vector3.zero;
    m_RigidBody.angularVelocity = Vector3.zero;
    // The car leaves the reset point already moving forward at m_ResetVehicleSpeed, even while it
    // blinks.
    m_RigidBody.velocity = m_Transform.forward * ZpUtility.ConvertKMPerHourToMetersPerSecond( m_ResetVehicleSpeed );

    if(ZpGameGlobals.m_ScriptSC && IsVehicleLocal())
    {
      ZpGameGlobals.m_ScriptSC.PauseEngineSound(false);
    }
    
	StartIgnoreCollision(this, m_ResetBlinkTime);
    // Yielding on the nested coroutine holds this one until the blinking ends, and only then are
    // collisions restored.
    yield return StartCoroutine("CoroutineHideShowVehicle", StartTime);
	StopIgnoreCollision(this);
  }

  /// <summary>
  /// Each cycle hides the car for 0.2 s plus a frame, shows it, checks the time, then stays visible
  /// 0.3 s and checks again. The car is therefore always shown on exit, after roughly 0.5 s per
  /// cycle.
  /// </summary>
  IEnumerator CoroutineHideShowVehicle(float _fStartTime)
  {
    while (true)
    {
      yield return new WaitForEndOfFrame();

      HideVehicle();
      yield return new WaitForSeconds(0.2f);
      yield return new WaitForEndOfFrame();
      ShowVehicle();

      if (Time.realtimeSinceStartup - _fStartTime > m_ResetBlinkTime)
        break;

      yield return new WaitForSeconds(0.3f);

      if (Time.realtimeSinceStartup - _fStartTime > m_ResetBlinkTime)
        break;
    }
  }

  /// <summary>
  /// Blinks without a reset. The IgnoreCollision coroutine restores collisions itself once its
  /// duration ends.
  /// </summary>
  public void PlayVehicleHideShow()
  {
	  float fStartTime = Time.realtimeSinceStartup;
	  StartIgnoreCollision(this, m_ResetBlinkTime);
	  StartCoroutine("CoroutineHideShowVehicle", fStartTime);
  }

  /// <summary>
  /// Keeps the item ban for InDuration real seconds, checked at each frame end. A zero duration
  /// still lasts one frame.
  /// </summary>
  IEnumerator CoroutinePreventItemUse(float InDuration)
  {
    m_OnProhibitItemUse = true;
    float StartTime = Time.realtimeSinceStartup;
    while (true)
    {
      if (Time.realtimeSinceStartup - StartTime > InDuration)
      {
        break;
      }
      yield return new WaitForEndOfFrame();
    }
    m_OnProhibitItemUse = false;
  }

  /// <summary>
  /// Works like the item ban, but holds the gauge flag.
  /// </summary>
  IEnumerator CoroutineHoldGauge(float InDuration)
  {
    m_OnHoldGauge = true;
    float HoldStartTime = Time.realtimeSinceStartup;
    while (true)
    {
      if (Time.realtimeSinceStartup - HoldStartTime > InDuration)
      {
        break;
      }
      yield return new WaitForEndOfFrame();
    }
    m_OnHoldGauge = false;
  }

  void ItemDetermined(int ItemNum)
  {
    ZpItemBase ItemBase = GetRaceItemNum(ItemNum);
	// Only items with a positive clear time are scheduled for removal.
	if (ItemBase != null && ItemBase.m_ItemClearTime > 0.0f)
	{
		StartCoroutine(CoroutineItemClear(ItemBase, ItemNum));
	}
  }

  protected IEnumerator CoroutineItemClear(ZpItemBase InItem, int ItemNum)
  {
    yield return new WaitForSeconds(InItem.m_ItemClearTime);

	ZpItemBase DelayItemBase = GetRaceItemNum(ItemNum);
	// The slot is cleared only if it still holds an item of the same base type, so a slot refilled
	// with another type is kept.
	if (DelayItemBase && DelayItemBase.m_BaseType == InItem.m_BaseType)
	{
		RacingItemClearNum(ItemNum);
	}
  }

  void ItemSlowEffectClear(float InDelayTime)
  {
    StopCoroutine("CoroutineItemSlowEffectClear");
    StartCoroutine("CoroutineItemSlowEffectClear", InDelayTime);
  }

  IEnumerator CoroutineItemSlowEffectClear(float InDelayTime)
  {
    // WaitForSeconds uses scaled time, and the delay is 1.1 times the input.
    yield return new WaitForSeconds(InDelayTime * 1.1f);
    
    if(IsVehicleLocal()) {
      ZpEventListener.Broadcast("EVENT_CONSUME_ITEM_APPLY", ZpConsumeItems.TYPE.INSTANT_BOOST);
    }
  }

  /// <summary>
  /// After m_ReverseResetTime scaled seconds, restarts CoroutineReset with true and clears both
  /// reverse flags.
  /// </summary>
  IEnumerator CoroutineReverseReset()
  {
    yield return new WaitForSeconds(m_ReverseResetTime);
    gameObject.rigidbody.velocity = Vector3.zero;
    gameObject.rigidbody.angularVelocity = Vector3.zero;
    StopCoroutine("CoroutineReset");
    StartCoroutine("CoroutineReset", true);
    m_OnReverseDirve = false;
    m_ReversedDrive = false;
  }

  /// <summary>
  /// The restart stops any earlier ignore, and the new coroutine re-applies ignoring at once.
  /// </summary>
  public void StartIgnoreCollision(ZpVehicleBase InTarget, float InDuration)
  {
    StopCoroutine("IgnoreCollision");
    StartCoroutine("IgnoreCollision", new ZpParameter(InTarget, InDuration) );
  }
  
  /// <summary>
  /// Re-enables collisions between the target and every other vehicle in m_dicVehicles. Destroyed
  /// entries fail the Unity bool test and are skipped.
  /// </summary>
  public void StopIgnoreCollision(ZpVehicleBase InTarget)
  {
    StopCoroutine("IgnoreCollision");
    foreach(ZpVehicleBase AVehicle in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values)
    {
      if(AVehicle && AVehicle != InTarget) 
      {
	      Physics.IgnoreCollision(AVehicle.m_ColliderBody, InTarget.m_ColliderBody, false);
      }
   }
  }

  IEnumerator IgnoreCollision(ZpParameter _param)
  {
    // The parameter must hold the target vehicle first and the duration second. Otherwise nothing
    // is ignored.
    if(_param == null || _param.Length() < 2) {
      yield break;
    }
  
    ZpVehicleBase TargetVehicle = _param[0] as ZpVehicleBase;
    if(TargetVehicle == null) {
      yield break;
    }

    float fDuration = (float) _param[1];

    foreach(ZpVehicleBase AVehicle in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values)
    {
      if(AVehicle && AVehicle != TargetVehicle) 
      {
	      Physics.IgnoreCollision(AVehicle.m_ColliderBody, TargetVehicle.m_ColliderBody, true);
      }
    }
    
    // This timer uses scaled time, unlike the real-time blink checks.
    yield return new WaitForSeconds(fDuration);
    
    foreach(ZpVehicleBase AVehicle in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values)
    {
      if(AVehicle && AVehicle != TargetVehicle) 
      {
	      Physics.IgnoreCollision(AVehicle.m_ColliderBody, TargetVehicle.m_ColliderBody, false);
      }
    }
  }

  /// <summary>
  /// With a PlayerM, three mastery values are derived through SetSpeedPartsProperty from base
  /// values of slipstream duration, 1.0 and 0. Without one, only gauge mastery is set, to 1 plus
  /// the GAUGE_MASTER parts value. Both branches need m_PartFunction.
  /// </summary>
  public void InitMastery()
  {
      if(ZpGlobals.PlayerM != null)
      {
        if(m_PartFunction != null)
        {
          m_SlipStreamDurationMastery = SetSpeedPartsProperty(PARTS_FUNC.SLIPSTREAM_MASTER, m_SlipStreamDuration);
          m_DriftGaugeMastery = SetSpeedPartsProperty(PARTS_FUNC.GAUGE_MASTER, 1.0f);
          m_DriftGaugeIncreaseMastery = SetSpeedPartsProperty(PARTS_FUNC.CHARGE_MASTER, 0);
        }
      }
      else
      {
        if(m_PartFunction != null)
        {
          m_DriftGaugeMastery = 1.0f + m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.GAUGE_MASTER, 0.01f);
        }
      }
  }
}
