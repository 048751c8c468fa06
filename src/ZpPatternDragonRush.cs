/*
 * Turns a vehicle into a dragon for a while, steers it along the track at raised speed, then
 * changes it back. Spawn makes the prefab and sets the target vehicle and the duration, and Start
 * launches a small state machine. NextState looks up a coroutine by reflection from the current
 * State name, so DRAGON_STATE runs first and then hands over to RESTORE_STATE. Once the dragon is
 * shown (m_IsChanged), FixedUpdate drives the local vehicle's rotation and velocity through
 * FixedUpdateRoad or FixedUpdateEmptyRoad. OnTriggerEnter pushes other vehicles aside while the
 * state is DRAGON.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class ZpPatternDragonRush : ZpPatternItemBase
{
    /// <summary>
    /// Multiplied by Time.fixedDeltaTime to give the per-step Lerp/Slerp fraction; with a fixed
    /// step of 0.02 s that is 0.16, so about 16% of the remaining gap is closed each physics step.
    /// </summary>
    private const float m_ConstTransformLerpRatio = 8.0f;
    /// <summary>
    /// Used twice: as the per-step increment of m_CurSpeedUp and as the interval in seconds for the
    /// fall correction in FixedUpdateRoad.
    /// </summary>
    private const float m_ConstUpdateTime = 0.1f;
    /// <summary>
    /// Distance ahead along the track at which the steering target point is looked up.
    /// </summary>
    private const float m_DefaultFindForwardDistance = 25.0f;

    /// <summary>
    /// Each member name must match a private coroutine named with an "_STATE" suffix, because
    /// NextState finds it by reflection; renaming one side leaves GetMethod without a match.
    /// </summary>
    public enum State
    {
        DRAGON,
        RESTORE,
    }

    /// <summary>
    /// Effect spawned when the rush begins; m_PrefabExplodePost is spawned on restore, and m_Dragon
    /// is the model kept on the hide layer until the change.
    /// </summary>
    public GameObject m_PrefabExplodePrev = null;
    public GameObject m_PrefabExplodePost = null;
    public GameObject m_Dragon = null;

    private ZpTrackObjectPool m_TrackObjPool = null;
    /// <summary>
    /// Read by the DRAGON_STATE loop and by OnTriggerEnter, which only pushes vehicles while it is
    /// DRAGON.
    /// </summary>
    private State m_eState = State.DRAGON;

    /// <summary>
    /// Seconds after the rush starts before the vehicle is hidden and the dragon shown;
    /// m_PostChangeTime is the wait in RESTORE_STATE before the vehicle is shown again.
    /// </summary>
    public float m_PrevChangeTime = 4.5f;
    public float m_PostChangeTime = 4.5f;

    /// <summary>
    /// Set by Spawn and compared against real time elapsed, so time scale does not stretch it.
    /// </summary>
    private float m_Duration = 0f;
    /// <summary>
    /// Set by RestoreImmedeate and polled once per fixed step by the DRAGON loop, so the switch to
    /// RESTORE happens on the next step and not at once.
    /// </summary>
    private bool m_RestoreImmediate = false;

    public string m_AnimForward = "Take 001";

    protected List<ZpUtility.LayerBackup> m_ListVehicleLayerBackup = new List<ZpUtility.LayerBackup>();
    /// <summary>
    /// Holds the dragon's original layers while it sits on the hide layer; restored at the change
    /// and filled again in RESTORE_STATE.
    /// </summary>
    private List<ZpUtility.LayerBackup> m_ListLayerBackup = new List<ZpUtility.LayerBackup>();

    /// <summary>
    /// Holds the most recent explosion instance; RESTORE_STATE detaches the first one before
    /// spawning the second into this field.
    /// </summary>
    private GameObject m_Explosion = null;

    /// <summary>
    /// Extra speed as a fraction of the default maximum. It grows by 0.1 each fixed step up to
    /// m_PecentOfSpeedUp; with a cap of 0.5 it is reached after five steps, giving 1.5 times the
    /// default top speed.
    /// </summary>
    private float m_CurSpeedUp = 0f;

    /// <summary>
    /// False until the dragon is shown; FixedUpdate does no steering before that.
    /// </summary>
    private bool m_IsChanged = false;
    /// <summary>
    /// Zero until the dragon appears on the local vehicle. A nonzero value turns on the fall
    /// correction in FixedUpdateRoad, and since it is not advanced here, the correction runs on
    /// every call from 0.1 s after the change.
    /// </summary>
    private float m_PrevUpdateTime = 0f;
    /// <summary>
    /// The vehicle's default top speed captured in Start and written back in RESTORE_STATE.
    /// </summary>
    private float m_MaxSpeedPerHourDefault = 0f;
    /// <summary>
    /// Latched when the vehicle hits a jump target while flying, so that no velocity is forced
    /// during that jump; cleared when the vehicle is no longer flying.
    /// </summary>
    private bool m_OnJumpTarget = false;

    /// <summary>
    /// Latch set when the vehicle reports a fence hit and held for 0.5 s of fixed time; while it is
    /// held, obstacles no longer force the plain forward-velocity mode.
    /// </summary>
    private bool m_OnFenceCollision = false;
    private float m_FenceCollisionTime = 0f;

    /// <summary>
    /// Reset to the default in Start; not changed anywhere else in this class.
    /// </summary>
    private float m_FindForwardDistance = m_DefaultFindForwardDistance;

    public ZpPatternDragonRush() { }


    public float                    CurSpeedUp      { get { return m_CurSpeedUp; } }


    /// <summary>
    /// A second spawn on a vehicle that already has a dragon rush stops the old one first. The
    /// fields are set right after Instantiate, before the component's Start runs, so Start sees the
    /// target and duration. A prefab without this component is logged and destroyed.
    /// </summary>
    static public void Spawn(GameObject InPrefab, ZpVehicleBase InTargetVehicle, float InDuration)
    {
        if (InTargetVehicle.IsNowAffectedPattern(BMItemType.DRAGON_RUSH))
        {
            InTargetVehicle.StopAffectedPattern(BMItemType.DRAGON_RUSH);
        }

        GameObject newGameObject = Object.Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation) as GameObject;

        ZpPatternDragonRush pattern = newGameObject.GetComponent<ZpPatternDragonRush>();
        if (pattern)
        {
            pattern.m_ItemType = BMItemType.DRAGON_RUSH;
            pattern.TargetVehicle = InTargetVehicle;
            pattern.m_Duration = InDuration;
        }
        else
        {
            ZpLog.Error(ZpLog.E_Category.None, "ZpPatternDragonRush::Spawn Error!!");
            Destroy(newGameObject);
        }
    }

    /// <summary>
    /// Hides the dragon model at once. Without a target vehicle the state machine never starts, and
    /// the object stays idle.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        ZpUtility.ChangeLayerWithBackupAll(m_Dragon, ZpGameGlobals.m_LayerHide, ref m_ListLayerBackup);

        m_CurSpeedUp = 0f;
        if (TargetVehicle != null)
        {
            // Takes the pool from the waypoint manager when one exists, otherwise searches the
            // scene for one.
            m_TrackObjPool = (ZpGameGlobals.m_ScriptWPM != null) ? ZpGameGlobals.m_ScriptWPM.m_TrackObjPool : (FindObjectOfType(typeof(ZpTrackObjectPool)) as ZpTrackObjectPool);

            m_FindForwardDistance = m_DefaultFindForwardDistance;
            m_MaxSpeedPerHourDefault = TargetVehicle.m_MaxSpeedPerHourDefault;

            // The state has to be set before NextState, which reads m_eState to choose the
            // coroutine.
            SetNextState(State.DRAGON);
            NextState();
        }
    }

    /// <summary>
    /// Steering is applied only on the local vehicle, only in DRAGON state and only after the
    /// dragon is shown.
    /// </summary>
    void FixedUpdate()
    {
        if (TargetVehicle != null && TargetVehicle == ZpGameGlobals.GetVehicleLOCAL())
        {
            if (m_eState == State.DRAGON)
            {
                if (m_IsChanged == true)
                {
                    // Once a fence hit is seen, the latch ignores new reports until 0.5 s of fixed
                    // time has passed.
                    if (m_OnFenceCollision == false)
                    {
                        if (TargetVehicle.m_OnFenceCollision == true)
                        {
                            m_OnFenceCollision = TargetVehicle.m_OnFenceCollision;
                            m_FenceCollisionTime = 0f;
                        }
                    }
                    else
                    {
                        m_FenceCollisionTime += Time.fixedDeltaTime;
                        if (m_FenceCollisionTime > 0.5f)
                        {
                            m_OnFenceCollision = false;
                        }
                    }

                    m_CurSpeedUp = Mathf.Min(m_CurSpeedUp + m_ConstUpdateTime, ZpItemDragonRush.ms_ItemDefault.m_PecentOfSpeedUp);

                    // Example: a default of 200 km/h with m_CurSpeedUp at 0.5 gives 300 km/h,
                    // about 83.3 m/s.
                    float MaxSpeedMPS = ZpUtility.ConvertKMPerHourToMetersPerSecond(TargetVehicle.GetMaxSpeedKPHDefault() * (1 + m_CurSpeedUp));
                    ZpRoadPlane CurrentRoad = ZpGameGlobals.m_ScriptTrackM.GetCurrentSeg(TargetVehicle.gameObject);
                    if (CurrentRoad != null)
                    {
                        // While flying, velocity is steered only when no jump target has been hit
                        // and the body is not kinematic.
                        if (TargetVehicle.m_OnFlyState == true)
                        {
                            if (TargetVehicle.m_OnJumpTarget == true)
                            {
                                m_OnJumpTarget = true;
                            }

                            // Casts down up to 20 m from a point above the vehicle. On a hit the
                            // road logic runs in jump mode with that hit and keeps vertical
                            // velocity; with no hit, only the heading is pulled forward and y
                            // velocity is kept so gravity still acts.
                            if (m_OnJumpTarget == false && TargetVehicle.m_RigidBody.isKinematic == false)
                            {
                                RaycastHit HitInfo;
                                LayerMask LayerMaskOnRaycast = (1 << ZpGameGlobals.m_LayerRoad) | (1 << ZpGameGlobals.m_LayerRoadSide);

                                // 추월 도로도 체크해야 한다.
                                bool bResultHit = Physics.Raycast(TargetVehicle.transform.position + TargetVehicle.transform.up * ZpGameGlobals.m_ScriptTrackM.GetRoadRaycastDistance(null), -TargetVehicle.transform.up,
                                                                    out HitInfo, 20.0f, LayerMaskOnRaycast);

                                if (bResultHit == true)
                                {
                                    FixedUpdateRoad(CurrentRoad, MaxSpeedMPS, HitInfo, true);
                                }
                                else
                                {
                                    Vector3 LinearVelocity = Vector3.Lerp(TargetVehicle.m_RigidBody.velocity, TargetVehicle.transform.forward * MaxSpeedMPS, Time.fixedDeltaTime * m_ConstTransformLerpRatio);
                                    LinearVelocity.y = TargetVehicle.m_RigidBody.velocity.y;
                                    TargetVehicle.m_RigidBody.velocity = LinearVelocity;
                                }
                            }
                        }
                        else
                        {
                            // Landing clears the jump latch. Segments flagged as empty use the
                            // hide-layer path instead of the road layers.
                            m_OnJumpTarget = false;
                            if (CurrentRoad.m_EmptyRoad == false)
                            {
                                FixedUpdateRoad(CurrentRoad, MaxSpeedMPS, new RaycastHit());
                            }
                            else
                            {
                                FixedUpdateEmptyRoad(CurrentRoad, MaxSpeedMPS);
                            }
                        }
                    }

                    // A vehicle reset ends the rush through the same flag as OnStop.
                    if (TargetVehicle.m_OnResetState == true)
                        RestoreImmedeate();
                }
            }
        }
    }

    /// <summary>
    /// Either just pulls velocity toward the vehicle's own forward, or steers toward a target point
    /// m_FindForwardDistance ahead projected onto the road. Jump mode keeps the current y velocity
    /// and uses the caller's hit instead of casting again. Ends with a pull toward the ground
    /// below.
    /// </summary>
    private void FixedUpdateRoad(ZpRoadPlane _road, float _fSpeed, RaycastHit _rayHit, bool _bJumpState = false)
    {
        if (TargetVehicle == null)
            return;

        Vector3 CurForwardPosition;
        Vector3 VectorUp = Vector3.up;
        Vector3 VectorForward = Vector3.forward;
        RaycastHit rayInfo = _rayHit;

        LayerMask LayerMaskOnRaycast = (1 << ZpGameGlobals.m_LayerRoad) | (1 << ZpGameGlobals.m_LayerRoadSide);

        float fLerpRatio = (Time.fixedDeltaTime * m_ConstTransformLerpRatio);

        // The target vehicle is expected to be a ZpVehicleRemoteController here, since its
        // obstacle list is read right after the cast.
        ZpVehicleRemoteController remoteVehicle = TargetVehicle as ZpVehicleRemoteController;
        List<ZpObstacle> ListObstacle = remoteVehicle.GetObstacleList;

        // OBB-checked roads, roads without colliders, shortcut roads, or nearby obstacles while
        // the fence latch is off all skip target-point steering and only pull velocity toward the
        // current heading.
        if (_road.m_IsUseOBBCheck == true || _road.m_IsUseCollider == false || (m_OnFenceCollision == false && ListObstacle.Count > 0) || TargetVehicle.m_IsEnterShortcutRoad == true)
        {
            if (TargetVehicle.m_RigidBody.isKinematic == false)
            {
                Vector3 LinearVelocity = Vector3.Lerp(TargetVehicle.m_RigidBody.velocity, TargetVehicle.transform.forward * _fSpeed, fLerpRatio);
                if (_bJumpState == true)
                {
                    LinearVelocity.y = TargetVehicle.m_RigidBody.velocity.y;
                }
                TargetVehicle.m_RigidBody.velocity = LinearVelocity;
            }
        }
        else
        {
            // Main roads take the target point from the waypoint manager; other roads take it from
            // the track manager's raw lookup.
            if (_road.m_Parent.m_MainRoad == true)
            {
                ZpGameGlobals.m_ScriptWPM.GetForwardPosition(TargetVehicle,
                                                             0, m_FindForwardDistance,
                                                             _road, ZpWayPointManager.SET.S_3,
                                                             TargetVehicle.transform.position,
                                                             out CurForwardPosition, out VectorUp);
            }
            else
            {
                CurForwardPosition = ZpGameGlobals.m_ScriptTrackM.GetForwardPositionRaw(TargetVehicle.gameObject, m_FindForwardDistance, out VectorUp);
            }

            bool bHittedNormalRaycast = false;
            // Starts true so that in jump mode the hit passed in by FixedUpdate is used without a
            // new cast.
            bool bResultHit = true;

            if (_bJumpState == false)
            {
                bResultHit = Physics.Raycast(CurForwardPosition + TargetVehicle.transform.up * ZpGameGlobals.m_ScriptTrackM.GetRoadRaycastDistance(null), -TargetVehicle.transform.up,
                                                        out rayInfo, float.PositiveInfinity, LayerMaskOnRaycast);
            }


            if (bResultHit == true)
            {
                // Snapping the target to the road surface and using its normal as up keeps the
                // vehicle aligned to slopes.
                CurForwardPosition = rayInfo.point;
                VectorUp = rayInfo.normal;
                bHittedNormalRaycast = true;
            }

            VectorForward = CurForwardPosition - TargetVehicle.transform.position;

            // Rotation is changed only when a road surface was found; velocity is steered toward
            // the target either way.
            if (bHittedNormalRaycast == true)
            {
                TargetVehicle.transform.rotation = Quaternion.Slerp(TargetVehicle.transform.rotation, Quaternion.LookRotation(VectorForward.normalized, VectorUp), fLerpRatio);
            }

            if (TargetVehicle.m_RigidBody.isKinematic == false)
            {
                Vector3 LinearVelocity = Vector3.Lerp(TargetVehicle.m_RigidBody.velocity, VectorForward.normalized * _fSpeed, fLerpRatio);
                if (_bJumpState == true)
                {
                    LinearVelocity.y = TargetVehicle.m_RigidBody.velocity.y;
                }
                TargetVehicle.m_RigidBody.velocity = LinearVelocity;
            }
        }

        // Fall correction: adds the offset from the vehicle to the ground point below it to the
        // velocity. Ground 0.3 m below adds about 0.3 m/s downward, pulling the vehicle back onto
        // the road.
        if (m_PrevUpdateTime != 0f)
        {
            // 낙하 보정을 추가.
            if (TargetVehicle.m_RigidBody.isKinematic == false && m_PrevUpdateTime + m_ConstUpdateTime < Time.realtimeSinceStartup)
            {
                bool bResultHit = Physics.Raycast(TargetVehicle.transform.position + TargetVehicle.transform.up * ZpGameGlobals.m_ScriptTrackM.GetRoadRaycastDistance(_road), -TargetVehicle.transform.up,
                                                    out rayInfo, float.PositiveInfinity, LayerMaskOnRaycast);
                if (bResultHit == true)
                {
                    Vector3 distanceNormal = rayInfo.point - TargetVehicle.transform.position;
                    Vector3 NewVelocity = TargetVehicle.m_RigidBody.velocity + distanceNormal;

                    if (_bJumpState == true)
                    {
                        NewVelocity.y = TargetVehicle.m_RigidBody.velocity.y;
                    }
                    TargetVehicle.m_RigidBody.velocity = NewVelocity;
                }
            }
        }
    }

    /// <summary>
    /// Used for segments flagged as empty. It always rotates toward the raw forward point and pulls
    /// toward ground found on the hide layer, not on the road layers.
    /// </summary>
    private void FixedUpdateEmptyRoad(ZpRoadPlane _road, float _fSpeed)
    {
        if (TargetVehicle == null)
            return;

        Vector3 up;
        RaycastHit HitInfo;

        LayerMask LayerMaskOnRaycast = (1 << ZpGameGlobals.m_LayerHide);

        Vector3 pos = ZpGameGlobals.m_ScriptTrackM.GetForwardPositionRaw(TargetVehicle.gameObject, m_FindForwardDistance, out up);
        Vector3 forward = pos - TargetVehicle.transform.position;

        TargetVehicle.transform.rotation = Quaternion.Slerp(TargetVehicle.transform.rotation, Quaternion.LookRotation(forward.normalized, up), Time.fixedDeltaTime * m_ConstTransformLerpRatio);
        if (TargetVehicle.m_RigidBody.isKinematic == false)
        {
            TargetVehicle.m_RigidBody.velocity = Vector3.Lerp(TargetVehicle.m_RigidBody.velocity, forward.normalized * _fSpeed, Time.fixedDeltaTime * m_ConstTransformLerpRatio);

            bool bResultHit = Physics.Raycast(TargetVehicle.transform.position + TargetVehicle.transform.up * ZpGameGlobals.m_ScriptTrackM.GetRoadRaycastDistance(_road), -TargetVehicle.transform.up,
                                                out HitInfo, float.PositiveInfinity, LayerMaskOnRaycast);
            if (bResultHit == true)
            {
                Vector3 distanceNormal = HitInfo.point - TargetVehicle.transform.position;

                TargetVehicle.m_RigidBody.velocity += distanceNormal;
            }
        }
    }

    /// <summary>
    /// Builds the method name from the state, for example RESTORE becomes "RESTORE_STATE", and
    /// starts it as a new coroutine. The flags match the private instance coroutines.
    /// </summary>
    private void NextState()
    {
        string strMethodName = m_eState.ToString() + "_STATE";

        MethodInfo NextMethod = GetType().GetMethod(strMethodName, BindingFlags.NonPublic | BindingFlags.Instance);

        StartCoroutine((IEnumerator)NextMethod.Invoke(this, null));
    }

    /// <summary>
    /// Only records the state; nothing runs until NextState is called or the DRAGON loop checks the
    /// value.
    /// </summary>
    public void SetNextState(State InNext)
    {
        m_eState = InNext;
    }

    /// <summary>
    /// Sets up the rush, loops once per fixed step until an end condition is met, undoes the
    /// control and handling changes, then starts the next state.
    /// </summary>
    IEnumerator DRAGON_STATE()
    {
        if (TargetVehicle)
        {
            TargetVehicle.CancelItem();
            TargetVehicle.AddPattern(this);
            AttachTargetVehicle(gameObject);

            // Waits one physics step after attaching before the sound, collision and control
            // changes.
            yield return new WaitForFixedUpdate();

            if(ZpGameGlobals.m_ScriptSC != null && TargetVehicle.IsVehicleLocal())
            {    
                ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.DRAGON_USE);
                ZpGameGlobals.m_ScriptSC.PauseEngineSound(true);
            }

            // Real time is used, so the duration and change time ignore Time.timeScale.
            float StartTime = Time.realtimeSinceStartup;

            TargetVehicle.m_OnItemEffectDragonRush = true;
            TargetVehicle.StartIgnoreCollision(TargetVehicle, m_Duration);
            TargetVehicle.ForceDriftEnd();

            ZpEventListener.Broadcast("OnDriftAutoState_DEACTIVE", TargetVehicle);

            BMPlayerType playerType = TargetVehicle.m_PlayerType;
            ZpVehicleRemoteController remoteVehical = TargetVehicle as ZpVehicleRemoteController;

            // A locally driven human vehicle is switched to AI control during the rush; the type
            // saved above decides how control is given back after the loop.
            if (TargetVehicle.IsPlayerTypeAI() == false && TargetVehicle.IsPlayerTypeRemote() == false)
            {
                remoteVehical.ChangeAutoAI();
            }

            // The current power-handle level is saved and set to the highest index of the
            // vehicle's array, then restored after the loop.
            int nPrevHandleLevel = ZpGameGlobals.m_ScriptGM.GetPowerHandleLevel();
            ZpGameGlobals.m_ScriptGM.SetPowerHandleLevel(TargetVehicle.m_ArrayPowerHandleValue.Length - 1);

            m_Explosion = Instantiate(m_PrefabExplodePrev, transform.position, transform.rotation) as GameObject;

            ParticleEmitter[] ArrayEmitter = m_Explosion.GetComponentsInChildren<ParticleEmitter>();
            foreach (ParticleEmitter AEmitter in ArrayEmitter)
            {
                AEmitter.Emit();
            }

            AttachTargetVehicle(m_Explosion);

            m_IsChanged = false;
            // Each step re-sets the effect flag and the animation. The loop ends on an
            // immediate-restore request, when the duration has passed, when the vehicle is in
            // first place outside test mode, or when it has stopped driving. For example, with a
            // duration of 8 and a change time of 4.5, the dragon is visible from 4.5 s to 8 s.
            while (m_eState == State.DRAGON)
            {
                TargetVehicle.m_OnItemEffectDragonRush = true;
                m_Dragon.animation.CrossFade(m_AnimForward);

                float ElapseTime = Time.realtimeSinceStartup - StartTime;
                if (m_RestoreImmediate == true || ElapseTime > m_Duration ||
                    (ZpGameGlobals.m_ScriptGM.m_IsTestMode == false && TargetVehicle.m_RankOnRace == 1) ||
                    TargetVehicle.m_OnDriving == false)
                {
                    SetNextState(State.RESTORE);
                    break;
                }
                else
                {
                    // The change to the dragon happens only once, guarded by m_IsChanged.
                    if (m_IsChanged == false && ElapseTime > m_PrevChangeTime)
                    {
                        TargetVehicle.HideVehicle();

                        // 드래곤 모델 보이기

                        ZpUtility.RestoreLayerWithBackup(m_Dragon, ref m_ListLayerBackup);

                        // 비행시 효과를 켬
                        SetOptionalEffectEmitState(true);

                        if (TargetVehicle.IsVehicleLocal() == true)
                        {
                            ZpGameGlobals.m_ScriptCamera.m_OnDragon = true;
                            TargetVehicle.EnableInputAll(false);

                            ZpVehicleNotify noti = new ZpVehicleNotify();
                            noti.m_GameObject = ZpGameGlobals.GetVehicleLOCAL_OBJECT();
                            noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_DRAGON_RUSH_CAMERA_BOOST_ON);
                            ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", noti);

                            if (ZpGameGlobals.m_ScriptSC != null)
                            {
                                ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.DRAGON_FLY);
                            }

                            // Arms the fall correction in FixedUpdateRoad; set only on the local
                            // vehicle.
                            m_PrevUpdateTime = Time.realtimeSinceStartup;
                        }

                        m_IsChanged = true;
                    }
                }

                yield return new WaitForFixedUpdate();
            }

            if (playerType == BMPlayerType.LOCAL)
            {
                remoteVehical.ChangeLocal();
            }
            else if (playerType == BMPlayerType.REMOTE)
            {
                remoteVehical.ChangePlayer();
            }

            ZpGameGlobals.m_ScriptGM.SetPowerHandleLevel(nPrevHandleLevel);
        }

        // Starts the coroutine for whatever m_eState now holds, normally RESTORE set inside the
        // loop.
        NextState();

        yield break;
    }

    /// <summary>
    /// Undoes the rush: sound, camera and input on the local vehicle, the return effect, showing
    /// the vehicle, hiding the dragon again, and finally destroying this object.
    /// </summary>
    IEnumerator RESTORE_STATE()
    {
        TargetVehicle.RemovePattern(this);

        SetOptionalEffectEmitState(false);
        TargetVehicle.m_MaxSpeedPerHourDefault = m_MaxSpeedPerHourDefault;

        if (TargetVehicle && TargetVehicle.IsVehicleLocal())
        {
            if (ZpGameGlobals.m_ScriptSC != null)
            {
                ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.DRAGON_RETURN);
                ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.DRAGON_FLY);
                ZpGameGlobals.m_ScriptSC.PauseEngineSound(false);
            }

            ZpVehicleNotify noti = new ZpVehicleNotify();
            noti.m_GameObject = ZpGameGlobals.GetVehicleLOCAL_OBJECT();
            noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_DRAGON_RUSH_CAMERA_BOOST_OFF);
            ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", noti);

            ZpGameGlobals.m_ScriptCamera.m_OnDragon = false;
            ZpGameGlobals.GetVehicleLOCAL().EnableInputAll(true);
        }

        // Becomes the longest particle lifetime in the return effect, so the object lives until
        // that effect has finished.
        float ExplosionTime = 0;

        DetachTargetVehicle(m_Explosion);

        // 복귀시점 체크
        if (TargetVehicle)
        {
            m_Explosion = Instantiate(m_PrefabExplodePost, transform.position, transform.rotation) as GameObject;

            ParticleEmitter[] ArrayEmitter = m_Explosion.GetComponentsInChildren<ParticleEmitter>();
            foreach (ParticleEmitter AEmitter in ArrayEmitter)
            {
                if (AEmitter.maxEnergy > ExplosionTime)
                {
                    ExplosionTime = AEmitter.maxEnergy;
                }
                AEmitter.Emit();
            }

            TargetVehicle.StopIgnoreCollision(TargetVehicle);
        }

        // 드래곤 편승 발자국 이펙트 부착.
        AttachTargetVehicle(m_Explosion);
        
        // The vehicle stays hidden for m_PostChangeTime after the return effect starts.
        yield return new WaitForSeconds(m_PostChangeTime);

        TargetVehicle.ShowVehicle();

        // 드래곤 코스 내에서 사라짐 처리
        if (m_ListVehicleLayerBackup != null)
            ZpUtility.ChangeLayerWithBackupAll(m_Dragon, ZpGameGlobals.m_LayerHide, ref m_ListLayerBackup);

        TargetVehicle.m_OnItemEffectDragonRush = false;
        TargetVehicle.m_OnPrevPlayedDragonRush = true;

        // Waits for the rest of the effect, but at least 0.5 s. With a lifetime of 6 and
        // m_PostChangeTime 4.5 this waits 1.5 s; with a lifetime of 3 it waits 0.5 s.
        yield return new WaitForSeconds(Mathf.Max(ExplosionTime - m_PostChangeTime, 0.5f));

        DetachTargetVehicle(gameObject);
        DetachTargetVehicle(m_Explosion);

        Destroy(gameObject);

        yield break;
    }

    /// <summary>
    /// Sets a flag only; the DRAGON loop moves to RESTORE on its next fixed step.
    /// </summary>
    public void RestoreImmedeate() { m_RestoreImmediate = true; }
    public override void OnStop() { RestoreImmedeate(); }

    /// <summary>
    /// Works only during DRAGON state and only on rigidbody vehicles that are not themselves in a
    /// dragon rush. A local victim also gets a camera event and a shake.
    /// </summary>
    void OnTriggerEnter(Collider InOther)
    {
        bool bValid = (InOther.attachedRigidbody != null && TargetVehicle != null && m_eState == State.DRAGON);
        if (bValid == true)
        {
            ZpVehicleBase RemoteVehicle = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
            if (RemoteVehicle == null || RemoteVehicle.m_OnItemEffectDragonRush == true )
                    return;

            if (RemoteVehicle.IsPlayerTypeLocal() == true)
            {
                ZpVehicleNotify noti = new ZpVehicleNotify();
                noti.m_GameObject = RemoteVehicle.gameObject;
                noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_DRAGON_RUSH_CAMERA_WATER);
                ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", noti);

                ZpGameGlobals.m_ScriptCamera.Shake(ZpItemBase.m_CamShakeStr, ZpItemBase.m_CamShakeMinDir, ZpItemBase.m_CamShakeMaxDir);                
            }
            

            Vector3 CurForward = TargetVehicle.transform.right;

            // A positive dot product means the other vehicle is on the right, so it is pushed
            // right with the right-side animation. Zero or less counts as left and flips the push
            // direction.
            float fRightDotAgainst = Vector3.Dot(TargetVehicle.transform.right, RemoteVehicle.transform.position - TargetVehicle.transform.position);
            if (fRightDotAgainst <= 0.0f)
            {
                CurForward = -CurForward;
                ZpVehicleNotify noti = new ZpVehicleNotify();
                noti.m_GameObject = RemoteVehicle.gameObject;
                noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_DRAGON_RUSH_PUSH_ANIMATION_L);
                ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", noti);
            }
            else
            {
                ZpVehicleNotify noti = new ZpVehicleNotify();
                noti.m_GameObject = RemoteVehicle.gameObject;
                noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_DRAGON_RUSH_PUSH_ANIMATION_R);
                ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", noti);

            }
            ZpItemDragonRush.ms_ItemDefault.PlayVehicleForce(RemoteVehicle, CurForward);
        }
    }
}
