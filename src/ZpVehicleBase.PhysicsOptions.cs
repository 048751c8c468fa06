/*
 * Sets up and refreshes the vehicle's drift, slip, camera and speed tuning from the game manager,
 * the in-game DB tables and PlayerPrefs, and also handles item-hit reactions, water surfaces and a
 * timed velocity reduction. StartPhysicsOption first fills the eleven-row sensitivity tables
 * through SetControlSensitivity, then takes one of two branches: with no PlayerM it reads the game
 * manager, otherwise it reads PlayerPrefs plus fixed constants. UpdatePhysicsOption rereads the
 * game manager and recomputes the acceleration and turbo ratios, while UpdateControlOption rereads
 * only the PlayerPrefs drift settings. Those tables, m_iPrevSensitivity and the camera-offset
 * fields are shared state that later calls depend on. The step-level methods switch the slip side
 * force and the water state, and coroutines drive the water effect, the camera return and the
 * velocity ramp.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;


public partial class ZpVehicleBase : MonoBehaviour
{
    /// <summary>
    /// Returns the duration scaled up by the part's function value, as d + d × v, so a value of 0.1
    /// lengthens it by 10 percent. It returns InDuration unchanged when there is no PlayerM, when
    /// PlayerM is not in speed mode, or when m_PartFunction is null.
    /// </summary>
    public float SetSpeedPartsProperty(PARTS_FUNC InPart, float InDuration)
    {
        float fOriginal = InDuration;
        float fMasterVal = 0.0f;

        ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty:" + InPart);

        if (ZpGlobals.PlayerM == null)
        {
            ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty ZpGlobals.PlayerM == null InDuration:" + InDuration);
            return InDuration;
        }

        if (ZpGlobals.PlayerM.IsSpeedMode() == false)
        {
            ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty !ZpGlobals.PlayerM.IsSpeedMode() InDuration:" + InDuration);
            return InDuration;
        }

        if (m_PartFunction == null)
        {
            ZpLog.Error(ZpLog.E_Category.CharSkill, "SetSpeedProperty m_PartFunction == null:" + InDuration);
            return InDuration;
        }

        // The part value is read only after all three guards pass, so on any early exit the caller
        // gets InDuration untouched.
        fMasterVal = m_PartFunction.GetPartsFunctionValue(InPart, 0.01f);

        // A zero duration returns the raw part value instead of 0, so a call with 0 acts as a
        // lookup of the value itself rather than a scaling.
        if (InDuration == 0.0f)
        {
            ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty InDuration == 0 MasterVal: " + fMasterVal);
            return fMasterVal;
        }

        ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty Duration:" + fOriginal);
        ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty MasterVal:" + fMasterVal);
        ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty (Duration * MasterVal):" + (fOriginal * fMasterVal));

        // Example: InDuration 2 and a part value of 0.25 give 2 + 0.5 = 2.5. A negative value
        // shortens the duration, and a value of -1 brings it to 0.
        fOriginal += (fOriginal * fMasterVal);

        ZpLog.Normal(ZpLog.E_Category.CharSkill, "SetSpeedProperty total Duration: " + fOriginal);

        return fOriginal;
    }

    /// <summary>
    /// Takes the collision object process.
    /// </summary>
    /// <param name="InHitAni">In hit animation.</param>
    /// <param name="InVal">Value passed with the collide notification.</param>
    public void CollisionObjectProcess(ZpVehicleEvent.Type InHitAni, int InVal)
    {
        // The slowdown is started for every hit type, not only hammer hits, and always uses the
        // hammer's slowdown constants. Its length comes from CalcItemBuildupValue with 0 as the
        // second argument.
        float fHammerDuration = CalcItemBuildupValue(ZpItemHammer.m_DurationDeAcceleration, 0);
        ZpTriggerSlowDown.Parameter tpSlowDownParm = ZpTriggerSlowDown.CreateSlowDownParameter(0, ZpItemHammer.m_SlowdownPerSec, fHammerDuration, ZpItemHammer.m_SpeedOnSlowDown);
        StartSlowDown(tpSlowDownParm, true);
        // The switch chooses which notifications go out. Only the plain hammer hit flattens the
        // vehicle, and only COLLIDE forwards InVal.
        switch (InHitAni)
        {
        case ZpVehicleEvent.Type.ITEM_HAMMER_HITTED:
            // The flatten uses the same computed duration as the slowdown started above, so both
            // effects last equally long.
            SetVehicleFlatten(fHammerDuration);
            break;

        case ZpVehicleEvent.Type.ITEM_HAMMER_UPGRADE_HITTED:
            {
                // 카메라 좌우흔들림 설정 이벤트
                if (IsVehicleLocal())
                {
                    // The camera-crash event goes out only for the local vehicle, but the
                    // hit-animation event below is sent for every vehicle.
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_HAMMER_CAMERA_CRASH, m_GameObj);
                }

                // 파티클 연출 작동 이벤트
                // 파티클 종류 : ZpParticle.E_Particle.Ingame_ItemHammer1_Hit ~ Hit4 (  ZpParticle 클래스 참조 )
                // 안의 값와 파티클 종류는 다를 수 있음
                ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_HAMMER_HIT1, m_GameObj);
            }
            break;

        case ZpVehicleEvent.Type.COLLIDE:

            // COLLIDE passes the caller's value through, while the default case below always sends
            // 0.
            ZpVehicleNotify.SendNotify(InHitAni, gameObject, InVal);

            break;

        default:
            ZpVehicleNotify.SendNotify(InHitAni, gameObject, 0);
            break;
        }

        // Both hammer types get a second notification carrying the hit type itself, sent after
        // their case-specific events. The plain hammer hit sends nothing inside the switch, so
        // this is its only notification.
        if (InHitAni == ZpVehicleEvent.Type.ITEM_HAMMER_HITTED || InHitAni == ZpVehicleEvent.Type.ITEM_HAMMER_UPGRADE_HITTED)
        {
            ZpVehicleNotify.SendNotify(InHitAni, gameObject, 0);
        }

        // 카메라 흔들림 출력
        if (IsVehicleLocal())
        {
            // Camera shake and the hurt voice apply only to the local vehicle, and they run for
            // every hit type, including COLLIDE.
            ZpGameGlobals.m_ScriptCamera.Shake(ZpItemBase.m_CamShakeStr, ZpItemBase.m_CamShakeMinDir, ZpItemBase.m_CamShakeMaxDir);

            if (ZpGameGlobals.m_ScriptSC && IsVehicleLocal())
            {
                // The voice plays only when the sound controller exists. The camera shake above
                // has no such check.
                ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ClassSound, SOUND_FX.BOY_ITEMSUFFER, 0f);
            }

        }
    }

    /// <summary>
    /// Each call appends two more null slots. Calling it twice leaves four entries, so it relies on
    /// being called once on an empty list.
    /// </summary>
    public void InitRaceItem()
    {
        m_ListRaceItem.Add(null);
        m_ListRaceItem.Add(null);
    }

    public void CollisionItemBox()
    {
        // A coroutine started by name can be stopped by the same name. Stopping first means a
        // repeat box hit restarts the flag timer instead of running a second copy alongside it.
        StopCoroutine("CoroutineFlagItemBox");
        StartCoroutine("CoroutineFlagItemBox");
    }

    /// <summary>
    /// Loads rows 0 through 10 inclusive, which is eleven entries per array. Every sensitivity
    /// value used as an index elsewhere in this class must therefore fall within 0 to 10.
    /// </summary>
    private void SetControlSensitivity()
    {
        for (int i = 0; i <= 10; ++i)
        {
            m_ControlSensitivity.m_fRaceCameraFollowRatio[i] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_ControlSensitivity, i, ZpUtility.ConvertToString(C_CONTROLSENSITIVITY.f_CameraFollowRatio));
            m_ControlSensitivity.m_fTargetAngleOfBody[i] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_ControlSensitivity, i, ZpUtility.ConvertToString(C_CONTROLSENSITIVITY.f_TargetAngleOfBody));
            m_ControlSensitivity.m_fTimeToTargetAngle[i] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_ControlSensitivity, i, ZpUtility.ConvertToString(C_CONTROLSENSITIVITY.f_TimeToTargetAngle));
            m_ControlSensitivity.m_fAngleMultiplier[i] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_ControlSensitivity, i, ZpUtility.ConvertToString(C_CONTROLSENSITIVITY.f_AngleMultiplier));
        }
    }

    private void StartPhysicsOption()
    {
        // Without a game manager nothing is configured, not even the sensitivity tables, so later
        // index reads see whatever the arrays held before.
        if (ZpGameGlobals.m_ScriptGM == null)
        {
            return;
        }

        // Must run before either branch below, because both branches index these tables by
        // sensitivity.
        SetControlSensitivity();

        int iUseOptions = (int)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_IngameOptions, 1, ZpUtility.ConvertToString(C_INGAMEOPTIONS.i_UseOption));
        // Only a value of exactly 1 in row 1 turns drift resistance on. Any other value, including
        // 0 or 2, turns it off.
        if (iUseOptions == 1)
        {
            m_bUseDriftResistance = true;

        }
        else
        {
            m_bUseDriftResistance = false;
        }

        if (ZpGlobals.PlayerM == null)
        {
            // gameManager 에서 Default 로 컨트롤 하는것 
            m_bUseDynamicCamera = ZpGameGlobals.m_ScriptGM.GetUseDynamicCamera();
            m_bUseDynamicPhysicsForDrift = ZpGameGlobals.m_ScriptGM.GetUseDynamicPhysics();
            if (m_bUseDynamicPhysicsForDrift == true)
            {
                int iTempSensitivity = ZpGameGlobals.m_ScriptGM.GetSensitivity();

                // Recording the applied sensitivity lets UpdatePhysicsOption skip rewriting the
                // manager's tuning until the player picks a different level.
                m_iPrevSensitivity = iTempSensitivity;
                // The table values are written into the manager's fields first. The getter reads
                // that follow take their drift tuning from the manager after this write.
                ZpGameGlobals.m_ScriptGM.m_RaceCameraFollowX = m_ControlSensitivity.m_fRaceCameraFollowRatio[iTempSensitivity];
                ZpGameGlobals.m_ScriptGM.m_TargetAngleOfBody = m_ControlSensitivity.m_fTargetAngleOfBody[iTempSensitivity];
                ZpGameGlobals.m_ScriptGM.m_TimeToTargetAngle = m_ControlSensitivity.m_fTimeToTargetAngle[iTempSensitivity];
                ZpGameGlobals.m_ScriptGM.m_AngleMultiplier = m_ControlSensitivity.m_fAngleMultiplier[iTempSensitivity];
                m_ConstDriftAngleVehicle = ZpGameGlobals.m_ScriptGM.GetTargetAngleOfBody();
                m_DriftActionDefaultAngle = ZpGameGlobals.m_ScriptGM.GetTargetAngleOfBody();
                m_BodyGraphicDefaultAngle = m_DriftActionDefaultAngle;
                m_fTimeToTargetAngle = ZpGameGlobals.m_ScriptGM.GetTimeToTargetAngle();
                m_fStandardSpeedKPH = ZpGameGlobals.m_ScriptGM.GetStandardSpeedKPH();
                m_DriftSteerTorqueMultiplier = ZpGameGlobals.m_ScriptGM.GetTorqueMultiplier();
                m_fTorqueMaxClamp = ZpGameGlobals.m_ScriptGM.GetMaxTorque();
                m_fDynamicDriftAngleMultiplier = ZpGameGlobals.m_ScriptGM.GetAngleMultiplier();
                m_fPenaltyAngle = ZpGameGlobals.m_ScriptGM.GetPenaltyAngle();

                // ManualDrift는 인게임 컨트롤 Sensitivity 사용
                ZpGameGlobals.m_ScriptCamera.m_fRatioFollowManualDriftX = ZpGameGlobals.m_ScriptGM.m_RaceCameraFollowX;
            }

            m_bUseCameraMovement = ZpGameGlobals.m_ScriptGM.GetUseCameraMovement();
            if (m_bUseCameraMovement == true)
            {
                m_eCameraType = (eCameraType)ZpGameGlobals.m_ScriptGM.GetCamType();
                // FollowRoad mode only keeps a reference to the camera transform. Every other type
                // loads the five angle and speed parameters instead.
                if (m_eCameraType == eCameraType.FollowRoad)
                {
                    ZpGameGlobals.m_ScriptCamera.m_bFollowRoad = true;
                    m_CameraTransform = ZpGameGlobals.m_ScriptCamera.transform;
                }
                else
                {
                    m_fCamStartAngle = ZpGameGlobals.m_ScriptGM.GetCamStartAngle();
                    m_fCamAngleMultiplier = ZpGameGlobals.m_ScriptGM.GetCamAngleMultiplier();
                    m_fCamAngleClamp = ZpGameGlobals.m_ScriptGM.GetCamAngleClamp();
                    m_fCamSpeedToTarget = ZpGameGlobals.m_ScriptGM.GetCamSpeedToTarget();
                    m_fCamSpeedToOrigin = ZpGameGlobals.m_ScriptGM.GetCamSpeedToOrigin();
                }
            }

            m_fCamDistance = ZpGameGlobals.m_ScriptGM.GetCameraDistance();
            ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonDefault = m_fCamDistance;
            // The maximum horizontal offset sits 0.5 beyond the default, so a distance of 5 gives
            // a maximum of 5.5.
            ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonMax = m_fCamDistance + 0.5f;
            ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonBoost = ZpGameGlobals.m_ScriptGM.GetBoostCameraDistance();

            m_bUseForceDrift = ZpGameGlobals.m_ScriptGM.GetUseForceDrift();

            m_bUseForceSlip = ZpGameGlobals.m_ScriptGM.GetUseVehicleSlip();
            m_bUseCustomedSlipStat = ZpGameGlobals.m_ScriptGM.GetUseCustomedSlipStat();

            // Custom slip uses single values from the manager. Otherwise DB rows 1 to 3 are stored
            // at array indices 0 to 2, and the per-value fields are left as they are.
            if (m_bUseCustomedSlipStat == true)
            {
                m_fSlipStiffness = ZpGameGlobals.m_ScriptGM.GetSlipStiffness();
                m_fStiffnessDriftingOnSlipArea = ZpGameGlobals.m_ScriptGM.GetDriftSlipStiffness();
                m_fSideForceMultifly = ZpGameGlobals.m_ScriptGM.GetMulSideForce();
                m_fSideForceMultiflyWhenDirectionChanged = ZpGameGlobals.m_ScriptGM.GetMulSideForceDirChanged();
                m_fDelayTime = ZpGameGlobals.m_ScriptGM.GetDelayTime();
                m_fTimeToReturnZero = ZpGameGlobals.m_ScriptGM.GetTimeToReturnZeroForce();
                m_fClampForce = ZpGameGlobals.m_ScriptGM.GetClampForce();
                m_fClampForceWhileDrifting = ZpGameGlobals.m_ScriptGM.GetDriftSideForce();

            }
            else
            {
                for (int i = 1; i <= 3; ++i)
                {
                    int iIdx = i - 1;
                    m_SideForceValues.fStiffness[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_SlipStiffness));
                    m_SideForceValues.fStiffnessWhileDrifting[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_DriftSlipStiffness));
                    m_SideForceValues.fSideForceMultifly[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_MulSideForce));
                    m_SideForceValues.fMultiflyWhenDirChanged[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_MulSideForceDirChanged));
                    m_SideForceValues.fDelayTime[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_DelayTime));
                    m_SideForceValues.fRerutnTime[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_TimeToReturnZero));
                    m_SideForceValues.fClampForce[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_ClampForce));
                    m_SideForceValues.fClampForceWhileDrifting[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_DriftSideForce));

                }
            }

            // The auto-drive switch is made only in this branch, not when PlayerM exists.
            CheckAutoDriveState();
        }
        else
        {
            // AI는 PlayerPrefs에서 컨트롤 하는것 
            if (PlayerPrefs.GetInt("_USE_DYNAMIC_PHYSICS_", 0) == 0)
            {
                m_bUseDynamicPhysicsForDrift = false;
            }
            else
            {
                m_bUseDynamicPhysicsForDrift = true;
            }

            if (m_bUseDynamicPhysicsForDrift == true)
            {
                // Defaults to level 2 when the pref is absent. The stored value is used as a table
                // index, so it must lie in 0 to 10.
                int iTempSensitivity = PlayerPrefs.GetInt("_INGAME_CONTROL_SENSITIVITY_", 2);

                m_ConstDriftAngleVehicle = m_ControlSensitivity.m_fTargetAngleOfBody[iTempSensitivity];
                m_DriftActionDefaultAngle = m_ControlSensitivity.m_fTargetAngleOfBody[iTempSensitivity];
                m_BodyGraphicDefaultAngle = m_DriftActionDefaultAngle;
                m_fTimeToTargetAngle = m_ControlSensitivity.m_fTimeToTargetAngle[iTempSensitivity];
                // This branch uses fixed speed, torque and penalty constants rather than the
                // manager's getters.
                m_fStandardSpeedKPH = 150f;
                m_DriftSteerTorqueMultiplier = 4f;
                m_fTorqueMaxClamp = 250f;
                m_fDynamicDriftAngleMultiplier = m_ControlSensitivity.m_fAngleMultiplier[iTempSensitivity];

                // This camera ratio is indexed by the manager's manual-control sensitivity, not by
                // the PlayerPrefs level read above.
                ZpGameGlobals.m_ScriptCamera.m_fRatioFollowManualDriftX = m_ControlSensitivity.m_fRaceCameraFollowRatio[ZpGameGlobals.m_ScriptGM.m_fManualControlSensitivity];
                m_fPenaltyAngle = 720f;
            }

            // In this branch the three slip rows are always loaded from the DB, with no
            // custom-slip option.
            for (int i = 1; i <= 3; ++i)
            {
                int iIdx = i - 1;
                m_SideForceValues.fStiffness[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_SlipStiffness));
                m_SideForceValues.fStiffnessWhileDrifting[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_DriftSlipStiffness));
                m_SideForceValues.fSideForceMultifly[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_MulSideForce));
                m_SideForceValues.fMultiflyWhenDirChanged[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_MulSideForceDirChanged));
                m_SideForceValues.fDelayTime[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_DelayTime));
                m_SideForceValues.fRerutnTime[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_TimeToReturnZero));
                m_SideForceValues.fClampForce[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_ClampForce));
                m_SideForceValues.fClampForceWhileDrifting[iIdx] = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, i, ZpUtility.ConvertToString(C_SLIPSENSITIVITY.f_DriftSideForce));
            }
        }

        if (IsPlayerTypeLocal() == true)
        {
            m_iCurrentTrackID = ZpGameGlobals.m_ScriptGM.GetCurrentTrackID();

            // Dynamic drift physics also forces force-drift on, overriding whatever value was set
            // above.
            if (m_bUseDynamicPhysicsForDrift == true)
            {
                m_bUseForceDrift = true;
            }

            // Portrait is detected when height exceeds width, for example 1080 wide by 1920 tall,
            // and it narrows the drift FOV.
            if (Screen.height > Screen.width)
            {
                m_bPortraitMode = true;
                ZpGameGlobals.m_ScriptCamera.m_FOVDrift = 55f;
            }

            // for Track01
            if (m_iCurrentTrackID == 80500001 ||
                m_iCurrentTrackID == 80500007 ||
                m_bUseDynamicCamera || m_bPortraitMode == true)
            {
                m_bUseDynamicCamera = true;
            }

            // Additional height by vehicle type
            m_fAdditionalHeight = (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_CameraForBigCar, m_iBodyID, ZpUtility.ConvertToString(C_CAMERAFORBIGCAR.f_AdditionalHeight));
            // The height is added with +=, so each call raises the camera target again by the
            // body's extra height.
            m_LocalPosCameraTarget.y += m_fAdditionalHeight;
            m_CameraTarget.transform.localPosition = m_LocalPosCameraTarget;

            if (m_bUseDynamicCamera == true)
            {
                ZpGameGlobals.m_ScriptCamera.m_FOVDrift = 55f;
                // The maximum target height is 2 plus the extra body height, so an extra height of
                // 0.5 gives 2.5.
                m_LocalPosCameraTargetMax = new Vector3(0f, 2f + m_fAdditionalHeight, 0f);
                ZpGameGlobals.m_ScriptCamera.m_fRatioFollowManualDriftX = 0.2f;
                ZpGameGlobals.m_ScriptCamera.m_fSlerpMultiplier = 1.3f;

                // The camera's current offsets are copied after the distance settings were applied
                // above, so the far and low variants derive from the configured values.
                m_OffsetHorizonDefault = ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonDefault;
                m_OffsetHorizonMax = ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonMax;
                m_OffsetHorizonBoost = ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonBoost;

                // The far variants sit 1 unit farther out, and the low variants sit 2 units lower.
                // For example, a default height of 3 gives a low height of 1.
                m_OffsetHorizonDefaultFar = m_OffsetHorizonDefault + 1f;
                m_OffsetHorizonMaxFar = m_OffsetHorizonMax + 1f;
                m_OffsetHorizonBoostFar = m_OffsetHorizonBoost + 1f;

                m_OffsetHeightDefault = ZpGameGlobals.m_ScriptCamera.m_OffsetHeightDefault;
                m_OffsetHeightMax = ZpGameGlobals.m_ScriptCamera.m_OffsetHeightMax;
                m_OffsetHeightBoost = ZpGameGlobals.m_ScriptCamera.m_OffsetHeightBoost;

                m_OffsetHeightDefaultLow = m_OffsetHeightDefault - 2f;
                m_OffsetHeightMaxLow = m_OffsetHeightMax - 2f;
                m_OffsetHeightBoostLow = m_OffsetHeightBoost - 2f;
            }
        }
    }

    private void UpdatePhysicsOption()
    {
        // Like StartPhysicsOption, this does nothing without a game manager, and it reads the
        // manager's settings again on each call.
        if (ZpGameGlobals.m_ScriptGM == null)
        {
            return;
        }

        m_bUseDynamicPhysicsForDrift = ZpGameGlobals.m_ScriptGM.GetUseDynamicPhysics();
        if (m_bUseDynamicPhysicsForDrift == true)
        {
            int iTempSensitivity = ZpGameGlobals.m_ScriptGM.GetSensitivity();

            // The manager's drift fields are rewritten only when the level changes. This keeps any
            // values the manager changed in the meantime for the same level.
            if (m_iPrevSensitivity != iTempSensitivity)
            {
                ZpGameGlobals.m_ScriptGM.m_RaceCameraFollowX = m_ControlSensitivity.m_fRaceCameraFollowRatio[iTempSensitivity];
                ZpGameGlobals.m_ScriptGM.m_TargetAngleOfBody = m_ControlSensitivity.m_fTargetAngleOfBody[iTempSensitivity];
                ZpGameGlobals.m_ScriptGM.m_TimeToTargetAngle = m_ControlSensitivity.m_fTimeToTargetAngle[iTempSensitivity];
                ZpGameGlobals.m_ScriptGM.m_AngleMultiplier = m_ControlSensitivity.m_fAngleMultiplier[iTempSensitivity];

                m_iPrevSensitivity = iTempSensitivity;
            }

            // These are re-read on every call whether or not the level changed, so they always
            // follow the manager's current values.
            m_ConstDriftAngleVehicle = ZpGameGlobals.m_ScriptGM.GetTargetAngleOfBody();
            m_DriftActionDefaultAngle = ZpGameGlobals.m_ScriptGM.GetTargetAngleOfBody();
            m_BodyGraphicDefaultAngle = m_DriftActionDefaultAngle;
            m_fTimeToTargetAngle = ZpGameGlobals.m_ScriptGM.GetTimeToTargetAngle();
            m_fStandardSpeedKPH = ZpGameGlobals.m_ScriptGM.GetStandardSpeedKPH();
            m_DriftSteerTorqueMultiplier = ZpGameGlobals.m_ScriptGM.GetTorqueMultiplier();
            m_fTorqueMaxClamp = ZpGameGlobals.m_ScriptGM.GetMaxTorque();
            m_fDynamicDriftAngleMultiplier = ZpGameGlobals.m_ScriptGM.GetAngleMultiplier();
            m_fPenaltyAngle = ZpGameGlobals.m_ScriptGM.GetPenaltyAngle();
        }

        m_bUseCameraMovement = ZpGameGlobals.m_ScriptGM.GetUseCameraMovement();
        if (m_bUseCameraMovement == true)
        {
            m_eCameraType = (eCameraType)ZpGameGlobals.m_ScriptGM.GetCamType();
            if (m_eCameraType == eCameraType.FollowRoad)
            {
                ZpGameGlobals.m_ScriptCamera.m_bFollowRoad = true;
                m_CameraTransform = ZpGameGlobals.m_ScriptCamera.transform;
            }
            else
            {
                m_fCamStartAngle = ZpGameGlobals.m_ScriptGM.GetCamStartAngle();
                m_fCamAngleMultiplier = ZpGameGlobals.m_ScriptGM.GetCamAngleMultiplier();
                m_fCamAngleClamp = ZpGameGlobals.m_ScriptGM.GetCamAngleClamp();
                m_fCamSpeedToTarget = ZpGameGlobals.m_ScriptGM.GetCamSpeedToTarget();
                m_fCamSpeedToOrigin = ZpGameGlobals.m_ScriptGM.GetCamSpeedToOrigin();
            }
        }

        m_fCamDistance = ZpGameGlobals.m_ScriptGM.GetCameraDistance();
        ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonDefault = m_fCamDistance;
        ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonMax = m_fCamDistance + 0.5f;
        ZpGameGlobals.m_ScriptCamera.m_OffsetHorizonBoost = ZpGameGlobals.m_ScriptGM.GetBoostCameraDistance();

        m_bUseForceDrift = ZpGameGlobals.m_ScriptGM.GetUseForceDrift();

        m_bUseForceSlip = ZpGameGlobals.m_ScriptGM.GetUseVehicleSlip();
        // The custom-slip flag is not re-read here. The choice made in StartPhysicsOption still
        // decides whether these single values are refreshed.
        if (m_bUseCustomedSlipStat == true)
        {
            m_fSlipStiffness = ZpGameGlobals.m_ScriptGM.GetSlipStiffness();
            m_fStiffnessDriftingOnSlipArea = ZpGameGlobals.m_ScriptGM.GetDriftSlipStiffness();
            m_fSideForceMultifly = ZpGameGlobals.m_ScriptGM.GetMulSideForce();
            m_fSideForceMultiflyWhenDirectionChanged = ZpGameGlobals.m_ScriptGM.GetMulSideForceDirChanged();
            m_fDelayTime = ZpGameGlobals.m_ScriptGM.GetDelayTime();
            m_fTimeToReturnZero = ZpGameGlobals.m_ScriptGM.GetTimeToReturnZeroForce();
            m_fClampForce = ZpGameGlobals.m_ScriptGM.GetClampForce();
            m_fClampForceWhileDrifting = ZpGameGlobals.m_ScriptGM.GetDriftSideForce();
        }

        // The ratio is the base plus the accel stat over the denominator. Example: base 1, stat 50
        // and denominator 100 give 1.5. A denominator of 0 produces infinity or NaN from the float
        // division.
        m_fSpeedUpRatio = ZpGameGlobals.m_ScriptGM.GetAccelBaseRatio() + (m_fStatAccel / ZpGameGlobals.m_ScriptGM.GetAccelDenominator());
        // The turbo bonus multiplies the whole turbo ratio, and only for body type 3. Every other
        // type multiplies by 1.
        m_fTurboRatio = (ZpGameGlobals.m_ScriptGM.GetTurboBaseRatio() + (m_fStatTurbo / ZpGameGlobals.m_ScriptGM.GetTurboDenominator())) * (m_iBodyType == 3 ? ZpGameGlobals.m_ScriptGM.GetTurboBonusRatio() : 1);
        m_fTurboBaseRatio = ZpGameGlobals.m_ScriptGM.GetTurboBaseRatio();

        if (m_iBodyType == 2)
        {
            // Body type 2 adds an extra stat × bonus on top of the base speed-up ratio. With a
            // stat of 50 and a bonus of 0.01, that adds 0.5.
            m_fSpeedUpRatio += m_fStatAccel * ZpGameGlobals.m_ScriptGM.GetAccelBonusRatio();
        }

        m_bUseForceDrift = ZpGameGlobals.m_ScriptGM.GetUseForceDrift();
    }

    public void CheckAutoDriveState()
    {
        // Switches the local vehicle between auto-AI and local control from the manager's setting.
        // The cast yields null if the local vehicle is not a ZpVehicleRemoteController.
        if (ZpGameGlobals.m_ScriptGM.GetUseAutoDrive())
        {
            (ZpGameGlobals.GetVehicleLOCAL() as ZpVehicleRemoteController).ChangeAutoAI();
        }
        else
        {
            (ZpGameGlobals.GetVehicleLOCAL() as ZpVehicleRemoteController).ChangeLocal();
        }
    }

    public void UpdateControlOption()
    {
        // Both drift flags follow the one pref together. A missing key turns both off.
        if (PlayerPrefs.GetInt("_USE_DYNAMIC_PHYSICS_", 0) == 0)
        {
            m_bUseDynamicPhysicsForDrift = false;
            m_bUseForceDrift = false;
        }
        else
        {
            m_bUseDynamicPhysicsForDrift = true;
            m_bUseForceDrift = true;
        }

        if (m_bUseDynamicPhysicsForDrift == true)
        {
            // Only the angle, time, multiplier and camera values are refreshed here. Speed, torque
            // and penalty angle keep the values set earlier.
            int iTempSensitivity = PlayerPrefs.GetInt("_INGAME_CONTROL_SENSITIVITY_", 2);

            m_ConstDriftAngleVehicle = m_ControlSensitivity.m_fTargetAngleOfBody[iTempSensitivity];
            m_DriftActionDefaultAngle = m_ControlSensitivity.m_fTargetAngleOfBody[iTempSensitivity];
            m_BodyGraphicDefaultAngle = m_DriftActionDefaultAngle;
            m_fTimeToTargetAngle = m_ControlSensitivity.m_fTimeToTargetAngle[iTempSensitivity];
            m_fDynamicDriftAngleMultiplier = m_ControlSensitivity.m_fAngleMultiplier[iTempSensitivity];
            // Unlike StartPhysicsOption, the camera ratio here comes from the PlayerPrefs level.
            ZpGameGlobals.m_ScriptCamera.m_fRatioFollowManualDriftX = m_ControlSensitivity.m_fRaceCameraFollowRatio[iTempSensitivity];
        }
    }

    public void UseLesserStiffness()
    {
        // Keeps m_CurrentStiffness equal to the sideways curve's stiffness. Both take the slip
        // stiffness on a slip area and the default stiffness everywhere else.
        if (m_bOnSlipArea == true)
        {
            m_WFCureveSideway.stiffness = m_fSlipStiffness;
            m_CurrentStiffness = m_fSlipStiffness;
        }
        else
        {
            m_WFCureveSideway.stiffness = m_ConstDefaultStiffness;
            m_CurrentStiffness = m_ConstDefaultStiffness;
        }
    }

    public void FixedUpdateOptinalPhysics()
    {
        // Side force is computed only while grounded on a slip area and not flying. In every other
        // state it is zeroed so no leftover force carries over.
        if ((m_OnFlyState == false) && (m_bOnSlipArea == true) && (m_IsWheelGroundedAny == true))
        {
            FixedUpdateSideForce();
        }
        else
        {
            m_fSideForceOnSlipArea = 0f;
        }
    }

    protected void FixedUpdateWaterStreamBase()
    {
        // Only the front wheels are checked, and a wheel with no ground hit is skipped.
        foreach (ZpWheel tpCurWheel in m_ArrayFWheel)
        {
            WheelHit hit;

            if (tpCurWheel.m_Collider.GetGroundHit(out hit) == true)
            {
                // The m_bInWaterArea guard makes entering and leaving edge-triggered, and each
                // break stops the scan after the first transition in a call.
                if (hit.collider.tag == "ROAD_MAT_WATER" && m_bInWaterArea == false)
                {
                    m_bInWaterArea = true;
                    // Entering water sets the water sideways stiffness, starts the repeating
                    // effect and snaps the camera target to the water position.
                    SetStiffnessSideway(m_ConstWaterStiffness);

                    StartCoroutine("ShowWaterStreamEffect");
                    m_CameraTarget.localPosition = cameraTargetPosInTheWater;

                    break;
                }
                else if (hit.collider.tag != "ROAD_MAT_WATER" && m_bInWaterArea == true)
                {
                    m_bInWaterArea = false;
                    // The effect coroutine was started by name, so stopping it by name ends its
                    // loop.
                    StopCoroutine("ShowWaterStreamEffect");

                    if (IsPlayerTypeLocal() == true)
                    {
                        // Restarting keeps only one camera return running, and only the local
                        // player's camera is moved back.
                        StopCoroutine("MoveCameraSlowly");
                        StartCoroutine("MoveCameraSlowly");
                    }

                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.SLIP_STREAM_OFF, m_GameObj); //분수효과 off.

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sends the effect-on event every half second with no exit condition, so it runs until it is
    /// stopped by name.
    /// </summary>
    IEnumerator ShowWaterStreamEffect()
    {
        while (true)
        {
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.SLIP_STREAM_ON, m_GameObj); //분수효과 on
            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator MoveCameraSlowly()
    {
        // X is kept from the current position, and only Y and Z are blended back toward the origin
        // position.
        Vector3 tempCameraPos = m_CameraTarget.localPosition;
        float fTempLerp = 0f;

        while (fTempLerp < 1f)
        {
            // The blend advances by a quarter of the fixed step on each frame. With a step of
            // 0.02, it grows by 0.005 a frame and takes about 200 frames.
            fTempLerp += m_FixedUpdateDeltaTime * 0.25f;

            tempCameraPos.y = Mathf.Lerp(cameraTargetPosInTheWater.y, cameraTargetPosOrigin.y, fTempLerp);
            tempCameraPos.z = Mathf.Lerp(cameraTargetPosInTheWater.z, cameraTargetPosOrigin.z, fTempLerp);

            m_CameraTarget.localPosition = tempCameraPos;

            // It yields once per rendered frame but advances by the physics step, so the return
            // lasts a number of frames rather than a fixed number of seconds.
            yield return null;
        }
    }

    /// <summary>
    /// Starts from the velocity at call time and eases toward from × ratio², because the ratio is
    /// applied once in "to" and again inside each Lerp. With ratio 0.5, velocity 20 and time 0.5 at
    /// a 0.02 fixed step, the target is 5 and t grows by 0.04 a pass, so the velocity goes 19.4,
    /// 18.8 and on down to 5 in about 25 passes, where the loop ends.
    /// </summary>
    IEnumerator ReduceVehicleSpeedLerp(float time = 0.5f)
    {
        // The velocity is captured once at the start. Changes made by physics during the ramp are
        // overwritten on every pass.
        Vector3 from = m_RigidBody.velocity;
        Vector3 to = from * m_ConstStartBoosterRatioMIN;
        // t is the fixed step over the requested time. With 0.02 and 0.5 it is 0.04, and a time of
        // 0 would make it infinite.
        float t = (Time.fixedDeltaTime * (1.0f / time));

        Vector3 reducedVelocity = Vector3.zero;

        // Each pass moves t on by its first value; Mathf.Lerp clamps t, so the last pass, with t
        // at 1 or just past it, writes the target.
        for (float step = t; t < 1.0f + step; t += step)
        {
            reducedVelocity.x = Mathf.Lerp(from.x, to.x * m_ConstStartBoosterRatioMIN, t);
            reducedVelocity.y = Mathf.Lerp(from.y, to.y * m_ConstStartBoosterRatioMIN, t);
            reducedVelocity.z = Mathf.Lerp(from.z, to.z * m_ConstStartBoosterRatioMIN, t);

            m_RigidBody.velocity = reducedVelocity;

            // Each pass waits the fixed step times the requested time. With 0.02 and 0.5 that is
            // 0.01 seconds, so passes can come once per frame.
            yield return new WaitForSeconds(Time.fixedDeltaTime * time);
        }
    }
}
