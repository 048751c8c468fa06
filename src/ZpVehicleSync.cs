/*
 * Synchronizes a networked vehicle's rigidbody and race state between players. On the sending
 * side, TransmitPacket packs position, rotation, velocities and vehicle state into a SyncPacket,
 * throttled per target slot by GetSendRate's distance tiers and the stored last-send times. On the
 * receiving side, OnReceiveTransform pushes snapshots newest-first into a 20-entry buffer,
 * OnReceiveState copies race state onto the vehicle script, and UpdateRemoteTransform moves the
 * body toward the newest snapshot while nudging a network clock shared by all instances. Nothing
 * runs until an ON_GAME notification sets m_NeedSync, and ghost replay and recording reuse the
 * same receive and update path.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ZpVehicleSync : MonoBehaviour {

    /// <summary>
    /// Seconds a snapshot may trail the network clock and still be extrapolated smoothly in
    /// UpdateRemoteTransform; older snapshots are applied directly.
    /// </summary>
    public float m_ExtrapolationLimit = 0.25f;
    /// <summary>
    /// Send intervals in seconds, indexed by SyncRate and paired entry for entry with
    /// m_ArraySyncRateDistance, so both arrays need at least four entries.
    /// </summary>
    public float[] m_ArraySyncRateTime = new float[]{0.15f,0.3f,0.5f,1.0f};
    /// <summary>
    /// Distance thresholds in world units; GetSendRate compares squared distances, so 50 becomes
    /// 2500, and anything at or beyond the RATE_2 threshold falls into RATE_3.
    /// </summary>
    public float[] m_ArraySyncRateDistance = new float[]{50.0f, 125.0f, 200.0f, 500.0f};
    /// <summary>
    /// Velocity at the previous send or ghost recording, shared by TransmitPacket and
    /// RecordingGhost as the baseline for the acceleration field.
    /// </summary>
    Vector3 m_LastVelocity;
    /// <summary>
    /// Realtime of the previous UpdateRemoteTransform call, used for its frame delta and as the
    /// reference time in RecordingGhost.
    /// </summary>
    float m_LastTransformUpdateTime;
    bool m_IsHost;
    /// <summary>
    /// Number of filled slots in m_BufferedState, capped at the buffer length;
    /// UpdateRemoteTransform moves nothing while it is zero.
    /// </summary>
    int m_TimestampCount;
    /// <summary>
    /// Set by an ON_GAME notification; every send, receive, update and ghost entry point returns
    /// early until then.
    /// </summary>
    bool m_NeedSync;
    bool m_RemoteDisconnected;
    /// <summary>
    /// When set, GetSendRate returns the RATE_0 interval for every target whatever the distance;
    /// being static, it applies to all instances at once.
    /// </summary>
    public static bool ms_ForceHighstSyncRate;
    Transform m_Transform;
    Rigidbody m_RigidBody;
    /// <summary>
    /// Received drift angle that UpdateRemoteTransform eases the local yaw toward each frame.
    /// </summary>
    float m_DriftAngleTarget;

    /// <summary>
    /// Realtime of the last packet sent to each target player slot; a slot with no entry reads as
    /// 0, so its first send is not held back.
    /// </summary>
    Dictionary<int, float> m_DircyLastSendTimeTransform = new Dictionary<int, float>();
    ZpVehicleBase m_ScriptVehicle;

    /*애니메이션*/
    ZpCharacterAnimation m_AnimCharacter;
    ZpVehicleAnimation m_AnimVehicle;

    /// <summary>
    /// One received snapshot; m_IsInterpolated and m_PosError are filled lazily the first frame
    /// UpdateRemoteTransform extrapolates it.
    /// </summary>
    internal struct State {
        internal bool m_IsInterpolated;
        internal float m_Timestamp; // The clients' timestamp for when the packet was sent.
        internal Vector3 m_Pos; // The position at the timestamp.
        internal Vector3 m_Velocity; // The velocity at the timestamp.
        internal Vector3 m_Accelation; // The acceleration at the timestamp.
        internal Quaternion m_Rotation; // The rotation at the timestamp.
        internal Vector3 m_AngularVelocity; // The angular velocity at the timestamp.
        internal Vector3 m_PosError; // The position error at the timestamp.
        internal float m_SendRate;
    }

    //We buffer the state updates instead of using a single state so that state updates can
    //arrive out of order or be dropped without it severely impacting the smoothness of the
    //interpolation.
    State[] m_BufferedState = new State[20];

    /// <summary>
    /// Inserts or overwrites, so each player slot keeps exactly one send time.
    /// </summary>
    public void SetLastSendTime(int InPlayerID, float InSendTime) { 
        if(m_DircyLastSendTimeTransform.ContainsKey(InPlayerID)) { 
            m_DircyLastSendTimeTransform[InPlayerID] = InSendTime;
        }
        else { 
            m_DircyLastSendTimeTransform.Add(InPlayerID, InSendTime);
        }
    }

    public float GetLastSendTime(int InPlayerID) { 
        float fTime = 0;
        if(m_DircyLastSendTimeTransform.ContainsKey(InPlayerID)) {
            fTime = m_DircyLastSendTimeTransform[InPlayerID];
        }

        return fTime;
    }

    /// <summary>
    /// Picks the first tier whose squared threshold exceeds the squared distance. With the default
    /// arrays, a target 100 units away gives 10000, which is not below 2500 but is below 15625, so
    /// the interval is 0.3 s.
    /// </summary>
    public float GetSendRate(ZpVehicleBase InTarget) { 
        float fSendRate = 0.1f;

        if (ms_ForceHighstSyncRate) {
            fSendRate = m_ArraySyncRateTime[(int)SyncRate.RATE_0];
        }
        else {
            float fDist = (InTarget.transform.position - transform.position).sqrMagnitude;
            if (fDist < (m_ArraySyncRateDistance[(int)SyncRate.RATE_0] * m_ArraySyncRateDistance[(int)SyncRate.RATE_0])) {
                fSendRate = m_ArraySyncRateTime[(int)SyncRate.RATE_0];
            }
            else if (fDist < (m_ArraySyncRateDistance[(int)SyncRate.RATE_1] * m_ArraySyncRateDistance[(int)SyncRate.RATE_1])) {
                fSendRate = m_ArraySyncRateTime[(int)SyncRate.RATE_1];
            }
            else if (fDist < (m_ArraySyncRateDistance[(int)SyncRate.RATE_2] * m_ArraySyncRateDistance[(int)SyncRate.RATE_2])) {
                fSendRate = m_ArraySyncRateTime[(int)SyncRate.RATE_2];
            }
            else { 
                fSendRate = m_ArraySyncRateTime[(int)SyncRate.RATE_3];
            }

        }

        return fSendRate;
    }

    /// <summary>
    /// Once set, UpdateRemoteTransform stops moving this vehicle; nothing in this class clears the
    /// flag.
    /// </summary>
    public void SetRemoteDisconnected() { 
        m_RemoteDisconnected = true;
    }

    /// <summary>
    /// Only the count is reset; buffered entries remain, so OnReceiveTransform still rejects
    /// packets older than the one in slot 0.
    /// </summary>
    public void ResetTimeStampCount() { 
        m_TimestampCount = 0;
    }


    /// <summary>
    /// Index into m_ArraySyncRateTime and m_ArraySyncRateDistance, nearest tier first.
    /// </summary>
    public enum SyncRate { 
        RATE_0,
        RATE_1,
        RATE_2,
        RATE_3
    }

    /// <summary>
    /// Race state that travels alongside a transform snapshot; OnReceiveState applies it and
    /// RecordingGhost stores it.
    /// </summary>
    public struct StateData { 
        public short m_AnimVehicleID;
        public short m_AnimCharacterID;

        //상태 정보
        public byte m_CurrentLap;
        public float m_CurrentDistance;
        public float m_CurrentSteer;
        public short m_DriftAngle;
        public bool m_OnBoostState;
        public bool m_OnSlipStream;
        public bool m_OnDriftAction;

    }

    /// <summary>
    /// Transform snapshot read by OnReceiveTransform, with m_Time on the GetNetworkTime clock.
    /// </summary>
    public struct SyncData { 
        /*트랜스폼 동기화 */
        public float m_Time;
        public Vector3 m_Position;
        public Quaternion m_Rotation;
        public Vector3 m_Velocity;
        public Vector3 m_Accelation;
        public Vector3 m_AngularVel;
        public float m_SendRate;
    }

    /// <summary>
    /// Only STATE_ACTIVATED carrying ON_GAME has an effect: it restarts the static network clock at
    /// the current realtime for every instance and enables syncing.
    /// </summary>
    public void OnVehicleNotify(object InObject) {
        ZpVehicleNotify vn = InObject as ZpVehicleNotify;
        switch (vn.m_Event.m_Type) {
            case ZpVehicleEvent.Type.STATE_ACTIVATED:
                ZpGameMaster.GameState eActivatedState = (ZpGameMaster.GameState)vn.m_Event.m_ValueINT;
                if (eActivatedState == ZpGameMaster.GameState.ON_GAME) {
                    Debug.LogError("IN OnVehicleNotify");
                    ms_TimeGameStart = Time.realtimeSinceStartup;
                    m_NeedSync = true;
                }
                break;
        }
    }

    /// <summary>
    /// Wire form combining the SyncData and StateData fields, built by TransmitPacket and handed to
    /// the network layer.
    /// </summary>
    public struct SyncPacket { 
        //트랜스 폼
        public float m_Time;
        public Vector3 m_Position;
        public Quaternion m_Rotation;
        public Vector3 m_Velocity;
        public Vector3 m_Accelation;
        public Vector3 m_AngularVel;
        public float m_SendRate;

        //애니메이션
        public short m_AnimVehicleID;
        public short m_AnimCharacterID;

        //상태 정보
        public byte m_CurrentLap;
        public float m_CurrentDistance;
        public float m_CurrentSteer;
        public short m_DriftAngle;
        public bool m_OnBoostState;
        public bool m_OnSlipStream;
        public bool m_OnDriftAction;
    }

    /// <summary>
    /// Sends at most one packet per InSendRate seconds to each target slot. Example: with
    /// InSendRate 0.15, a last send 0.1 s ago sends nothing; at 0.2 s a packet goes out and the
    /// slot's send time is refreshed.
    /// </summary>
    public void TransmitPacket(ZpVehicleBase InTarget, float InSendRate) {

        if (!m_NeedSync) {
            return;
        }

        float fClientTimestamp = Time.realtimeSinceStartup - GetLastSendTime(InTarget.m_PlayerSlot);

        if (fClientTimestamp > InSendRate) {

            Vector3 rbVelocity = m_RigidBody.velocity;

            SyncPacket sp;
            sp.m_Time = GetNetworkTime();
            sp.m_Position = m_RigidBody.position;
            sp.m_Rotation = m_RigidBody.rotation;
            sp.m_Velocity = rbVelocity;
            sp.m_AngularVel = m_RigidBody.angularVelocity;
            // Velocity change since the previous send to any slot, multiplied by the seconds since
            // the last send to this slot; m_LastVelocity moves on every send and every ghost
            // recording.
            sp.m_Accelation = (rbVelocity - m_LastVelocity) * fClientTimestamp;
            sp.m_SendRate = InSendRate;

            m_LastVelocity = rbVelocity;

            // Narrowing casts: the animation IDs must fit a short and the lap a byte.
            sp.m_AnimVehicleID = (short)m_AnimVehicle.GetCurrentAnimationID();
            sp.m_AnimCharacterID = (short)m_AnimCharacter.GetCurrentAnimationID();

            sp.m_CurrentLap = (byte)m_ScriptVehicle.m_CurrentLap;
            sp.m_CurrentDistance = m_ScriptVehicle.m_CurrentDistance;
            sp.m_DriftAngle = (short)m_ScriptVehicle.m_DriftActionCurrentAngle;
            sp.m_OnBoostState = m_ScriptVehicle.m_OnBoostState;
            sp.m_OnSlipStream = m_ScriptVehicle.m_OnSlipStreamActive;
            sp.m_CurrentSteer = m_ScriptVehicle.m_CurrentSteer;
            sp.m_OnDriftAction = m_ScriptVehicle.m_OnDriftState;

            if (ZpGlobals.Network) {
                TestScript.Sync_Send_Count++;
                TestScript.accumulate_Send_Count++;
                ZpGlobals.Network.SendUDP_Game_SyncPlayer(sp, InTarget.m_PlayerSlot, m_ScriptVehicle.m_PlayerSlot);
            }
            // Recorded even when no network object exists, so the throttling still advances.
            SetLastSendTime(InTarget.m_PlayerSlot, Time.realtimeSinceStartup);
        }
    }

    /// <summary>
    /// Drops snapshots older than the newest buffered one and accepts equal timestamps. It then
    /// shifts every entry down one slot, discarding the oldest of the 20, and stores the new one at
    /// index 0. Start seeds slot 0 with -1 so that a first packet with a non-negative time passes.
    /// </summary>
    public void OnReceiveTransform(SyncData InData) {
        if (!m_NeedSync) {
            return;
        }

        //받은 패킷의 타임 스탬프가 가장 마지막 패킷의 타임 스탬프보다 작은경우는 무시.
        if (InData.m_Time < m_BufferedState[0].m_Timestamp) {
            return;
        }

        //버퍼링을 하기 위해 State 배열을 사용.
        //뒤에서부터 하나씩 뒤로 밀리게 한다.
        for (int i = m_BufferedState.Length - 1; i >= 1; --i) {
            m_BufferedState[i] = m_BufferedState[i - 1];
        }

        TestScript.Sync_Receive_Count++;
        //받은 동기화 패킷의 정보를 맨 첫번째 인덱스에 넣는다.
        State newState;
        newState.m_Timestamp = InData.m_Time;
        newState.m_Pos = InData.m_Position;
        newState.m_Velocity = InData.m_Velocity;
        newState.m_Rotation = InData.m_Rotation;
        newState.m_AngularVelocity = InData.m_AngularVel;
        newState.m_Accelation = InData.m_Accelation;

        // Cleared here and filled by UpdateRemoteTransform the first frame this snapshot is
        // extrapolated.
        newState.m_PosError = Vector3.zero;
        newState.m_IsInterpolated = false;
        newState.m_SendRate = InData.m_SendRate;
        m_BufferedState[0] = newState;

        //timestamp 카운트를 증가. m_TimestampCount가 버퍼(m_BufferedState)의 원소 개수보다 많으면, 원소 개수의 개수(20개)로 카운트 고정.
        m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);

    }
    /// <summary>
    /// Seconds since the shared game start minus paused time, the same clock that stamps outgoing
    /// snapshots.
    /// </summary>
    float GetNetworkTime() {
        return Time.realtimeSinceStartup - ms_TimeGameStart - ZpGameGlobals.m_ScriptGM.GetPausedTime();
    }
    /// <summary>
    /// Adding to the start makes the network clock read smaller; a negative offset makes it read
    /// larger.
    /// </summary>
    void ApplyOffsetNetworkTime(float InOffset) {
        ms_TimeGameStart += InOffset;
    }
    /// <summary>
    /// Static, so every ZpVehicleSync shares one clock, and a correction made by any remote vehicle
    /// shifts it for all of them.
    /// </summary>
    static float ms_TimeGameStart = 0;

    /// <summary>
    /// Paired with RemoveObserver in OnDestroy.
    /// </summary>
    void Awake() {
        ZpNotificationCenter.instance.AddObserver(this, OnVehicleNotify, "VEHICLE_NOTIFICATION");
    }

    // Use this for initialization
    void Start() {
        m_ScriptVehicle = GetComponent<ZpVehicleBase>();
        m_AnimVehicle = GetComponent(typeof(ZpVehicleAnimation)) as ZpVehicleAnimation;
        
        m_AnimCharacter = m_ScriptVehicle.GetComponentInChildren<ZpCharacterAnimation>();

        // Gives the ordering check in OnReceiveTransform a value below any non-negative first
        // timestamp.
        m_BufferedState[0].m_Timestamp = -1;

        if (ZpGlobals.PlayerM) {
            ZpRoomData the_Room = ZpGlobals.PlayerM.GetRoomData();
            // Am I host?
            m_IsHost = (m_ScriptVehicle.m_PlayerSlot == the_Room.m_SlotHost);
        }

        m_RigidBody = rigidbody;
        m_Transform = transform;
    }

    void OnDestroy() {
        ZpNotificationCenter.instance.RemoveObserver(this, "VEHICLE_NOTIFICATION");
    }

    /// <summary>
    /// Copies the race state onto the vehicle script. The drift direction is right for a positive
    /// angle and left otherwise, including zero. The angle itself becomes a target that
    /// UpdateRemoteTransform applies gradually.
    /// </summary>
    public void OnReceiveState(StateData InData) { 
        if (!m_NeedSync) {
            return;
        }

        if (m_ScriptVehicle == null) { 
            return;
        }

        m_ScriptVehicle.m_CurrentLap = InData.m_CurrentLap;
        m_ScriptVehicle.m_CurrentDistance = InData.m_CurrentDistance;
        m_ScriptVehicle.m_OnBoostState = InData.m_OnBoostState;
        m_ScriptVehicle.m_OnSlipStreamActive = InData.m_OnSlipStream;
        m_ScriptVehicle.m_OnDriftState = InData.m_OnDriftAction;
        m_ScriptVehicle.m_CurrentSteer = InData.m_CurrentSteer;

        m_DriftAngleTarget = InData.m_DriftAngle;
        m_ScriptVehicle.m_DriftDirection = m_DriftAngleTarget > 0 ? ZpVehicleBase.DRIFT_DIRECTION.DRIFT_RIGHT : ZpVehicleBase.DRIFT_DIRECTION.DRIFT_LEFT;

        if (m_AnimCharacter) { 
            m_AnimCharacter.PlayCheck_NET(InData.m_AnimCharacterID);
        }

        if (m_AnimVehicle) {
            m_AnimVehicle.PlayCheck_NET(InData.m_AnimVehicleID);
        }
    }

    /// <summary>
    /// Runs once per frame for a remote vehicle. The frame delta is measured here and clamped to
    /// 0.2 s, and it is refreshed before the early returns so a long stall does not become one huge
    /// step. After correcting the shared clock and skipping snapshots more than 1 s old, it eases
    /// the drift yaw. It then either extrapolates toward the newest snapshot or applies that
    /// snapshot directly.
    /// </summary>
    public void UpdateRemoteTransform() {
        //Update() 함수 마다 프레임당 시간 계산.
        float fDeltaTime = Time.realtimeSinceStartup - m_LastTransformUpdateTime;
        m_LastTransformUpdateTime = Time.realtimeSinceStartup;
        fDeltaTime = (fDeltaTime > 0.2f ? 0.2f : fDeltaTime);

        if (m_RemoteDisconnected) { 
            return;
        }

        if (!m_NeedSync) {
            return;
        }

        float fNetworkTime = GetNetworkTime();

        if (m_TimestampCount > 0) {

            State state = m_BufferedState[0];

            // When the newest timestamp and the clock differ by more than 0.15 s, the start moves
            // 0.015 s per frame, or 0.03 s past 0.3 s. Example: timestamp 10.4 and clock 10.0 give
            // a gap of 0.4, so the clock moves 0.03 later.
            float fTimeGap = state.m_Timestamp - fNetworkTime;

            float fApplyTimeGap = Mathf.Abs(fTimeGap) > 0.3f ? 0.03f : 0.015f;
            if (fTimeGap > 0.15f) {
                ApplyOffsetNetworkTime(-fApplyTimeGap);
            }

            if (-fTimeGap > 0.15f) {
                ApplyOffsetNetworkTime(fApplyTimeGap);
            }

            // Reads the corrected clock; a snapshot more than 1 s behind leaves the vehicle
            // untouched this frame.
            if (GetNetworkTime() - m_BufferedState[0].m_Timestamp > 1.0f) {
                return;
            }



            // Ghost vehicles never extrapolate and always take the direct-apply branch below.
            bool bExtrapolation = m_ScriptVehicle.m_PlayerType != BMPlayerType.GHOST;
            // Taken from the clock read before correction; it is negative when the snapshot is
            // ahead, which still counts as below the limit.
            float fOffset = fNetworkTime - state.m_Timestamp;

            Vector3 vehicleLocalEuler = m_ScriptVehicle.m_MainRoot.localEulerAngles;
            // Blend factor is ten times the frame delta, so a 0.02 s frame covers 20% of the
            // remaining angle.
            float newEuler = Mathf.LerpAngle(vehicleLocalEuler.y, m_DriftAngleTarget, fDeltaTime * 10f);

            m_ScriptVehicle.m_MainRoot.localEulerAngles = new Vector3(vehicleLocalEuler.x, newEuler, vehicleLocalEuler.z);

            // Rotation is written only when the snapshot is within 1 s either way; otherwise
            // angular velocity is damped toward zero.
            bool IsTransformUpdatable = Mathf.Abs(GetNetworkTime() - state.m_Timestamp) < 1.0f ? true : false;

            if (fOffset < m_ExtrapolationLimit && bExtrapolation) {

                // Extra rotation over fOffset seconds: angular speed in rad/s times seconds,
                // converted to degrees, about the angular velocity axis.
                float rotMag = fOffset * state.m_AngularVelocity.magnitude * Mathf.Rad2Deg;
                Quaternion angVelRot = Quaternion.AngleAxis(rotMag, state.m_AngularVelocity);

                // Don't calculate delta multiple times from this one time during this frame
                if (!state.m_IsInterpolated) {
                    state.m_IsInterpolated = true;

                    // Error between the extrapolated target (position plus velocity times offset)
                    // and the current body position, written back into the buffer so later frames
                    // reuse the same value.
                    state.m_PosError = state.m_Pos + fOffset * state.m_Velocity - rigidbody.position;
                    m_BufferedState[0] = state;
                }

                if (!m_RigidBody.isKinematic) {
                    // Guards the division by the send rate below.
                    if (state.m_SendRate > 0.0f) {

                        //이동하는 위치를 가져온다. 
                        //여기서 각 프레임당 증가하는 시간을 곱해준다.
                        Vector3 posDiff = state.m_PosError * fDeltaTime / (state.m_SendRate * 1.1f);

                        //Rigidbody 로부터 현재 위치값, 속도, 회전각도, 회전속도를 가져 와서 변수에 넣는다
                        Vector3 rbPosition = m_RigidBody.position;
                        Vector3 rbVelocity = m_RigidBody.velocity;
                        Quaternion rbRotation = m_RigidBody.rotation;
                        Vector3 rbAngularVelocity = m_RigidBody.angularVelocity;

                        //선형보간법으로 위치값을 구한다.
                        rbPosition = Vector3.Lerp(rbPosition, rbPosition + posDiff, fDeltaTime * 10.0f);
                        // Velocity is replaced by the received velocity plus acceleration times
                        // the frame delta, not blended.
                        rbVelocity = state.m_Velocity + state.m_Accelation * (fDeltaTime);

                        m_RigidBody.position = rbPosition;
                        m_RigidBody.velocity = rbVelocity;


                        //회전에 관한 선형보간법
                        rbRotation = Quaternion.Slerp(rbRotation, angVelRot * state.m_Rotation, fDeltaTime * 10.0f);
                        rbAngularVelocity = Vector3.Lerp(rbAngularVelocity, state.m_AngularVelocity, fDeltaTime * 10.0f);
                        if (IsTransformUpdatable) {
                            m_RigidBody.rotation = rbRotation;
                            m_RigidBody.angularVelocity = rbAngularVelocity;
                        }
                        else {
                            // Slow fade that uses Unity's frame delta rather than the clamped one.
                            m_RigidBody.angularVelocity = Vector3.Lerp(m_RigidBody.angularVelocity, Vector3.zero, Time.deltaTime * 0.1f);
                        }
                    }
                }
                else {
                    // Kinematic bodies move through the transform, easing toward the received
                    // position with no extrapolation.
                    m_Transform.position = Vector3.Lerp(m_Transform.position, state.m_Pos, fDeltaTime * 10.0f);
                    if (IsTransformUpdatable) {
                        m_Transform.rotation = Quaternion.Slerp(m_Transform.rotation, state.m_Rotation, fDeltaTime * 10.0f);
                    }
                }
                
            }
            else {
                // Reached by ghosts or by snapshots at least m_ExtrapolationLimit old; a physics
                // body jumps straight to the received position and velocity.
                if (!m_RigidBody.isKinematic) {
                    m_RigidBody.position = state.m_Pos;
                    m_RigidBody.velocity = state.m_Velocity;
                    if (IsTransformUpdatable) {
                        m_RigidBody.rotation = state.m_Rotation;
                        m_RigidBody.angularVelocity = state.m_AngularVelocity;
                    }
                    else {
                        m_RigidBody.angularVelocity = Vector3.Lerp(m_RigidBody.angularVelocity, Vector3.zero, Time.deltaTime * 0.1f);
                    }

                }
                else {
                    m_Transform.position = Vector3.Lerp(m_Transform.position, state.m_Pos, fDeltaTime * 10.0f);
                    if (IsTransformUpdatable) {
                        m_Transform.rotation = Quaternion.Slerp(m_Transform.rotation, state.m_Rotation, fDeltaTime * 10.0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replays the recorded ghost frame for time t through the same receive path as a network
    /// packet, then updates the transform at once. It returns early when no ghost is loaded or no
    /// data exists for t.
    /// </summary>
    public void UpdateGhostTransform(float t) {
        if (!m_NeedSync) { 
            return;
        }

        if (!ZpGhost.getInstance().isLoaded()) {
            return;
        }

        ZpGhostDataUnit ghostData = ZpGhost.getInstance().getGhostDataWithTime(t);
        if (ghostData == null) {
            return;
        }

        StateData statedata = ghostData.getStateData();
        SyncData syncData = ghostData.getSyncData();
        OnReceiveTransform(syncData);
        OnReceiveState(statedata);
        // Checked after the receive calls, so race state still applies before Start has cached the
        // rigidbody.
        if (m_RigidBody == null) {
            return;
        }
        UpdateRemoteTransform();

    }

    /// <summary>
    /// Captures the local vehicle's snapshot and race state at time t for the ghost recorder, with
    /// the same contents as TransmitPacket but always tagged with the RATE_0 interval.
    /// </summary>
    public void RecordingGhost(float t) {
        if (!m_NeedSync) { 
            return;
        }

        if (!ZpGhost.getInstance().isRecording()) { 
            return;
        }

        // Measured from the last UpdateRemoteTransform call rather than from a send, and used to
        // scale the velocity change into the acceleration field.
        float fClientTimestamp = Time.realtimeSinceStartup - m_LastTransformUpdateTime;

        SyncData sd;
        Vector3 rbVelocity = m_RigidBody.velocity;
        sd.m_Time = t;
        sd.m_Position = m_RigidBody.position;
        sd.m_Rotation = m_RigidBody.rotation;
        sd.m_Velocity = rbVelocity;
        sd.m_AngularVel = m_RigidBody.angularVelocity;
        sd.m_Accelation = (rbVelocity - m_LastVelocity) * fClientTimestamp;
        sd.m_SendRate = m_ArraySyncRateTime[(int)SyncRate.RATE_0];

        m_LastVelocity = rbVelocity;

        StateData stateData;

        stateData.m_AnimVehicleID = (short)m_AnimVehicle.GetCurrentAnimationID();
        stateData.m_AnimCharacterID = (short)m_AnimCharacter.GetCurrentAnimationID();

        stateData.m_CurrentLap = (byte)m_ScriptVehicle.m_CurrentLap;
        stateData.m_CurrentDistance = m_ScriptVehicle.m_CurrentDistance;
        stateData.m_DriftAngle = (short)m_ScriptVehicle.m_DriftActionCurrentAngle;
        stateData.m_OnBoostState = m_ScriptVehicle.m_OnBoostState;
        stateData.m_OnSlipStream = m_ScriptVehicle.m_OnSlipStreamActive;
        stateData.m_CurrentSteer = m_ScriptVehicle.m_CurrentSteer;
        stateData.m_OnDriftAction = m_ScriptVehicle.m_OnDriftState;

        ZpGhost.getInstance().pushData(sd, stateData);
    }
}
