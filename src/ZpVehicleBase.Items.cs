/*
 * Handles a vehicle's item-side state: body-class mesh visibility, wheel radii from CSV data, the
 * lists of active pattern effects and balloons, and firing items from the race inventory. UseItem
 * runs a chain of gates (game master present, item system on, 0.3 s throttle, ON_GAME state, slot
 * and item checks) before executing the slot's item, then posts notifications, updates career
 * counters and clears spent slots. Awake registers OnVehicleNoti for "VEHICLE_NOTIFICATION" and
 * OnDestroy removes it; a broadcast reaches every registered vehicle, and each one acts only on
 * events addressed to its own GameObject.
 */
using NMSSSV;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ZpVehicleBase : MonoBehaviour
{
    /// <summary>
    /// Reads and writes go through the get and set calls of MaxSpeedPerHourDefault, not through a
    /// plain field.
    /// </summary>
    public float m_MaxSpeedPerHourDefault
    {
        get { return MaxSpeedPerHourDefault.get(); }

        set { MaxSpeedPerHourDefault.set(value); }
    }

    public RaycastHit GroundHitData
    {
        get { return m_GroundHitData; }
    }

    public ZpHighLightPointObjTarget HighLightPointTarget
    {
        get { return m_highLightPointTarget; }
    }

    /// <summary>
    /// Protected wrapper over DriftGaugeAccum, with the same get/set pattern as the max speed
    /// property.
    /// </summary>
    protected float m_DriftGaugeAccum
    {
        get { return DriftGaugeAccum.get(); }

        set { DriftGaugeAccum.set(value); }
    }

    #region Body / Wheel Info
    /// <summary>
    /// Eight body-class postfixes; SetBodyClass uses InClass as a direct index, so 0 selects
    /// "_BC_NONE" and values outside 0..7 throw.
    /// </summary>
    private static string[] m_ArrayClassObjectPostfix = new string[] {
        "_BC_NONE", "_BC_01", "_BC_02", "_BC_03", "_BC_04", "_BC_05", "_BC_06", "_BC_07"
    };

    /// <summary>
    /// Both radii are scaled by the same ratio, e.g. RadiusF 0.3 with Ratio 1.2 gives
    /// m_WheelRadiusFront 0.36.
    /// </summary>
    public void SetWheelRadiusNRatio(int bodyId)
    {
        tagWheelRadiusInfo wheelInfo = ZpGlobals.s_ScriptCSVDataPool.IfWheelRadiusInfo.TryGetData(bodyId);
        m_WheelRadiusRatio = wheelInfo.m_Ratio;
        m_WheelRadiusFront = wheelInfo.m_RadiusF * wheelInfo.m_Ratio;
        m_WheelRadiusRear  = wheelInfo.m_RadiusR * wheelInfo.m_Ratio;
    }

    // HIERARCHY-TIME SEARCHING!!
    public static void SetBodyClass(GameObject InTarget, int InClass)
    {
        GameObject tTargetObject;
        // First hides the object found for every postfix, so a class left visible by an earlier
        // call is switched off before the new one is shown.
        foreach (string str in m_ArrayClassObjectPostfix)
        {
            tTargetObject = ZpUtility.FindGameObjectByContainedKeywordRecursive(InTarget, str);
            if (tTargetObject)
            {
                tTargetObject.renderer.enabled = false;
            }
        }
        // Only the object found for the requested postfix is re-enabled; if none is found, every
        // class stays hidden.
        tTargetObject = ZpUtility.FindGameObjectByContainedKeywordRecursive(InTarget, m_ArrayClassObjectPostfix[InClass]);
        if (tTargetObject)
        {
            tTargetObject.renderer.enabled = true;
        }
    }
    #endregion //Body / Wheel Info

    #region pattern
    public void AddPattern(ZpPatternItemBase InPattern)
    {
        // Patterns are not recorded once the vehicle has reached the goal; there is no duplicate
        // check, so the same pattern can appear twice.
        if (!IsGoal())
        {
            m_ListItemAffectedPattern.Add(InPattern);
        }

    }

    public void RemovePattern(ZpPatternItemBase InPattern)
    {
        // List.Remove drops only the first matching entry, so a pattern added twice needs two
        // calls.
        if (m_ListItemAffectedPattern.Contains(InPattern))
        {
            m_ListItemAffectedPattern.Remove(InPattern);
        }

    }

    public ZpPatternItemBase GetPattern(BMItemType _eItemType)
    {
        // Returns the earliest added pattern of the given type, or null if none is active.
        for (int i = 0; i < m_ListItemAffectedPattern.Count; i++)
        {
            if (m_ListItemAffectedPattern[i].m_ItemType == _eItemType)
            {
                return m_ListItemAffectedPattern[i];
            }
        }
        return null;
    }
    //true if affected otherwise false
    public bool IsNowAffectedPattern(BMItemType _eItemType)
    {
        if (m_ListItemAffectedPattern.Count == 0)
        {
            return false;
        }

        for (int i = 0; i < m_ListItemAffectedPattern.Count; i++)
        {
            if (m_ListItemAffectedPattern[i].m_ItemType == _eItemType)
            {
                return true;
            }
        }

        return false;
    }

    public void StopNowAffectedPatternPaint()
    {
        // Unity's object-to-bool test skips null or destroyed components, so these three stop
        // calls do nothing when no such effect is held.
        if (m_ListItemAffectedPaint)
            m_ListItemAffectedPaint.OnStop();
    }

    public void StopNowAffectedPatternGuard()
    {
        if (m_ItemAffectedGuard)
            m_ItemAffectedGuard.OnStop();
    }

    public void StopNowAffectedPatternGodShield()
    {
        if (m_ItemAffectedGodShield)
            m_ItemAffectedGodShield.OnStop();
    }
    public void StopNowAffectedPattern()
    {
        // Stops every active pattern, empties the list, broadcasts ITEM_CANCEL for this vehicle,
        // then cancels any stop and slow-down state.
        if (m_ListItemAffectedPattern.Count == 0) return;

        for (int i = 0; i < m_ListItemAffectedPattern.Count; i++)
        {
            m_ListItemAffectedPattern[i].OnStop();
        }

        m_ListItemAffectedPattern.Clear();

        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_CANCEL, m_GameObj);

        CancelStop();
        CancelSlowDown();
    }

    /// <summary>
    /// Calls OnStop only on patterns of the given type and leaves the list itself untouched here,
    /// with no ITEM_CANCEL broadcast or stop/slow-down cancel.
    /// </summary>
    public void StopAffectedPattern(BMItemType _eItemType)
    {
        if (m_ListItemAffectedPattern.Count == 0)
        {
            return;
        }

        for (int i = 0; i < m_ListItemAffectedPattern.Count; i++)
        {
            ZpPatternItemBase itemBase = m_ListItemAffectedPattern[i];
            if (itemBase != null && itemBase.m_ItemType == _eItemType) itemBase.OnStop();
        }
    }

    /// <summary>
    /// Returns false if any active pattern has a higher priority than the one given; ties are
    /// allowed. With priorities [2, 5], priority 4 gives false and 5 gives true. An empty list
    /// gives true.
    /// </summary>
    public bool EnableStop(int priority)
    {
        bool retValue = true;

        for (int i = 0; i < m_ListItemAffectedPattern.Count; i++)
        {
            if (priority < m_ListItemAffectedPattern[i].m_Priority)
            {
                retValue = false; break;
            }
        }
        return retValue;
    }

    #endregion //patttern

    #region ballon

    public void AddBallon(ZpPatternBallon InPattern)
    {
        // Like patterns, balloons are not recorded after the goal.
        if ( !IsGoal() )
        {
            m_ListItemAffectedBallon.Add( InPattern );
        }
    }

    /// <summary>
    /// Seeds the most recently added balloon, so it must follow the matching AddBallon; with no
    /// balloons it does nothing.
    /// </summary>
    public void LastAddBallonSeed(bool[] InPercentValue)
    {
        int tTemp = m_ListItemAffectedBallon.Count;
        if (tTemp == 0) return;
        m_ListItemAffectedBallon[tTemp - 1].SetSeed(InPercentValue);
    }

    public void RemoveBallon(ZpPatternBallon InPattern)
    {
        if ( m_ListItemAffectedBallon.Contains( InPattern ) )
        {
            m_ListItemAffectedBallon.Remove( InPattern );
        }
    }

    public void BallonLocRenewal()
    {
        int tTemp = m_ListItemAffectedBallon.Count;
        // Each balloon gets its index and the total, e.g. three balloons get (0,3), (1,3) and
        // (2,3).
        for (int i = 0; i < tTemp; i++)
        {
            m_ListItemAffectedBallon[i].LocationRenewal(i, tTemp);
        }
    }

    #endregion //ballon

    #region VEHICLE-NOTIFICATION

    public void OnVehicleNoti(object InObject)
    {
        ZpVehicleNotify tNoti = InObject as ZpVehicleNotify;
        // Notifications are broadcast to every registered vehicle; only the one whose GameObject
        // matches handles the event.
        if (tNoti.m_GameObject == m_GameObj)
        {
            ProcessVehicleEvent(tNoti.m_Event);
        }
    }

    #endregion //VEHICLE-NOTIFICATION

    #region ITEM-POLICY-[VEHICLE-SIDE]

    public bool UseItem(int ItemNum)
    {
        if (ZpGameGlobals.m_ScriptGM == null)
        {
            return false;
        }

		if( !ZpGameGlobals.m_ScriptGM.NeedRaceItemSystem() ) {
			return false;
		}

        // Throttle: with the last use at 10.0 s, a call at 10.2 s is rejected and one at 10.3 s or
        // later goes on.
        if ( Time.realtimeSinceStartup - m_ItemLastExecuteTime < 0.3f ) // minium execute time
        {
            return false;
        }

        // The press time is stamped before the ON_GAME check, so a rejected press outside the race
        // still updates it; in test mode it is left unchanged.
        if (!ZpGameGlobals.m_ScriptGM.m_IsTestMode)//for tutorial
        {
            m_ItemExecutePressedTime = Time.realtimeSinceStartup;
        }
        
        if ( !ZpGameGlobals.m_ScriptGM.IsGameState( ZpGameMaster.GameState.ON_GAME ) )
        {
            return false;
        }

        if (!CheckRaceItemNum(ItemNum))
        {
            return false;
        }

        // Slot is in range but no usable item is held: the horn plays instead.
        if (!CheckRaceItem())
        {
            ZpNotificationCenter.instance.PostNotification("PLAY_HORN", null);
            return false;
        }

        ZpItemBase tItem = m_ListRaceItem[ItemNum];
        if (tItem)
        {
            // Passes the time since the stamped press; outside test mode that stamp was just set,
            // so the value is near zero.
            tItem.Execute(Time.realtimeSinceStartup - m_ItemExecutePressedTime, true);

            if ( tItem.m_BaseType == BMItemType.NITRO && m_fGuardNitroPossibility > 0.0f )
            {
                // Range's upper bound is exclusive, so the modulo yields 0..99 and
                // m_fGuardNitroPossibility acts as a percentage: at 30, values 0..29 trigger the
                // guard.
                int randomvalue = UnityEngine.Random.Range(0, int.MaxValue) % 100;
                bool IsVaildGuardNitro = randomvalue < m_fGuardNitroPossibility;
                if (IsVaildGuardNitro)
                {
                    // The flag is true only while the extra guard is created, upgraded and
                    // executed, and is reset straight after.
                    m_bGuardNitroCondition = true;
                    ZpItemBase tGuardItem = ZpGameGlobals.m_ScriptItemPool.Create(BMItemType.GUARD,this); 
                    tGuardItem.Upgrade();
                    tGuardItem.Execute(1.0f,true);
                    m_bGuardNitroCondition = false;
                }
            }

            // A banana posts USED_ITEM only once its count reaches zero; every other item posts it
            // on each use.
            if (tItem.m_BaseType == BMItemType.BANANA)
            {
                ZpItemBanana bananaBase = tItem as ZpItemBanana;
                if (bananaBase.m_CurrentCount == 0)
                {
                    ZpNotificationCenter.instance.PostNotification("USED_ITEM", null);
                }
            }
            else
            {
                ZpNotificationCenter.instance.PostNotification("USED_ITEM", null);
            }
            // Resets the throttle timestamp and empties the item gauge after a successful
            // execution.
            m_ItemLastExecuteTime = Time.realtimeSinceStartup;
            m_ItemCurrentGauge = 0.0f;
            // Career counters change only for the local vehicle in a career-mode game: the general
            // use count here, then the per-type count in the switch below.
            if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
            {
                ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.ITEM_USE_COUNT);
            }

            switch (tItem.m_BaseType)
            {
                case BMItemType.BANANA:
                    if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
                    {
                        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.BANANA_ITEM_USE_COUNT);
                    }
                    break;
                case BMItemType.HAMMER:
                    if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
                    {
                        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.HAMMER_ITEM_USE_COUNT);
                    }
                    break;
                case BMItemType.ICEBALL:
                    if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
                    {
                        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.ICEBALL_ITEM_USE_COUNT);
                    }
                    break;
                case BMItemType.MISSILE:
                    if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
                    {
                        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.MISSILE_ITEM_USE_COUNT);
                    }
                    break;
                case BMItemType.THUNDER:
                    if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
                    {
                        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.THUNDER_ITEM_USE_COUNT);
                    }
                    break;
                case BMItemType.TURTLE:
                    if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
                    {
                        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.TURTLE_ITEM_USE_COUNT);
                    }
                    break;
                case BMItemType.WARP:
                    if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
                    {
                        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.WARP_ITEM_USE_COUNT);
                    }
                    break;
                case BMItemType.GUARD:
                    if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
                    {
                        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.GUARD_ITEM_USE_COUNT);
                    }
                    break;
                case BMItemType.NITRO:
                    if (IsVehicleLocal() && ZpCareerManager.IsCareerModeGame())
                    {
                        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.NITRO_ITEM_USE_COUNT);
                    }
                    break;
            }
        }

        // remove this item from array
        if (tItem && tItem.m_IsValidInInven == false)
        {
            // The slot is cleared once the item reports it is no longer valid in the inventory. An
            // ITEM_ICON_REFRESH event carrying the slot index in m_ValueINT is then broadcast for
            // this vehicle.
            RacingItemClearNum(ItemNum);

            ZpVehicleNotify tNoti       = new ZpVehicleNotify ();
            tNoti.m_GameObject          = gameObject;
            tNoti.m_Event               = ZpVehicleEvent.Create (ZpVehicleEvent.Type.ITEM_ICON_REFRESH);
            tNoti.m_Event.m_ValueINT    = ItemNum;

            ZpNotificationCenter.instance.PostNotification
                ( "VEHICLE_NOTIFICATION", tNoti );
        }

        // Returns true once every gate has passed, including when the slot turned out to hold no
        // item.
        return true;
    }
    #endregion //ITEM-POLICY-[VEHICLE-SIDE]

    #region MAIN

    public void OnDestroy()
    {
        // Pairs with the AddObserver in Awake so the notification center stops calling this
        // vehicle after it is destroyed.
        ZpNotificationCenter.instance.RemoveObserver(this, "VEHICLE_NOTIFICATION");
    }

    public virtual void Awake()
    {
        // ZpVehicleBase member
        m_Transform     = transform;
        // Caches the transform, rigidbody and GameObject once; other code reads these fields
        // instead of calling the component accessors.
        m_RigidBody     = rigidbody;
        m_GameObj       = gameObject;

        // Both drift gauge penalties are read by key from the CSV constant table.
        m_DriftGaugeStraightPenaltyValue    = ZpGlobals.s_ScriptCSVDataPool.IfConstFloatInfo.GetValue("drift_gauge_straight_penalty");
        m_DriftGaugeFencePenaltyValue       = ZpGlobals.s_ScriptCSVDataPool.IfConstFloatInfo.GetValue("drift_gauge_fence_penalty");

        // register notification
        ZpNotificationCenter.instance.AddObserver
            ( this, new ZpNotificationCenter.NTCFunction(this.OnVehicleNoti), "VEHICLE_NOTIFICATION" );

        // ignore physics-collision of vehicles and wheels with ghost vehicles
        Physics.IgnoreLayerCollision(ZpGameGlobals.m_LayerVehicle, ZpGameGlobals.m_LayerVehicleGhost, true);
        // The ghost layer is ignored against both the vehicle and wheel layers, so ghost vehicles
        // pass through bodies and wheels alike.
        Physics.IgnoreLayerCollision(ZpGameGlobals.m_LayerWheel, ZpGameGlobals.m_LayerVehicleGhost, true);
        // Runs last, after the cached references, constants, observer and layer rules are set.
        SetupStructure();
    }
    #endregion
}
