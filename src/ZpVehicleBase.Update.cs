/*
 * Per-frame and physics-step logic for a vehicle: slip-stream detection behind other vehicles,
 * automatic and free drift state tracking, drift gauge growth, cosmetic body roll and shadow yaw,
 * plus the fixed-step speed limit, ground probe, wheel grounding and throttle forces. FixedUpdate
 * runs the speed, ground, road-type and wheel steps in a fixed order, so max speed, ground normal
 * and m_OnFlyState are fresh before later steps read them. Slip-stream and drift boosts share the
 * ratios m_CurrentMaxSpeedIncreaseRatio and m_TimeToMaxSpeedDecreaseRatio, which the speed and
 * throttle steps turn into a higher speed cap and faster acceleration. Changes are announced
 * through ZpVehicleNotify and ZpEventListener, and slip-stream and boost sounds are played only
 * for the local vehicle.
 */
using UnityEngine;
using System;

public partial class ZpVehicleBase : MonoBehaviour
{
    /// <summary>
    /// Runs once per frame. The bonus is adding the slip-stream ratios to the max-speed and
    /// acceleration-time ratios, and that only happens on the false-to-true change of
    /// m_OnSlipStreamActive. The matching subtraction happens on each true-to-false change,
    /// so each activation is applied exactly once.
    /// </summary>
    protected void UpdateSlipStreamBase()
    {
        // Every later step reads the game master (vehicle list, pause time), so nothing runs
        // without it.
        if (ZpGameGlobals.m_ScriptGM == null) return;

        if (ZpGameGlobals.m_ScriptGM.IsPause()) return;

        // 주행 중이 아닐 때는 슬립스트림 상태를 해제한다

        if (!m_OnDriving && ZpGameGlobals.m_ScriptGM != null)
        {
            // When driving stops, every slip-stream state is torn down at once: effect off, bonus
            // removed, loop sound stopped and both flags cleared.
            if (m_InSlipStreamSpace == true)
            {
                // 슬립스트림 이펙트를 보여주는 장애물 영역 내부 → 외부로 이동(Disable)
                ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.SLIP_STREAM_EFFECT_OFF, m_GameObj);
            }

            // Removing the bonus here keeps the add at activation paired with exactly one
            // subtraction; otherwise the max-speed and acceleration ratios would stay raised after
            // driving ends.
            if (m_OnSlipStreamActive == true)
            {
                // 슬립스트림 보너스를 받게 되는 상황에서 다른 차량이나 장애물에 부딪혀 Disable → Off
                m_CurrentMaxSpeedIncreaseRatio -= m_SlipStreamIncreaseRatioMaxSpeedPerHour;
                m_TimeToMaxSpeedDecreaseRatio -= m_SlipStreamDecreaseRatioTimeToMaxSpeed;
                ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.SLIP_STREAM_OFF, m_GameObj);
            }

            if (IsVehicleLocal() == true)
            {
                if (ZpGameGlobals.m_ScriptSC)
                {
                    ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.SLIPSTREAM_AREA); // 루프사운드 정지
                }
            }

            m_InSlipStreamSpace = false;
            m_OnSlipStreamActive = false;
            // Restarting the entry time here keeps a stale timestamp from counting toward the
            // dwell time when driving resumes.
            m_SlipStreamInTime = Time.realtimeSinceStartup;

            return;
        }

        // 슬립스트림 검사를 위한 변수, 함수 초기화

        Vector3 tVectorForward;
        bool tOldValue;
        Vector3 tPosition;

        tVectorForward = m_Transform.forward;
        // Last frame's area flag is kept so entering and leaving can be detected as edges, because
        // m_InSlipStreamSpace is recomputed from false every frame.
        tOldValue = m_InSlipStreamSpace;
        tPosition = m_Transform.position;
        m_InSlipStreamSpace = false;

        // 슬립스트림 검사를 위한 처리 수행: 슬립스트림 조건을 만족해야 검사 수행함

        if (m_OnSlipStreamActive == false && m_CurrentSpeedPerHour > m_SlipStreamActiveSpeedCondition)
        {
            // 차량들 중에서 다른 차량 목록을 확인하여 슬립스트림 조건에 근접했는지 확인한다.

            m_SlipStreamTarget = null; // 슬립스트림 조건에 근접한 차량의 정보 이름을 알아 낼수 있다.

            // The search runs only while no bonus is active and speed exceeds
            // m_SlipStreamActiveSpeedCondition. Once the bonus is on, m_InSlipStreamSpace stays
            // false every frame, so the else branch below runs and the bonus ends through the
            // duration check at the bottom.
            foreach (ZpVehicleBase tVehicle in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values)
            {
                // Entries that Unity reports as destroyed, and this vehicle itself, are skipped.
                if (!tVehicle || tVehicle == this) continue; // 자신은 검색 대상에서 제외됨

                // 자신과 방향이 90도 이내이면 슬립 검사

                float tCrossProduct = Vector3.Dot(tVectorForward, tVehicle.m_Transform.forward);

                // A positive dot product means the two headings are less than 90 degrees apart:
                // the same heading gives 1, opposite headings give -1 and are never tested.
                if (tCrossProduct > 0.0f)
                {
                    // The vehicle ahead decides whether this vehicle's position lies inside its
                    // own slip-stream zone.
                    m_InSlipStreamSpace = tVehicle.IsInSlipStreamCondition(tPosition);
                }

                if (m_InSlipStreamSpace == true)
                {
                    // The first matching vehicle wins and the loop stops, so at most one target is
                    // recorded.
                    m_SlipStreamTarget = tVehicle; // 슬립스트림 조건에 근접한 차량의 정보 이름을 알아 낼수 있다.
                    break;
                }
            }
        }

        if (m_InSlipStreamSpace == true)
        {
            // 슬립스트림 영역만 판단한 상태

            if (tOldValue != m_InSlipStreamSpace)
            {
                // 슬립스트림 이펙트가 보이는 영역 진입 → 시점 얻기
                ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.SLIP_STREAM_EFFECT_ON, m_GameObj);
                // Entering the area starts the dwell timer that the check below compares against
                // m_SlipStreamActiveTimeCondition.
                m_SlipStreamInTime = Time.realtimeSinceStartup;

                if (IsVehicleLocal() == true)
                {
                    if (ZpGameGlobals.m_ScriptSC)
                    {
                        ZpGameGlobals.m_ScriptSC.PlaySoundFxLoop(SOUND_FX.SLIPSTREAM_AREA); // 루프사운드
                    }
                }
            }

            // Dwell time is real time since entry minus GetPausedTime(). Example: entered at 10.0
            // s, now 12.5 s, GetPausedTime() returns 0.5, giving 2.0 s; with a condition of 1.5 s
            // the bonus fires.
            if ((Time.realtimeSinceStartup - m_SlipStreamInTime - ZpGameGlobals.m_ScriptGM.GetPausedTime()) > m_SlipStreamActiveTimeCondition)
            {
                // 슬립스트림 이펙트가 보이는 영역 & 체류시간 만족하는 영역이 판정됨

                // 슬립스트림 보너스를 받은 이후 체류시간이 지나도 판정이 호출됨. 1회만 애니메이션 실행으로 제한함

                if (m_OnSlipStreamActive == false)
                {
                    // 튜토리얼 이벤트

                    ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_INGAME_SLIP_STREAM.ToString());

                    // 보너스 조건 만족: 슬립스트림 이펙트 활성 & 체류시간이 만족한 영역

                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.SLIP_STREAM_ON, m_GameObj);
                    // Both ratios rise by fixed amounts; FixedUpdateSpeedBase multiplies the base
                    // max speed by the first, and FixedUpdateThrottleBase shortens
                    // time-to-max-speed by the second.
                    m_CurrentMaxSpeedIncreaseRatio += m_SlipStreamIncreaseRatioMaxSpeedPerHour;
                    m_TimeToMaxSpeedDecreaseRatio += m_SlipStreamDecreaseRatioTimeToMaxSpeed;

                    // 일반모드에선 조금만 올라가도록
                    if (ZpGameGlobals.m_ScriptGM.NeedDriftSystem())
                        m_DriftGaugeAccum += m_SlipStreamGaugeCompensation_Speed;

                    // The level is recalculated because the drift gauge may just have grown.
                    CalcDriftGaugeLevel();

                    if (IsVehicleLocal() == true)
                    {
                        // 슬립스트림 보너스 이펙트
                        ZpEventListener.Broadcast("EVENT_GUI_DRIFT_GAUGE", m_DriftGaugeAccum);

                        if (ZpGameGlobals.m_ScriptSC)
                        {
                            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.SLIPSTREAM_GET); // 사운드
                        }

                        if (ZpGameGlobals.m_ScriptSC)
                        {
                            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.GAUGE_GET); // 사운드
                        }
                    }
                }

                // Marks when the bonus began; the final block measures the bonus duration from
                // this time.
                m_SlipStreamStartTime = Time.realtimeSinceStartup;
                m_OnSlipStreamActive = true;
            }
        }
        else
        {
            // 슬립스트림 체류시간이 충분하지 않아도 이펙트 판별과 다르게 관리됨

            m_SlipStreamTarget = null; // 슬립스트림 조건에 근접한 차량의 정보 이름을 알아 낼수 있다.

            // 슬립스트림 이펙트 영역만 판단한 상태

            if (tOldValue != m_InSlipStreamSpace)
            {
                // 슬립스트림 이펙트가 보이는 영역 이탈
                ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.SLIP_STREAM_EFFECT_OFF, m_GameObj);
            }

            // The loop sound is stopped on every frame outside the area, not only on the leaving
            // edge.
            if (IsVehicleLocal() == true)
            {
                if (ZpGameGlobals.m_ScriptSC)
                {
                    ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.SLIPSTREAM_AREA); // 루프사운드 정지
                }
            }
        }

        // The bonus ends only once the vehicle is outside the area and more than
        // m_SlipStreamDurationMastery seconds of real time have passed since it started; e.g.
        // started at 20.0 s with a duration of 3.0 s, it is removed on the first frame after 23.0
        // s. Pause time is not subtracted here.
        if ((m_OnSlipStreamActive == true && m_InSlipStreamSpace == false) && ((Time.realtimeSinceStartup - m_SlipStreamStartTime) > m_SlipStreamDurationMastery))
        {
            // 보너스 조건 불만족
            m_SlipStreamTarget = null; // 슬립스트림 조건에 근접한 차량의 정보 이름을 알아 낼수 있다.
            m_CurrentMaxSpeedIncreaseRatio -= m_SlipStreamIncreaseRatioMaxSpeedPerHour;
            m_TimeToMaxSpeedDecreaseRatio -= m_SlipStreamDecreaseRatioTimeToMaxSpeed;

            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.SLIP_STREAM_OFF, m_GameObj);
            m_OnSlipStreamActive = false;

            if (IsVehicleLocal() == true)
            {
                // The passive message is shown only when the duration ratio is above 1.
                if (m_PassiveValueSlipStreamDurationRatio > 1.0f)
                {
                    // 슬립스트림 보너스가 끝나고 영역을 나갈 때 메시지 출력

                    ZpEventListener.Broadcast("EVENT_UI_PASSIVE_MESSAGE_SLIPSTREAM");
                }
            }
        }
    }
    
    /// <summary>
    /// Free drift control or a forced-drift area hands everything to UpdateFreeDriftState.
    /// Otherwise drift follows the road: the current and next drive directions, in local space and
    /// flattened, give the turn side and the angle that decide drift in, drift out and the
    /// broadcast auto state.
    /// </summary>
    protected virtual void UpdateDriftAutoState()
    {
        // 가상 루틴

        if (m_DriftFreeControlEnabled == true || m_bOnForceDriftArea == true)
        {
            UpdateFreeDriftState();
        }
        else
        {
            bool OnStopMove = m_OnSlowDownState || m_OnStopState;

            m_OnStraightLine = false;

            //	가속 조절
            if (m_bOnForceDriftOutArea == true)
            {
                // In a forced drift-out area any active drift is ended and the auto state is left
                // untouched this frame.
                if (m_DriftTransition == DRIFT_STATE.DRIFT_IN)
                    DriftOut();
                return;
            }

            float speed = m_RigidBody.velocity.magnitude;
            Vector3 dir = m_Transform.InverseTransformDirection(m_DriveDirection);
            Vector3 dir2 = m_Transform.InverseTransformDirection(m_DriveDirectionNext);
            // Zeroing y projects both directions onto the vehicle's horizontal plane, so slopes do
            // not count toward the road angle or the turn side.
            dir2.y = dir.y = 0.0f;
            // The sign of the cross product's y gives the turn side. In Unity's left-handed space,
            // forward (0,0,1) crossed with right (1,0,0) gives y = +1, so DriftIn below receives
            // false for a right turn and true for a left turn.
            Vector3 dif = Vector3.Cross(dir, dir2);

            // 도로간의 각을 구할 필요가 있다.
            m_RoadBetweenAngle = Vector3.Angle(dir2, dir);

            // 아이템 효과(달리기)중일때 드리프트가 멈추는것을 방지
            if (m_OnItemEffectDragonRush == true)
                return;

            //	드리프트 상태 업데이트
            if (m_DriftTransition == DRIFT_STATE.NONE)
                DriftIn(dif.y < 0.0f);

            // An angle under 0.1 degrees means the road ahead is straight, so a running drift is
            // ended.
            if (m_DriftTransition == DRIFT_STATE.DRIFT_IN && m_RoadBetweenAngle < 0.1f)
            {
                DriftOut();
            }

            //	자동 드리프트 상태 갱신
            bool CapableCond = (speed > m_DriftActionCapableSpeedMPS)
                && !OnStopMove && (m_RoadBetweenAngle > 0.1f) && (m_ElapsedDriftAfterTime > m_DriftAutoCapableInterval);
            // These two conditions are not exact opposites: at a speed exactly equal to
            // m_DriftActionCapableSpeedMPS neither holds, and the auto state stays as it was.
            bool UnableCond = (speed < m_DriftActionCapableSpeedMPS)
                || OnStopMove || (m_RoadBetweenAngle < 0.1f) || (m_ElapsedDriftAfterTime < m_DriftAutoCapableInterval);

            // The auto state only moves between CAPABLE and DEACTIVE while not drifting, and each
            // broadcast is sent only when the state actually changes.
            if (m_DriftTransition == DRIFT_STATE.NONE && m_DriftAutoState != DRIFT_AUTO_STATE.CAPABLE && CapableCond == true)
            {
                ZpEventListener.Broadcast("OnDriftAutoState_CAPABLE", this);
                m_DriftAutoState = DRIFT_AUTO_STATE.CAPABLE;
            }

            if (m_DriftTransition == DRIFT_STATE.NONE && m_DriftAutoState != DRIFT_AUTO_STATE.DEACTIVE && UnableCond == true)
            {
                ZpEventListener.Broadcast("OnDriftAutoState_DEACTIVE", this);
                m_DriftAutoState = DRIFT_AUTO_STATE.DEACTIVE;
            }

            // Any active drift-in forces the ON state, whatever the capable conditions say.
            if (m_DriftTransition == DRIFT_STATE.DRIFT_IN && m_DriftAutoState != DRIFT_AUTO_STATE.ON)
            {
                ZpEventListener.Broadcast("OnDriftAutoState_ON", this);
                m_DriftAutoState = DRIFT_AUTO_STATE.ON;
            }
        }
    }

    /// <summary>
    /// On a straight line the drift side follows the steering sign, because the road gives no turn;
    /// otherwise it follows the road's turn side. Both accumulators are cleared so straight-road
    /// timing starts fresh with the new drift.
    /// </summary>
    private void StartFreeDirft(float crossProductY)
    {
        if (m_OnStraightLine == true)
        {
            DriftIn(m_CurrentSteer < 0.0f);
        }
        else
        {
            DriftIn(crossProductY < 0.0f);
        }

        m_DriftFreeControlAccumTime = 0.0f;
        m_fStraightRoadDriftAccumTime = 0.0f;
    }

    /// <summary>
    /// Unlike the automatic version, a drift starts whenever the vehicle is not drifting and not
    /// airborne, with no speed or angle condition. At the end m_OnStraightLine is recomputed; the
    /// next frame's StartFreeDirft and the gauge straight-line penalty read that value.
    /// </summary>
    private void UpdateFreeDriftState()
    {
        // During the penalty state every drift update is skipped.
        if (m_DriftTransition == DRIFT_STATE.DRIFT_PENALTY) return;

        bool OnStopMove = m_OnSlowDownState || m_OnStopState;

        float speed = m_RigidBody.velocity.magnitude;
        Vector3 dirForward = m_Transform.InverseTransformDirection(m_DriveDirection);
        Vector3 dirCorner = m_Transform.InverseTransformDirection(m_DriveDirectionNext);

        dirCorner.y = dirForward.y = 0.0f;

        Vector3 crossVector = Vector3.Cross(dirForward, dirCorner);

        // 도로간의 각을 구한다
        m_RoadBetweenAngle = Vector3.Angle(dirCorner, dirForward);

        // 아이템 효과(달리기)중일때 드리프트가 멈추는것을 방지
        if (m_OnItemEffectDragonRush == true)
            return;

        //	드리프트 상태 업데이트
        if (m_DriftTransition == DRIFT_STATE.NONE && m_OnFlyState == false)
        {
            StartFreeDirft(crossVector.y);
        }

        // 직선구간에서 계속 드리프트할때는 드리프트 풀어준다.
        // 일정 간격으로 체크한다, 이전 시간과 비교
        // 드리프트 중일때는 계속 체크하고 아닐때는 드리프트 끝을 알리지 않고 
        // 드리프트 값 초기화 시켜준다.
        if (m_DriftAutoState == DRIFT_AUTO_STATE.ON)
        {
            // Straight-road time accumulates only over consecutive straight frames; a single
            // curved frame resets it.
            if (m_RoadBetweenAngle < 0.1f)
            {
                m_DriftFreeControlAccumTime += m_UpdateDeltaTime;
            }
            else
            {
                m_DriftFreeControlAccumTime = 0.0f;
            }

            // Example: a check time of 0.5 s with 0.02 s frames ends the drift on about the 26th
            // straight frame in a row, through DriftOut and then ForceDriftEnd.
            if (m_DriftFreeControlAccumTime > m_DriftFreeControlCheckTime)
            {
                if (m_DriftTransition == DRIFT_STATE.DRIFT_IN)
                    DriftOut();

                ForceDriftEnd();
            }
        }

        //	자동 드리프트 상태 갱신
        bool CapableCond = (speed > m_DriftActionCapableSpeedMPS) && !OnStopMove
            && (m_ElapsedDriftAfterTime > m_DriftAutoCapableInterval);
        bool UnableCond = (speed < m_DriftActionCapableSpeedMPS) || OnStopMove
            || (m_ElapsedDriftAfterTime < m_DriftAutoCapableInterval);

        if (m_DriftTransition == DRIFT_STATE.NONE && m_DriftAutoState != DRIFT_AUTO_STATE.CAPABLE
            && CapableCond == true && m_OnFlyState == false)
        {
            ZpEventListener.Broadcast("OnDriftAutoState_CAPABLE", this);
            m_DriftAutoState = DRIFT_AUTO_STATE.CAPABLE;
        }

        // This check ignores the interval condition, and it broadcasts DEACTIVE on every frame
        // while slow or airborne, not only on a change.
        if (speed < m_DriftActionCapableSpeedMPS || m_OnFlyState == true)
        {
            ZpEventListener.Broadcast("OnDriftAutoState_DEACTIVE", this);
            m_DriftAutoState = DRIFT_AUTO_STATE.DEACTIVE;
        }

        // Any active drift-in forces the ON state.
        if (m_DriftTransition == DRIFT_STATE.DRIFT_IN && m_DriftAutoState != DRIFT_AUTO_STATE.ON)
        {
            ZpEventListener.Broadcast("OnDriftAutoState_ON", this);
            m_DriftAutoState = DRIFT_AUTO_STATE.ON;
        }

        // 직선코스인지 아닌지 판단
        m_OnStraightLine = (speed < m_DriftActionCapableSpeedMPS)
            || OnStopMove
            || (m_RoadBetweenAngle < 0.1f)
            || (m_ElapsedDriftAfterTime < m_DriftAutoCapableInterval);
    }

    /// <summary>
    /// Copies the body graphic's yaw into the shadow projector's local Y rotation and keeps its X
    /// and Z, so the shadow turns with the visible body.
    /// </summary>
    protected void UpdateShadowProjector()
    {
        if (m_ProjectorShadow == null) return;

        Vector3 tAngle = m_ProjectorShadow.transform.localEulerAngles;

        m_ProjectorShadow.transform.localEulerAngles = new Vector3(tAngle.x, m_BodyGraphicCurrentAngle, tAngle.z);
    }

    /// <summary>
    /// While drifting, each frame adds drift speed times delta time times the skill ratio to an
    /// accumulated distance, which is reduced by the straight-line penalty. The distance divided by
    /// m_DriftGaugeFullDistance gives a pending gauge fraction. Example: 30 × 0.02 × 1 = 0.6 per
    /// frame, and a full distance of 300 gives 0.002 per frame. Only a display value is broadcast;
    /// m_DriftGaugeAccum is not changed here.
    /// </summary>
    protected void UpdateIncreaseGaugeOnDrifting()
    {
        if (m_OnDriftState == true)
        {
            float tGaugeIncrease = (m_DriftGaugeXSpeedCurrent * m_UpdateDeltaTime * m_SkillGaugeIncreaseRatio);

            if (m_OnStraightLine == true)
            {
                tGaugeIncrease *= m_DriftGaugeStraightPenaltyValue;
            }

            m_DriftXAccumDistance += tGaugeIncrease;

            m_DriftGaugeAccumTemp = m_DriftXAccumDistance / m_DriftGaugeFullDistance;

            float tAccumTotal;

            // The shown total is capped at one full gauge when m_DriftGaugeMastery is exactly 1
            // and at two gauges otherwise.
            if (m_DriftGaugeMastery == 1.0f)
            {
                tAccumTotal = Mathf.Clamp01(m_DriftGaugeAccumTemp + m_DriftGaugeAccum);
            }
            else
            {
                tAccumTotal = Mathf.Clamp(m_DriftGaugeAccumTemp + m_DriftGaugeAccum, 0.0f, 2.0f);
            }

            ZpEventListener.Broadcast("EVENT_GUI_DRIFT_GAUGE_TEMP", tAccumTotal, false);
        }
    }

    /// <summary>
    /// A passive gauge gain applies while not drifting, not holding the gauge, and in the ON_GAME
    /// state. Frame times accumulate until they exceed m_DriftGaugeIncreaseUpdateTime, and then the
    /// whole accumulated time is applied in one step.
    /// </summary>
    protected void UpdateDriftGaugeIncreaseLocal()
    {
        if (m_OnResetState)
            return;

        bool tDriftState = (m_OnDriftState == false && m_OnHoldGauge == false && ZpGameGlobals.m_ScriptGM.IsGameState(ZpGameMaster.GameState.ON_GAME));

        if (tDriftState == true)
        {
            if (m_DriftGaugeIncreaseAccumTime > m_DriftGaugeIncreaseUpdateTime)
            {
                float tIncPeTopRatio;
                float tGaugeInc;

                // Distance from the leader adds a percentage. Example: 50 m with 10 m per percent
                // gives 50 / 10 / 100 = 0.05, capped at the max percent / 100. A default of 0.02
                // per second becomes 0.021, and a mastery of 0.1 makes it 0.0231 per second.
                tIncPeTopRatio = m_DistanceFromTop / m_DriftGaugeInc1PercentMeterForTop / 100.0f;
                tIncPeTopRatio = Mathf.Clamp(tIncPeTopRatio, 0.0f, m_DriftGaugeIncPercentForTopMax / 100.0f);
                tGaugeInc = m_DriftGaugeDefaultIncreasePerSec + (m_DriftGaugeDefaultIncreasePerSec * tIncPeTopRatio);

                tGaugeInc += tGaugeInc * m_DriftGaugeIncreaseMastery;

                // After the goal the gain is scaled by m_DriftGaugeDefaultIncreaseOnRetired.
                if (ZpGameGlobals.m_ScriptGM.IsGameState(ZpGameMaster.GameState.GOAL_IN) == false)
                {
                    m_DriftGaugeAccum += m_DriftGaugeIncreaseAccumTime * tGaugeInc;
                }
                else
                {
                    // 결승선 넘어가면 게이지 온도가 다운되야 합니다.
                    m_DriftGaugeAccum += m_DriftGaugeIncreaseAccumTime * tGaugeInc * m_DriftGaugeDefaultIncreaseOnRetired;
                }

                CalcDriftGaugeLevel();

                if (m_OnDriftState == false)
                {
                    ZpEventListener.Broadcast("EVENT_GUI_DRIFT_GAUGE", m_DriftGaugeAccum);
                }

                // The batch is cleared after use, and the frame that applies it does not add its
                // own delta time.
                m_DriftGaugeIncreaseAccumTime = 0.0f;
            }
            else
            {
                m_DriftGaugeIncreaseAccumTime += m_UpdateDeltaTime;
            }
        }
    }

    /// <summary>
    /// Body roll: the lateral share of motion (dot of velocity direction with the right axis,
    /// -1..1) is negated, and 0.2 × local sideways velocity is subtracted, with that term's sign
    /// flipped when the vehicle is not simulated locally. The result is clamped to -1..1, scaled to
    /// at most 5 or 6 degrees, and eased in at 10 × delta time. Bikes use their own routine.
    /// </summary>
    protected void UpdateSuspentionBase()
    {
        if (m_IsBike == true)
        {
            UpdateSuspentionBike();
        }
        else if (m_IsWheelGroundedAny == true && m_CurrentSpeedPerHour > 1.0f && IsGoal() == false)
        {
            float up, angle;

            up = Vector3.Dot(m_RigidBody.velocity.normalized, m_MainRoot.right);
            // Example: up 0.1 and local x velocity 1.0 when simulated locally give -0.1 - 0.2 =
            // -0.3, a target of -1.8 degrees at the 6-degree limit.
            angle = -up - (m_VelocityLocal.x * 0.2f) * (IsLocalSimulate() ? 1 : -1);
            angle = Mathf.Clamp(angle, -1.0f, 1.0f);

            if (m_BodyRoot)
            {
                float angleDegreeMax = (ZpSingleton<ZpSettingManager>.instance.LOWSPEC == Setting.ON) ? 5.0f : 6.0f;

                m_CurrentSuspentionAngle = Mathf.Lerp(m_CurrentSuspentionAngle, angle * angleDegreeMax, m_UpdateDeltaTime * 10.0f);

                m_BodyRoot.localEulerAngles = new Vector3(0.0f, m_BodyGraphicCurrentAngle, m_CurrentSuspentionAngle);
            }
        }
        else
        {
            // When airborne, nearly stopped or past the goal, the roll eases back to zero at a
            // slower rate of 1 × delta time.
            m_CurrentSuspentionAngle = Mathf.Lerp(m_CurrentSuspentionAngle, 0.0f, m_UpdateDeltaTime);
            m_BodyRoot.localEulerAngles = new Vector3(0.0f, m_BodyGraphicCurrentAngle, m_CurrentSuspentionAngle);
        }
    }

    /// <summary>
    /// Same roll model as the car version, but the target is reversed in sign and the limit is
    /// larger: 35 degrees on low spec, otherwise m_ConstSupentionActionDegreeMax_BIKE.
    /// </summary>
    protected void UpdateSuspentionBike()
    {
        if (m_IsWheelGroundedAny == true && m_CurrentSpeedPerHour > 1.0f && IsGoal() == false)
        {
            float up, angle;

            up = Vector3.Dot(m_RigidBody.velocity.normalized, m_MainRoot.right);
            angle = -up - (m_VelocityLocal.x * 0.2f) * (IsLocalSimulate() ? 1 : -1);
            angle = Mathf.Clamp(angle, -1.0f, 1.0f);

            if (m_BodyRoot)
            {
                float angleDegreeMax = (ZpSingleton<ZpSettingManager>.instance.LOWSPEC == Setting.ON) ? 35.0f : m_ConstSupentionActionDegreeMax_BIKE;

                m_CurrentSuspentionAngle = Mathf.Lerp(m_CurrentSuspentionAngle, angle * angleDegreeMax * -1.0f, m_UpdateDeltaTime * 10.0f);

                m_BodyRoot.localEulerAngles = new Vector3(0.0f, m_BodyGraphicCurrentAngle, m_CurrentSuspentionAngle);
            }
        }
        else
        {
            m_CurrentSuspentionAngle = Mathf.Lerp(m_CurrentSuspentionAngle, 0.0f, m_UpdateDeltaTime);
            m_BodyRoot.localEulerAngles = new Vector3(0.0f, m_BodyGraphicCurrentAngle, m_CurrentSuspentionAngle);
        }
    }

    /// <summary>
    /// Drift control time maps to boost levels: with thresholds of 1.0 and 2.0 s, 0.5 s gives level
    /// 1, 1.5 s gives 2 and 2.5 s gives 3. Only a rise in level triggers notifications. Levels 2
    /// and 3 start a speed-up coroutine with the ratio, per-second rate and duration packed into a
    /// Vector3.
    /// </summary>
    protected void UpdateDriftSlipBase()
    {
        if (m_OnDriftState == true && m_ElapsedDriftControlTime > 0.0f)
        {
            int tLastDriftTimeBoostLevel;

            float tElapsedDriftControlTime = m_ElapsedDriftControlTime;

            tLastDriftTimeBoostLevel = m_DriftTimeBoostLevel;
            m_DriftTimeBoostLevel = ((tElapsedDriftControlTime < m_DriftTimeBoostLevel1) ? 1 :
                                                (tElapsedDriftControlTime < m_DriftTimeBoostLevel2) ? 2 : 3);

            if (tElapsedDriftControlTime > m_DriftInstantBoostSuccessMinTime)
            {
                // Once set, the boost-success flag is not cleared by this method.
                m_IsDriftBoostSuccess = true;
            }

            // 부스터 성공시 가속

            if (m_DriftTimeBoostLevel > tLastDriftTimeBoostLevel)
            {
                float tSpeedUpRatio = 0.0f;

                if (m_DriftTimeBoostLevel == 1)
                {
                    // 부스터 반응
                    // 주의: 게이지 양이 부스터 온도에 따라 다름으로 게이지 증가/감소는 상황에 따라 동적으로 가산함

                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.DRIFT_ON1, m_GameObj);
                }
                else if (m_DriftTimeBoostLevel == 2)
                {
                    // 주의 사항: 참조용 변수(SpeedUp)는 속도 상승이지만, 실제 계산은 속도 비율 상승으로 실행됨(최대 속도 증가)

                    tSpeedUpRatio = m_DriftTimeBoostSpeedUpRatio1;
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.DRIFT_ON2, m_GameObj);

                    if (ZpGameGlobals.m_ScriptSC && IsVehicleLocal() == true)
                    {
                        ZpGameGlobals.m_ScriptSC.PlayDriftUp(); // 사운드
                    }
                }
                else if (m_DriftTimeBoostLevel == 3)
                {
                    // 주의 사항: 참조용 변수(SpeedUp)는 속도 상승이지만, 실제 계산은 속도 비율 상승으로 실행됨(최대 속도 증가)

                    tSpeedUpRatio = m_DriftTimeBoostSpeedUpRatio2;
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.DRIFT_ON3, m_GameObj);
                    // 부스트 3단계 사운드 연출, 2단계와 동일 사용
                    if (ZpGameGlobals.m_ScriptSC && IsVehicleLocal() == true)
                    {
                        ZpGameGlobals.m_ScriptSC.PlayDriftUp(); // 사운드
                    }

                }

                if (tSpeedUpRatio > 0.0f)
                {
                    // Any running speed-up is stopped first, so reaching level 3 replaces the
                    // level 2 boost instead of stacking on it.
                    StopCoroutine("CommandDriftSpeedUp");
                    StartCoroutine("CommandDriftSpeedUp", new Vector3(tSpeedUpRatio, m_DriftTimeBoostSpeedUpPerSecond, m_DriftTimeBoostSpeedUpTime));
                }
            }
        }
    }

    /// <summary>
    /// The step order matters: speed limits first, then the ground ray, road type and wheel
    /// grounding (which sets flight state). Steering help and camera movement run only when their
    /// flags allow.
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsPause()) return; // 일시정지

        FixedUpdateSpeedBase();
        FixedUpdateGroundHitDataBase();
        FixedUpdateCheckCurrentRoadType();
        FixedUpdateWheelGroundedBase();

        if (m_OnSteerHelp == true) FixedUpdateSteerHelpBase(); // 회전 보조 옵션

        FixedUpdateOptinalPhysics();

        // UpdatePhysicsOption runs only when ZpGlobals.PlayerM is null.
        if (ZpGlobals.PlayerM == null) UpdatePhysicsOption();

        // 모드에 적용한 자동 운전에서 회전은 자동이지만 카메라는 수동 운전 상황이다.
        // 기존 시스템에서는 AI 조종에서 카메라 이동을 쓰지 않았음으로 일단 예외 처리한다.

        if (IsPlayerTypeLocal() == true && m_bUseCameraMovement == true) FixedUpdateControlCameraMovement(); // 카메라 회전
    }

    /// <summary>
    /// The base km/h limit is replaced by the forced value in a forced zone, or capped by the
    /// limited value. It is then converted to m/s, with the increase ratio and flat m/s additions
    /// added on top. Example: 100 km/h with a ratio of 0.1 gives 27.78 + 2.78 = 30.56 m/s plus flat
    /// additions. The result is scaled down by the larger of the zone and roadside decreases.
    /// </summary>
    protected void FixedUpdateSpeedBase()
    {
        float tCrossProduct;
        float tTurboRatio;
        Vector3 tDriveDirection;
        Vector3 tVectorProjection;
        Vector3 tRigidBodyVelocity;

        tRigidBodyVelocity = m_RigidBody.velocity;
        tDriveDirection = m_Transform.forward;

        m_CurrnetSpeedPerSecond = tRigidBodyVelocity.magnitude; // 현재 속도

        m_CurrentSpeedPerHour = ZpUtility.ConvertMeterPerSecondToKMPerHour(m_CurrnetSpeedPerSecond);

        // 감속지역, 최고속도 지역, 장애물 최고속도감소 계산

        m_CurrentMaxSpeedDecrease = m_CurrentMaxSpeedPerHour;

        if (m_bOnForcedMaxSpeedZone == true)
        {
            m_CurrentMaxSpeedDecrease = m_fForcedMaxSpeed;
        }
        else if (m_bOnLimitedMaxSpeedZone == true && m_CurrentMaxSpeedDecrease > m_fLimitedMaxSpeed)
        {
            m_CurrentMaxSpeedDecrease = m_fLimitedMaxSpeed;
        }

        m_CurrentMaxSpeedPerSecond = ZpUtility.ConvertKMPerHourToMetersPerSecond(m_CurrentMaxSpeedDecrease)
                                        + ZpUtility.ConvertKMPerHourToMetersPerSecond(m_CurrentMaxSpeedDecrease * m_CurrentMaxSpeedIncreaseRatio)
                                        + m_CurrentMaxSpeedIncrease + m_CurrentMaxSpeedIncreaseZone; // 최고 속도 법칙
        float tObjectSlowdownMaxspeed = m_CurrentMaxSpeedPerSecond * (1.0f - Mathf.Max(m_CurrentMaxSpeedDecreaseZone, m_CurrentMaxSpeedDecreaseRoadSide));
        // Taking the minimum keeps a negative decrease value from raising the limit.
        m_CurrentMaxSpeedPerSecond = Mathf.Min(m_CurrentMaxSpeedPerSecond, tObjectSlowdownMaxspeed);

        // 전진 방향 속도 계산

        tCrossProduct = Vector3.Dot(tRigidBodyVelocity.normalized, tDriveDirection);
        tVectorProjection = Vector3.Project(tRigidBodyVelocity, tDriveDirection);

        // The signed forward speed is the length of the projection onto forward, made negative
        // when moving backward.
        m_CurrentSpeedPerHourForward = ZpUtility.ConvertMeterPerSecondToKMPerHour(((tCrossProduct > 0) ? tVectorProjection.magnitude : -tVectorProjection.magnitude));

        // 탑과의 거리 속도 계산

        tTurboRatio = m_DistanceFromTop / m_SpeedUp1PercentMeterForTop / 100.0f; // 거리에 따른 %를 계산함
        // Example: 40 m behind the leader with 10 m per percent gives 0.04, raising the max speed
        // by 4%, capped at m_SpeedUpPercentForTopMax percent.
        tTurboRatio = Mathf.Clamp(tTurboRatio, 0.0f, m_SpeedUpPercentForTopMax / 100.0f); // Max:%를 0.0~1.0으로 변경합니다.

        m_CurrentMaxSpeedPerSecond += m_CurrentMaxSpeedPerSecond * tTurboRatio;
    }

    /// <summary>
    /// Casts a 5-unit ray down the vehicle's own up axis, starting one unit above it, against
    /// m_LayerMask. A miss falls back to world up. The constant force then presses along the
    /// negative normal, scaled by mass so the acceleration does not depend on mass.
    /// </summary>
    protected void FixedUpdateGroundHitDataBase()
    {
        Vector3 up;

        up = m_Transform.up;

        // 지형 및 도로 충돌 정보

        m_IsGroundHitSuccess = Physics.Raycast(m_Transform.position + up, -up, out m_GroundHitData, 5.0f, (int)m_LayerMask);
        m_GroundedNormal = m_IsGroundHitSuccess ? m_GroundHitData.normal : Vector3.up;

        m_RigidBody.constantForce.force = -m_GroundedNormal * m_RigidBody.mass * m_ConstGroundNormalForce;
    }

    /// <summary>
    /// Counts grounded front and rear wheels. The vehicle counts as flying once no wheel has
    /// touched ground for longer than m_ConstConsiderFlyStateTime, accumulated in fixed steps. On
    /// takeoff or landing it notifies, damps spin and steering to 25% when simulated locally, and
    /// retunes the physics step for the local player.
    /// </summary>
    protected virtual void FixedUpdateWheelGroundedBase()
    {
        m_NumOfGroundedRear = 0; // 0~m_NumOfPowerWheel
        m_NumOfGroundedFront = 0; // 0~m_NumOfSteerWheel

        // 지면 조건 처리

        if (m_ArrayFWheel != null && m_ArrayFWheel.Length > 0)
        {
            foreach (ZpWheel tWheel in m_ArrayFWheel)
            {
                if (tWheel.m_Collider.isGrounded)
                {
                    m_NumOfGroundedFront++;
                }
            }
        }

        if (m_ArrayRWheel != null && m_ArrayRWheel.Length > 0)
        {
            foreach (ZpWheel tWheel in m_ArrayRWheel)
            {
                if (tWheel.m_Collider.isGrounded)
                {
                    m_NumOfGroundedRear++;
                }
            }
        }

        m_IsWheelGroundedAll = ((m_NumOfGroundedFront + m_NumOfGroundedRear) == m_NumOfTotalWheel);
        m_IsWheelGroundedAny = (m_NumOfGroundedFront > 0 || m_NumOfGroundedRear > 0);

        // 비행 조건 처리

        float tElapsedFromNonGroundedBefore = m_ElapsedFromNonGrounded;

        if (m_IsWheelGroundedAny == false)
        {
            m_ElapsedFromNonGrounded += m_FixedUpdateDeltaTime;
        }
        else
        {
            m_ElapsedFromNonGrounded = 0.0f;
        }

        bool tOldValue = m_OnFlyState;

        m_OnFlyState = (m_ElapsedFromNonGrounded > m_ConstConsiderFlyStateTime) ? true : false;

        if (tOldValue != m_OnFlyState)
        {
            ZpVehicleNotify.SendNotify((m_OnFlyState == true) ? ZpVehicleEvent.Type.FLY_ON : ZpVehicleEvent.Type.FLY_OFF, m_GameObj);

            // 낙하시 구른값을 최대한 낮게 잡아준다.
            float tDownComplement = 0.25f;
            if (IsLocalSimulate() == true)
            {
                m_RigidBody.angularVelocity = m_RigidBody.angularVelocity * tDownComplement;
                m_CurrentSteer = m_CurrentSteer * tDownComplement;
            }

            if (m_OnFlyState == false) // 착지 시점(공중에서 바로 nonground가 되었을때의 약간의 보정을 없애기 위해)
            {
                // A landing collision effect plays only after an airborne time longer than
                // m_ConstCollideDropTime.
                if (tElapsedFromNonGroundedBefore > m_ConstCollideDropTime)
                {
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.COLLIDE, m_GameObj, (int)CollisionEvent.C_DROP1); // 충돌 효과
                }
            }
            else // 도약 시점
            {
                m_TrickFlyStartTime = Time.realtimeSinceStartup;
            }

            // 공중에서 초당 델타값을 올려서 튀는 현상을 조절
            if (IsPlayerTypeLocal() == true)
            {
                ControlFixedTime();
            }
        }
    }

    /// <summary>
    /// Sets the global Time.fixedDeltaTime for the whole physics world: 0.01 s (100 Hz) while
    /// airborne, 0.015 s on the ground, or m_ConstSpeedDownOnAutoSteer on low spec. It then calls
    /// FixedUpdateDeltaTimeBase after the change.
    /// </summary>
    public void ControlFixedTime()
    {
        if (m_OnFlyState == false)
        {
            if ((ZpSingleton<ZpSettingManager>.instance!= null) && (ZpSingleton<ZpSettingManager>.instance.LOWSPEC == Setting.ON))
            {
                Time.fixedDeltaTime = m_ConstSpeedDownOnAutoSteer;
            }
            else
            {
                Time.fixedDeltaTime = 0.015f;
            }
        }
        else
        {
            Time.fixedDeltaTime = 0.01f;
        }

        FixedUpdateDeltaTimeBase();
    }

    /// <summary>
    /// Drive force is max² + 3·max, and resistance is v² + 3v with v floored at 15 m/s; the two
    /// balance at v = max under full throttle. Example: max 30 gives 990, and at v 20 the
    /// resistance is 460, leaving 530. The net value is scaled by mass, fixed delta time and a gain
    /// of 5 / time-to-max.
    /// </summary>
    protected void FixedUpdateThrottleBase()
    {
        bool tIsForwardMove;
        float tForwardMoveForce, tBackwardMoveForce, tVelocitySquared;
        float tCurrentMaxSpeedPerSecond;
        float tTimeToMaxSpeedForward;

        tCurrentMaxSpeedPerSecond = m_CurrentMaxSpeedPerSecond;

        // 가속 시간 한계 변동폭만큼 가속 최대 유지시간 증감 주입
        tTimeToMaxSpeedForward = m_TimeToMaxSpeedForward - (m_TimeToMaxSpeedForward * m_TimeToMaxSpeedDecreaseRatio);
        // 실제 해당상황에 대한 최대 속도에 대한 적용은 FixedUpdateSpeedBase에서 DistanceFormTop으로 구하고 있다
        // 다른방식으로 효과줌, 가속 시간을 조절하여 도달하는 최대속도를 조절하는 효과를 줌.


        // 최저속도 보장 15
        float tVehicleVelocity = (m_CurrnetSpeedPerSecond < 15.0f) ? 15.0f : m_CurrnetSpeedPerSecond;

        tIsForwardMove = (Vector3.Dot(base.rigidbody.velocity.normalized, base.transform.forward) > 0.0f);
        tVelocitySquared = tVehicleVelocity * tVehicleVelocity;

        // 보유마력/최대속력 -> 약 3초가 적절
        float tVirtualVelocitySquaredGainSec = 3.0f;

        tForwardMoveForce = (tCurrentMaxSpeedPerSecond * tCurrentMaxSpeedPerSecond) + (tVirtualVelocitySquaredGainSec * tCurrentMaxSpeedPerSecond);
        tForwardMoveForce *= m_CurrentThrottle;

        // The reverse force uses the floored current speed rather than the max speed in its linear
        // term.
        tBackwardMoveForce = ((m_MaxBackwardSpeedPerSecond * m_MaxBackwardSpeedPerSecond) + (tVirtualVelocitySquaredGainSec * tVehicleVelocity)) * m_CurrentThrottle; // 최대 후진력

        // 후륜 접지가 없을 경우 가속 불가

        if (m_NumOfGroundedRear < 1)
        {
            // Without a grounded rear wheel there is neither drive nor speed-squared resistance.
            tForwardMoveForce = 0.0f;
            tBackwardMoveForce = 0.0f;
            tVelocitySquared = 0.0f;
        }

        // 공중 판단: 공중에서는 마찰 미적용

        float tAirFriction = (m_IsWheelGroundedAny == true) ? (tVirtualVelocitySquaredGainSec * tVehicleVelocity) : 0.0f;

        //  가속 방향 지정

        float tThrottleForce = (m_CurrentThrottle > 0.0f) ? tForwardMoveForce : tBackwardMoveForce;
        // A positive throttle selects the forward force and gain; zero or negative throttle
        // selects the backward ones.
        float tSpeedGainSec = (m_CurrentThrottle > 0.0f) ? (5.0f / tTimeToMaxSpeedForward) : (5.0f / m_TimeToMaxSpeedBackward);


        // 오르막에서 터보 비율 적용
        if (ZpGlobals.PlayerM == null)
        {
            if (m_RigidBody.velocity.y > 0.0f && m_OnFlyState == false)
            {
                float tVelocityYRatio = m_RigidBody.velocity.normalized.y;
                // When climbing on the ground, the gain is scaled by a value interpolated between
                // base and turbo by the upward share of the velocity. Example: base 1, turbo 1.5
                // and y 0.2 give 1.1.
                float tRealTurboRatio = m_fTurboBaseRatio + (m_fTurboRatio - m_fTurboBaseRatio) * tVelocityYRatio;

                tSpeedGainSec *= tRealTurboRatio;
            }
        }

        // 운동 방향 지정

        tVelocitySquared = tIsForwardMove ? -(tVelocitySquared + tAirFriction) : (tVelocitySquared + tAirFriction);

        // In a passive drift the drive force is optional. Speed is then cut by a fixed
        // km/h-per-second amount plus a steering-scaled part, both reduced by quickenRatio.
        // Example: 20 + 0.5 × 20 = 30 km/h/s, about 8.33 m/s each second times the fixed delta
        // time.
        if (m_OnDriftState && !m_OnDriftAction)
        {
            Vector3 tNewForce;
            float crossProduct;
            float degreeMove = Mathf.Abs(m_CurrentSteer);


            // 후륜 전륜 중력으로 인해 잘 안움직이는데 감가속만 해줘서 구른다.

            if (m_bUseDriftResistance)
                m_RigidBody.AddForce(m_Transform.forward
                    * (tThrottleForce + tVelocitySquared)
                    * rigidbody.mass * m_FixedUpdateDeltaTime * tSpeedGainSec);

            tNewForce = m_RigidBody.velocity;

            float quickenRatio = 1.0f - m_SkillSpeedDecreaseRatioOnSteer * m_fMulPowerMove;
            crossProduct = m_DriftActionSpeedDecreaseKPS * quickenRatio
                        + Mathf.Abs(m_CurrentSteer) * m_DriftActionSpeedDecreaseKPSBySteer * quickenRatio;

            m_RigidBody.velocity = tNewForce - (tNewForce.normalized * ZpUtility.ConvertKMPerHourToMetersPerSecond(crossProduct) * m_FixedUpdateDeltaTime);
        }
        else if (!m_OnFlyState)
        {
            m_RigidBody.AddForce(
                m_Transform.forward * (tThrottleForce + tVelocitySquared)
                * rigidbody.mass * m_FixedUpdateDeltaTime * tSpeedGainSec
            );

            // 접지 유지시에만 가속감속을 시킨다.
            if (m_IsWheelGroundedAll)
            {
                // 조향에 따른 감속 처리
                Vector3 newVelocity = m_RigidBody.velocity;
                // When all wheels are grounded, velocity shrinks in proportion to |steer| ×
                // m_SpeedDecreaseRatioOnSteer × m_SpeedDecreaseRatioPerSec per second, so straight
                // driving loses nothing here.
                float tSteerDecrease = Mathf.Abs(m_CurrentSteer) * m_SpeedDecreaseRatioOnSteer;
                m_RigidBody.velocity = newVelocity - ((newVelocity) * m_SpeedDecreaseRatioPerSec * tSteerDecrease * m_FixedUpdateDeltaTime);
            }
        }
    }
}
