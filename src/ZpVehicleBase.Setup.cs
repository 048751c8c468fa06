/*
 * Builds and configures a racing vehicle component. SetupStructure finds or creates the scene
 * nodes, rigidbody and collider the vehicle needs. Start then derives speed limits and drift and
 * suspension values, spawns effects and registers the vehicle with the track manager. Start reads
 * m_CenterOfMass and m_RigidBody, which SetupStructure fills, and it turns gravity off after
 * SetupStructure turned it on, so the order of the two calls decides the final physics state. Item
 * tuning from a CSV pool goes into static fields of the item classes, and equipped parts supply
 * bonus ratios through ApplyPassivePartsFunction.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public partial class ZpVehicleBase : MonoBehaviour
{
	/// <summary>
	/// Runs the per-vehicle initialisation in a fixed order: the gauge, body and suspension
	/// defaults come first, then wheels and references, then the speed caps, effects and the
	/// mastery, item and physics subsystems. The speed caps must be final before they are copied
	/// into the current and per-second values further down.
	/// </summary>
	public virtual void Start ()
    {
        //  Initialize : Vehicle 추가 드리프트 게이지
        m_DriftGaugeFullDistance += m_DriftGaugeExDistance;

        // Only the locally controlled vehicle tells listeners to resize the drift gauge, so remote
        // vehicles change no shared UI.
        if (IsVehicleLocal())
        {
            ZpEventListener.Broadcast("OnResizeDriftGauge", m_DriftGaugeExDistance);
		}

        //  Initialize : Body 기울기 관련
        m_BodyGraphicDefaultAngle = m_IsBike ? m_ConstDriftAngleBike : m_ConstDriftAngleVehicle;

        //  Default Suspention Range
        m_NumOfGroundedFrontCheck = m_IsBike ? 0 : 1;
        // Sets the front and rear suspension ranges to 0.1 for bikes and for cars alike.
        m_SuspentionRangeFront = m_IsBike ? 0.1f : 0.1f;
        m_SuspentionRangeRear = m_IsBike ? 0.1f : 0.1f;

        //  Setup wheels
        SetupWheels();
        // Must run after SetupWheels, because it reads m_WheelGraphic from every front and rear
        // wheel entry.
        RefreshWheelData();
        
        //  펜더 Ref set
        GameObject KeyRoot = ZpUtility.FindGameObjectByNameRecursive(gameObject, m_NameBodyRoot);
        // Both fender lookups search under the body root node found just above, not under the
        // whole vehicle.
        Fender_FL = ZpUtility.FindGameObjectByNameRecursive(KeyRoot, "Fender_FL");
        Fender_FR = ZpUtility.FindGameObjectByNameRecursive(KeyRoot, "Fender_FR");
        
        //  Add trackM
        ZpGameGlobals.m_ScriptTrackM.AddMovingTarget(gameObject);

        // Rigidbody COM 설정
        if (m_CenterOfMass != null)
        {
            // The centre of mass is taken from the local position of the m_CenterOfMass node,
            // which SetupStructure creates. This replaces the fixed offset SetupStructure wrote
            // into the rigidbody.
            m_RigidBody.centerOfMass = m_CenterOfMass.localPosition;
        }

		//  자동 핸들링에 속도 감소 적용 

		if (IsVehicleLocal() && ZpSingleton<ZpSettingManager>.instance.AUTO_STEER == Setting.ON) {
            // With auto steer on, the local vehicle loses a fixed share of its top speed. A
            // default of 200 km/h and a ratio of 0.1 gives 200 - 20 = 180.
            m_MaxSpeedPerHourDefault -= m_MaxSpeedPerHourDefault * m_ConstSpeedDownOnAutoSteer;
		}
        //  물리엔진 감속에 따른 최대 스피드 보정 
        if (PlayerPrefs.GetInt("_USE_DYNAMIC_PHYSICS_", 0) == 1)
        {
            // With the dynamic physics preference set to 1, the cap grows by the same ratio of its
            // current value. Continuing the example above, 180 becomes 180 + 18 = 198.
            m_MaxSpeedPerHourDefault += m_MaxSpeedPerHourDefault * m_ConstSpeedDownOnAutoSteer;
        }

        // All current caps are copied from the adjusted default, so both speed adjustments above
        // must be finished before this line.
        m_CurrentMaxSpeedPerHour    = m_MaxSpeedPerHourDefault;
        // Converts the km/h cap into the m/s value used per physics step, so 180 km/h becomes 50
        // m/s.
        m_CurrentMaxSpeedPerSecond  = ZpUtility.ConvertKMPerHourToMetersPerSecond(m_CurrentMaxSpeedPerHour);
        m_MaxBackwardSpeedPerSecond = ZpUtility.ConvertKMPerHourToMetersPerSecond(m_MaxBackwardSpeedPerHour);

        // The decreasing cap starts equal to the full default cap.
        m_CurrentMaxSpeedDecrease = m_MaxSpeedPerHourDefault;

        // Seeds the previous velocity so the first comparison against it uses the real starting
        // velocity rather than zero.
        m_PrevVelocity = rigidbody.velocity;

        // Raises or lowers Unity's angular velocity limit for this body to the vehicle's own
        // value.
        m_RigidBody.maxAngularVelocity = m_MaxAngularVelocity;

        // Clears any pending impulse move or rotate requests left from before.
        m_MoveWithImpulse = null;
        m_RotateWithImpulse = null;

        //  Instanciate VFX
        if (IsVehicleLocal() && ZpSingleton<ZpSettingManager>.instance.LOWSPEC == Setting.OFF)
        {
            // Drift effects are spawned only for the local vehicle when low spec is off. In every
            // other case these two fields are not assigned here.
            m_DriftEffectLeft = ZpFactory.InstanciateDriftEffect().GetComponent<ZpDriftEffect>();
            m_DriftEffectLeft2 = ZpFactory.InstanciateDriftEffect().GetComponent<ZpDriftEffect>();
        }

        //  Hop Speed
        m_DriftDeltaStiffness = m_ConstDefaultStiffness - m_DriftStiffness;

        //  Others default value
        m_CurrentSuspentionAngle = 0.0f;
        // Starts the gauge speed at zero so no gauge gain is carried into the first frame.
        m_DriftGaugeXSpeedCurrent = 0.0f;

        //  For suspention
        m_DriftTransition = DRIFT_STATE.NONE;

        //  Item 데이터 초기화 
        m_CurrentItemEffect = new ZpItemInfoRemote(14, false);

		//  사이드 브레이크 거는 것을 최초 활성화  
		ActiveSideBreak(true);

        // Update 체크 시점의 추가 분산
        m_UpdateCount = Random.Range(0, 8);
        // Int Random.Range excludes its upper bound, so each counter starts between 0 and 7. This
        // spreads periodic checks of many vehicles over different frames.
        m_FixedUpdateCount = Random.Range(0, 8);
        // Both timestamps start at the same real-time moment, so the first interval is measured
        // from Start.
        m_UpdateLast = Time.realtimeSinceStartup;
        m_FixedUpdateLast = Time.realtimeSinceStartup;
		
        // 씬에 있는 Animation 이 모두 켜질 경우,
        Animation[] arrayAnimationAll = GetComponentsInChildren<Animation>();
        // Every Animation under the vehicle is culled by clip bounds, so it stops animating while
        // off screen.
        foreach (Animation animAll in arrayAnimationAll)
        {
            animAll.cullingType = AnimationCullingType.BasedOnClipBounds;
        }

        // The locally simulated vehicle overrides the culling it just received and animates even
        // off screen.
        if (IsLocalSimulate())
        {
            // 조작하는 Vehicle 의 Animation 설정 
            Animation anim = gameObject.GetComponent<Animation>();
            anim.cullingType    = AnimationCullingType.AlwaysAnimate ;
        }

        // Until a ground hit says otherwise, the grounded normal is taken to be the vehicle's own
        // up axis.
        m_GroundedNormal = transform.up;

        m_Transform     = transform;
        // Caches the transform and rigidbody after they have already been used above, so later
        // code reads them from these fields.
        m_RigidBody     = rigidbody;

        // The vehicle starts out of the drift state.
        m_OnDriftState = false;

        // Gravity is turned off here even though SetupStructure turns it on, so the last of the
        // two calls to run decides.
        rigidbody.useGravity    = false;

        // Mastery Buff
        InitMastery();

        // Race Item
        InitRaceItem();

        // ControlSense
        m_ControlSensitivity = new ZpControlSensitivity();

        // Physics option Start
        StartPhysicsOption();
		// Skill Buff
		SetEachValuesForSpeedSkill ();

        // Item skill values are loaded only for the local player, and only when a game manager
        // exists and the mode uses race items.
        if (IsPlayerTypeLocal() && ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.NeedRaceItemSystem()) {
	        SetEachValuesForItemSkill ();
		}

        // 커리어 모드 슬립스트림 가이드
        if (ZpCareerManager.IsCareerModeGame() && !IsPlayerTypeLocal() && ZpSingleton<ZpCareerManager>.instance.IsShowAbleGuideInPlayRace(ConditionType.SLIPSTREEM_COUNT))
        {
            // The slipstream guide marker is attached to other vehicles in career mode, never to
            // the local player's vehicle, and only when the career manager allows that guide.
            m_highLightPointTarget = gameObject.AddComponent<ZpHighLightPointObjTarget>();
            m_highLightPointTarget.SetPrefabName_HighLightPointObj = "prefabHighLightPoint";
            m_highLightPointTarget.AddConditionType(ConditionType.SLIPSTREEM_COUNT);
        }
    }

    private void SetEachValuesForSpeedSkill(){
    }

    private void SetEachValuesForItemSkill(){
        // Copies one row of skill values into static fields of the item classes. These are static,
        // so the values are shared by every vehicle and item instance until they are copied again.
        ZpCSVSkillValues csvSkillValues = ZpGlobals.s_ScriptCSVDataPool.IfSkillValues;

        skillValues _currentSkillValue;

        // The return value of TryGetValue is ignored, so the copies below run whether or not a
        // value was found.
        csvSkillValues.TryGetValue(out _currentSkillValue);

        // Each item class below receives its durations, slowdown rates, minimum speeds and upgrade
        // variants from the matching field of the row.
        ZpItemMissile.m_DurationStop = _currentSkillValue.m_DurationStopByMissile;

        ZpItemHammer.m_DurationDeAcceleration = _currentSkillValue.m_DurationSlowDownByHammer;
        ZpItemHammer.m_DurationStop = _currentSkillValue.m_DurationStopByUpgradeHammer;
        ZpItemHammer.m_SlowdownPerSec = _currentSkillValue.m_SlowDownPerSecByHammer;
        ZpItemHammer.m_SpeedOnSlowDown = _currentSkillValue.m_MinSpeedByHammer;

        ZpItemTurtle.m_TurtleTime = _currentSkillValue.m_DurationSlowDownbyTurtle;
        ZpItemTurtle.m_TurtleUpgradeTime = _currentSkillValue.m_DurationSlowDownByUpgradeTurtle;
        ZpItemTurtle.m_SlowdownPerSec = _currentSkillValue.m_SlowDownPerSecByTurtle;
        ZpItemTurtle.m_SpeedOnSlowDown = _currentSkillValue.m_MinSpeedByTurtle;
        ZpItemTurtle.m_SpeedOnSlowDownUpgrade = _currentSkillValue.m_MinSpeedByUpgradeTurtle;
        ZpItemTurtle.m_SlowRadiusUpgrade = _currentSkillValue.m_RadiusSlowDownByUpgradeTurtle;
        ZpItemTurtle.m_SlowTimeInUpgradeRadius = _currentSkillValue.m_DurationSlowDownInRadiusOfUpgradeTurtle;

        ZpItemNitro.m_SpeedUpDuration = _currentSkillValue.m_DurationSpeedUpByNitro;
        ZpItemNitro.m_SpeedUpDurationUpgarade = _currentSkillValue.m_DurationSpeedUpByUpgaradeNitro;
        ZpItemNitro.m_SpeedUp = _currentSkillValue.m_AdditionalSpeedByNitro;
        ZpItemNitro.m_SpeedUpUpgrade = _currentSkillValue.m_AdditionalSpeedByUpgaradeNitro;

        ZpItemWarp.m_GateInSpawnDistance = _currentSkillValue.m_DistanceGateInSpawnByWarp;
        ZpItemWarp.m_GateOutSpawnDistance = _currentSkillValue.m_DistanceGateOutSpawnByWarp;
        ZpItemWarp.m_GateUpgradeInSpawnDistance = _currentSkillValue.m_DistanceGateInSpawnByUpgradeWarp;
        ZpItemWarp.m_GateUpgradeOutSpawnDistance = _currentSkillValue.m_DistanceGateOutSpawnByUpgradeWarp;
        ZpItemWarp.m_LifeTimeWarpGate = _currentSkillValue.m_LifeTimeOfWarpGate;
        ZpItemWarp.m_LifeTimeWarpGateUpgrade = _currentSkillValue.m_LifeTimeOfUpgradeWarpGate;

        ZpItemBanana.m_DurationDeAcceleration = _currentSkillValue.m_DurationSlowDownByBanana;
        ZpItemBanana.m_SlowdownPerSec = _currentSkillValue.m_SlowDownPerSecByBanana;
        ZpItemBanana.m_SpeedOnSlowDown = _currentSkillValue.m_MinSpeedByBanana;

        ZpItemThunder.m_ThunderTime = _currentSkillValue.m_DurationSlowDownByThunder;
        ZpItemThunder.m_ThunderTimeUpgade = _currentSkillValue.m_DurationStopByUpgradeThunder;
        ZpItemThunder.m_SlowdownPerSec = _currentSkillValue.m_SlowDownPerSecByThunder;
        ZpItemThunder.m_SpeedOnSlowDown = _currentSkillValue.m_MinSpeedByThunder;

        ZpItemIceBall.m_LifeTimeIceField = _currentSkillValue.m_LifeTimeIceField;
        ZpItemIceBall.m_LifeTimeIceFieldUpgrade = _currentSkillValue.m_LifeTimeUpgradeIceField;
        ZpItemIceBall.m_CapturedTimeIcePoly = _currentSkillValue.m_CapturedTimeIcePoly;
        ZpItemIceBall.m_CapturedTimeIceCube = _currentSkillValue.m_CapturedTimeIceCube;
    }



    /// <summary>
    /// 패시브 파츠 기능을 적용 시킨다.
    /// </summary>
    public void ApplyPassivePartsFunction()
	{
		// 파츠 기능 컴포넌트
		ZpPartsFunction partsFunction = gameObject.GetComponent<ZpPartsFunction> ();
		if(partsFunction)
		{
			// Holds each raw parts value in turn, so it is overwritten before each lap or gauge
			// check below.
			float fMasterVal = 0;

			// 갈수록 손오공, 스피드부스터 지속 시간 증가.
			m_SkillBoosterDurationAddRatio = partsFunction.GetPartsFunctionValue(PARTS_FUNC.SPEED_NITRO_OIL, 0.01f);
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.SPEED_NITRO_OIL);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_SkillBoosterDurationAddRatio);

			// 스킬 주입기 증가.
			fMasterVal = partsFunction.GetPartsFunctionValue(PARTS_FUNC.SPEED_ENGINE_OIL, 0.01f);
			// The gauge increase becomes a multiplier kept between 1 and 2: a value of 0.15 gives
			// 1.15, a negative value gives 1, and 1.5 gives 2.
			m_SkillGaugeIncreaseRatio = Mathf.Clamp(fMasterVal + 1, 1, 2f);
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.SPEED_ENGINE_OIL);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_SkillGaugeIncreaseRatio);

			// 코너링 감속.
			m_SkillSpeedDecreaseRatioOnSteer = partsFunction.GetPartsFunctionValue(PARTS_FUNC.SPEED_POWER_MOVE, 0.01f);
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.SPEED_POWER_MOVE);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_SkillSpeedDecreaseRatioOnSteer);

			// 갈수록 신속의 마스터리
			m_fFastNitroSpeedUpBonus = partsFunction.GetPartsFunctionValue(PARTS_FUNC.FAST_NITRO, 0f);
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.FAST_NITRO);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_fFastNitroSpeedUpBonus);

			// 갈수록 가드의 마스터리
			m_fGuardNitroPossibility = partsFunction.GetPartsFunctionValue(PARTS_FUNC.GUARD_NITRO, 0f);
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.GUARD_NITRO);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_fGuardNitroPossibility);

			// 연속의 마스터리
			m_fLimitlessBoosterBonus = partsFunction.GetPartsFunctionValue(PARTS_FUNC.LIMITLESS_BOOSTER, 0f);
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.LIMITLESS_BOOSTER);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_fLimitlessBoosterBonus);

			// 갈수록 자신감 랩1
			fMasterVal = partsFunction.GetPartsFunctionValue(PARTS_FUNC.RECOVER_GAUGE_LAP1, 0.01f);
			// The lap 1 ratio and its flag are set only when the part yields a non-zero value.
			// Otherwise both keep whatever they held before, and the log line below prints that
			// old ratio.
			if (fMasterVal != 0)
			{
				m_fRecoverGaugeLap1Ratio = fMasterVal;
				m_bRecoverGaugeLap1 = true;
			}
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.RECOVER_GAUGE_LAP1);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_fRecoverGaugeLap1Ratio);

			// 갈수록 자신감 랩2
			fMasterVal = partsFunction.GetPartsFunctionValue(PARTS_FUNC.RECOVER_GAUGE_LAP2, 0.01f);
			// Lap 2 follows the same rule as lap 1, so its flag stays unchanged on zero.
			if (fMasterVal != 0)
			{
				m_fRecoverGaugeLap2Ratio = fMasterVal;
				m_bRecoverGaugeLap2 = true;
			}
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.RECOVER_GAUGE_LAP2);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_fRecoverGaugeLap2Ratio);

			// 갈수록 자신감 랩3
			fMasterVal = partsFunction.GetPartsFunctionValue(PARTS_FUNC.RECOVER_GAUGE_LAP3, 0.01f);
			// Lap 3 follows the same rule as lap 1.
			if (fMasterVal != 0)
			{
				m_fRecoverGaugeLap3Ratio = fMasterVal;
				m_bRecoverGaugeLap3 = true;
			}
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.RECOVER_GAUGE_LAP3);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_fRecoverGaugeLap3Ratio);

			// 갈수록 신속
			m_fFastStreamRatio = partsFunction.GetPartsFunctionValue(PARTS_FUNC.FAST_STREAM, 0.01f);
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.FAST_STREAM);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_fFastStreamRatio);

			// The slipstream activation time shrinks by the stream ratio, so 2 seconds with a
			// ratio of 0.1 becomes 1.8 seconds. Calling this method again would shrink it again.
			m_SlipStreamActiveTimeCondition -= m_SlipStreamActiveTimeCondition * m_fFastStreamRatio;

			// 갈수록 시작부터
			m_fStartBoosterSpeedUpBonus = partsFunction.GetPartsFunctionValue(PARTS_FUNC.START_MASTER_SPEED, 0f);
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.START_MASTER_SPEED);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_fStartBoosterSpeedUpBonus);

			// 갈수록 드리프트
			m_fDriftBoosterSpeedUpBonus = partsFunction.GetPartsFunctionValue(PARTS_FUNC.DRIFTBOOSTER_MASTER_SPEED, 0f);
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.DRIFTBOOSTER_MASTER_SPEED);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_fDriftBoosterSpeedUpBonus);

			// 갈수록 막바지도
			m_fLastSpurtSpeedUpBonus = partsFunction.GetPartsFunctionValue(PARTS_FUNC.LASTSPURT_MASTER_SPEED, 0f);
			ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + PARTS_FUNC.LASTSPURT_MASTER_SPEED);
			ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + m_fLastSpurtSpeedUpBonus);
		}
	}

	// 참조 Object 들을 자동으로 만들주는 작업, 꼭 필요하지는 않다.
    // 수동으로 Set 해줄 수 있다,
    protected virtual void SetupStructure()
    {
        //-------------------------------------------------------
        // 카메라 타겟
        //-------------------------------------------------------
        GameObject gameObjCameraTarget = new GameObject(m_NameCameraTarget);
        // The parent is set before the local pose, so the offset and rotation are relative to the
        // vehicle.
        gameObjCameraTarget.transform.parent = transform;
        gameObjCameraTarget.transform.localPosition = m_LocalPosCameraTarget;
        gameObjCameraTarget.transform.localRotation = Quaternion.identity;
        m_CameraTarget = gameObjCameraTarget.transform;

        //-------------------------------------------------------
        // COM Character POS
        //-------------------------------------------------------
        GameObject gameObjCenterOfMass = new GameObject(m_NameCenterOfMass);
        // This node supplies the centre of mass that Start later writes into the rigidbody.
        gameObjCenterOfMass.transform.parent = transform;
        gameObjCenterOfMass.transform.localPosition = m_LocalPosCenterOfMass;
        m_CenterOfMass = gameObjCenterOfMass.transform;

        //-------------------------------------------------------
        // 현재 추가된 Object 외에서, 참조를 있으면 입력하고, 없으면 추가한다.
        //-------------------------------------------------------
        GameObject hasFrontDiskLeft = ZpUtility.FindGameObjectByNameRecursive(gameObject, m_ArrayNameFrontDisk[0]);
        // The two name arrays are read at indices 0 and 1, so each must hold at least two names.
        GameObject hasFrontDiskRight = ZpUtility.FindGameObjectByNameRecursive(gameObject, m_ArrayNameFrontDisk[1]);
        GameObject hasRearDiskLeft = ZpUtility.FindGameObjectByNameRecursive(gameObject, m_ArrayNameRearDisk[0]);
        GameObject hasRearDiskRight = ZpUtility.FindGameObjectByNameRecursive(gameObject, m_ArrayNameRearDisk[1]);

        // All four disk nodes must exist. If any is missing, an error is logged and the wheel
        // transform arrays are left as they were.
        if (!hasFrontDiskLeft || !hasFrontDiskRight || !hasRearDiskLeft || !hasRearDiskRight)
        {
            ZpLog.Error(ZpLog.E_Category.None, "Can not find disk break node for wheel set up...", gameObject);
        }
        else
        {
            // Index 0 holds the left disk and index 1 the right disk for both axles.
            m_ArrayFWheelTransform = new Transform[2];
            m_ArrayFWheelTransform[0] = hasFrontDiskLeft.transform;
            m_ArrayFWheelTransform[1] = hasFrontDiskRight.transform;

            m_ArrayRWheelTransform = new Transform[2];
            m_ArrayRWheelTransform[0] = hasRearDiskLeft.transform;
            m_ArrayRWheelTransform[1] = hasRearDiskRight.transform;
        }

        //-------------------------------------------------------
        // Body 와 Collision 의 최상위 노드를 찾는다, 없으면 만든다
        //-------------------------------------------------------
        GameObject hasMainRootObject = ZpUtility.FindGameObjectByNameRecursive(gameObject, m_NameMainRoot);
        // An existing main root is reused as is.
        if (hasMainRootObject != null)
        {
            m_MainRoot = hasMainRootObject.transform;
        }
        else
        {
            // Without a main root, a new one is made under the vehicle and the node named
            // "KeyRoot" is moved beneath it, so body and collision sit under that one root.
            GameObject keyRootNoneRef = ZpUtility.FindGameObjectByNameRecursive(gameObject, "KeyRoot");
            GameObject gameObjMainRoot = new GameObject(m_NameMainRoot);
            m_MainRoot = gameObjMainRoot.transform;

            m_MainRoot.parent = gameObject.transform;
            keyRootNoneRef.transform.parent = m_MainRoot.transform;
        }

        //-------------------------------------------------------
        // BodyRoot 노드 찾기
        //-------------------------------------------------------

        GameObject hasBodyRootObject = ZpUtility.FindGameObjectByNameRecursive(gameObject, m_NameBodyRoot);
        // If no body root is found, m_BodyRoot is not assigned here.
        if (hasBodyRootObject != null)
        {
            m_BodyRoot = hasBodyRootObject.transform;
        }

        //-------------------------------------------------------
        // Body Collision Entity
        //-------------------------------------------------------
        m_ObjectCollider = ZpUtility.FindGameObjectByNameRecursive(gameObject, m_NameCollision);

        // Without a collision node, no collider, material or layer is set up at all.
        if (m_ObjectCollider != null)
        {
            m_ColliderBody = m_ObjectCollider.GetComponent<Collider>();
            if (!m_ColliderBody)
            {
                // A missing collider is replaced by a box with fixed centre and size values, so
                // the vehicle always gets a body collider while the node exists.
                BoxCollider defaultBoxBody = m_ObjectCollider.AddComponent<BoxCollider>();
                defaultBoxBody.center = new Vector3(0, 0.5263f, 0.03016f);
                defaultBoxBody.size = new Vector3(1.09938f, 0.6964f, 1.89f);              
                m_ColliderBody = defaultBoxBody;
            }
			
			// Every body collider, existing or added, gets the vehicle physics material.
			m_ColliderBody.material = ZpUtility.FactoryPhysicsMaterial.CreatePMaterialVehicle();

            // Moving the collision node to the vehicle layer lets layer-based collision and
            // raycast filtering treat it as a vehicle.
            m_ObjectCollider.layer = ZpGameGlobals.m_LayerVehicle;
        }


        //-------------------------------------------------------
        // Rigidbody Object
        //-------------------------------------------------------
        m_RigidBody = m_GameObj.GetComponent<Rigidbody>();

        // Reuses an existing rigidbody, so the values below also overwrite one that was set up in
        // the editor.
        if (!m_RigidBody)
        {
            m_RigidBody = m_GameObj.AddComponent<Rigidbody>();
        }

        m_RigidBody.mass                     = m_RigidBodyMass;
        m_RigidBody.drag                     = 0f;
        m_RigidBody.angularDrag              = 0.1f;
        m_RigidBody.useGravity               = true;
        // The locally simulated vehicle uses continuous dynamic collision to limit tunnelling at
        // speed. The others use the cheaper discrete mode.
        m_RigidBody.collisionDetectionMode   = IsLocalSimulate() ? CollisionDetectionMode.ContinuousDynamic : CollisionDetectionMode.Discrete;
        // This fixed centre of mass is replaced in Start when the m_CenterOfMass node exists.
        m_RigidBody.centerOfMass             = new Vector3(0f, 0.18f, 0.1f);

        

        //-------------------------------------------------------
        // 움직이는 Action Script
        //-------------------------------------------------------
        m_GameObj.AddComponent<ConstantForce>();

        //-------------------------------------------------------
        // Vehicle Handle
        //-------------------------------------------------------
        GameObject gameObjHandle = ZpUtility.FindGameObjectByNameRecursive(gameObject, m_NameHandle);
        // Without a handle node, no front suspension node is created and m_FrontSuspention is not
        // set here.
        if (gameObjHandle != null)
        {
            m_Handle = gameObjHandle.transform;

            // The suspension node copies the handle's world pose before parenting, so it starts
            // exactly on the handle and then follows it.
            GameObject gameObjFrontSuspention = new GameObject("FrontSuspention");
            gameObjFrontSuspention.transform.position = m_Handle.position;
            gameObjFrontSuspention.transform.rotation = m_Handle.rotation;
            gameObjFrontSuspention.transform.parent = m_Handle;
            m_FrontSuspention = gameObjFrontSuspention.transform;
        }
    }

	/// <summary>
	/// Starts one tint coroutine for each material whose name contains "_BB". Each access to
	/// renderers.materials gives per-renderer material instances in Unity, so shared assets are not
	/// tinted.
	/// </summary>
	public void ApplyTeamColor()
	{
		foreach (Renderer renderers in m_GameObj.GetComponentsInChildren<Renderer>()) 
		{
			if(renderers == null)
				continue;
			
			for(var i = 0; i < renderers.materials.Length; i++)
			{
				if(renderers.materials[i].name.Contains("_BB"))
				{
					// The coroutine is started by name, so StopCoroutine can later stop it by the
					// same string.
					StartCoroutine("CoroutineApplyTeamColor", renderers.materials[i]);					
				}
			}
		}
	}

	IEnumerator CoroutineApplyTeamColor(Material InMaterial)
	{
		// These two colours are never read; the blend below uses Color.red or Color.blue.
		Color ConstTeamRed = new Color(0.5f, 0.25f, 0.25f);
		Color ConstTeamBlue = new Color(0.25f, 0.25f, 0.5f);

		// Materials without both the main and emission colour properties are left untouched.
		if(InMaterial && InMaterial.HasProperty("_Color") && InMaterial.HasProperty("_Emission"))
		{		
			Color	AColorMain		= InMaterial.GetColor("_Color");
			Color	AColorEmissive	= InMaterial.GetColor("_Emission");
			
			// The target is one third of the original colour plus two thirds of the team colour. A
			// white main colour on the red team gives about (1, 0.33, 0.33).
			Color	AColorTargetMain		= (AColorMain * 0.33333f + ((m_Team == BMTeamColor.RED) ? Color.red : Color.blue) * 0.66667f);
			Color	AColorTargetEmissive	= (AColorEmissive * 0.33333f + ((m_Team == BMTeamColor.RED) ? Color.red : Color.blue) * 0.66667f);


			// Each emission channel is capped at 0.5, so the tinted glow never goes past half
			// brightness.
			if(AColorTargetEmissive.r > 0.5f)
				AColorTargetEmissive.r = 0.5f;

			if(AColorTargetEmissive.g > 0.5f)
				AColorTargetEmissive.g = 0.5f;

			if(AColorTargetEmissive.b > 0.5f)
				AColorTargetEmissive.b = 0.5f;


			// The fade lasts two seconds: the lerp factor is the elapsed time divided by 2, so
			// after 1 second the colour is halfway.
			float ATimeAccum = 0.0f;
			while(true)
			{
				Color	AColorMainNext		= Color.Lerp(AColorMain, AColorTargetMain, ATimeAccum / 2f);
				Color	AColorEmissiveNext	= Color.Lerp(AColorEmissive, AColorTargetEmissive, ATimeAccum / 2f);
				
				ATimeAccum	+= Time.deltaTime;
				
				// The loop ends once more than 2 seconds have passed, and the exact targets are
				// then written after it.
				if(ATimeAccum > 2.0f)
					break;
				
				InMaterial.SetColor("_Color", AColorMainNext);
				InMaterial.SetColor("_Emission", AColorEmissiveNext);
				
				// Waits until the end of each frame, so the colour advances once per frame.
				yield return new WaitForEndOfFrame();
			}
			InMaterial.SetColor("_Color", AColorTargetMain);
			InMaterial.SetColor("_Emission", AColorTargetEmissive);
		}

	}

	public void SetAnimationAlways ()
	{
		// Only the locally simulated vehicle is switched to always animate. Unlike Start, this
		// checks that the Animation exists.
		if(IsLocalSimulate())
		{
			Animation anim = gameObject.GetComponent<Animation>();
			if(anim)
			{
				anim.cullingType = AnimationCullingType.AlwaysAnimate;
				ZpLog.Error(ZpLog.E_Category.None, anim.cullingType);
			}
		}
		
	}
    /// <summary>
    /// Replaces whatever sits under the avatar root with the given character. If the avatar root is
    /// missing, nothing happens and the character is not parented.
    /// </summary>
    public void SetupChratacter(GameObject InCharacterRoot)
    {
        // Avatar_Root 를 찾는다
        GameObject gameObjAvatarRoot = ZpUtility.FindGameObjectByNameRecursive(gameObject, m_NameAvatarRoot);
        if (gameObjAvatarRoot)
        {
            // Old avatars are destroyed before the new one is attached, so only one character
            // stays under the root.
            ZpUtility.DestroyAllChildren(gameObjAvatarRoot);
            
            ZpUtility.ChangeLayer(InCharacterRoot, ZpGameGlobals.m_LayerCharacter);

            InCharacterRoot.transform.parent        = gameObjAvatarRoot.transform;
            // Zeroing the local pose after parenting seats the character exactly on the avatar
            // root.
            InCharacterRoot.transform.localPosition = Vector3.zero;
            InCharacterRoot.transform.localRotation = Quaternion.identity;

            ZpCharacterAnimation ScriptCharAnim = InCharacterRoot.GetComponent<ZpCharacterAnimation>();
            // Expects a ZpCharacterAnimation on the character root and calls it without a null
            // check.
            ScriptCharAnim.Initialize(this, InCharacterRoot);

            m_ObjectAvatarRoot = gameObjAvatarRoot;

            LODGroup[] arrayLODGroup = gameObjAvatarRoot.GetComponentsInChildren<LODGroup>();
            // LOD bounds are recalculated because new renderers were just added beneath the root.
            foreach(LODGroup aLOD in arrayLODGroup)
                aLOD.RecalculateBounds();

        }
    }

    public void ChangeCharacterShader_TRACK(GameObject InAvatarRoot)
    {
        // Replaces every material's shader with RM/VertexLit and sets fixed grey main and emission
        // colours.
        Shader shaderVertexLit = Shader.Find("RM/VertexLit");

        Renderer[] arrayRenderersChild = InAvatarRoot.GetComponentsInChildren<Renderer>();
        foreach (Renderer renderChild in arrayRenderersChild)
        {
            for (int iMaterial = 0; iMaterial < renderChild.materials.Length; iMaterial++)
            {
                renderChild.materials[iMaterial].shader = shaderVertexLit;
                renderChild.materials[iMaterial].SetColor("_Color", new Color(0.627451f, 0.627451f, 0.627451f));
                renderChild.materials[iMaterial].SetColor("_Emission", new Color(0.5882353f, 0.5882353f, 0.5882353f));
            }
        }
    }

    /// <summary>
    /// Returns false without changes when there are no front wheel colliders, and returns true once
    /// every one has the new suspension distance.
    /// </summary>
    public bool SetWheelSuspentionFront(float InSusLength)
    {
        if (m_ListFWCollider == null || m_ListFWCollider.Count < 1)
            return false;

        foreach (WheelCollider wheelcollider in m_ListFWCollider)
        {
            wheelcollider.suspensionDistance = InSusLength;
        }

        return true;
    }

    /// <summary>
    /// The rear wheel colliders follow the same rule as the front ones.
    /// </summary>
    public bool SetWheelSuspentionRear(float InSusLength)
    {
        if (m_ListRWCollider == null || m_ListRWCollider.Count < 1)
            return false;

        foreach(WheelCollider wheelcollider in m_ListRWCollider)
        {
            wheelcollider.suspensionDistance = InSusLength;
        }

        return true;
    }

    public void RefreshWheelData()
    {
        foreach (ZpWheel wheel in m_ArrayFWheel)
        {
            // GetComponentsInChildren lists the object's own transform first, so index 1 is its
            // first descendant, taken as the tire. A wheel graphic with no child makes this throw.
            wheel.m_TireGraphic = wheel.m_WheelGraphic.GetComponentsInChildren<Transform>()[1];
        }

        foreach (ZpWheel wheel in m_ArrayRWheel)
        {
            wheel.m_TireGraphic = wheel.m_WheelGraphic.GetComponentsInChildren<Transform>()[1];
        }
    }

    public void ClearLODGroupComponent()
    {
        // Removes every LODGroup on the vehicle and its children. Unity's Destroy takes effect at
        // the end of the frame, not at once.
        LODGroup[] arrayLODGroup = gameObject.GetComponentsInChildren<LODGroup>();
        foreach(LODGroup aLOD in arrayLODGroup)
        {
            Destroy(aLOD);
        }
    }

    public void StartCheckBodyState()
    {
        // Body state checking starts only when a game manager exists and its test throttle switch
        // is off.
        if (ZpGameGlobals.m_ScriptGM && !ZpGameGlobals.m_ScriptGM.m_TestDisableThrottle)
        {
            StartCoroutine("CoroutineBodyStateCheck");
        }
    }

    /// <summary>
    /// Starts the remote wheel check coroutine by name, so it can be stopped by the same string.
    /// </summary>
    public void StartCheckWheelStateREMOTE()
    {
        StartCoroutine("CoroutineWheelCheckREMOTE");
    }
   
	/// <summary>
	/// Shuts the vehicle down at race end. It stops active effect patterns, ends drifting, lock-on,
	/// coroutines and items, resets the vehicle, then disables input, steering and throttle and
	/// sets the side brake.
	/// </summary>
	public void RaceEndState()
	{
		StopNowAffectedPattern ();
		StopNowAffectedPatternPaint ();
		StopNowAffectedPatternGuard ();
		StopNowAffectedPatternGodShield ();

		ForceDriftEnd ();
		
		LockedOff ();

		CancelAllDriveCoroutine ();
		RacingItemClear ();
		CancelAllItem ();

		ResetVehicle ();
		
		EnableInputAll (false);
		EnableSteer (false);
		EnableThrottle (false);
		ActiveSideBreak (true);

		// Clearing the steer value and the driving flag leaves no residual input once control is
		// disabled.
		m_CurrentSteer = 0.0f;

		m_OnDriving = false;
	}

    public void SetupShadowProjector()
    {
        // Bikes and cars use different shadow projector prefabs.
        if (m_IsBike)
            m_ProjectorShadow = ZpFactory.InstanciateShadowEffectBike();
        else
            m_ProjectorShadow = ZpFactory.InstanciateShadowEffect();

        if (m_ProjectorShadow)
        {
            // The projector sits above the main root, pointing straight down with a 90 degree tilt
            // about X.
            m_ProjectorShadow.transform.parent = m_MainRoot.transform;
            m_ProjectorShadow.transform.localPosition = new Vector3(0f, 0.5f, 0f);
            m_ProjectorShadow.transform.localEulerAngles = new Vector3(90f, 0f, 0f);


			// A second shadow prefab is loaded under the main root, higher above it and also
			// facing down.
			GameObject obj_shadow = zpPrefabLoadUtil.PrefabLoad (m_MainRoot.gameObject, zpPrefabLoadUtil.kPathPrefabs + "PrefabVehicleShadow(InGame)");

			obj_shadow.transform.localPosition = new Vector3 (0f, 3.5f, 0f);			
			obj_shadow.transform.localRotation = Quaternion.Euler (90f, 0f, 0f);

			StartCoroutine (CreateShadow (obj_shadow));
		
        }
    }

	/// <summary>
	/// Waits one frame, then either initialises the prefab shadow or destroys it on low spec
	/// devices.
	/// </summary>
	IEnumerator CreateShadow(GameObject obj_shadow){
		yield return null;

		if(ZpSingleton<ZpSettingManager>.instance.LOWSPEC != Setting.ON)
			obj_shadow.GetComponent<ZpVehicleShadow>().VehicleShadowInit(m_MainRoot.gameObject, false);
		else
			Destroy(obj_shadow);
	}

}
