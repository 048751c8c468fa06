/*
 * Applies race-item hits, field effects and paint events to one vehicle, and decides whether the
 * vehicle's guards or defence skill cancel each one. ProcessVehicleEvent dispatches on the event
 * type to a per-item handler that returns true when the hit was defended. The dispatcher then
 * broadcasts that result and updates career defence counts. Each handler checks protection in a
 * fixed order: guard flags, the balloon list, then the parts-function defence skill. Physical
 * effects such as stops and slowdowns run only where IsLocalSimulate() is true, while some visual
 * patterns spawn on every client. Timed flags are switched on and off by coroutines that are
 * started and stopped by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ZpVehicleBase : MonoBehaviour
{
    //-----------------------------------------------------------------------------
    // 이벤트 수신 함수
    //-----------------------------------------------------------------------------
    // 어아템, 트리거 이벤트 수신
    public void ProcessVehicleEvent(ZpVehicleEvent InEvent)
    {
        // A disabled component ignores every event, so no hit, defence broadcast or career update
        // comes from it.
        if (!enabled) return;

        // After the goal, incoming items and triggers have no effect.
        if (IsGoal()) return;

        // Holds the handler's result: true means the hit was blocked. It stays false for COLLIDE
        // and for any type that has no case.
        bool isDefenceSuccess = false;
        // Set only by the cases that should report a defence result. The paint cases leave it
        // false, so a blocked paint hit never broadcasts "SetIsItemDeffence".
        bool bSendDefence = false;

        // Most item cases follow the same pattern: call the handler, then broadcast
        // "EVENT_DEMAGED_FROM_RACEITEM" with this vehicle's slot if the hit was not defended and
        // this vehicle is not the local one.
        switch (InEvent.m_Type)
        {
            // A plain collision is accepted here but does nothing.
            case ZpVehicleEvent.Type.COLLIDE:
                break;

            #region 몬값불
            // m_ValueFLT carries the attacker's buildup percentage, which each handler uses to
            // stretch the effect duration.
            case ZpVehicleEvent.Type.ITEM_MISSILE_HITTED:
                {
                    bSendDefence = true;
                    // The handler may already have run stop, sound and camera effects before
                    // returning false.
                    isDefenceSuccess = ITEM_MISSILE_HITTED(InEvent.m_ValueFLT);

                    // The damage broadcast only goes out for hits on other vehicles, so the local
                    // player is told when one of their items lands on someone else.
                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        // 내가 쐈네
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                }
                break;
            case ZpVehicleEvent.Type.ITEM_MISSILE_UPGRADE_HITTED:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_MISSILE_UPGRADE_HITTED(InEvent.m_ValueFLT);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                }
                break;
            case ZpVehicleEvent.Type.ITEM_HAMMER_HITTED:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_HAMMER_HITTED(InEvent.m_ValueFLT, InEvent.m_ValueFLT1);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                }
                break;
            case ZpVehicleEvent.Type.ITEM_HAMMER_UPGRADE_HITTED:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_HAMMER_UPGRADE_HITTED(InEvent.m_ValueFLT, InEvent.m_ValueFLT1);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                }
                break;
            case ZpVehicleEvent.Type.ITEM_TURTLE_HITTED:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_TURTLE_HITTED(InEvent.m_ValueFLT);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                }
                break;
            case ZpVehicleEvent.Type.ITEM_TURTLE_UPGRADE_HITTED:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_TURTLE_UPGRADE_HITTED(InEvent.m_ValueFLT);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                }
                break;
            // This radius event comes from an upgraded turtle's slow area. It uses a fixed slow
            // time with no buildup scaling, and it skips the balloon and skill checks that the
            // direct hits use.
            case ZpVehicleEvent.Type.ITEM_TURTLE_UPGRADE_RADIUS:
                {
                    bSendDefence = true;

                    // Any guard from IsGuardItem, including the basic guard, blocks the radius
                    // slow.
                    if (IsGuardItem())
                    {
                        isDefenceSuccess = true;
                    }
                    else
                    {
                        // While m_OnSlowDownState is already true the radius adds nothing, so
                        // standing in the area does not restart the slow. The hit is still
                        // reported as not defended.
                        if ((IsLocalSimulate()) && (m_OnSlowDownState == false))
                        {
                            ForceDriftEnd();

                            // The first argument is 0.0f here, as in every slowdown built in this
                            // file.
                            ZpTriggerSlowDown.Parameter param = ZpTriggerSlowDown.CreateSlowDownParameter(0.0f, ZpItemTurtle.m_SlowdownPerSec, ZpItemTurtle.m_SlowTimeInUpgradeRadius, ZpItemTurtle.m_SpeedOnSlowDown);

                            StartSlowDown(param, true);

                            if (!IsVehicleLocal())
                            {
                                // 내가 쐈네
                                ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                            }
                        }
                    }
                }
                break;
            case ZpVehicleEvent.Type.ITEM_BANANA_COLLIDE:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_BANANA_COLLIDE(InEvent.m_ValueFLT);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                }
                break;
            case ZpVehicleEvent.Type.ITEM_BANANA_UPGRADE_COLLIDE:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_BANANA_UPGRADE_COLLIDE(InEvent.m_ValueFLT);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                }
                break;
            case ZpVehicleEvent.Type.ITEM_ICE_FIELD_COLLIDE:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_ICE_FIELD_COLLIDE(InEvent.m_ValueFLT);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                }
                break;
            case ZpVehicleEvent.Type.ITEM_ICE_BALL_COLLIDE:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_ICE_BALL_COLLIDE(InEvent.m_ValueFLT);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                }
                break;
            case ZpVehicleEvent.Type.ITEM_THUNDER_HITTED:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_THUNDER_HITTED(InEvent.m_ValueFLT);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                }
                break;
            case ZpVehicleEvent.Type.ITEM_THUNDER_UPGRADE_HITTED:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_THUNDER_UPGRADE_HITTED(InEvent.m_ValueFLT);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                }
                break;
            // Paint does not set bSendDefence, so its result never reaches "SetIsItemDeffence". A
            // success can still count toward the career condition below.
            case ZpVehicleEvent.Type.ITEM_PAINT_PAINT:
                {
                    // ITEM_PAINT_HITTED takes no buildup value. The normal and upgraded paint
                    // cases differ only in which camera notification they send.
                    isDefenceSuccess = ITEM_PAINT_HITTED();

                    // An undefended hit first stops the paint pattern that is already active, then
                    // starts the camera paint effect where the vehicle is simulated locally.
                    if (!isDefenceSuccess)
                    {
                        StopNowAffectedPatternPaint();

                        if (IsLocalSimulate())
                        {
                            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT, m_GameObj);
                        }

                        if (!IsVehicleLocal())
                        {
                            // 내가 쐈네
                            ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                        }
                    }
                }
                break;
            case ZpVehicleEvent.Type.ITEM_PAINT_PAINT_UPGRADE:
                {
                    isDefenceSuccess = ITEM_PAINT_HITTED();

                    if (!isDefenceSuccess)
                    {
                        StopNowAffectedPatternPaint();

                        if (IsLocalSimulate())
                        {
                            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT_UPGRADE, m_GameObj);
                        }

                        if (!IsVehicleLocal())
                        {
                            // 내가 쐈네
                            ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                        }
                    }
                }
                break;
            // Ends the paint flag early. This flag would otherwise clear on its own after InTime +
            // 1 seconds in CoroutineFlagItemPaint.
            case ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT_END:
                {
                    m_OnItemEffectPaint = false;
                    // Stopping by string only affects a coroutine that was started with the same
                    // string name, so CoroutineFlagItemPaint must be started by name for this to
                    // clear it.
                    StopCoroutine("CoroutineFlagItemPaint");
                }
                break;
            #endregion

            #region 결정
            // m_ValueINT carries the item value passed to ItemDetermined. No defence result is
            // sent.
            case ZpVehicleEvent.Type.ITEM_DETERMINED:
                ItemDetermined(InEvent.m_ValueINT);
                break;
            #endregion

            #region 자기장
            // The normal and upgraded magnetic-field hits call the same handler with the same
            // arguments. m_ValueINT1 is passed as the second argument.
            case ZpVehicleEvent.Type.ITEM_MAGENTICFIELD_HITTED:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_MAGNETIC_HITTED(InEvent.m_ValueFLT, InEvent.m_ValueINT1);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                    break;
                }
            case ZpVehicleEvent.Type.ITEM_MAGENTICFIELD_UPGRADE_HITTED:
                {
                    bSendDefence = true;
                    isDefenceSuccess = ITEM_MAGNETIC_HITTED(InEvent.m_ValueFLT, InEvent.m_ValueINT1);

                    if (isDefenceSuccess == false && !IsVehicleLocal())
                    {
                        ZpEventListener.Broadcast("EVENT_DEMAGED_FROM_RACEITEM", m_PlayerSlot);
                    }
                    break;
                }
            #endregion
        }

        // One broadcast covers every case that set bSendDefence, whether the hit was blocked or
        // not.
        if (bSendDefence)
        {
            // 방어 성공여부 전송
            ZpEventListener.Broadcast("SetIsItemDeffence", isDefenceSuccess);
        }

        // 방어 성공했을때만 업데이트. 몬값불의 경우 처맞는게 아니라 주던 넘의 아이템을 씹게 됨 그경우 처리 실패 함.
        if (isDefenceSuccess == true && IsVehicleLocal() == true &&
            ZpCareerManager.IsCareerModeGame())
        {
            // Runs only for a successful defence by the local vehicle in a career game. Any case
            // whose handler returned true counts, including paint, which never sets bSendDefence.
            ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.DEFENCEITEM_SUCCESS_COUNT);
        }
    }

    /// <summary>
    /// Keeps m_OnItemEffectPaint true for the effect duration plus one extra second. The
    /// ITEM_PAINT_CAMERA_PAINT_END case can clear it earlier.
    /// </summary>
    public IEnumerator CoroutineFlagItemPaint(float InTime)
    {
        m_OnItemEffectPaint = true;
        // Example: InTime 3.0 keeps the flag up for 4.0 seconds.
        yield return new WaitForSeconds(InTime + 1.0f);
        m_OnItemEffectPaint = false;
    }

    /// <summary>
    /// Raises m_OnItemEffectDragonRush, which IsGuardItem, IsGuardUpgradItem and IsInvincible all
    /// read, so the vehicle is protected for InTime + 1 seconds.
    /// </summary>
    public IEnumerator CoroutineFlagItemDragon(float InTime)
    {
        m_OnItemEffectDragonRush = true;
        // After the flag drops, m_OnPrevPlayedDragonRush is set so that other code can tell a
        // dragon rush just ended.
        yield return new WaitForSeconds(InTime + 1.0f);   // 높이 1.0f시간에 끝나지 않기 때문에 여유시간을 남김

        m_OnItemEffectDragonRush = false;

        // 방패를 껏을때 부스팅 도중인경우 VS_Boosting State로 변경
        m_OnPrevPlayedDragonRush = true;
    }

    /// <summary>
    /// Holds m_OnItemBox true for a fixed 0.4 seconds.
    /// </summary>
    public IEnumerator CoroutineFlagItemBox()
    {
        m_OnItemBox = true;
        yield return new WaitForSeconds(0.4f);

        m_OnItemBox = false;
    }

    /// <summary>
    /// Returns true only where the vehicle is simulated locally, so a vehicle simulated elsewhere
    /// never defends through a skill here.
    /// </summary>
    public bool IsDefenceSuccessFromSkill(BMItemType InType, bool IsUpgrade)
    {
        bool isSuccess = false;
        if (IsLocalSimulate())
        {
            // Falls back to GetComponent when the cached m_PartFunction is null. The result is not
            // stored back into the field.
            ZpPartsFunction partFunction = m_PartFunction == null ? GetComponent<ZpPartsFunction>() : m_PartFunction;

            // Without a parts-function component the answer stays false.
            if (partFunction)
            {
                // 이미 방어 성공했으면
                if (m_OnDefenseSuccessState)
                    return true;

                // While m_OnDefenseSuccessState is still up from a recent success, this line is
                // skipped and the check above returns true. That lets several hits inside the
                // window all count as defended without a new skill roll.
                isSuccess = partFunction.IsSuccessDefence(InType, IsUpgrade, this);
            }
        }

        // False when not locally simulated or when no parts function is found.
        return isSuccess;
    }

    /// <summary>
    /// Announces a skill defence. It plays the guard-success animation and defence effect, shows a
    /// UI message, opens the defence window, and in multiplayer sends the success over TCP.
    /// </summary>
    private void SendNotiDefenceSuccess(BMItemType InType)
    {
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_RESULT_GUARD_SUCCESS, m_GameObj);

        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_DEFENSE_EFFECT, m_GameObj);

        if (IsVehicleLocal())
        {
            // UI메세지 처리
            ZpEventListener.Broadcast("EVENT_UI_DEFENSE_MESSAGE");
        }
        else
        {
            // UI메세지 처리
            ZpEventListener.Broadcast("EVENT_UI_DEFENCE_SUCCESS", m_PlayerSlot);
        }

        // Stopping and then restarting by name resets the defence window, so a second success
        // extends it rather than stacking a second coroutine.
        StopCoroutine("CoroutineDefenceSuccess");
        StartCoroutine("CoroutineDefenceSuccess", InType);

        // The TCP send runs only in multiplayer, so other clients learn of the defence there.
        if (ZpGameGlobals.OnMultiPlay())
        {
            ZpEventListener.Broadcast("SendTCP_DefenceSuccess", m_PlayerSlot);
        }
    }

    /// <summary>
    /// While m_OnDefenseSuccessState is true, IsDefenceSuccessFromSkill returns true at once.
    /// </summary>
    private IEnumerator CoroutineDefenceSuccess(BMItemType InType)
    {
        m_OnDefenseSuccessState = true;

        // Ice ball and thunder get a 1.5-second window and every other type gets 0.1 seconds. For
        // example, a MISSILE defence blocks repeat hits for only 0.1 seconds.
        float InDelayTime = InType == BMItemType.ICEBALL || InType == BMItemType.THUNDER ? 1.5f : 0.1f;

        yield return new WaitForSeconds(InDelayTime);

        m_OnDefenseSuccessState = false;
    }

    /// <summary>
    /// This is the widest guard check: the basic guard, the upgraded guard, god shield, dragon rush
    /// and the rock trigger. The normal missile, hammer, turtle and banana hits, the upgraded
    /// missile and banana hits, and the turtle slow radius all use it.
    /// </summary>
    public bool IsGuardItem()
    {
        return m_OnItemEffectGodShield ||
               m_OnItemEffectGuardUpgrade ||
               m_OnItemEffectGuard ||
               m_OnItemEffectDragonRush ||
               m_OnTriggerRock;
    }

    /// <summary>
    /// Same as IsGuardItem but without the basic guard flag, so the basic guard does not block the
    /// upgraded hammer or upgraded turtle.
    /// </summary>
    public bool IsGuardUpgradItem()
    {
        return m_OnItemEffectGodShield ||
               m_OnItemEffectGuardUpgrade ||
               m_OnItemEffectDragonRush ||
               m_OnTriggerRock;
    }

    // 속불 안당하는 류
    public bool IsInvincible()
    {
        // This is the narrowest set: it also leaves out the upgraded guard. None of the handlers
        // in this file call it.
        return m_OnItemEffectGodShield ||
               m_OnItemEffectDragonRush ||
               m_OnTriggerRock;
    }

    /// <summary>
    /// _fDestroyDelay is passed through to the balloon's CheckGuard. The hammer handlers supply the
    /// event's second float, and the missile and turtle handlers use the default of 0.
    /// </summary>
    public bool IsGuardBallonItem(float _fDestroyDelay = 0.0f)
    {
        // 풍선이 여러개 설치될경우 방어에 대해서 오작동할 가능성이 많으므로 리스트에서 실제 작동중인 풍선이 있는지 검증을 하며 풍선 방어를 실시
        int _Count = m_ListItemAffectedBallon.Count;
        // An empty list returns false and leaves m_OnItemEffectBallon as it was.
        if (_Count <= 0)
        {
            return false;
        }

        // The flag is cleared before the scan and set again only when a balloon actually guards.
        m_OnItemEffectBallon = false;
        for (int i=0; i<_Count; i++)
        {
            // Null entries, such as destroyed balloons, are skipped. The first non-null entry
            // alone decides the result.
            if (m_ListItemAffectedBallon[i])
            {
                // Example: with the list [null, A, B], if A.CheckGuard returns false the method
                // returns false and B is never asked.
                if (m_ListItemAffectedBallon[i].CheckGuard(_fDestroyDelay))
                {
                    m_OnItemEffectBallon = true;
                    return true;
                }
                else
                {
                    // A live balloon that does not guard ends the scan at once.
                    return false;
                }
            }
        }
        return false;
    }

    // 풍선 시드값확인
    public bool GetCurrentBallonItemSeed()
    {
        // Returns false for an empty list or a list of only null entries. Otherwise it returns the
        // seed value of the first non-null balloon.
        int _Count = m_ListItemAffectedBallon.Count;
        if (_Count <= 0)
        {
            return false;
        }

        for (int i=0; i<_Count; ++i)
        {
            if (m_ListItemAffectedBallon[i])
            {
                return m_ListItemAffectedBallon[i].GetCurrentSeed();
            }
        }
        return false;
    }

    #region [[[ 아이템별 처리 루틴 ]]]
    // 미사일 충돌시
    private bool ITEM_MISSILE_HITTED(float buildup_value)
    {
        bool isDefenceSuccess = false;

        // The guard flags or a guarding balloon block the hit before the skill is checked. That
        // order means guard blocks never open the defence window or send the defence notification.
        if (IsGuardItem() || IsGuardBallonItem())
        {
            return true;
        }

        // The skill is checked only when no guard applied. A success announces itself and returns
        // without any stop effect.
        if (IsDefenceSuccessFromSkill(BMItemType.MISSILE, false))
        {
            SendNotiDefenceSuccess(BMItemType.MISSILE);

            return true;
        }

        // Any drift in progress is ended before the hit effects start.
        ForceDriftEnd();

        // This is the same formula as CalcItemBuildupValue. For example, m_DurationStop 2.0 with
        // buildup 50 gives 2.0 + 2.0 × 0.5 = 3.0 seconds.
        float durtime = ZpItemMissile.m_DurationStop + ZpItemMissile.m_DurationStop * (buildup_value * 0.01f);

        // The hit pattern, the stop and the local-player feedback run only where the vehicle is
        // simulated. The collision ignore below is applied on every client with the same duration.
        if (IsLocalSimulate())
        {
            ZpPatternMissileHit.Spawn(ZpItemMissile.m_PrefabPatternMissileHit, this, false, durtime);

            CancelStop();

            ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_MISSILE_HITTED--------------------------------------------");
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : " + buildup_value);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "Stop time value is : " + durtime);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------");

            // Started by name so that the coroutine can be found and stopped by name elsewhere.
            // CancelStop runs just before it in the same branch.
            StartCoroutine("CommandStop", durtime);

            if (IsVehicleLocal())
            {
                // 카메라 쉐이킹은 컨트롤러에서만 처리
                ZpGameGlobals.m_ScriptCamera.Shake(ZpItemBase.m_CamShakeStr, ZpItemBase.m_CamShakeMinDir, ZpItemBase.m_CamShakeMaxDir);

                // Only the local player's vehicle calls ItemSlowEffectClear in the missile
                // handlers, and it passes the stop duration.
                ItemSlowEffectClear(durtime);

                // 폭발 사운드
                if (ZpGameGlobals.m_ScriptSC)
                {
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.MISSILE_EXPLOSION);

                    //LocalPlayer만 사운드 재생
                    ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ClassSound, SOUND_FX.BOY_ITEMSUFFER, 0.0f);
                }
            }
        }

        // In the normal missile path the collision ignore depends on the game manager being
        // present. The upgraded missile path applies it without that check.
        if (ZpGameGlobals.m_ScriptGM)
        {
            StartIgnoreCollision(this, durtime);
        }

        return isDefenceSuccess;
    }

    // 빠른 계산을 위한 버프치 계상 함수
    private float CalcItemBuildupValue(float item_value, float buildup_value)
    {
        // Treats buildup_value as a percentage added to the base duration. Buildup 0 returns
        // item_value unchanged, and a negative buildup shortens it, for example 4.0 with −25 gives
        // 3.0.
        float _value = item_value + item_value * (buildup_value * 0.01f);
        return _value;
    }

    // 레드 미사일 충돌시
    private bool ITEM_MISSILE_UPGRADE_HITTED(float buildup_value)
    {
        bool isDefenceSuccess = false;

        // An upgraded missile is still blocked by the basic guard, because this uses IsGuardItem
        // and not IsGuardUpgradItem.
        if (IsGuardItem() || IsGuardBallonItem())
        {
            return true;
        }

        if (IsDefenceSuccessFromSkill(BMItemType.MISSILE, true))
        {
            SendNotiDefenceSuccess(BMItemType.MISSILE);

            return true;
        }

        ForceDriftEnd();

        // Same duration as a normal missile. The upgrade differs in the pattern flag passed to
        // Spawn, the explosion sound and the stronger camera shake.
        float durtime = CalcItemBuildupValue(ZpItemMissile.m_DurationStop,buildup_value);

        if (IsLocalSimulate())
        {
            ZpPatternMissileHit.Spawn(ZpItemMissile.m_PrefabPatternMissileHit, this, true, durtime);

            CancelStop();

            ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_MISSILE_UPGRADE_HITTED--------------------------------------------");
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : " + buildup_value);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "Stop time value is : " + durtime);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------");

            StartCoroutine("CommandStop", durtime);

            if (IsVehicleLocal())
            {
                ItemSlowEffectClear(durtime);

                ZpGameGlobals.m_ScriptCamera.Shake(ZpItemBase.m_CamShakeStrUpgrade, ZpItemBase.m_CamShakeMinDirUpgrade, ZpItemBase.m_CamShakeMaxDirUpgrade);

                // 폭발 사운드
                if (ZpGameGlobals.m_ScriptSC)
                {
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.MISSILE_UP_EXPLOSION);

                    //LocalPlayer만 사운드 재생
                    ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ClassSound, SOUND_FX.BOY_ITEMSUFFER, 0.0f);
                }
            }
        }

        // Runs on every client, so every client ignores collisions with this vehicle for the same
        // durtime.
        StartIgnoreCollision(this, durtime);

        return isDefenceSuccess;
    }

    // 망치 충돌시
    private bool ITEM_HAMMER_HITTED(float buildup_value, float destroyDelay = 0.0f)
    {
        bool isDefenceSuccess = false;

        // The hammer's second float is used as the balloon destroy delay when the balloon guard is
        // checked.
        if (IsGuardItem() || IsGuardBallonItem(destroyDelay))
        {
            return true;
        }

        if (IsDefenceSuccessFromSkill(BMItemType.HAMMER, false))
        {
            SendNotiDefenceSuccess(BMItemType.HAMMER);

            return true;
        }

        // A normal hammer slows the vehicle over the scaled deceleration time instead of stopping
        // it.
        ForceDriftEnd();

        // 시뮬 처리만 따로 판단해서 해준다.
        if (IsLocalSimulate())
        {
            // Example: m_DurationDeAcceleration 1.5 with buildup 20 gives 1.5 + 1.5 × 0.2 = 1.8
            // seconds for the slowdown, the hammer sound and the effect clear.
            float durtime = CalcItemBuildupValue(ZpItemHammer.m_DurationDeAcceleration, buildup_value);

            ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_HAMMER_HITTED--------------------------------------------");
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : " + buildup_value);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "original value is : " + ZpItemHammer.m_DurationDeAcceleration + "________duration value is : " + durtime);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------");

            ZpTriggerSlowDown.Parameter param = ZpTriggerSlowDown.CreateSlowDownParameter(0.0f, ZpItemHammer.m_SlowdownPerSec, durtime, ZpItemHammer.m_SpeedOnSlowDown);

            StartSlowDown(param, true);

            if (ZpGameGlobals.m_ScriptSC)
            {
                if (IsVehicleLocal())
                {
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.HAMMER_ING, durtime);
                }
            }

            if (IsVehicleLocal())
            {
                ItemSlowEffectClear(durtime);

                ZpGameGlobals.m_ScriptCamera.Shake(ZpItemBase.m_CamShakeStr, ZpItemBase.m_CamShakeMinDir, ZpItemBase.m_CamShakeMaxDir);

                if (ZpGameGlobals.m_ScriptSC)
                {
                    //LocalPlayer만 사운드 재생
                    ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ClassSound, SOUND_FX.BOY_ITEMSUFFER, 0.0f);
                }
            }
        }

        // The stun pattern and the flattening run outside the simulation check, so every client
        // shows them.
        ZpPatternHammerStun.Spawn(ZpItemHammer.m_PrefabHammerStun, this);

        // Flattening uses the same scaled deceleration duration that the local slowdown uses, so
        // the visual and the slowdown last equally long.
        SetVehicleFlatten(CalcItemBuildupValue(ZpItemHammer.m_DurationDeAcceleration, buildup_value));

        return isDefenceSuccess;
    }

    // 레드 망치 충돌시
    private bool ITEM_HAMMER_UPGRADE_HITTED(float buildup_value, float destroyDelay = 0.0f)
    {
        bool isDefenceSuccess = false;

        // Needs an upgraded guard or a guarding balloon. The basic guard alone does not block a
        // red hammer.
        if (IsGuardUpgradItem() || IsGuardBallonItem(destroyDelay))
        {
            return true;
        }

        if (IsDefenceSuccessFromSkill(BMItemType.HAMMER, true))
        {
            SendNotiDefenceSuccess(BMItemType.HAMMER);

            return true;
        }

        ForceDriftEnd();

        if (IsLocalSimulate())
        {
            // A red hammer stops the vehicle through CommandStop, where the normal hammer slows
            // it.
            CancelStop();

            float durtime = CalcItemBuildupValue(ZpItemHammer.m_DurationStop, buildup_value);

            ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_HAMMER_UPGRADE_HITTED--------------------------------------------");
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : " + buildup_value);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "original value is : " + ZpItemHammer.m_DurationStop + "________duration value is : " + durtime);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------");

            // The duration is m_DurationStop scaled by buildup, not the deceleration time that the
            // normal hammer uses.
            StartCoroutine("CommandStop", durtime);

            // Here ItemSlowEffectClear runs for any locally simulated vehicle, not only the local
            // player's.
            ItemSlowEffectClear(durtime);

            if (ZpGameGlobals.m_ScriptSC)
            {
                if (IsVehicleLocal())
                {
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.HAMMER_UP_ING, durtime);
                }
            }

            if (ZpGameGlobals.m_ScriptSC)
            {
                if (IsVehicleLocal())
                {
                    //LocalPlayer만 사운드 재생
                    ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ClassSound, SOUND_FX.BOY_ITEMSUFFER, 0.0f);
                }
            }
        }

        // The camera crash effect is sent only for the local player's vehicle. The hit animation
        // below is sent on every client.
        if (IsVehicleLocal())
        {
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_HAMMER_CAMERA_CRASH, m_GameObj);
        }

        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_HAMMER_HIT1, m_GameObj);

        return isDefenceSuccess;
    }

    // 거북이 충돌시
    private bool ITEM_TURTLE_HITTED(float buildup_value)
    {
        bool isDefenceSuccess = false;

        // The turtle pattern below spawns with the unscaled m_TurtleTime on every client, while
        // the local slowdown uses the buildup-scaled duration.
        if (IsGuardItem() || IsGuardBallonItem())
        {
            return true;
        }

        if (IsDefenceSuccessFromSkill(BMItemType.TURTLE, false))
        {
            SendNotiDefenceSuccess(BMItemType.TURTLE);

            return true;
        }

        ForceDriftEnd();

        // NoSimulat는 뺀다
        ZpPatternTurtle.Spawn(ZpItemTurtle.m_PrefabPatternTurtle, this, 0, ZpItemTurtle.m_TurtleTime);

        // 시뮬 처리만 따로 판단해서 해준다.
        if (IsLocalSimulate())
        {
            // Example: m_TurtleTime 4.0 with buildup 25 gives a 5.0-second slowdown and effect
            // clear.
            float durtime = CalcItemBuildupValue(ZpItemTurtle.m_TurtleTime, buildup_value);

            ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_TURTLE_HITTED--------------------------------------------");
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : " + buildup_value);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "original value is : " + ZpItemTurtle.m_TurtleTime + "________duration value is : " + durtime);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------");

            ZpTriggerSlowDown.Parameter param = ZpTriggerSlowDown.CreateSlowDownParameter(0.0f, ZpItemTurtle.m_SlowdownPerSec, durtime, ZpItemTurtle.m_SpeedOnSlowDown);

            StartSlowDown(param, true);

            ItemSlowEffectClear(durtime);

            if (ZpGameGlobals.m_ScriptSC)
            {
                if (IsVehicleLocal())
                {
                    //LocalPlayer만 사운드 재생
                    ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ClassSound, SOUND_FX.BOY_ITEMSUFFER, 0.0f);
                }
            }
        }

        return isDefenceSuccess;
    }

    // 레드 거북이 충돌시
    private bool ITEM_TURTLE_UPGRADE_HITTED(float buildup_value)
    {
        bool isDefenceSuccess = false;

        // A red turtle ignores the basic guard. Its pattern also takes m_SlowRadiusUpgrade, and
        // ITEM_TURTLE_UPGRADE_RADIUS handles the slow it causes around the vehicle.
        if (IsGuardUpgradItem() || IsGuardBallonItem())
        {
            return true;
        }

        if (IsDefenceSuccessFromSkill(BMItemType.TURTLE, true))
        {
            SendNotiDefenceSuccess(BMItemType.TURTLE);

            return true;
        }

        ForceDriftEnd();

        // NoSimulat는 뺀다
        ZpPatternTurtleUpgrade.Spawn(ZpItemTurtle.m_PrefabPatternTurtleUpgrade, this, 0, ZpItemTurtle.m_TurtleUpgradeTime, ZpItemTurtle.m_SlowRadiusUpgrade);

        // 시뮬 처리만 따로 판단해서 해준다.
        if (IsLocalSimulate())
        {
            // The upgraded turtle differs from the normal one in its base time and in the slowed
            // speed it passes to the slowdown, m_SpeedOnSlowDownUpgrade.
            float durtime = CalcItemBuildupValue(ZpItemTurtle.m_TurtleUpgradeTime, buildup_value);

            ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_TURTLE_UPGRADE_HITTED--------------------------------------------");
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : " + buildup_value);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "original value is : " + ZpItemTurtle.m_TurtleUpgradeTime + "________duration value is : " + durtime);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------");

            ZpTriggerSlowDown.Parameter param = ZpTriggerSlowDown.CreateSlowDownParameter(0.0f, ZpItemTurtle.m_SlowdownPerSec, durtime, ZpItemTurtle.m_SpeedOnSlowDownUpgrade);

            StartSlowDown(param, true);

            ItemSlowEffectClear(durtime);

            if (ZpGameGlobals.m_ScriptSC)
            {
                if (IsVehicleLocal())
                {
                    //LocalPlayer만 사운드 재생
                    ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ClassSound, SOUND_FX.BOY_ITEMSUFFER, 0.0f);
                }
            }
        }

        return isDefenceSuccess;
    }

    // 바나나 충돌시
    private bool ITEM_BANANA_COLLIDE(float buildupvaule)
    {
        bool isDefenceSuccess = false;

        // Bananas are checked only against the guard flags. Balloons are never consulted for
        // banana hits.
        if (IsGuardItem())
        {
            return true;
        }

        if (IsDefenceSuccessFromSkill(BMItemType.BANANA, false))
        {
            SendNotiDefenceSuccess(BMItemType.BANANA);

            return true;
        }

        // Before the stun spawns, the drift ends and any currently active affected pattern is
        // stopped.
        ForceDriftEnd();

        StopNowAffectedPattern();

        // 데미지의 동기화를 위해서 아래 코드는 무조건 타게 해준다
        ZpPatternBananaStun.Spawn(ZpItemBanana.m_PrefabBananaStun, this);

        // 시뮬 처리만 따로 판단해서 해준다.
        if (IsLocalSimulate())
        {
            // The banana slowdown uses the deceleration duration scaled by buildup. The same
            // durtime sets the length of the looping banana sound.
            float durtime = CalcItemBuildupValue(ZpItemBanana.m_DurationDeAcceleration, buildupvaule);

            ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_BANANA_COLLIDE--------------------------------------------");
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : " + buildupvaule);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "original value is : " + ZpItemBanana.m_DurationDeAcceleration + "________duration value is : " + durtime);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------");

            // 1차 충돌시
            ZpTriggerSlowDown.Parameter param = ZpTriggerSlowDown.CreateSlowDownParameter(0.0f, ZpItemBanana.m_SlowdownPerSec, durtime, ZpItemBanana.m_SpeedOnSlowDown);

            StartSlowDown(param, true);

            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_BANANA_HIT1, m_GameObj);

            ItemSlowEffectClear(durtime);

            if (ZpGameGlobals.m_ScriptSC)
            {
                if (IsVehicleLocal())
                {
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.BANANA_PRESS);
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.BANANA_ING, durtime);
                }
            }

            if (IsVehicleLocal())
            {
                ZpGameGlobals.m_ScriptCamera.Shake(ZpItemBase.m_CamShakeStr, ZpItemBase.m_CamShakeMinDir, ZpItemBase.m_CamShakeMaxDir);

                if (ZpGameGlobals.m_ScriptSC)
                {
                    //LocalPlayer만 사운드 재생
                    ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ClassSound, SOUND_FX.BOY_ITEMSUFFER, 0.0f);
                }
            }
        }  

        return isDefenceSuccess;
    }

    //레드 바나나 충돌시
    private bool ITEM_BANANA_UPGRADE_COLLIDE(float buildupvaule)
    {
        bool isDefenceSuccess = false;

        // The red banana uses the same guard rule as the normal banana, so the basic guard still
        // blocks it.
        if (IsGuardItem())
        {
            return true;
        }

        if (IsDefenceSuccessFromSkill(BMItemType.BANANA, true))
        {
            SendNotiDefenceSuccess(BMItemType.BANANA);

            return true;
        }

        ForceDriftEnd();

        StopNowAffectedPattern();

        // 데미지의 동기화를 위해서 아래 코드는 무조건 타게 해준다
        ZpPatternBananaStun.Spawn(ZpItemBanana.m_PrefabBananaStun, this);

        // 시뮬 처리만 따로 판단해서 해준다.
        if (IsLocalSimulate())
        {
            // Both the duration and the slowdown parameters match the normal banana exactly. The
            // upgrade only changes the animation event and the camera shake strength.
            float durtime = CalcItemBuildupValue(ZpItemBanana.m_DurationDeAcceleration, buildupvaule);

            ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_BANANA_COLLIDE--------------------------------------------");
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : " + buildupvaule);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "original value is : " + ZpItemBanana.m_DurationDeAcceleration + "________duration value is : " + durtime);
            ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------");

            ZpTriggerSlowDown.Parameter param = ZpTriggerSlowDown.CreateSlowDownParameter(0.0f, ZpItemBanana.m_SlowdownPerSec, durtime, ZpItemBanana.m_SpeedOnSlowDown);

            StartSlowDown(param, true);

            // Builds the animation notification by hand and posts it on "VEHICLE_NOTIFICATION"
            // with the second banana hit animation event.
            ZpVehicleNotify noti = new ZpVehicleNotify();
            noti.m_GameObject = this.gameObject;
            noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_ANI_BANANA_HIT2);
            ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", noti);

            ItemSlowEffectClear(durtime);

            if (ZpGameGlobals.m_ScriptSC)
            {
                if (IsVehicleLocal())
                {
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.BANANA_PRESS);
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.BANANA_ING, durtime);
                }
            }

            if (IsVehicleLocal())
            {
                // Uses the upgraded shake values. The normal banana uses the base values.
                ZpGameGlobals.m_ScriptCamera.Shake(ZpItemBase.m_CamShakeStrUpgrade, ZpItemBase.m_CamShakeMinDirUpgrade, ZpItemBase.m_CamShakeMaxDirUpgrade);
            }

            if (ZpGameGlobals.m_ScriptSC)
            {
                if (IsVehicleLocal())
                {
                    //LocalPlayer만 사운드 재생
                    ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ClassSound, SOUND_FX.BOY_ITEMSUFFER, 0.0f);
                }
            }
        }        

        return isDefenceSuccess;
    }
    #endregion
}
