/*
 * Runs the upgrade window for the equipped body, spoiler, wheel and avatar: it slides the panel in
 * and out, keeps each ZpItemUpgradeSlot in step with the inventory, and handles upgrade requests,
 * server results and their effects. Button and network events arrive by name through
 * ZpEventListener and are registered once in Awake. When a slot shows an item other than the
 * inventory's original equipment, an equip-change packet is sent first and
 * CoroutineChangeEquipItems waits for CompleteChangeEquipItems. m_bChangeCoroutine covers the show
 * and hide tweens, and m_bPlayUpgradeEffect covers the effect coroutines; both block menu changes.
 * A looping coroutine ticks a sound while any slot is upgrading.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Collections;

public class ZpItemUpgrade_ItemUpgradeManager : ZpMoveMenuUI {
	// upgrade항목 타입
	public enum Slot
	{
		/// <summary>
		/// Values 1 to 3 equal the item DB parts type, which CoroutinePartsUpgradeEffect casts
		/// straight to Slot.
		/// </summary>
		Body = 1,
		Spolier = 2,
		Wheel = 3,
		Avatar = 4,
		NONE = 5
	}
	
	// 항목별 업그레이드
	public ZpItemUpgradeSlot[] m_Slot = new ZpItemUpgradeSlot[4];
	public GameObject prefebAvatarAuroraEffect;
	/// <summary>
	/// Holds the live aurora effect; each avatar level-up destroys it before creating a new one
	/// from the prefab.
	/// </summary>
	public GameObject m_avatarAuroraEffectInstance;
	public UIButton m_closeBtn;
	public UILabel m_LabelPopupName;
	public UIDraggablePanel m_DragPanel;
	// 업그레이드 슬롯을 일괄 관리 하기 위한 리스트
	private ZpInventory.VEHICLE_PARTS[] m_PartsArray = new ZpInventory.VEHICLE_PARTS[3];
	// tween 중일 시 예외처리 하기 위해.
	[HideInInspector]
	public bool m_bChangeCoroutine = false;
	// 업그레이드 코루틴 중
	private bool m_bPlayUpgradeEffect = false;
	// 업그레이드 코루틴 중
	private bool m_bReceivePacket = false;
	/// <summary>
	/// Drag panel position taken in Awake; InitializeUI scrolls back to it on every open.
	/// </summary>
	private Vector3 m_vPanelStartPos;

	public void InitializeUI(Slot _Slot = Slot.NONE)
	{
		m_DragPanel.MoveRelative(m_vPanelStartPos - m_DragPanel.transform.localPosition);

		// 업그레이드 항목별 변수 초기화
		m_PartsArray[0] = ZpInventory.VEHICLE_PARTS.BODY;
		m_PartsArray[1] = ZpInventory.VEHICLE_PARTS.SPOILER;
		m_PartsArray[2] = ZpInventory.VEHICLE_PARTS.WHEEL;

		// 플레이어 메니저가 Null이라면 더 이상 진행할 필요가 없다.
		if(ZpGlobals.PlayerManagerIsNull())
			return;
		// RefreshUI reads m_PartsArray, so the array must be filled first; the refresh also runs
		// before the show tween starts.
		RefreshUI(_Slot);

		// 초기에는 UI가 정렬되지 않은 상태로 보여야 한다. 그래서, 숨김 위치에 표출.
		transform.localPosition = m_HidePos;
		Show(true, ZpGlobals.SceneM.MainMenuScene.m_fDuration, ZpGlobals.SceneM.MainMenuScene.m_fShowDelay, gameObject, gameObject, "EndCoroutine");
		// Cleared only by EndCoroutine, which the show tween calls on this object when it
		// finishes.
		m_bChangeCoroutine = true;
	}

	/// <summary>
	/// Menu switching is refused during show or hide tweens and while an upgrade or avatar effect
	/// coroutine runs.
	/// </summary>
	public bool IsPossibleChangeMenu()
	{
		// 애니메이션 중 이거나,
		if(m_bChangeCoroutine)
			return false ;

		// 타이머가 돌고 있는 중이면
		if(m_bPlayUpgradeEffect == true)
			return false ;

		return true ;
	}

	// 아이템 Refresh를 수행하는 함수
	public void RefreshUI(Slot _Slot = Slot.NONE)
	{
		// 예외 처리
		// 만약에 Slot.NONE이 들어왔다면, 항목 전체를 Refresh 한다.
		if(_Slot == Slot.NONE) {
			// Equipped parts are packed into slots from index 0 in body, spoiler, wheel order, and
			// a missing part is skipped without advancing nPartsCount. For example, with no
			// spoiler the wheel goes to slot 1, and slots 2 onward are set empty.
			int nPartsCount = 0;
			for (int i = 0 ; i < 3 ; ++i ) {
				AldaRo.KMUserItem _item;
				if (ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(m_PartsArray[i], out _item) == false) {
					continue;
				}

				// 실질적인 교체가 필요할 때만 교체
				if(m_Slot[nPartsCount].IsNeedRefresh(_item))
				{
					m_Slot[nPartsCount].SetVehicleSlotInfo(_item, _Slot);
				}
				else
				{
					// UIinfo를 읽어서 텍스트 표시하고 보너스 로딩 표시 갱신
					m_Slot[nPartsCount].SetUpgradeSlotDesc();
					m_Slot[nPartsCount].SetUpgradeProgressingEffect(false,true);

					// 쿠폰 갯수 재갱신
					m_Slot[nPartsCount].NET_COUPON_COUNT_UPDATE();
				}
				
				++nPartsCount;			
			}
			for (int i = nPartsCount; i < m_Slot.Length; i++) {
				m_Slot[i].SetEmptySlot ();	
			}
		} else {
			// Only the first slot of the requested type is handled; the Avatar slot gets no item
			// update here, only the shared reset below.
			foreach(ZpItemUpgradeSlot _Slots in m_Slot) {
				if(_Slots.m_SlotType == _Slot)
				{
					if(_Slot == Slot.Avatar)
					{
					}
					else
					{
						AldaRo.KMUserItem _item;
						if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(_Slots.m_PartType, out _item))
						{
							if(_Slots.IsNeedRefresh(_item))
							{
								_Slots.SetVehicleSlotInfo(_item, _Slot);
							}
						}
					}				
					break;
				}
			}
		}
		ResetUpgradeProgressingEffect();
	}
	

	// 코루틴의 종료 시점이 정상적으로 처리 되지 않을 수 있기 때문에
	// ONtween Call을 통해서 코루틴이 실질적으로 종료 되는 시점을 체크해서 처리하도록 한다.
	private void EndCoroutine()
	{
		m_bChangeCoroutine = false;
		ZpGlobals.GlobalGUI.ActiveCollider(false);
	}
	
	public void Close(GameObject _InReceive, string _Function)
	{
		ZpGlobals.GlobalGUI.ShowMenu(false, gameObject, ZpGlobals.SceneM.MainMenuScene.m_fDuration, ZpGlobals.SceneM.MainMenuScene.m_fHideDelay, transform.localPosition, m_HidePos, true, _InReceive, _Function);
		
		// Close does not clear this flag; it stays true until a show tween ends in EndCoroutine.
		m_bChangeCoroutine = true;
	}
	
	// 0에서 기존만큼 이동하면서 소모되는 효과
	public void StartPartsUpgradeEffectCoroutine(int _ItemId)
	{
		StartCoroutine("CoroutinePartsUpgradeEffect", _ItemId);
	}
	
	// 기존 효과 
	private IEnumerator CoroutinePartsUpgradeEffect( int _ItemId )
	{
		// Order: flag on, start sound, buttons off, wait 1 s. Then the slot matching the parts
		// type is refreshed, its upgrading mark is cleared and its effect plays. After a 0.5 s
		// wait the buttons come back on, the collider is released and the flag goes off.
		m_bPlayUpgradeEffect = true;
		
		// 튜닝 업그레이드 사운드
		ZpPlaySound voiceSound = gameObject.GetComponent<ZpPlaySound>();
		voiceSound.PlaySoundByIndex(0);
		
		// 코루틴 재생중에는 UI 버튼 비활성화 (UI 갱신 후 활성화)
		SetItemUpgradeBtnsEnable(false);
		
		// 어떤 종류의 부품인지 확인
		int nPartsType = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_ItemId, KEY_ITEMDB.i_PartsType.ToString());
		
		yield return new WaitForSeconds(1f);
		
		AldaRo.KMUserItem _item;
		int nItemLv = 0 ;
		long nItemUID = 0;
		int nMaxLevel = 0;
		
		if(nPartsType == 1)
		{
			if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS.BODY, out _item))
			{
				nItemLv = _item.upgradeLevel;
				nItemUID = _item.itemUid;
				nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)_item.itemClass) ;
			}
		}
		else if(nPartsType == 2)
		{
			if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS.SPOILER, out _item))
			{
				nItemLv = _item.upgradeLevel;
				nItemUID = _item.itemUid;
				nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)_item.itemClass) ;
			}
		}
		else if(nPartsType == 3)
		{
			if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS.WHEEL, out _item))
			{
				nItemLv = _item.upgradeLevel;
				nItemUID = _item.itemUid;
				nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)_item.itemClass) ;
			}
		}

		int nItemMaxLv = 0;
		
		int nClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_ItemId, KEY_ITEMDB.i_Class.ToString());
		nItemMaxLv = nMaxLevel;
		
		// UI 갱신
		RefreshUI((Slot)nPartsType);
		
		// 업그래이드 중 체크 해제
		SetUpgadeEnd((Slot)nPartsType);

		ShowUpgradeEffectWithSlotType((Slot)nPartsType);
		// 패널 버튼 다시 활성화
		yield return new WaitForSeconds(0.5f);
		
		// 업그레이드 완료 후 UI 버튼 다시 활성화
		SetItemUpgradeBtnsEnable(true);
		ZpGlobals.GlobalGUI.ActiveCollider(false);

		m_bPlayUpgradeEffect = false;
	}
	
	// 업그레이드 버튼 활성화
	private void SetPartsUpgradeBtnEnable(bool _bEnable)
	{
		// 업그레이드 cancel버튼의 Deactivate을 수행할 Parts
		foreach (ZpItemUpgradeSlot _partsObject in m_Slot) {
			// A slot is changed only when it and both its silver and gold buttons exist; the close
			// button is toggled in every case.
			if (_partsObject && _partsObject.m_UpgradeSilverBtn && _partsObject.m_UpgradeGoldBtn) {
				_partsObject.m_UpgradeSilverBtn.isEnabled = _bEnable;
				_partsObject.m_UpgradeGoldBtn.isEnabled = _bEnable;
				_partsObject.m_UpgradeProgressingBtn.isEnabled = _bEnable;
				_partsObject.m_UpgradeMaxBonusBtn.isEnabled = _bEnable;
				_partsObject.m_UpgradeCouponBtn.isEnabled = _bEnable;
			}
		}
		m_closeBtn.isEnabled = _bEnable;
	}

	public void SetItemUpgradeBtnsEnable(bool _bEnable)
	{
		// Also toggles the task bar buttons, so other menus stay locked along with the slot
		// buttons.
		SetPartsUpgradeBtnEnable(_bEnable);
		
		// 상단 업그레이드 텝 버튼 활성화
		ZpTaskBar.TaskBar ().SetButtonEnable (_bEnable);
	}
	
	private void ShowBtnLockTweetBox(int _itemLv)
	{
		int nItemHighestLv = GetHighestPartsLv();
		
		// 5 단위 미만 버리기
		nItemHighestLv = (int) Math.Truncate( nItemHighestLv / 5.0 ) * 5;
		
		string tweetMsg = string.Format(ZpGlobalText.Instance.GetString("Upgrade_LockLimit"), nItemHighestLv.ToString());
		ZpGlobals.GlobalGUI.CreateTweetBox(tweetMsg, 3f );
	
		ZpSingleton<ZpAvatar>.instance.ShowVehicleUpgradeEffect(_itemLv);
	}
	
	/// <summary>
	/// Returns the highest upgrade level among the equipped body, spoiler and wheel, counting a
	/// missing part as 0; with nothing equipped it returns 0.
	/// </summary>
	public int GetHighestPartsLv()
	{
		AldaRo.KMUserItem _Body;
		AldaRo.KMUserItem _Spoiler;
		AldaRo.KMUserItem _Wheel;
		
		int nBodyLv = 0;
		int nSpoilerLv = 0;
		int nWheelLv = 0;
		int nPartsHighestLv = 0;
		
		if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS.BODY, out _Body))
		{
			nBodyLv = _Body.upgradeLevel;
		}
		
		if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS.SPOILER, out _Spoiler))
		{
			nSpoilerLv = _Spoiler.upgradeLevel;
		}
		
		if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS.WHEEL, out _Wheel))
		{
			nWheelLv = _Wheel.upgradeLevel;
		}
		
		//판단
		if(nBodyLv >= nSpoilerLv && nBodyLv >= nWheelLv)
		{
			nPartsHighestLv = nBodyLv;
		}
		else if(nSpoilerLv >= nBodyLv && nSpoilerLv >= nWheelLv)
		{
			nPartsHighestLv = nSpoilerLv;
		}
		else if(nWheelLv >= nBodyLv && nWheelLv >= nSpoilerLv)
		{
			nPartsHighestLv = nWheelLv;
		}

		return nPartsHighestLv;
	}
	
	private void SetUpgadeEnd(Slot type)
	{
		
		for( int i = 0; i < m_Slot.Length; i ++)
		{
			// Scans in order and stops at the first null entry or the first slot of this type;
			// only that one slot is marked as no longer upgrading.
			if(m_Slot[i] == null)
			{
				return;
			}
			else
			{
				if(m_Slot[i].m_SlotType == type)
				{
					m_Slot[i].m_GetSetIsUpgrading = false;
					return;
				}
			}
		}
	}
	
	public void ShowUpgradeEffectWithSlotType(Slot type)
	{
		
		// Same scan as SetUpgadeEnd: it stops at a null entry or after the first slot of this
		// type.
		for( int i = 0; i < m_Slot.Length; i ++)
		{
			if(m_Slot[i] == null)
			{
				return;
			}
			else
			{
				if(m_Slot[i].m_SlotType == type)
				{
					m_Slot[i].ShowUpgradeEffect();
					return;
				}
			}
		}
	}
	
	public void ShowAvatarLevelUpgradeEffect()
	{
		StartCoroutine("CoroutineShowAvatarLevelUpEffect");
	}
	
	private IEnumerator CoroutineShowAvatarLevelUpEffect()
	{
		// Timing: 0.7 s, level-up sound, 0.2 s, then the aurora and avatar effects plus the Avatar
		// slot refresh, then 0.5 s before the buttons are enabled and the flag drops.
		m_bPlayUpgradeEffect = true;
		
		yield return new WaitForSeconds(0.7f); 

		// 아바타 업그레이드 사운드
		ZpPlaySound voiceSound = gameObject.GetComponent<ZpPlaySound>();
		voiceSound.PlaySound();
		
		yield return new WaitForSeconds(0.2f);
		
		if(m_avatarAuroraEffectInstance)
		{
			UnityEngine.Object.Destroy(m_avatarAuroraEffectInstance);
			m_avatarAuroraEffectInstance = null;
		}	
		if(m_avatarAuroraEffectInstance == null && prefebAvatarAuroraEffect != null)
		{
			m_avatarAuroraEffectInstance = (GameObject)UnityEngine.Object.Instantiate(prefebAvatarAuroraEffect);
		}
		
		// 아버타 업그레이드 이펙트
		ZpSingleton<ZpAvatar>.instance.ShowAvatarUpgradeEffect();
		
		// UI 갱신
		RefreshUI(Slot.Avatar);

		// 업그래이드 중 체크 해제
		SetUpgadeEnd(Slot.Avatar);

		// 타이머가 돌고 있는 슬롯을 업데이트 시켜줘
		ShowUpgradeEffectWithSlotType(Slot.Avatar);
		
		// 패널 버튼 다시 활성화
		yield return new WaitForSeconds(0.5f);
		
		// 업그레이드 완료 후 UI 버튼 다시 활성화
		SetItemUpgradeBtnsEnable(true);
				
		m_bPlayUpgradeEffect = false;
	}
	
	void Awake()
	{
		m_LabelPopupName.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("UpgradeWindowTitle");
		// 슬롯 상단바 버튼의 톱니 메세지
		ZpEventListener.AddListener("ShowBtnLockTweetBox", this);
		// 랜덤 강화 버튼 눌러서 랜덤 강화 할 때
		ZpEventListener.AddListener("StartUpgradeRandom", this);
		// 일반 강화 버튼 눌러서 일반 강화 할 때
		ZpEventListener.AddListener("StartUpgradeNormal", this);
		// 즉시 강화 버튼 눌러서 즉시 강화 할 때
		ZpEventListener.AddListener("SetUpgradeImmediately", this);
		// 보너스 추가해 주세요 버튼 눌렀을때
		ZpEventListener.AddListener("SetSlotUpgradeMax", this);
		// 보너스 추가 때문에 리셋 될 시
		ZpEventListener.AddListener("ResetMaxBonusEffect", this);
		// 업그레이드 버튼 비활성화
		ZpEventListener.AddListener("SetItemUpgradeBtnsEnable", this);
		// 장착 아이템 변경 완료 시
		ZpEventListener.AddListener("CompleteChangeEquipItems", this);

		// Network Event
		// NET_UPGRADE_ITEM_RESULT
		ZpEventListener.AddListener(NETEVENT.NET_UPGRADE_ITEM_RESULT.ToString(), this);
		// NET_OPEN_HIDDEN_SKILL_RESULT
		ZpEventListener.AddListener(NETEVENT.NET_OPEN_HIDDEN_SKILL_RESULT.ToString(), this);
		
		// 표출될 위치 지정(부모가 정해진 이후에 설정해야함)
		m_ShowPos = transform.localPosition;
		// Fixed hidden offset, used as the start of the show tween in InitializeUI and the end of
		// the hide tween in Close.
		m_HidePos = new Vector3(955f, -45f, 0f);

		SetIgnoreTimeScale(false);
		m_vPanelStartPos = m_DragPanel.transform.localPosition;
	} 


	void Start()
	{
		// 최초에 실행시 Button의 Target을 찾을수 없기에, 
		if(ZpGlobals.SceneM)
			m_closeBtn.GetComponent<UIButtonMessage>().target = ZpGlobals.SceneM.MainMenuScene.ItemUpgrade.gameObject;
	}

	public bool IsPlayUpgradeEffect()
	{
		return m_bPlayUpgradeEffect;
	}

	public bool IsNeedUpdateParts(Slot _Slot )
	{
		// A slot whose UID differs from the inventory's original UID for that part makes the
		// upgrade handlers run the equip change instead of their direct path.
		long weaponSelectedUID = m_Slot[GetSlotIndexFromSlotType(_Slot)].GetItemUID();
		switch( _Slot )
		{
		case Slot.Body:
			if( ZpGlobals.s_ScriptInventoryM.getOriginalBodyItemUID() != weaponSelectedUID )
				return true;
			break;
		case Slot.Spolier:
			if( ZpGlobals.s_ScriptInventoryM.getOriginalSpoilerItemUID() != weaponSelectedUID )
				return true;
			break;
		case Slot.Wheel:
			if( ZpGlobals.s_ScriptInventoryM.getOriginalWheelItemUID() != weaponSelectedUID )
				return true;
			break;
		case Slot.Avatar:
			if( ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarUID() != weaponSelectedUID )
				return true;
			break;
		default:
			break;
		}
		return false;
	}

	public void SendChangeEquipItems()
	{
		// The payload is every current avatar item UID followed by one UID per entry of m_Slot, in
		// slot order; nothing is sent when networking is off.
		var destItemUIDs = new List<long>();
		
		// AVATAR 
		foreach( var item in ZpGlobals.s_ScriptInventoryM.getCurrentAvatarValue )
		{
			destItemUIDs.Add( item.Value.itemUid );
		}
		// VEHICLE
		for( int i=0 ; i<m_Slot.Length; ++i )
		{
			destItemUIDs.Add( m_Slot[i].GetItemUID() );
		}
		if( ZpGlobals.UsingNetwork )
		{
			ZpGlobals.s_ScriptInventoryM.SendPacketChangeEquipItems(
				(byte)ZpInventory.Instance.getCurrentAvatarType, ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarUID(), destItemUIDs.ToArray() );
		}
	}

	private void CompleteChangeEquipItems()
	{
		m_bReceivePacket = true;
	}

	public IEnumerator CoroutineChangeEquipItems(Slot _slot, KMGoodsType _billType)
	{
		// Item change packet sending..
		m_bReceivePacket = false;
		SendChangeEquipItems();
		while( m_bReceivePacket == false )
		{
			yield return null;
		}
		
		int nIndex = GetSlotIndexFromSlotType(_slot);
		// Only a CASH bill marks the slot as upgrading; GAMEMONEY and MAX just close the popups.
		switch( _billType )
		{
		case KMGoodsType.GAMEMONEY:
			break;
		case KMGoodsType.CASH:
			m_Slot[nIndex].m_GetSetIsUpgrading = true;
			break;
		default:
			break;
		}
		ZpEventListener.Broadcast ("CloseSelectItemMessgaBox");
		ZpEventListener.Broadcast ("CloseSelectUpgradePopUp");
	}




	// 일반 강화 버튼 눌렀을 때
	private void StartUpgradeNormal(Slot _Slot)
	{	
		int index = GetSlotIndexFromSlotType(_Slot);
		
		if(index == -1)
			return;
		
		// 돈이 충분하면
		if(m_Slot[index].CheckUpgradeMoney(KMGoodsType.GAMEMONEY))
		{
			// The collider blocks input until a later handler releases it, e.g.
			// NET_UPGRADE_ITEM_RESULT.
			ZpGlobals.GlobalGUI.ActiveCollider(true);

			if( ZpGlobals.UsingNetwork )
			{
				if(IsNeedUpdateParts(_Slot))
					StartCoroutine( CoroutineChangeEquipItems(_Slot, KMGoodsType.GAMEMONEY) );
				else{
					ZpEventListener.Broadcast ("CloseSelectItemMessgaBox");
					ZpEventListener.Broadcast ("CloseSelectUpgradePopUp");
				}
			}
			else
			{
				// Offline, the price is taken from the local gold balance and the task bar is
				// redrawn; no request or slot change follows.
				int nUpgradePrice = m_Slot[index].getUpgradePrice(KMGoodsType.GAMEMONEY);
				ZpGlobals.PlayerM.GameMoneyGold -= nUpgradePrice;
				ZpGlobals.SceneM.MainMenuScene.TaskBar_RefreshUI();
			}
		}			
	}
	
	// 랜덤 강화 버튼 눌렀을 때
	private void StartUpgradeRandom(Slot _Slot)
	{
		int index = GetSlotIndexFromSlotType(_Slot);
		if(index == -1)
			return;
		
		// 돈이 충분하면
		if(m_Slot[index].CheckUpgradeMoney(KMGoodsType.CASH))
		{
			ZpGlobals.GlobalGUI.ActiveCollider(true);

			if( ZpGlobals.UsingNetwork )
			{
				if(IsNeedUpdateParts(_Slot))
					StartCoroutine( CoroutineChangeEquipItems(_Slot, KMGoodsType.CASH) );
				else
				{
					// When the parts are already equipped, the slot is marked upgrading before the
					// request goes out, and then the popups close.
					m_Slot[index].m_GetSetIsUpgrading = true; 
					ZpGlobals.Network.SendTCP_REQ_UpgradeItemByGold(m_Slot[index].GetItemUID(), false);
					
					ZpEventListener.Broadcast ("CloseSelectItemMessgaBox");
					ZpEventListener.Broadcast ("CloseSelectUpgradePopUp");
				}
			}
			else
			{
				int nUpgradePrice = m_Slot[index].getUpgradePrice(KMGoodsType.CASH);
				ZpGlobals.PlayerM.CashStar -= nUpgradePrice;
				ZpGlobals.SceneM.MainMenuScene.TaskBar_RefreshUI();
			}
		}
	}
	
	// 즉시 강화 버튼 눌렀을 때
	private void SetUpgradeImmediately(Slot _Slot)
	{
		int index = GetSlotIndexFromSlotType(_Slot);
		if(index == -1)
			return;
		
		ZpGlobals.GlobalGUI.ActiveCollider(true);
		// Sends the request directly when the parts are already equipped; otherwise only the equip
		// change runs, and KMGoodsType.MAX marks no slot as upgrading.
		if(IsNeedUpdateParts(_Slot))
			StartCoroutine(CoroutineChangeEquipItems(_Slot, KMGoodsType.MAX));
		else
		{
			long item_UID = m_Slot[index].GetItemUID();
			ZpGlobals.Network.SendTCP_REQ_UpgradeItemImmediately(item_UID);
		}
		
	}

	/// <summary>
	/// Plays sound index 1 each second until stopped by name; callers stop it before starting it so
	/// only one loop runs.
	/// </summary>
	private IEnumerator CoroutinePlayUpgradingSound()
	{
		ZpPlaySound upgradingSound = gameObject.GetComponent<ZpPlaySound>();
		while(true)
		{
			yield return new WaitForSeconds(1f);
			upgradingSound.PlaySoundByIndex(1);
		}
	}

	public void NET_UPGRADE_ITEM_RESULT(ZpParameter parameter)
	{
		Debug.Log("NET_UPGRADE_ITEM_RESULT");
		// Parameter 0 is the upgraded item's UID. The start sound plays, the tick loop restarts,
		// that slot's timer starts, and other slots still upgrading show the progressing effect.
		long item_uid = (long)parameter[0];
		ZpPlaySound upgradingSound = gameObject.GetComponent<ZpPlaySound>();
		upgradingSound.PlaySoundByIndex(0);
		StopCoroutine("CoroutinePlayUpgradingSound");
		StartCoroutine("CoroutinePlayUpgradingSound");
		ResetUpgradeProgressingEffect(item_uid);
		
		ZpGlobals.GlobalGUI.ActiveCollider(false);
	}

	private void ResetUpgradeProgressingEffect()
	{
		// Restarts every slot's tick and effect, then stops the ticking sound and restarts it only
		// if at least one slot reports upgrading.
		bool _isUpgradingAny = false;
		foreach( ZpItemUpgradeSlot slot in m_Slot )
		{
			slot.StartUpgradeTick();
			slot.ResetUpgradeProgressingEffect();

			if( !_isUpgradingAny )
				_isUpgradingAny = slot.m_GetSetIsUpgrading;
		}

		StopCoroutine("CoroutinePlayUpgradingSound");
		if( _isUpgradingAny == true )
			StartCoroutine("CoroutinePlayUpgradingSound");
	}

	private void ResetUpgradeProgressingEffect(long _uID)
	{
		// Only the slot holding _uID restarts its tick; other slots are not reset, but those still
		// upgrading get the progressing effect.
		foreach( ZpItemUpgradeSlot slot in m_Slot )
		{
			if( slot.GetItemUID() == _uID )
			{
				slot.StartUpgradeTick();
			}
			else
			{
				if( slot.m_GetSetIsUpgrading == true)
					slot.SetUpgradeProgressingEffect(true, false);
			}
		}
	}

	private void SetSlotUpgradeMax(ZpParameter param)
	{
		// param[0] is the slot type as an int; the buttons disabled here are not re-enabled by the
		// result handler below.
		int nCurIndex = GetSlotIndexFromSlotType((Slot)(int)param[0]);

		if(nCurIndex != -1)
		{
			SetItemUpgradeBtnsEnable(false);
			ZpGlobals.Network.SendTCP_REQ_OpenHiddenSkill(m_Slot[nCurIndex].GetItemUID(), false);
		}
	}

	private void NET_OPEN_HIDDEN_SKILL_RESULT(ZpParameter param)
	{
		// param[1] is a cash flag: only a non-cash result sets the slot to max, while the skill
		// sound plays for any match; the first matching UID ends the loop.
		long item_UID = (long)param[0];
		bool bIsCash = (bool)param[1];
		foreach( ZpItemUpgradeSlot slot in m_Slot )
		{
			if( slot.GetItemUID() == item_UID )
			{
				if(bIsCash == false)
					slot.SetUpgradeMax();

				// 완료 후 Sound 출력
				if (ZpGlobals.SceneM.MainMenuScene != null)
					ZpGlobals.SceneM.MainMenuScene.PlayGetSkillSound();

				break;
			}
		}
	}

	private void ResetMaxBonusEffect()
	{
		foreach( ZpItemUpgradeSlot slot in m_Slot )
		{
			slot.ResetMaxBonusEffect();
		}
	}

	private int GetSlotIndexFromSlotType(Slot slotType)
	{
		// Gives the index of the first slot with this type, or -1 when none matches; the three
		// upgrade handlers return early on -1.
		int nRetValue = -1;
		
		for( int i = 0; i < m_Slot.Length; i ++)
		{
			if(m_Slot[i].m_SlotType == slotType)
			{
				nRetValue= i;
				break;
			}
		}
		
		return nRetValue;
	}

}
