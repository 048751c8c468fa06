using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//*****************************************************************
// 차량은 위치, Rigidbody, Collider, prefab을 가지고 있다
//*****************************************************************
public partial class ZpVehicleBase : MonoBehaviour
{
    #region Receive User Event
    public void EnableInputAll(bool InEnable)
    {
        m_EnableInputAll = InEnable;
    }

    public void EnableThrottle(bool InEnable)
    {
        m_DisableThrottleInput = !InEnable;
    }

    public void EnableSteer(bool InEnable)
    {
        m_DisableSteerInput = !InEnable;
    }

    public void EnableDrift(bool InEnable)
    {
        m_EnableDriftKey = InEnable;
    }
    #endregion //Receive User Event

    #region back light
    public void SetBackLightMesh(MeshRenderer InRenderer)
    {
        m_RendererBackLight = InRenderer;
        if (m_RendererBackLight)
        {            
            // Expects at least two materials, with off at index 0 and on at index 1. Afterward the
            // renderer holds one, so calling this again on the same renderer would fail at
            // materials[1].
            m_BackLightMaterialCopyOff = new Material(m_RendererBackLight.materials[0]);
            m_BackLightMaterialCopyOn = new Material(m_RendererBackLight.materials[1]);
            m_ArrayBackLightMaterialCopy = new Material[1];
            m_ArrayBackLightMaterialCopy[0] = m_BackLightMaterialCopyOff;
            m_RendererBackLight.materials = m_ArrayBackLightMaterialCopy;
        }
    }

    public void EnableBackLight(bool InEnable)
    {
        if (m_RendererBackLight)
        {
            // Reuses the array built in SetBackLightMesh. The renderer check ensures that method
            // ran with a real renderer.
            m_ArrayBackLightMaterialCopy[0] = InEnable ? m_BackLightMaterialCopyOn : m_BackLightMaterialCopyOff;
            m_RendererBackLight.materials = m_ArrayBackLightMaterialCopy;
        }
    }
    #endregion

    #region front light
    public void SetFrontLightMesh(MeshRenderer InRenderer)
    {
        m_RendererFrontLight = InRenderer;
        if (m_RendererFrontLight)
        {
            // Same layout as the back light: off at index 0, on at index 1, and only one material
            // left afterward.
            m_FrontLightMaterialCopyOff = new Material(m_RendererFrontLight.materials[0]);
            m_FrontLightMaterialCopyOn = new Material(m_RendererFrontLight.materials[1]);
            m_ArrayFrontLightMaterialCopy = new Material[1];
            m_ArrayFrontLightMaterialCopy[0] = m_FrontLightMaterialCopyOff;
            m_RendererFrontLight.materials = m_ArrayFrontLightMaterialCopy;
        }
    }

    public void EnableFrontLight(bool InEnable)
    {
        if (m_RendererFrontLight)
        {
            m_ArrayFrontLightMaterialCopy[0] = InEnable ? m_FrontLightMaterialCopyOn : m_FrontLightMaterialCopyOff;
            m_RendererFrontLight.materials = m_ArrayFrontLightMaterialCopy;
        }
    }
    #endregion

    #region Vehicle Status
    // 기본 속도 조회
    public float GetMaxSpeedKPHDefault()
    {
        return m_MaxSpeedPerHourDefault;
    }
    #endregion //Vehicle Status

    #region vehicle condition
    // 차량을 운행가능한 상태로 초기화 한다.
    public void ResetVehicle()
    {
        m_OnBoostState = false;
        m_OnSlowDownState = false;
        m_OnAutoDrive = false;
        m_OnDriftState = false;
        m_OnFlyState = false;
        m_OnDriftState = false;
        m_OnStopState = false;

        // 초기 이벤트 메시지 전달
        m_DriftTransition = DRIFT_STATE.NONE;
        // Every state is switched off so listeners drop anything left over from the previous run.
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ACCEL_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.BOOST_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.SLOWDOWN_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.AUTODRIVE_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.BACKDRIVE_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.DRIFT_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.FLY_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GROUND_GRASS_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GROUND_WATER_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GROUND_STONE_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GROUND_SAND_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GROUND_DUST_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GROUND_WOOD_OFF, m_GameObj);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.REVERSED_OFF, m_GameObj);

        // 아이템 게이지
        if (IsVehicleLocal())
        {
            ZpNotificationCenter.instance.PostNotification("SET_GAUGE", 0.0f);
        }

        ResetDrift();       
    }
    #endregion //vehicle condition

    #region Drift Logic
    // 드리프트 게이지 레벨을 결정한다
    protected void CalcDriftGaugeLevel()
    {
        // 최대값 넘지 않도록 보정
        m_DriftGaugeAccum = Mathf.Clamp(m_DriftGaugeAccum, 0.0f, m_DriftGaugeMastery);

        // Assumes Limit0_1 < Limit1_2 < Limit2_3. With limits 100, 200 and 300, an accum of 150
        // gives level 1, and 300 or more gives level 3.
        m_DriftGaugeLevel = (m_DriftGaugeAccum < m_DriftGaugeLimit0_1) ? 0 :
            ((m_DriftGaugeAccum < m_DriftGaugeLimit1_2) ? 1 :
            ((m_DriftGaugeAccum < m_DriftGaugeLimit2_3) ? 2 : 3));

        // 드리프트 게이지 레벨
        if (IsVehicleLocal())
        {
            ZpEventListener.Broadcast("EVENT_GUI_DRIFT_GAUGE_LEVEL", m_DriftGaugeLevel);
        }
    }

    // 드리프트 관련 변수 리셋
    protected void ResetDrift()
    {
        m_IsDriftBoostReseted = true;
        m_IsDriftBoostSuccess = false;
        m_ElapsedFromDriftStarted = 0.0f;
        m_ElapsedFromDriftEnded = 0.0f;
        m_DriftTimeBoostLevel = 0;
        m_DriftXAccumDistance = 0.0f;

        m_DriftGaugeAccumTemp = 0.0f;
    }
    #endregion //Drift Logic

    #region Goal condition
    // 골인지 체크 한다.
    public bool IsGoal()
    {
        // int.MaxValue means no final rank yet.
        return (m_FinalRank != int.MaxValue) ? true : false;
    }
    #endregion //Goal condition

    #region StatusChange
    // 가속도를 적용한다
    // drifting 에서 사용하지 말것

    public void SpeedUp(float InSpeedDeltaPerSec)
    {
        Vector3 vForce = m_RigidBody.velocity;

        // 전진방향 최대 속도 넘지 않도록 보정된다.
        vForce += m_Transform.forward * InSpeedDeltaPerSec;

        // The cap applies to the whole velocity, sideways and vertical parts included. The delta
        // is added as given, not scaled by Time.deltaTime. With a cap of 30 and 29 forward plus 2,
        // the result is scaled back to 30.
        if (vForce.magnitude > m_CurrentMaxSpeedPerSecond)
        {
            m_RigidBody.velocity = vForce.normalized * m_CurrentMaxSpeedPerSecond;
        }
        else
        {
            m_RigidBody.velocity = vForce;
        }
    }

    // 차량을 숨기는 처리
    public void HideVehicle()
    {
        if (!m_OnHideState)
        {
            // Change Layer all object in vehicle
            ZpUtility.ChangeLayerWithBackup(this.gameObject, ZpGameGlobals.m_LayerHide, ref m_ListLayerBackup);
            m_OnHideState = true;

            // Item 레이어 제거
            List<GameObject> listItemAffectedGO = new List<GameObject>();
            if (m_ItemAffectedGuard != null) listItemAffectedGO.Add(m_ItemAffectedGuard.gameObject);
            if (m_ItemAffectedGodShield != null) listItemAffectedGO.Add(m_ItemAffectedGodShield.gameObject);

            foreach (var element in m_ListItemAffectedBallon)
            {
                listItemAffectedGO.Add(element.gameObject);
            }

            // Guard, god shield and balloon effects are put back on their backed-up layers, so
            // they stay visible while the car is hidden.
            foreach (var element in listItemAffectedGO)
            {
                foreach (var layerBackup in m_ListLayerBackup)
                {
                    if (layerBackup.m_GameObject == element)
                    {
                        ZpUtility.ChangeLayer(element, layerBackup.m_Layer);
                        break;
                    }
                }
            }
        }
    }

    // 차량을 나타내는 처리
    public void ShowVehicle()
    {
        if (m_OnHideState)
        {
            // Without a backup list the car stays flagged hidden.
            if (m_ListLayerBackup != null)
            {
                ZpUtility.RestoreLayerWithBackup(this.gameObject, ref m_ListLayerBackup);
                m_OnHideState = false;
            }
        }
    }

    // 차량의 물리 처리 활성/비활성을 토글한다. (true: 활성화 상태, false: 비활성화 상태)
    public void EnablePhysics(bool InEnable)
    {
        m_OnPhysicsDisable = !InEnable;

        // 차량 콜라이더 및 휠 콜라이더, 리지드바디 활성/비활성화
        m_ColliderBody.isTrigger = !InEnable;
        animation.enabled = InEnable;
        WheelCollider[] listComponentInChildren = this.gameObject.GetComponentsInChildren<WheelCollider>();
        foreach (WheelCollider element in listComponentInChildren)
        {
            element.isTrigger = !InEnable;
        }
        rigidbody.isKinematic = !InEnable;

        // 물리 비활성화 상태라면 주행 코루틴을 모두 중지한다.
        if (m_OnPhysicsDisable)
        {
            CancelAllDriveCoroutine();
        }
    }

    // 현재 아이템을 가지고 있으면 해당 아이템을, 아니면 null을 반환한다
    public ZpItemBase GetCurrentRaceItem()
    {
        int numRaceItem = m_ListRaceItem.Count;
        for (int i = 0; i < numRaceItem; ++i)
        {
            if (m_ListRaceItem[i] == null)
            {
                continue;
            }
            return m_ListRaceItem[i];
        }
        return null;
    }

    // 보유중인 아이템 전체 개수를 구한다.
    public int GetCurrentRaceTotalNum()
    {
        int numRaceItem = m_ListRaceItem.Count;
        int cr = 0;
        for( int i = 0; i < numRaceItem; ++i )
        {
        	if( m_ListRaceItem[i] == null )
        	{ 
        		continue;
        	}
			cr++;
        }
        return cr;
    }

    // 현재 아이템을 가지고 있으면 해당 슬롯 번호를, 아니면 -1을 반환한다
    public int GetCurrentRaceItemNum()
    {
        int numRaceItem = m_ListRaceItem.Count;
        for (int i = 0; i < numRaceItem; ++i)
        {
            if (m_ListRaceItem[i] == null)
            {
                continue;
            }
            return i;
        }
        return (-1);
    }

    // 현재 아이템을 가지고 있으면 해당 타입의 참조를, 아니면 null을 반환한다.
    public ZpItemBase GetRaceItemType(BMItemType InItemType)
    {
        int numRaceItem = m_ListRaceItem.Count;
        for (int i = 0; i < numRaceItem; ++i)
        {
            if (m_ListRaceItem[i] == null)
            {
                continue;
            }
            if(m_ListRaceItem[i].m_BaseType == InItemType)
            {
                return m_ListRaceItem[i];
            }
        }
        return null;
    }

    // 해당 아이템 슬롯의 참조를 반환한다.
    public ZpItemBase GetRaceItemNum(int itemNum)
    {
        // Out-of-range slots give null instead of throwing.
        if (itemNum < 0)
        {
            return null; 
        }
        if (m_ListRaceItem.Count <= itemNum)
        {
            return null;
        }
        return m_ListRaceItem[itemNum];
    }

    // 아이템을 받을 수 있는지 체크한다.
    public bool CanTakeAnotherRaceItem()
    {
        // Counts slots, empty ones included. A list already padded with nulls to the maximum
        // reports full even with no items.
        return (m_ListRaceItem.Count < m_MaxRacingInvenItem) ? true : false;
    }

    // 비어있는 슬롯이 있는지 체크한다.
    public bool CheckRaceItemNull()
    {
        int numRaceItem = m_ListRaceItem.Count;
        for (int i = 0; i < numRaceItem; ++i)
        {
            if (m_ListRaceItem[i] == null)
            {
                return true;
            }
        }
        return false;
    }

    // 아이템이 채워져 있는 슬롯이 있는지 체크한다.
    public bool CheckRaceItem()
    {
        int numRaceItem = m_ListRaceItem.Count;
        for (int i = 0; i < numRaceItem; ++i)
        {
            if (m_ListRaceItem[i] != null)
            {
                return true;
            }
        }
        return false;
    }

    // 해당 슬롯에 아이템이 채워져 있는지 체크한다.
    public bool CheckRaceItemNum(int itemNum)
    {
        if (itemNum < 0)
        {
            return false;
        }
        if (m_ListRaceItem.Count <= itemNum)
        {
            return false;
        }
        if (m_ListRaceItem[itemNum] != null)
        {
            return true;
        }
        return false;
    }

    // 모든 아이템 슬롯을 비워준다.
    public void RacingItemClear()
    {
        int numRaceItem = m_ListRaceItem.Count;
        for (int i = 0; i < numRaceItem; ++i)
        {
            m_ListRaceItem[i] = null;
        }
    }

    // 아이템 슬롯을 당겨준다.
    public void RacingItemOverlapProcess()
    {
        if (CheckRaceItemNull())
        {
            return;
        }

        // Only reached when every slot is filled, and needs at least two slots. The second-to-last
        // item moves into the last slot, overwriting it, so [A,B] becomes [null,A].
        int slot = m_ListRaceItem.Count - 1;
        m_ListRaceItem[slot] = m_ListRaceItem[slot - 1];
        m_ListRaceItem[slot - 1] = null;

        if (IsVehicleLocal())
        {
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_DETERMINED, gameObject, slot);
        }
    }

    // 해당 아이템 슬롯을 비워준다.
    public void RacingItemClearNum(int itemNum)
    {
        if (itemNum < 0)
        {
            return;
        }
        if (m_ListRaceItem.Count <= itemNum)
        {
            return;
        }
        m_ListRaceItem[itemNum] = null;
    }

    // 해당 아이템 번호의 아이템을 슬롯에서 비워준다.
    public void RacingItemClearType(BMItemType InItemType)
    {
        int numRaceItem = m_ListRaceItem.Count;
        for (int i = 0; i < numRaceItem; ++i)
        {
            // Clears only the first slot holding this type.
            if (m_ListRaceItem[i] != null && m_ListRaceItem[i].m_BaseType == InItemType)
            {
                m_ListRaceItem[i] = null;
                return;
            }
        }
    }

    // 비어있는 슬롯에 아이템을 채워준다.
    public void RacingItemAdd(ZpItemBase Initem, out int slotnum)
    {
        // Never grows the list. It only fills an existing null slot and reports -1 when none is
        // free.
        int numRaceItem = m_ListRaceItem.Count;
        for (int i = 0; i < numRaceItem; ++i)
        {
            if (m_ListRaceItem[i] == null)
            {
                slotnum = i;
                m_ListRaceItem[i] = Initem;
                return;
            }
        }
        slotnum = (-1);
    }


    #region Prohibitition Item Usage Region
    // 아이템 습득 효과가 나고 나서 아이템을 사용할 수 있도록 설정한다.
    public void AddRaceingItemDelayed(BMItemType InType)
    {
		if (!ZpGameGlobals.m_ScriptItemPool)
		{
			return;
		}
		
        if (!m_IsPlayedItemGetEffect && this.CheckRaceItemNull()) // 보유한 아이템 창이 비었다면
        {
            m_IsPlayedItemGetEffect = true;
            // The coroutine has no yield before its work, so the item is added and the flag
            // cleared within this call. The flag only blocks re-entry during that call.
            StartCoroutine("CoroutineAddRacingItemDelayed", InType);
        }
    }

    // 코루틴으로 AddRaceItemDelayed를 처리 해준다.
    IEnumerator CoroutineAddRacingItemDelayed(BMItemType InType)
    {
        AddRacingItem(InType);
        m_IsPlayedItemGetEffect = false;
        yield break;
    }
    #endregion

    // 아이템 획득처리. 비어있는 아이템 슬롯에 아이템을 생성해 넣는다.
    public void AddRacingItem(BMItemType InType)
    {
        // 아이템 풀 생성이 실패했다면 추가하지 않는다.
		if (!ZpGameGlobals.m_ScriptItemPool)
		{
			return;
		}

        int slotnum = (-1);
        {
            // A null slot is known to exist here, so slotnum is a real index when it is written to
            // the item.
            if (this.CheckRaceItemNull()) // 보유한 아이템 창이 비었다면
            {
                ZpItemBase Item = ZpGameGlobals.m_ScriptItemPool.Create(InType, this);
                this.RacingItemAdd(Item, out slotnum);
                Item.m_ItemSlotNum = slotnum;

                // 아이템 GET 차량 이펙트 발생
				ZpEventListener.Broadcast("ON_EVENT_ITEM_GET_PARTS_FUNCTION", InType, this, slotnum);
            }
        }
    }

    // 아이템을 초기화 한다.
    public void ClearRacingItem()
    {
        if (m_ListRaceItem.Count > 0)
        {
            // Removes the slots themselves, unlike RacingItemClear, which keeps them as nulls.
            // RacingItemAdd cannot place anything until slots are added again.
            m_ListRaceItem.Clear();
            m_ItemCurrentGauge = 0.0f;

            // 아이템 게이지
            if (IsVehicleLocal())
            {
                ZpNotificationCenter.instance.PostNotification("SET_GAUGE", 0.0f);
            }

            // UI 처리
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ICON_REFRESH, gameObject);
        }
    }

    // 아이템 처리 입니다. 특수 상태는 아이템 스크립트 특정 함수에서 상속 오버로딩으로 처리합니다.
    // 1차원 보유 아이템 슬롯 제작 - 아이템이 복사되는 것을 방지하기 위해 - 우선 순위사 존재
    // 주의! 아이템에서 아이템을 생성한다면 해당 부분 수정이 필요
    public void ExecuteRacingItem(BMItemType InType)
    {
        // 왼쪽 알트 키가 눌려 있다면 보험아이템 상태로 상태를 바꾼다
        bool OnReserveState = !Input.GetKey(KeyCode.LeftAlt);

        // 하나만 실행
        int numRaceItem = m_ListRaceItem.Count;
        for (int i = 0; i < numRaceItem; ++i)
        {
            if (m_ListRaceItem[i])
            {
				if(m_ListRaceItem[i].m_BaseType == InType)
				{
					// 마지막 실행 시간
					m_ItemLastExecuteTime = Time.realtimeSinceStartup;
					
					// Hold time is measured from m_ItemExecutePressedTime, which is set elsewhere.
					// Only the first slot of the given type runs, and the gauge resets only when
					// Execute reports full use.
					if (m_ListRaceItem[i].Execute(Time.realtimeSinceStartup - m_ItemExecutePressedTime, OnReserveState)) // 아이템 게이지 배분 사용시 완전히 사용했다면
					{
						// 아이템 게이지
						if (this.IsVehicleLocal())
						{
							ZpNotificationCenter.instance.PostNotification("SET_GAUGE", 0.0f);
						}
						m_ItemCurrentGauge = 0.0f;
					}
					break;
				}
            }
        }

        // 실행되던 코루틴을 중지
        StopCoroutine("CoroutineItemClear");
    }
    #endregion

    #region Lock on logic
    // 락온 타겟팅을 수행한다.
    public void LockedOn(float InLifeTime)
    {
        // 기존 타겟팅 객체가 있다면 삭제 한다.
        if (m_LockedOnObject)
        {
            // Unity treats a destroyed object as false. So if no new marker is spawned below, the
            // stale reference is not destroyed again on the next call.
            Destroy(m_LockedOnObject);
        }

        // 리더 보드에서 볼때는 홀로그램을 생성 시키지 않는다.
		if (!IsGoal())
		{
            // 타겟 차량 객체를 생성한다.
            m_LockedOnObject = ZpPatternLockedOn.Spawn(ZpItemMissile.m_PrefabPatternMissileLockedOn, this, InLifeTime);
		}
    }

    // 락온 해제를 수행한다.
    public void LockedOff()
    {
        // 기존 락온 객체가 있다면 제거 한다.
        if (m_LockedOnObject)
        {
            Destroy(m_LockedOnObject);
            m_LockedOnObject = null;
        }

		// 유도무기 경보 사운드 중지
		if (ZpGameGlobals.m_ScriptSC)
        {
			ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.MISSLE_WARNNING);
        }
    }
    #endregion //Lock on logic

    #region Passive Logic
    // BoostPad를 밟을 때나 드레인타운에서 Rigidbody에 StiffNess에 있는 힘을 직접 보내 주는 경우를 위해서 만들었다.
    // 지금은 BoostPad만 해당된다.
    public void AddForceWithStiffness(Vector3 InForce)
    {
        if (rigidbody.isKinematic == false)
        {
            // Multiplying by mass makes InForce act as an acceleration, whatever the car's mass.
            // Kinematic bodies are skipped.
            rigidbody.AddForce(rigidbody.mass * InForce);
        }
    }
    #endregion //Passive Logic

    // 개별차량의 아이템 사용을 제한한다.
    public void PreventItemUse(float InDuration)
    {
        // 새로 코루틴 호출
        StopCoroutine("CoroutinePreventItemUse");
        StartCoroutine("CoroutinePreventItemUse", InDuration);
    }

    public void StopPreventItemUse()
    {
        StopCoroutine("CoroutinePreventItemUse");
        m_OnProhibitItemUse = false;
    }

    // 슬립스트림(공기저항 감소) 구간에 진입한위치의 데이터가 들어온다면, 현재 조건에 따라 슬립스트림 발생 여부를 반환 해주는 인터페이스
    public bool IsInSlipStreamCondition(Vector3 InTestPosition)
    {
        // 슬립조건 변환
        Vector3 TestPointForForce = transform.InverseTransformPoint(InTestPosition);

        if (m_CurrentSpeedPerHour < m_SlipStreamActiveSpeedCondition)
        {
            return false;
        }
        if (TestPointForForce.z > 0.0f)
        {
            return false;
        }
        if (TestPointForForce.z < -m_SlipStreamSpaceCondition.z)
        {
            return false;
        }
        if (Mathf.Abs(TestPointForForce.x) > m_SlipStreamSpaceCondition.x)
        {
            return false;
        }
        if (Mathf.Abs(TestPointForForce.y) > m_SlipStreamSpaceCondition.y)
        {
            return false;
        }
        return true;
    }

    #region "충돌 이벤트 처리"
    // 진입 방향을 구한다.
    //      3
    //  2  *  1
    //      0
    // 충돌하면 가까운 차량 좌표를 구한다.
    protected int FindCollideDirection(Collision InCollisionInfo)
    {
        // 방향 기본 설정은 정면
        int direction = 0;

        // 상대와의 위치차를 구한다.
        Vector3 dir = InCollisionInfo.gameObject.transform.position - m_Transform.position;
        dir = dir.normalized;

        // 나의 정면벡터와 방향차의 내적을 이용해 전,후방에 진입했는지 확인
        float dotFRONT = Vector3.Dot(dir, m_Transform.forward);
        // 0.866 is about cos 30°, so anything within 30 degrees of the forward or back axis counts
        // as front (0) or back (3). When both positions coincide the normalized vector is zero,
        // both dots are 0, and the result is 1.
        if (Mathf.Abs(dotFRONT) > 0.866f) // 전후방 방향 진입 시
        {
            direction = (dotFRONT > 0.0f) ? 0 : 3;
        }
        else // 좌우 방향 진입 시
        {
            // 나의 좌측면 벡터와 방향차의 내적을 이용해 좌, 우
            float dotRIGHT = Vector3.Dot(dir, m_Transform.right);
            direction = (dotRIGHT > 0.0f) ? 2 : 1;
        }
        return direction;
    }

	/// <summary>
	/// 차량 방향을 구한다.
	/// </summary>
    protected int FindCollideDirection(ZpVehicleBase targetVehicle)
    {
        // 방향 기본 설정은 정면
        int direction = 0;

        // 상대와의 위치차를 구한다.
        Vector3 dir = targetVehicle.transform.position - m_Transform.position;
        dir = dir.normalized;

        // 나의 정면벡터와 방향차의 내적을 이용해 전,후방에 진입했는지 확인
        float dotFRONT = Vector3.Dot(dir, m_Transform.forward);
        if (Mathf.Abs(dotFRONT) > 0.866f) // 전후방 방향 진입 시
        {
            direction = (dotFRONT > 0.0f) ? 0 : 3;
        }
        else // 좌우 방향 진입 시
        {
            // 나의 좌측면 벡터와 방향차의 내적을 이용해 좌, 우
            float dotRIGHT = Vector3.Dot(dir, m_Transform.right);
            direction = (dotRIGHT > 0.0f) ? 2 : 1;
        }
        return direction;
    }

	/// <summary>
	/// 서로 밀어내는 힘 (0 ~ 3)
	/// </summary>
	public void ApplyReflectForce(ZpVehicleBase TargetVehicle, Vector3 HitDirection)
	{
		int direction = FindCollideDirection(TargetVehicle);
		// The force points against HitDirection. Callers pass target minus self, so this car is
		// pushed away from the target. HitDirection is normalized, so distance does not change the
		// strength.
		Vector3 vForce = -HitDirection.normalized * ZpGameGlobals.m_ScriptGM.GetReflectForce();

		if (IsPlayerTypeLocal())
		{
			Debug.Log("vForce = " + vForce);
		}
		m_RigidBody.AddForce(vForce);
	}
    #endregion

    protected virtual void OnCollisionEnter(Collision InCollisionInfo)
    {
        // Collisions are ignored while paused and when Unity reports no contacts. The contact
        // check also protects the contacts[0] reads further down.
        if ((ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.IsPause()) || InCollisionInfo.contacts.Length < 1)
        {
            return;
        }
        if (IsLocalSimulate())
        {
            // 슬립영역 충돌 플래그 초기화
            m_fSideForceOnSlipArea = 0.0f;

            // 펜스와 충돌
            if (InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerFence || InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerTrackObject)
            {
                // The fence penalty and forced drift end come before OnCollisionEnterFence, so
                // that method always sees m_OnDriftState as ForceDriftEnd left it.
                DecreaseDriftGaugeAccumTemp(m_DriftGaugeFencePenaltyValue);
                ForceDriftEnd();
                OnCollisionEnterFence(InCollisionInfo);
            }

            // 차량과 충돌 : 이벤트 처리
            if (InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerVehicle)
            {
                ZpVehicleBase targetVehicle = InCollisionInfo.gameObject.GetComponent<ZpVehicleBase>();
                // Vehicle hits are skipped when the other object has no ZpVehicleBase, or when
                // both cars have all wheels off the ground.
                if (!targetVehicle || ((!targetVehicle.m_IsWheelGroundedAny) && (!m_IsWheelGroundedAny)))
                {
                    return;
                }

                Vector3 vDistance = InCollisionInfo.gameObject.transform.position - m_Transform.position;
                rigidbody.velocity = ZpUtility.RemoveNormalComponent(rigidbody.velocity, m_GroundedNormal);
                // Keeps 10% of the spin each time another car is hit.
                rigidbody.angularVelocity = rigidbody.angularVelocity * 0.1f;

                // 상대가 니트로를 가지고 충돌했다면 속도를 제어해준다.
                if (targetVehicle.m_OnEffectNitroUpgrade)
                {
                    float dotRIGHT = Vector3.Dot(vDistance.normalized, m_Transform.right);
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.COLLIDE, gameObject, ((dotRIGHT > 0.0f) ? (int)CollisionEvent.C3_VEHICLE_L : (int)CollisionEvent.C3_VEHICLE_R));

                    // 속도 감소 비율만큼 속도 저하
                    rigidbody.velocity = (rigidbody.velocity.normalized * rigidbody.velocity.magnitude) * ZpItemNitro.m_DecreaseSpeedRatioCollideUpgrade;

                    // 게이지 증가 보류
                    StopCoroutine("CoroutineHoldGauge");
                    StartCoroutine("CoroutineHoldGauge", ZpItemNitro.m_GaugeIncreaseHoldTime);
                }

                // 상대에게 반발력을 가함 (0 ~ 3)
                if (ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.GetUseReflectForce())
                {
                    // 반발력 계산. 충돌시 진입방향에 따라서 + 보정치
                    ApplyReflectForce(targetVehicle, vDistance);
                }
            }
        }
    }

    void OnCollisionStay(Collision InCollisionInfo)
    {
        if (InCollisionInfo.contacts.Length < 1 || (ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.IsPause()))
        {
            return;
        }

        if (IsLocalSimulate())
        {
            // 펜스와 충돌
            if (InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerFence || InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerTrackObject)
            {
                m_OnFenceCollision = true;

                /* 차량이 펜스에 연속으로 걸리면 처음 충돌방향으로 밀어낸다. */
                m_Transform.position += InCollisionInfo.contacts[0].normal * 0.05f;
            }

            // 차량과 충돌 : 이벤트 처리
            if (InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerVehicle)
            {
                Vector3 vDistance = m_Transform.position - InCollisionInfo.gameObject.transform.position;
                // 각도 보정
                m_RigidBody.angularVelocity = m_RigidBody.angularVelocity * 0.5f;

                // 잔상제거
                m_Transform.position += vDistance.normalized * 0.05f;
            }
        }
    }

    /// <summary>
    /// Runs only from OnCollisionEnter on a fence or track-object hit in local simulation. The
    /// fence flag is set before the early return below, so even ignored rear hits count as fence
    /// contact until OnCollisionExit.
    /// </summary>
    private void OnCollisionEnterFence(Collision InCollisionInfo)
    {
        m_OnFenceCollision = true;

        // Find fence
        LayerMask FenceLayer = 1 << ZpGameGlobals.m_LayerFence;
        RaycastHit hit = new RaycastHit();
        ContactPoint contact = new ContactPoint();
        int layerColliderHit = InCollisionInfo.gameObject.layer;

        float fCollideMaxZ = float.NegativeInfinity;
        // Picks the contact with the largest local z, the one furthest toward the vehicle's front.
        // With a single contact, that contact is used as is.
        contact = InCollisionInfo.contacts[0];
        foreach (var element in InCollisionInfo.contacts)
        {
            Vector3 vContactLocal = transform.InverseTransformPoint(element.point);

            if (vContactLocal.z > fCollideMaxZ)
            {
                contact = element;
                fCollideMaxZ = vContactLocal.z;
            }
        }

        // 가장 가까이에 충돌한 지점
        Vector3 vPointLocal;
        vPointLocal = transform.InverseTransformPoint(contact.point);

        // 앞쪽에서 충돌 여부
        if (m_OnDriftState == false && vPointLocal.z < -0.0f)
        {
            return;
        }

        // Raycast로 펜스의 노말 벡터를 구한다
        Vector3 vForward = transform.forward;
        // The raycast only hits the fence layer, so when it misses (for example on a track object)
        // the contact normal is used instead.
        bool IsRaycastSuccess = Physics.Raycast(transform.position, contact.point - transform.position, out hit, Mathf.Infinity, FenceLayer);
        Vector3 normal = IsRaycastSuccess ? hit.normal : contact.normal;

        // 펜스와 차량 진행방향의 각도차
        float fNormalAngle = Vector3.Angle(normal, vForward) - 90;

        // 충돌지점과 라인로봇 사이의 벡터
        Vector3 vCrash = contact.point - transform.position;
        // 스티어링 방향 구하기
        bool bCross = (Vector3.Dot(vCrash.normalized, transform.right) < 0) ? true : false;

        Quaternion RotateAngle = Quaternion.AngleAxis((bCross ? fNormalAngle : -fNormalAngle), transform.up);
        Vector3 vChangeDirection = RotateAngle * vForward;

        // 카메라가 뒤집힐 경우는 +180을 해준다
        bool BackFlag = Vector3.Dot(m_DriveDirection, vChangeDirection) < 0;
        // Untagged인 FENCE는 180 돌지 않는다
        if (m_bOnCylinderArea == false && BackFlag == true && layerColliderHit != ZpGameGlobals.m_LayerTrackObject)
        {
            fNormalAngle += 180.0f;
        }

        // 회전시 물리충돌 상태 사용
        bool bPhysicalRot = (fNormalAngle > 15.0f && m_CurrentSpeedPerHour > 45.0f) || (m_OnDriftState == true);

        // 이벤트 처리
        vCrash = contact.point - transform.position;
        float dotRIGHT = Vector3.Dot(vCrash.normalized, transform.right);

        // 반발력 계산. OnEnterCollision(충돌시 진입방향에 따라서 + 보정치)
        Vector3 vHitpointNormal = -vCrash.normalized;
        if (bPhysicalRot)
        {
            // 임펄스를 밀게 해두고 물리 모드에서 수동으로 움직임
            float fMove = 0.0f;
            float fForwardRate = 0.0f;

            // 드리프트 조건일땐 전체를 밀어내고
            Vector3 vZeroPassiveOut = m_OnItemEffectDragonRush ? m_Transform.forward * ZpUtility.ConvertKMPerHourToMetersPerSecond(Mathf.Min(m_CurrentSpeedPerHour, GetMaxSpeedKPHDefault())) * 0.3f : Vector3.one;
            Vector3 vPreVel = (m_OnItemEffectDragonRush && (vZeroPassiveOut.sqrMagnitude < m_PrevVelocity.sqrMagnitude)) ? vZeroPassiveOut : m_PrevVelocity;

            m_RigidBody.angularVelocity = Vector3.zero;
            
            m_RigidBody.velocity = ZpUtility.RemoveNormalComponent(vPreVel, -normal);
            m_RigidBody.velocity = ZpUtility.RemoveNormalComponent(m_RigidBody.velocity, m_GroundedNormal);

            // Push scales with relative speed and mass, times 10, and is applied at the contact so
            // it also adds torque.
            m_RigidBody.AddForceAtPosition(vHitpointNormal * InCollisionInfo.relativeVelocity.magnitude * rigidbody.mass * 10.0f, contact.point);

            if (m_bOnSlipArea)
            {
                SetStiffnessSideway(m_fSlipStiffness * 0.25f);
            }
            else
            {
                SetStiffnessSideway(6875.0f);
            }
            // Impact speed along the contact normal. fMove is half of it in m/s. The forward rate
            // is the km/h value divided by 100 and clamped to 1.5 to 3, so 200 km/h gives 2.0 and
            // anything under 150 km/h gives 1.5.
            Vector3 vTypePrint = Vector3.Project(InCollisionInfo.relativeVelocity, contact.normal);
            float fTypePrintVal = ZpUtility.ConvertMeterPerSecondToKMPerHour(vTypePrint.magnitude);
            fMove = vTypePrint.magnitude / 2.0f;
            fForwardRate = Mathf.Clamp(fTypePrintVal / 100.0f, 1.5f, 3.0f);
            
            CollisionEvent vCollideEvent = CollisionEvent.NONE;
            // The light case needs no drift and either an impact under 65 km/h or an angle below
            // m_ConstGroundNormalAngleMax. It keeps half the speed, while the other branches keep
            // a quarter.
            bool vTypeCheck = (m_OnDriftState == false && (fTypePrintVal < 65.0f || fNormalAngle < m_ConstGroundNormalAngleMax));
            if (layerColliderHit == ZpGameGlobals.m_LayerTrackObject || m_OnItemEffectDragonRush)
            {
                // 트랙 펜스 예외 처리
                m_RigidBody.velocity = m_RigidBody.velocity * 0.25f;
                if (fTypePrintVal < m_ConstDriftGraphicSteerAngleADD)
                {
                    vCollideEvent = ((dotRIGHT > 0.0f) ? CollisionEvent.C1L_FENCE : CollisionEvent.C1R_FENCE);
                }
                else
                {
                    vCollideEvent = ((dotRIGHT > 0.0f) ? CollisionEvent.C3L1_FENCE : CollisionEvent.C3R1_FENCE);
                }
                
            }
            else if (vTypeCheck)
            {
                // 드리프트 그래픽 조건
                m_RigidBody.velocity = m_RigidBody.velocity * 0.5f;
                if (fTypePrintVal < m_ConstDriftGraphicSteerAngleADD)
                {
                    // 충격조, 표면반발
                    vCollideEvent = ((dotRIGHT > 0.0f) ? CollisionEvent.C1L_FENCE : CollisionEvent.C1R_FENCE);                    
                }
                else
                {
                    // 스핀조, 표면반발
                    vCollideEvent = ((dotRIGHT > 0.0f) ? CollisionEvent.C3L1_FENCE : CollisionEvent.C3R1_FENCE);   
                }
            }
            else
            {
                // 일반 충돌시의 진행방향 저하
                m_RigidBody.velocity = m_RigidBody.velocity * 0.25f;

                // 일반 충돌 조건
                if (fNormalAngle < 75.0f)
                {
                    // 뚫림조
                    vCollideEvent = CollisionEvent.C4_FENCE;
                    fForwardRate += 1.0f;
                    fMove = vTypePrint.magnitude;
                }
                else
                {
                    // 정면 파괴초
                    vCollideEvent = (CollisionEvent.C4_FENCE);
                    fForwardRate += 1.0f;
                }
            }

            if (vCollideEvent != CollisionEvent.NONE)
            {
                ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.COLLIDE, m_GameObj, (int)vCollideEvent);
            }

            m_MoveWithImpulse = new ZpUtility.MoveWithInpulse(normal, fMove, fForwardRate);
            
            // Outside cylinder areas, a hit that turned the car back spins it 540 degrees instead
            // of 360.
            if (m_bOnCylinderArea)
            {
                // Rotate with impulse에 따른 각도 보정 추가 좌우 회전은 (나중에 회전 방향을 조정한다.)
                m_RotateWithImpulse = new ZpUtility.RotateWithInpulse(bCross, m_Transform.up, 360.0f, fNormalAngle);
            }
            else
            {               
                m_RotateWithImpulse = new ZpUtility.RotateWithInpulse(bCross, m_Transform.up, 360.0f * ((BackFlag) ? 1.5f : 1.0f), fNormalAngle);                
            }
        }
        else
        {
            // An existing rotation impulse is kept, so repeated light hits don't restart it.
            if (m_RotateWithImpulse == null)
            {
                m_RotateWithImpulse = new ZpUtility.RotateWithInpulse(bCross, m_Transform.up, 180.0f, fNormalAngle);
            }

            m_RigidBody.velocity = ZpUtility.RemoveNormalComponent(m_RigidBody.velocity, m_GroundedNormal);
            m_RigidBody.velocity = m_RigidBody.velocity * 0.8f;
            // Adds 1 m/s sideways away from the hit side: a left contact (dotRIGHT < 0) pushes
            // toward +right.
            m_RigidBody.velocity += m_Transform.right * ((dotRIGHT < 0.0f) ? 1 : (-1));

            m_Transform.position += contact.normal * 0.05f;
        }

        // 펜스에 충돌할 경우 예외적으로 경사면 처리 무시
        m_Transform.rotation = Quaternion.LookRotation(m_Transform.forward, m_GroundedNormal);
    }

    void OnCollisionExit(Collision InCollisionInfo)
    {
        // Runs without the pause or local-simulation checks. Leaving any one fence clears the
        // flag, even if another fence is still touching, until OnCollisionStay sets it again.
        if (InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerFence || InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerTrackObject)
        {
            m_OnFenceCollision = false;
        }
    }

    // 차량 캐릭터 크기 조절
    public void SetVehicleCharacterScale(float _fRatio)
    {
        // Vehicle 전체 Scale 조절
        transform.localScale *= _fRatio;

        // Wheel 크기 바로잡기
        m_WheelRadiusRatio *= _fRatio * 1.1f;   // WheelRadius 보정계수 수정 (테스트 완료)
    }

    // Pause(Start, Finish) 상태 조절
    public void SetPause(bool _bPuase)
    {
        m_OnDriving = !_bPuase;
    }

    // 플레이어 프로필 사진을 설정한다.
    public void SetPlayerPhoto(ref UITexture _texture)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            // Every user player, remote ones included, requests the photo as LOCAL.
            ZpGlobals.GlobalGUI.SetPlayerProfilePhoto((m_IsUserPlayer ? BMPlayerType.LOCAL : BMPlayerType.AI), m_AvatarTopID, m_ThumbnailIndex, m_Thumbnail, ref _texture);
        }
    }

    // 자신의 차량이 유저가 쓴 차량이면 True, 아니면 False
    public void SetIsUserPlayer()
    {
        switch (m_PlayerType)
        {
            case BMPlayerType.AI:
            case BMPlayerType.GHOST:
                m_IsUserPlayer = false;
                break;
            case BMPlayerType.LOCAL:
            // Remote players count as users. Enum values not listed leave the flag unchanged.
            case BMPlayerType.REMOTE:
                m_IsUserPlayer = true;
                break;
        }
    }

    // 차량의 OBB 정보
    public OBB GetOBB()
    {
        OBB vehicleOBB = new OBB(m_Transform, m_ColliderBody.bounds.size);
        return vehicleOBB;
    }

    // 아이템을 정리한다.
    public void CancelItem()
    {
        for (int i = 0; i < m_ListItemAffectedPattern.Count; ++i)
        {
            // 중지 동작 호출
            m_ListItemAffectedPattern[i].OnStop();
        }

        // 나 자신을 제외 시키고, 리스트를 비운다.
        m_ListItemAffectedPattern.Clear();
    }

    // 모든 아이템의 지속적 효과를 비활성화 한다. (리퍼블 병렬운영 시스템에서는 사용하지 않는다.)
    public void CancelAllItem()
    {
        CancelItem();
        m_OnEffectNitroUpgrade = false;
    }

    public void PlayNextItem()
    {
    }
}
