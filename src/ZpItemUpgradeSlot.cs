/*
 * Drives one row of the vehicle-part upgrade screen. SetVehicleSlotInfo rereads the user's item,
 * looks up its class, level and prices in the item and CSV tables, and then picks which controls
 * are visible: a not-upgradable label, silver/gold or coupon buttons, a max-bonus button or a max
 * button. The prices it caches are reused by the button handlers that open confirmation dialogs,
 * and by CheckUpgradeMoney and getUpgradePrice. Confirming an upgrade runs SendUpgadeLv, which
 * sends a TCP request or, offline, raises the level locally while a waiting spinner shows. Arrow
 * and scale tweens give feedback, and the slot listens for coupon-count updates while it is
 * enabled.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRo;

public class ZpItemUpgradeSlot : MonoBehaviour
{
	/// <summary>
	/// Pause in seconds between steps of the two counting coroutines near the end of the class.
	/// </summary>
	private const float m_ConstDigitInterval = 0.03f;
	/// <summary>
	/// Used as a step divisor, not a time: CoroutineFloatDigitCount adds a tenth of the target per
	/// step, so a target of 50 rises by 5 over ten steps of 0.03 s.
	/// </summary>
	private const float m_Duration = 10.0f;

	/// <summary>
	/// Rewritten from the part type in SetVehicleSlotInfo; while it is NONE, SetVehicleStatusInfo
	/// returns before touching the stat rows.
	/// </summary>
	public ZpItemUpgrade_ItemUpgradeManager.Slot m_SlotType			= ZpItemUpgrade_ItemUpgradeManager.Slot.NONE;			// 슬롯 타입

	public UISprite m_ItemGrade;
	public UILabel m_ItemName;																// 아이템 명
	public ZpUIButton m_UpgradeSilverBtn;													// 은화를 이용한 업그레이드 버튼
	public ZpUIButton m_UpgradeGoldBtn;														// 금화를 이용한 업그레이드 버튼
	public UILabel m_ItemUpgradeStep;														// 업그레이드 단계
	/// <summary>
	/// SetVehicleStatusInfo indexes this array by position in the item's stat list, and
	/// SetEmptySlot hides entries 0 to 2 directly.
	/// </summary>
	public ZpItemUpgradeSlot_Status[] m_UpgradeStatus		= new ZpItemUpgradeSlot_Status[3];		// 기본 스탯 표기를 위한 Status
	public UILabel m_UpgradeSilverPrice;													// 은화를 이용한 업그레이드시 소요 가격
	public UILabel m_UpgradeGoldPrice;														// 금화를 이용한 업그레이드시 소요 가격

	/// <summary>
	/// Cleared on every SetVehicleSlotInfo call; while true, IsNeedRefresh reports true,
	/// StartUpgradeTick does nothing and ResetUpgradeProgressingEffect is allowed to run.
	/// </summary>
	private bool m_IsUpgrading;					// 진행중 여부
	private long m_UpgradeEndTick;				// 업그레이드 완료 시간
	public ZpUIButton m_UpgradeProgressingBtn;
	public UILabel m_UpgradeTime;
	public UILabel m_UpgradeCompletePrice;					// 즉시 완료
	public ZpUIButton m_UpgradeMaxBonusBtn;					// 최대 업그레이드 보너스
	public GameObject m_MaxUpBonusAni;						// 최대 업그레이드 보너스 GameObject
	public GameObject m_UpgradeMaxBtn;						// 최대 업그레이드 완료버튼
	public ZpUIButton m_UpgradeCouponBtn;					// 쿠폰 업그레이드 버튼
	public UILabel m_LabelDisableUpgrade;					// 업그레이드 불가능
	public UISprite spr_upgradeButtonDesc;					// 패시브 버튼

	public UITexture m_ItemImg;

	private long m_ItemUid;
	private int m_nItemID;
	/// <summary>
	/// Holds 0 until an item is loaded; while it is 0, SetUpgradeMaxBonus,
	/// SetUpgradeProgressingEffect, ResetUpgradeProgressingEffect and StartUpgradeTick all return
	/// at once.
	/// </summary>
	private int m_nItemClass;
	/// <summary>
	/// Current level and table maximum, cached by SetVehicleSlotInfo; NET_COUPON_COUNT_UPDATE and
	/// CheckUpgrade compare these instead of reading the inventory again.
	/// </summary>
	private int m_nCurrentStep;
	private int m_nLimitStep;

	/// <summary>
	/// Table price of the next level, filled in by SetVehicleStatusInfo; it stays null until then,
	/// so the silver handler returns without opening a dialog.
	/// </summary>
	[HideInInspector]
	public ZpPrice m_UpgradeDelaySilverPrice;											// 예정된 은화 업그레이드 비용
	/// <summary>
	/// Allocated empty in Awake, then replaced by SetVehicleStatusInfo with a price built from the
	/// same table entry as the silver price and switched to CASH.
	/// </summary>
	[HideInInspector]
	public ZpPrice m_UpgradeDelayGoldPrice;												// 예정된 금화 업그레이드 비용
	/// <summary>
	/// Written only through setImmediatelyPrice, which keeps the on-screen completion label in step
	/// with this value.
	/// </summary>
	private ZpPrice m_ImmediatelyPrice;														// 예정된 비용

	/// <summary>
	/// Base position of the stat grid, captured once in Awake; each refresh offsets from this base,
	/// so repeated refreshes do not add up shifts.
	/// </summary>
	private Vector3 m_GridPos;

	/*
	*차량 부품 업그레이드에 사용되는 변수
	*/
	public ZpInventory.VEHICLE_PARTS m_PartType;
	/// <summary>
	/// Number of stat rows shown by the last refresh; the arrow and pulse loops stop here instead
	/// of at the array length, so hidden rows are never tweened.
	/// </summary>
	private int m_UpgradeStatusCount;

	public float m_fDelay = 0.3f;						// 지연시간(초)

	// BenchMark 
	private BMAvatarClass m_AvatarType = BMAvatarClass.END;
	/// <summary>
	/// The item last passed to SetVehicleSlotInfo; IsNeedRefresh compares against it, and it stays
	/// null until that call, so coupon updates are ignored until then.
	/// </summary>
	private KMUserItem m_VehicleItem;

	public UILabel m_LabelOr;

	void Awake()
	{
		// Takes the first UIGrid on this object or its children; if there is none, m_GridPos keeps
		// its default of Vector3.zero.
		var grid = gameObject.GetComponentInChildren<UIGrid>();
		if (grid != null)
		{
			m_GridPos = grid.transform.localPosition;
		}

		if (m_SlotType == ZpItemUpgrade_ItemUpgradeManager.Slot.Avatar)
		{
			NGUITools.SetActive(m_ItemGrade.gameObject, false);
		}

		// Gives the gold price a non-null value before any item is loaded, so the gold handler's
		// null check passes even before the first refresh.
		m_UpgradeDelayGoldPrice = new ZpPrice();

		// 즉시 완료의 디폴트 가격은 1 CASH
		setImmediatelyPrice(new ZpPrice(KMGoodsType.CASH, 1));

		m_LabelOr.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("UpgradePriceSeclet_OR");
	}

	[HideInInspector]
	public bool m_GetSetIsUpgrading
	{
		get { return m_IsUpgrading; }
		set { m_IsUpgrading = value; }
	}

	/// <summary>
	/// Registration is paired with the removal in OnDisable, so only enabled slots receive the
	/// event; its name matches the public method NET_COUPON_COUNT_UPDATE below.
	/// </summary>
	void OnEnable()
	{
		ZpEventListener.AddListener(NETEVENT.NET_COUPON_COUNT_UPDATE.ToString(), this);
	}

	void OnDisable()
	{
		ZpEventListener.RemoveListener(NETEVENT.NET_COUPON_COUNT_UPDATE.ToString(), this);
	}

	public long GetItemUID()
	{
		return m_ItemUid;
	}

	/// <summary>
	/// Compares the given item with the cached one using ==; the result is false only when it is
	/// the same item and no upgrade is in progress, and true in every other case, including when no
	/// item has been loaded yet.
	/// </summary>
	public bool IsNeedRefresh(KMUserItem item)
	{
		if (m_VehicleItem == item){
			if (m_IsUpgrading == true){
				return true;
			}
			return false;
		}

		return true;
	}

	public void SetVehicleSlotInfo(KMUserItem _AItem, ZpItemUpgrade_ItemUpgradeManager.Slot _Slot)
	{

		m_VehicleItem = _AItem;
		m_IsUpgrading = false;

		// Part types other than body, spoiler and wheel leave m_SlotType at whatever it already
		// held.
		ZpInventory.VEHICLE_PARTS partType = ZpItemUtil.GetPartsType(_AItem.itemId);
		switch(partType){
			case ZpInventory.VEHICLE_PARTS.BODY :
				m_SlotType = ZpItemUpgrade_ItemUpgradeManager.Slot.Body;
				break;
			case ZpInventory.VEHICLE_PARTS.SPOILER :
				m_SlotType = ZpItemUpgrade_ItemUpgradeManager.Slot.Spolier;
				break;
			case ZpInventory.VEHICLE_PARTS.WHEEL :
				m_SlotType = ZpItemUpgrade_ItemUpgradeManager.Slot.Wheel;
				break;
		}

		m_PartType = partType;

		NGUITools.SetActive(gameObject, true);
		NGUITools.SetActive(m_ItemGrade.gameObject, true);

		m_ItemUid = _AItem.itemUid;
		m_nItemID = _AItem.itemId;

		NGUITools.SetActive(m_ItemImg.gameObject, true);
		// The icon path is the item's resource folder path with the DB icon file name joined
		// directly onto it, with nothing inserted between them.
		string imgpath = ZpItemUtil.GetItemResourcePath(m_nItemID);
		string imgfileName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_AItem.itemId, KEY_ITEMDB.s_Icon.ToString());
		imgpath += imgfileName;
		m_ItemImg.mainTexture = ZpGlobals.AssetM.LoadIconTexture(imgpath);

		string name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_AItem.itemId, KEY_ITEMDB.s_Name.ToString());
		m_ItemName.text = name;

		int itemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_AItem.itemId, KEY_ITEMDB.i_Class.ToString());
		if (itemClass == 0){ // 아이템 클래스가 0이면 모두 1로 통일(아이템 파츠의 class는 1부터)
			itemClass = 1;
		}

		// After the clamp above only a negative class skips this step; the sprite name is built by
		// appending the class, so class 3 selects icon_itemgrade_slot_t3.
		if (itemClass > 0){
			NGUITools.SetActive(m_ItemGrade.gameObject, true);
			string gradeFramePath = "icon_itemgrade_slot_t" + itemClass;
			m_ItemGrade.spriteName = gradeFramePath;
		}

		KMUserItem item;
		// The item is looked up again by uid, and the stat and level tables below use this copy.
		// If the lookup fails, the name and icon are already updated but the buttons and stats
		// keep their previous state.
		if(ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_AItem.itemUid, out item)==false){
			Debug.LogError("SetVehicleSlotInfo() : Don't TryGetValueUserInvetory");
			return;
		}

		// A null entry for this class and level stops the method before any button or stat state
		// is changed.
		tagStatEnhanceInfo statInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)item.itemClass, item.upgradeLevel);
		if (statInfo == null){
			Debug.Log("SetVehicleSlotInfo() : can't get IfPartsUpgradeInfo.TryGetValue. class number is " + itemClass);
			return;
		}

		int maxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)item.itemClass);
		int currentLevel = item.upgradeLevel;

		m_nCurrentStep = currentLevel;
		m_nLimitStep = maxLevel;
		m_nItemClass = _AItem.itemClass;

		// A table maximum of 0, or an item with a time limit, shows only the not-upgradable label;
		// the time-limited case uses its own message key.
		if (maxLevel == 0 || _AItem.bPeriod){  // 튜닝 불가능
			m_bShowMaxBonusAni = false;

			NGUITools.SetActive(m_ItemUpgradeStep.gameObject, false);
			NGUITools.SetActive(m_UpgradeProgressingBtn.gameObject, false);
			NGUITools.SetActive(m_UpgradeSilverBtn.gameObject, false);
			NGUITools.SetActive(m_UpgradeGoldBtn.gameObject, false);
			NGUITools.SetActive(m_UpgradeMaxBonusBtn.gameObject, false);
			NGUITools.SetActive(m_UpgradeMaxBtn, false);
			NGUITools.SetActive(m_LabelDisableUpgrade.gameObject, true);
			NGUITools.SetActive(m_UpgradeCouponBtn.gameObject, false);
			
			// 기간제는 다른 메시지 출력하도록(아이템 기간 만료세팅을 위해)
			if (_AItem.bPeriod)
				m_LabelDisableUpgrade.text = ZpGlobalText.Instance.GetString("Upgrade_Cannot_Period");
			else
				m_LabelDisableUpgrade.text = ZpGlobalText.Instance.GetString("Upgrade_CannotUpgrade");
		}
		else{
			// 쿠폰 갯수 확인
			if (maxLevel > currentLevel){
				// Below the maximum, the coupon check picks between the coupon button and the
				// silver/gold buttons, then the arrows ease back to their rest positions over 0.4
				// s.
				NET_COUPON_COUNT_UPDATE();
				SetUpgradeProgressingEffect(false, false);
			}
			else{
				// 튜닝 보너스가 없는 아이템은 Max단계 표시
				if (0 == (int)ZpItemDB.Instance.GetItemDB(item.itemId, KEY_ITEMDB.i_AffectFlag.ToString())
					&& item.isOpenSkill == true)
				{
					// At the maximum level the two checks are separate. With an affect flag of 0
					// and the skill opened, the plain max button appears. With the skill not
					// opened, or an affect flag of 1, the max-bonus button and its description
					// sprite appear.
					SetUpgradeMax();
				}

				if(item.isOpenSkill == false || (int)ZpItemDB.Instance.GetItemDB(item.itemId, KEY_ITEMDB.i_AffectFlag.ToString()) == 1)
				{
					NGUITools.SetActive(m_UpgradeProgressingBtn.gameObject, false);
					NGUITools.SetActive(m_UpgradeSilverBtn.gameObject, false);
					NGUITools.SetActive(m_UpgradeGoldBtn.gameObject, false);
					NGUITools.SetActive(m_UpgradeMaxBonusBtn.gameObject, true);
					NGUITools.SetActive(m_UpgradeMaxBtn.gameObject, false);
					NGUITools.SetActive(m_ItemUpgradeStep.gameObject, false);
					NGUITools.SetActive(m_LabelDisableUpgrade.gameObject, false);
					NGUITools.SetActive(m_UpgradeCouponBtn.gameObject, false);
					SetUpgradeSlotDesc();
				}
			}
		}

		// Runs for every item that passed both lookups above, including items that cannot be
		// upgraded, so their stat rows are still filled in.
		SetVehicleStatusInfo(_AItem, currentLevel, _Slot, statInfo);

	}

	/// <summary>
	/// Picks the description sprite: a positive AffectID1 gives imgf_Skill_Get; zero with the skill
	/// not opened gives imgf_bonus_1; any other case gives imgf_bonus_Re. It reads m_VehicleItem,
	/// so an item must be loaded first. MakePixelPerfect then resizes the sprite to the new image.
	/// </summary>
	public void SetUpgradeSlotDesc()
	{
		if (0 < (int)ZpItemDB.Instance.GetItemDB(m_VehicleItem.itemId, KEY_ITEMDB.i_AffectID1.ToString()))
		{
			spr_upgradeButtonDesc.spriteName = "imgf_Skill_Get";
		}
		else if (0 == (int)ZpItemDB.Instance.GetItemDB(m_VehicleItem.itemId, KEY_ITEMDB.i_AffectID1.ToString())
			&& m_VehicleItem.isOpenSkill == false)
		{
			spr_upgradeButtonDesc.spriteName = "imgf_bonus_1";
		}
		else
		{
			spr_upgradeButtonDesc.spriteName = "imgf_bonus_Re";
		}

		// 스프라이트 사이즈 리셋
		spr_upgradeButtonDesc.MakePixelPerfect();
	}

	/// <summary>
	/// Lays out the stat rows, caches both upgrade prices and fills in the price labels.
	/// _CurrentStep is the level shown, and upgradeInfo is not read here.
	/// </summary>
	private void SetVehicleStatusInfo(KMUserItem _AItem, int _CurrentStep, ZpItemUpgrade_ItemUpgradeManager.Slot _Slot, tagStatEnhanceInfo upgradeInfo)
	{
		if (m_SlotType == ZpItemUpgrade_ItemUpgradeManager.Slot.NONE){
			return;
		}

		var statusList = ZpItemUtil.GetItemUpgradeList(_AItem.itemUid);
		Debug.Log("upgradelist count : "+statusList.Count);

		float offset = 0 ;
		// Shifts the grid vertically so that fewer rows stay centred: 1 row moves it by -29, 2
		// rows by -14.5, and 3 or any other count leaves it at the base.
		switch(statusList.Count){
			case 1 :
				offset = -29f;
				break;
			case 2 :
				offset = -29f/2;
				break;
			case 3:
				offset = 0;
				break;
			default :
				offset = 0;
				break;
		}

		gameObject.GetComponentInChildren<UIGrid>().transform.localPosition = m_GridPos + new Vector3(0, offset, 0);


		tagPartsUpgradePriceInfo priceInfo;
		// Without a price entry the grid has already moved, but the rows, labels and cached prices
		// keep their previous values.
		if(!ZpGlobals.s_ScriptCSVDataPool.IfPartsUpgradePriceInfo.TryGetValue(_AItem.itemId, out priceInfo)){
			return;
		}

		// LevelUpPrice is indexed by the current level, so the entry at level n is the cost of the
		// step from n to n+1.
		m_UpgradeDelaySilverPrice = priceInfo.LevelUpPrice[_AItem.upgradeLevel];


		int maxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)_AItem.itemClass);
		int currentLevel = (int)_AItem.upgradeLevel + 1;

		if (currentLevel > maxLevel)
		{
			currentLevel = maxLevel;
		}

		m_UpgradeDelayGoldPrice = new ZpPrice(priceInfo.LevelUpPrice[_AItem.upgradeLevel]);
		m_UpgradeDelayGoldPrice.ChangePriceType(KMGoodsType.CASH, false);

		// 기본 스탯
		for (int i = 0; i < m_UpgradeStatus.Length; ++i)
		{
			NGUITools.SetActive(m_UpgradeStatus[i].gameObject, false);
		}

		string stepBase = ZpGlobalText.Instance.GetString("UpgradeBtn") + " ";

		m_UpgradeStatusCount = statusList.Count;
		for (int i = 0; i < m_UpgradeStatusCount; ++i)
		{
			NGUITools.SetActive(m_UpgradeStatus[i].gameObject, true);

			// The arrow to the next value is shown only while the item is below the maximum level.
			if (_AItem.upgradeLevel < maxLevel)
				NGUITools.SetActive(m_UpgradeStatus[i].m_Next, true);
			else
				NGUITools.SetActive(m_UpgradeStatus[i].m_Next, false);

				
			// Only Accel, Turbo and Speed are mapped to text keys here; Speed uses the key
			// MaxSpeed.
			string statusName = null;
			switch (statusList[i].type){
				case ItemStats.Accel :
					statusName = "Accel";
					break;
				case ItemStats.Turbo :
					statusName = "Turbo";
					break;
				case ItemStats.Speed :
					statusName = "MaxSpeed";
					break;
			}


			m_UpgradeStatus[i].m_StatusName.text = ZpGlobals.s_ScriptCSVGlobalText.GetString(statusName);

			// Shows the UpgradeBtn text, a space, then the level plus one, so level 0 displays 1.
			// It is written inside the loop, so it is updated only when at least one stat row
			// exists.
			float tmpCurrent = _CurrentStep + 1;
			m_ItemUpgradeStep.text = stepBase + tmpCurrent.ToString();
			m_UpgradeStatus[i].m_CurrentAmount.text = ZpUIHelper.GetValueToCommaNumber(statusList[i].currentStatusValue);
			
			m_UpgradeStatus[i].m_NextAmount.text = ZpUIHelper.GetValueToCommaNumber(statusList[i].nextStatusValue);


		}


		m_UpgradeSilverPrice.text = ZpUIHelper.GetValueToCommaNumber(priceInfo.LevelUpPrice[_AItem.upgradeLevel].Value);
		m_UpgradeGoldPrice.text = m_UpgradeDelayGoldPrice.ToString();

		// Only items of class 0 whose skill is not opened go on to CheckUpgrade from here.
		if (_AItem.itemClass == 0 && _AItem.isOpenSkill == false)	// 하이 퍼포먼스는 바로 CheckUpgrade 
		{ 
			CheckUpgrade(_CurrentStep);
		}

	}

	/// <summary>
	/// Does nothing before an item is loaded, or once the cached level has reached the limit.
	/// Otherwise a coupon count above zero shows the coupon button with the count and hides the
	/// silver and gold buttons; a count of zero does the reverse.
	/// </summary>
	public void NET_COUPON_COUNT_UPDATE()
	{
		if (m_VehicleItem == null)
		{
			return;
		}

		if(m_nCurrentStep < m_nLimitStep)
		{
			//쿠폰 갯수 확인
			// 쿠폰이 있으면 쿠폰 사용
			int nCount = ZpGlobals.PlayerM.GetCouponCount(KMCouponType.UPGRADE_CAR_PARTS);
			bool bCoupon = nCount > 0;
			NGUITools.SetActive(m_UpgradeMaxBtn.gameObject, false);
			NGUITools.SetActive(m_UpgradeProgressingBtn.gameObject, false);
			NGUITools.SetActive(m_UpgradeMaxBonusBtn.gameObject, false);
			NGUITools.SetActive(m_UpgradeMaxBtn.gameObject, false);
			NGUITools.SetActive(m_LabelDisableUpgrade.gameObject, false);
			NGUITools.SetActive(m_ItemUpgradeStep.gameObject, true);
			
			NGUITools.SetActive(m_UpgradeSilverBtn.gameObject, !bCoupon);
			NGUITools.SetActive(m_UpgradeGoldBtn.gameObject, !bCoupon);
			NGUITools.SetActive(m_UpgradeCouponBtn.gameObject, bCoupon);

			if(bCoupon)
			{
				// The count is written to the first UILabel found under the coupon button; if
				// there is none, the count is not shown.
				UILabel text = m_UpgradeCouponBtn.GetComponentInChildren<UILabel>();
				if(text != null)
				{
					text.text = ZpUIHelper.GetValueToCommaNumber(nCount);
				}
			}
		}
	}

	private void CheckUpgrade(int step)
	{
		long leftTick = 0;
		Debug.Log("upgradeEndTick : " + leftTick);

		StopCoroutine("CheckUpgradeTick");

		// 업그레이드중
		if (leftTick > 0)
		{
			m_IsUpgrading = true;
			SetUpgradeProgressingButtonState(m_IsUpgrading);
			StartCoroutine("CheckUpgradeTick");
		}
		// 업그레이드중이 아닐경우
		else
		{
			// Passing true as the second argument makes the arrows snap back in 0.01 s instead of
			// easing back over 0.4 s.
			SetUpgradeProgressingEffect(false, true);
		}

		// Reaching or passing the cached limit swaps the buttons for the max-bonus layout.
		if (step >= m_nLimitStep){
			// 업그레이드 최대 단계에 도달시
			SetUpgradeMaxBonus();
		}
	}

	/// <summary>
	/// Turns off the root object and clears the labels and controls. The cached uid and item are
	/// kept, so IsNeedRefresh still compares against the last item shown.
	/// </summary>
	public void SetEmptySlot()
	{
		NGUITools.SetActive(gameObject, false);
		
		NGUITools.SetActive(m_ItemImg.gameObject, false);
		m_ItemName.text = String.Empty;

		NGUITools.SetActive(m_ItemGrade.gameObject, false);
		m_ItemUpgradeStep.text = String.Empty;
		m_UpgradeSilverPrice.text = String.Empty;
		m_UpgradeGoldPrice.text = String.Empty;

		NGUITools.SetActive(m_UpgradeStatus[0].gameObject, false);
		NGUITools.SetActive(m_UpgradeStatus[1].gameObject, false);
		NGUITools.SetActive(m_UpgradeStatus[2].gameObject, false);

		NGUITools.SetActive(m_UpgradeMaxBtn.gameObject, false);
		NGUITools.SetActive(m_UpgradeProgressingBtn.gameObject, false);
		NGUITools.SetActive(m_UpgradeSilverBtn.gameObject, false);
		NGUITools.SetActive(m_UpgradeGoldBtn.gameObject, false);
	}

	/*
	*차량 부품 업그레이드 ( 대표, 공유하는 루틴 함수 )
	*/ 
	bool ConfirmRaraVehicleUpgrade()
	{
		KMUserItem item;
		if(ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(m_ItemUid, out item)==false){
			Debug.LogError("ConfirmRara() : Don't TryGetValueUserInvetory");
			return false;
		}
		int itemId = item.itemId;
		int vehicleId = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemId, KEY_ITEMDB.i_PartsType.ToString());
		int level = item.upgradeLevel;

		tagPartsUpgradePriceInfo priceInfo;
		if (!ZpGlobals.s_ScriptCSVDataPool.IfPartsUpgradePriceInfo.TryGetValue(itemId, out priceInfo))
		{
			Debug.LogError("tagPartsUpgradePriceInfo : Don't TryGetValue");
			return false;
		}

		ZpPrice price = priceInfo.LevelUpPrice[level];

		return ZpItemUtil.CheckEnoughGameMoney(price.Value, true);
		
	}

	/// <summary>
	/// Coroutines here are started by name, so they can also be stopped by that name. In both the
	/// online and offline cases, the manager's upgrade buttons are disabled in the same frame and
	/// the waiting spinner starts.
	/// </summary>
	void SendUpgadeLv()
	{
		if (ZpGlobals.UsingNetwork)
		{
			ZpGlobals.Network.SendTCP_REQ_UpgradeItemConfirm(m_ItemUid);
		}
		else{
			// 네트워크 통신 없이 돌림
			StartCoroutine("upgradeWithoutNetowrk");
		}

		// 업그레이드 버튼 제거
		ZpGlobals.SceneM.MainMenuScene.ItemUpgrade.ItemUpgradeManager.SetItemUpgradeBtnsEnable(false);

		StartCoroutine("CoroutineWaitingReceivepacket");
	}

	/// <summary>
	/// Offline path: after 0.5 s it parses the immediate-completion label as an integer and
	/// subtracts it from CashStar. It then sets the inventory level to the current level plus one
	/// and refreshes the task bar. Int32.Parse throws if the label text is not a plain integer,
	/// which ends the coroutine before any change is made.
	/// </summary>
	IEnumerator upgradeWithoutNetowrk(){
		yield return new WaitForSeconds(0.5f);

		KMUserItem UserItem;
		if (ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(m_ItemUid, out UserItem) == false)
		{
			Debug.LogError("SetVehicleSlotInfo() : Don't TryGetValueUserInvetory");
			yield break;
		}

		// 건설Gold 감소
		Int32 usedGold = System.Int32.Parse(m_UpgradeCompletePrice.text);
		Int32 remainGold = ZpGlobals.PlayerM.CashStar - usedGold;
		
		Int32 level = UserItem.upgradeLevel + 1;

		ZpGlobals.PlayerM.CashStar = remainGold;  //건설 Gold를 바로 감소시킨다. 필요데이터(전체차량ID, 달성경험치, 갱신된 레벨)
		ZpGlobals.s_ScriptInventoryM.RES_UpgradeInventoryItemLv(m_ItemUid, level, m_nItemID);

		ZpGlobals.SceneM.MainMenuScene.TaskBar_RefreshUI();

		// The cast uses Unity's object-to-bool conversion, which is false for a missing or
		// destroyed scene. The garage grid is refreshed only while MyRoom is active and the item
		// is a car part.
		if((bool)ZpGlobals.SceneM.MainMenuScene == true){
			if(ZpUtility.GetActive(ZpGlobals.SceneM.MainMenuScene.MyRoom.gameObject) && ZpItemUtil.IsCarParts(m_nItemID) == true) {
				ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.RefreshGridElementItem(m_ItemUid);
			}

			// 업그레이드 성공시 이펙,사운드
			ZpGlobals.SceneM.MainMenuScene.ItemUpgrade.ItemUpgradeManager.StartPartsUpgradeEffectCoroutine(m_nItemID);
		}
	}

	// 업그레이드 최대 단계 도달시
	void SetUpgradeMaxBonus()
	{
		if (m_nItemClass == 0){
			return;
		}

		ZpEventListener.Broadcast("ResetMaxBonusEffect");

		NGUITools.SetActive(m_ItemUpgradeStep.gameObject, false);
		NGUITools.SetActive(m_UpgradeProgressingBtn.gameObject, false);
		NGUITools.SetActive(m_UpgradeSilverBtn.gameObject, false);
		NGUITools.SetActive(m_UpgradeGoldBtn.gameObject, false);
		NGUITools.SetActive(m_UpgradeMaxBtn, false);
		NGUITools.SetActive(m_UpgradeMaxBonusBtn.gameObject, true);
		NGUITools.SetActive(m_LabelDisableUpgrade.gameObject, false);
		NGUITools.SetActive(m_UpgradeCouponBtn.gameObject, false);
		// 업그레이드 기초 능력치 변화 화살표 제거
		for (int i = 0; i < m_UpgradeStatus.Length; ++i)
		{
			NGUITools.SetActive(m_UpgradeStatus[i].m_Next, false);
		}

		m_bShowMaxBonusAni = true;
	}

	// 업그레이드 최대 단계 도달시
	public void SetUpgradeMax()
	{
		m_bShowMaxBonusAni = false;

		NGUITools.SetActive(m_ItemUpgradeStep.gameObject, false);
		NGUITools.SetActive(m_UpgradeProgressingBtn.gameObject, false);
		NGUITools.SetActive(m_UpgradeSilverBtn.gameObject, false);
		NGUITools.SetActive(m_UpgradeGoldBtn.gameObject, false);
		NGUITools.SetActive(m_UpgradeMaxBonusBtn.gameObject, false);
		NGUITools.SetActive(m_UpgradeMaxBtn, true);
		NGUITools.SetActive(m_LabelDisableUpgrade.gameObject, false);
		NGUITools.SetActive(m_UpgradeCouponBtn.gameObject, false);
		// 업그레이드 기초 능력치 변화 화살표 제거
		for (int i = 0; i < m_UpgradeStatus.Length; ++i)
		{
			NGUITools.SetActive(m_UpgradeStatus[i].m_Next, false);
		}
	}

	// 업그레이드 완료
	void UpgradeVehicleCompleted()
	{
		SetUpgradeProgressingButtonState(false);

		KMUserItem item;
		if(ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(m_ItemUid, out item)==false){
			Debug.LogError("PressVehicleUpgradeBtn() : Don't TryGetValueUserInvetory");
			return;
		}

		int level = item.upgradeLevel;
		int itemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(item.itemId, KEY_ITEMDB.i_Class.ToString());

		tagStatEnhanceInfo statInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)item.itemClass, item.upgradeLevel);
		if (statInfo == null){
			return;
		}

		int maxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)item.itemClass);
		if (maxLevel > level)
		{
			SendUpgadeLv();
		}


	}

	/// <summary>
	/// Starts the looping arrows, waits until the end of the frame, and then pulses the time label.
	/// </summary>
	IEnumerator CheckUpgradeTick()
	{
		SetUpgradeProgressingEffect(true);
		yield return new WaitForEndOfFrame();
		StartCoroutine("CoroutineStartUpgradeEffect");
	}

	IEnumerator CoroutineStartUpgradeEffect()
	{
		Vector3 vOriScale = m_UpgradeTime.transform.localScale;
		// The label grows to 1.3 times its size over 0.2 s, holds until 0.4 s and shrinks back to
		// the scale captured at the start.
		TweenScale tweenScale = TweenScale.Begin(m_UpgradeTime.gameObject, 0.2f, vOriScale * 1.3f);
		yield return new WaitForSeconds(0.4f);
		tweenScale = TweenScale.Begin(m_UpgradeTime.gameObject, 0.2f, vOriScale);
	}

	/// <summary>
	/// With _bStart, each shown row's arrow moves from x 43 to x 85, at its rest y and z, over 2 s
	/// with ease-in-out, and repeats in Loop style. Otherwise the arrow returns to m_vArrowOriPos
	/// once, taking 0.4 s or 0.01 s when _bImmediate is set.
	/// </summary>
	public void SetUpgradeProgressingEffect(bool _bStart, bool _bImmediate = false)
	{
		if (m_nItemClass == 0){
			return;
		}

		for (int i = 0; i < m_UpgradeStatusCount; ++i)
		{
			UISprite sprArrow = m_UpgradeStatus[i].m_Arrow;
			if (_bStart)
			{
				Vector3 vFrom = new Vector3(43, m_UpgradeStatus[i].m_vArrowOriPos.y, m_UpgradeStatus[i].m_vArrowOriPos.z);
				Vector3 vTo = new Vector3(85, vFrom.y, vFrom.z);
				TweenPosition tweenPosition = TweenPosition.Begin(sprArrow.gameObject, 2.0f, vTo);
				tweenPosition.from = vFrom;
				tweenPosition.method = UITweener.Method.EaseInOut;
				tweenPosition.style = UITweener.Style.Loop;
			}
			else
			{
				TweenPosition tweenPosition = TweenPosition.Begin(sprArrow.gameObject, _bImmediate ? 0.01f : 0.4f, m_UpgradeStatus[i].m_vArrowOriPos);
				tweenPosition.style = UITweener.Style.Once;
			}
		}
	}

	/// <summary>
	/// Runs only while an upgrade is in progress. It calls Reset on each shown arrow's
	/// TweenPosition, and skips arrows that have none.
	/// </summary>
	public void ResetUpgradeProgressingEffect()
	{
		if (m_nItemClass == 0){
			return;
		}

		if (!m_IsUpgrading){
			return;
		}
		
		for (int i = 0; i < m_UpgradeStatusCount; ++i)
		{
		UISprite sprArrow = m_UpgradeStatus[i].m_Arrow;

			TweenPosition tp = sprArrow.GetComponent<TweenPosition>();
			if( tp)	{
				tp.Reset();
			}
		}
	}

	/// <summary>
	/// State for MaxUpgradeBonusAnimation: the flag enables it, m_deltaTime counts seconds within
	/// one 2 s cycle, and m_ScaleAnimFlag counts the scale stages, from 0 to 7, already started.
	/// </summary>
	bool m_bShowMaxBonusAni = false;
	float m_deltaTime = 0f;
	int m_ScaleAnimFlag = 0;
	public void ResetMaxBonusEffect()
	{
		m_deltaTime = 0f;
	}

	/// <summary>
	/// Switches between the silver/gold buttons and the in-progress button; the coupon button is
	/// not touched.
	/// </summary>
	private void SetUpgradeProgressingButtonState(bool isProgressing)
	{
		NGUITools.SetActive(m_UpgradeSilverBtn.gameObject, !isProgressing);
		NGUITools.SetActive(m_UpgradeGoldBtn.gameObject, !isProgressing);
		NGUITools.SetActive(m_UpgradeProgressingBtn.gameObject, isProgressing);
	}

	void UpgradeCompleted()
	{
		UpgradeVehicleCompleted();
	}

	/// <summary>
	/// Guards: an upgrade already in progress, no item loaded (uid 0) and class 0 each return at
	/// once.
	/// </summary>
	public void StartUpgradeTick()
	{
		if (m_IsUpgrading) return;
		if (m_ItemUid == 0) return;
		if (m_nItemClass == 0) return;

		long leftTick = 0;
		Debug.Log("upgrade tick : " + leftTick.ToString());

		if (leftTick > 0)
		{
			SetUpgradeProgressingButtonState(true);
			m_IsUpgrading = true;
			StartCoroutine("CheckUpgradeTick");
		}
	}

	/// <summary>
	/// With no explicit price, GAMEMONEY selects the cached silver price and any other type selects
	/// the cached gold price; an explicit price overrides the type.
	/// </summary>
	public bool CheckUpgradeMoney(KMGoodsType _Type, ZpPrice _Price = null)
	{
		ZpPrice price;
		if (_Price == null)
		{
			if (_Type == KMGoodsType.GAMEMONEY) {
				price = m_UpgradeDelaySilverPrice;
			}
			else{
				price = m_UpgradeDelayGoldPrice;
			}
		}
		else
		{
			price = _Price;
		}

		return ZpItemUtil.CheckEnoughMoney(price, true);
	}

	/// <summary>
	/// Shows the spinner through the global GUI when it exists, and stops it after one second
	/// whether or not a reply has arrived.
	/// </summary>
	IEnumerator CoroutineWaitingReceivepacket()
	{
		if (ZpGlobals.GlobalGUIIsNull() == false)
		{
			// 업그레이드 응답이 15초 이상 늦어지면 응답 실패로 간주(15초동안 풀스크린 스피너 표시)
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_NONE, 2.0f, 15.0f, 0, true, true, null);
		}

		yield return new WaitForSeconds(1);

		if (ZpGlobals.GlobalGUIIsNull() == false)
		{
			// 업그레이드 응답 대기 중인 대화상자를 제거
			ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_NONE, false);
		}
	}

	/// <summary>
	/// upgradeWithoutNetowrk reads the amount back from this label, so the label text and the field
	/// must change together.
	/// </summary>
	void setImmediatelyPrice(ZpPrice price)
	{
		m_ImmediatelyPrice = price;
		m_UpgradeCompletePrice.text = price.ToString();
	}

	/// <summary>
	/// Checks cash against the immediate price, which is 1 CASH from Awake unless it has been
	/// changed. UpgradeCompleted then checks the level again before any request is sent.
	/// </summary>
	public void UpgradeImmediately()
	{
		if (CheckUpgradeMoney(KMGoodsType.CASH, m_ImmediatelyPrice))
		{
			UpgradeCompleted();
		}
	}

	// 차량 슬롯 영역

	IEnumerator CoroutineIntDigitCount(int _InValue, UILabel _InLabel)
	{
		int nCountCurrent = 0;
		int nAdd = _InValue / 10;
		if (nAdd < 1)
		{
			nAdd = 1;
		}

		while (nCountCurrent < _InValue)
		{
			nCountCurrent += nAdd;
			_InLabel.text = ZpUIHelper.GetValueToCommaNumber(Mathf.RoundToInt((float)nCountCurrent));
			yield return new WaitForSeconds(m_ConstDigitInterval);
		}

		_InLabel.text = ZpUIHelper.GetValueToCommaNumber(_InValue);
	}

	/// <summary>
	/// The step is a tenth of the target, so a positive target takes about ten steps; a target of 0
	/// or less skips the loop. _Add, when given, is put in front of every displayed value,
	/// including the exact final one.
	/// </summary>
	IEnumerator CoroutineFloatDigitCount(float _InValue, UILabel _InLabel, string _Add = null)
	{
		float fCountCurrent = 0.0f;
		float fAdd = _InValue / m_Duration;

		while (fCountCurrent < _InValue)
		{
			fCountCurrent += fAdd;
			if (_Add != null)
			{
				_InLabel.text = _Add + ZpUIHelper.GetValueToCommaNumber(Mathf.RoundToInt(fCountCurrent));
			}
			else
			{
				_InLabel.text = ZpUIHelper.GetValueToCommaNumber(Mathf.RoundToInt(fCountCurrent));
			}
			yield return new WaitForSeconds(m_ConstDigitInterval);
		}

		if (_Add != null)
		{
			_InLabel.text = _Add + ZpUIHelper.GetValueToCommaNumber(_InValue);
		}
		else
		{
			_InLabel.text = ZpUIHelper.GetValueToCommaNumber(_InValue);
		}
	}

	/// <summary>
	/// Arrows ease back over 0.4 s while each shown current-value label pulses in turn.
	/// </summary>
	public void ShowUpgradeEffect()
	{
		SetUpgradeProgressingEffect(false);
		StartCoroutine("CoroutineShowEffect");
	}

	IEnumerator CoroutineShowEffect()
	{
		float fOffset = 1.0f + 0.3f;
		
		for(int i=0; i<m_UpgradeStatusCount; ++i)
		{
			UILabel CurrentAmount = m_UpgradeStatus[i].m_CurrentAmount;
		    
			Vector3 vOriScale = CurrentAmount.transform.localScale;
			TweenScale tweenScale = TweenScale.Begin(CurrentAmount.gameObject, 0.2f, vOriScale * fOffset);
			yield return new WaitForSeconds(0.2f);
			// The shrink starts without waiting, so each label's shrink overlaps the next label's
			// growth; the labels start 0.2 s apart.
			tweenScale = TweenScale.Begin(CurrentAmount.gameObject, 0.2f, vOriScale);
		}
	}

	/// <summary>
	/// Adds Time.deltaTime on each call while the flag is set and the bonus object is active.
	/// Starting at 0.2 s, it scales the object to 1.05, then 0.9, 1.1, 0.95, 1.02, 0.98 and 1.0,
	/// with later stages at 0.6, 0.8, 1.0, 1.2, 1.4 and 1.6 s. Because of the else-if chain, at
	/// most one stage starts per call.
	/// </summary>
	void MaxUpgradeBonusAnimation()
	{
		if (m_bShowMaxBonusAni == true && ZpUtility.GetActive(m_MaxUpBonusAni.gameObject) == true)
		{
			m_deltaTime += Time.deltaTime;

			if (0.2f < m_deltaTime && m_ScaleAnimFlag == 0)
			{
				Vector3 scale = new Vector3(1.05f, 1.05f);
				TweenScale.Begin(m_MaxUpBonusAni, 0.4f, scale).method = UITweener.Method.EaseOut;
				m_ScaleAnimFlag++;
			}
			else if (0.6f < m_deltaTime && m_ScaleAnimFlag == 1)
			{
				Vector3 scale = new Vector3(0.9f, 0.9f);
				TweenScale.Begin(m_MaxUpBonusAni, 0.2f, scale).method = UITweener.Method.Linear;
				m_ScaleAnimFlag++;
			}
			else if (0.8f < m_deltaTime && m_ScaleAnimFlag == 2)
			{
				Vector3 scale = new Vector3(1.1f, 1.1f);
				TweenScale.Begin(m_MaxUpBonusAni, 0.2f, scale).method = UITweener.Method.EaseOut;
				m_ScaleAnimFlag++;
			}
			else if (1f < m_deltaTime && m_ScaleAnimFlag == 3)
			{
				Vector3 scale = new Vector3(0.95f, 0.95f);
				TweenScale.Begin(m_MaxUpBonusAni, 0.2f, scale).method = UITweener.Method.Linear;
				m_ScaleAnimFlag++;
			}
			else if (1.2f < m_deltaTime && m_ScaleAnimFlag == 4)
			{
				Vector3 scale = new Vector3(1.02f, 1.02f);
				TweenScale.Begin(m_MaxUpBonusAni, 0.2f, scale).method = UITweener.Method.EaseOut;
				m_ScaleAnimFlag++;
			}
			else if (1.4f < m_deltaTime && m_ScaleAnimFlag == 5)
			{
				Vector3 scale = new Vector3(0.98f, 0.98f);
				TweenScale.Begin(m_MaxUpBonusAni, 0.2f, scale).method = UITweener.Method.Linear;
				m_ScaleAnimFlag++;
			}
			else if (1.6f < m_deltaTime && m_ScaleAnimFlag == 6)
			{
				Vector3 scale = new Vector3(1f, 1f);
				TweenScale.Begin(m_MaxUpBonusAni, 0.2f, scale).method = UITweener.Method.EaseOut;
				m_ScaleAnimFlag++;
			}
			// After 2 s the time and stage counter both go back to zero, so the pulse cycle
			// repeats.
			if (m_deltaTime >  2f)
			{
				m_deltaTime = 0f;
				m_ScaleAnimFlag = 0;
			}
		}
	}

	/// <summary>
	/// CASH returns the cached gold amount; every other type returns the cached silver amount.
	/// </summary>
	public int getUpgradePrice(KMGoodsType priceType)
	{
		if (priceType == KMGoodsType.CASH)
		{
			return m_UpgradeDelayGoldPrice.Value;
		}
		else
		{
			return m_UpgradeDelaySilverPrice.Value;
		}
	}

	void PressVehicleUpgradeSilverBtn()
	{
		if (m_UpgradeDelaySilverPrice == null){
			return;
		}

		// The silver dialog shows the raw price value, while the gold and immediate dialogs show
		// the price's ToString text.
		ZpMessageBoxSelectItem.MessageSelectItemOption option = new ZpMessageBoxSelectItem.MessageSelectItemOption(
			false, true, false, false, true, null, null, null,
			m_UpgradeDelaySilverPrice.Value.ToString(),
			null, ZpMessageBox.ICON_NAME.icon_silver.ToString(), string.Empty, string.Empty, m_ItemName.text);

		if (m_SlotType == ZpItemUpgrade_ItemUpgradeManager.Slot.Avatar){
		}
		else{
			GameObject popup = ZpGlobals.GlobalGUI.CreateDialogSelectItem(
				"StartUpgradeNormal", null,
				ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("Upgrade_Title"), ZpGlobalText.Instance.GetString("Upgrade_Message_Silver"), m_nItemID, true, option,
				new ZpParameter(m_SlotType));
		}	
	}

	void PressVehicleUpgradeGoldBtn()
	{
		if (m_UpgradeDelayGoldPrice == null){
			return;
		}

		ZpMessageBoxSelectItem.MessageSelectItemOption option = new ZpMessageBoxSelectItem.MessageSelectItemOption(
			false, true, false, false, true, null, null, null,
			m_UpgradeDelayGoldPrice.ToString(),
			null, ZpMessageBox.ICON_NAME.Icon_gold.ToString(), string.Empty, string.Empty, m_ItemName.text);


		// Opens the confirmation dialog with the callback name StartUpgradeRandom and passes the
		// slot type as its parameter.
		GameObject popup = ZpGlobals.GlobalGUI.CreateDialogSelectItem(
		"StartUpgradeRandom", null,
		ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("Upgrade_Title"), ZpGlobalText.Instance.GetString("Upgrade_Message_Gold"), m_nItemID, true, option,
		new ZpParameter(m_SlotType));
	}

	void PressButton_Coupon()
	{

	}

	void PressUpgradeImmediately()
	{
		ZpMessageBoxSelectItem.MessageSelectItemOption option = new ZpMessageBoxSelectItem.MessageSelectItemOption(
		false, true, false, false, true, null, null, null,
		m_ImmediatelyPrice.ToString(),
		null, ZpMessageBox.ICON_NAME.Icon_gold.ToString(), string.Empty, string.Empty, m_ItemName.text);

		// Opens the confirmation dialog with SetUpgradeImmediately as its confirm callback and
		// CloseSelectItemMessgaBox as its close callback.
		GameObject popup = ZpGlobals.GlobalGUI.CreateDialogSelectItem(
		"SetUpgradeImmediately", "CloseSelectItemMessgaBox",
		ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("UpgradeComplete_Title"), ZpGlobalText.Instance.GetString("UpgradeComplete_Message"), m_nItemID, true, option,
		new ZpParameter(m_SlotType));
	}

	/// <summary>
	/// 능력치 튜닝 최대단계에서 최대 보너스 버튼을 눌렀을 때 팝업으로 가챠 띄워 줌
	/// </summary>
	void PressUpgradeMaxBonus()
	{
		// With an affect flag of 0, a message box is opened with the callback SetSlotUpgradeMax.
		// Otherwise ShowSkillGachaDialog is broadcast with true and the item uid.
		if (0 == (int)ZpItemDB.Instance.GetItemDB(m_nItemID, KEY_ITEMDB.i_AffectFlag.ToString()))
		{
			// 최대 튜닝 보너스 없음. 메시지 출력
			ZpPopupDialogBase.m_bForceStartClickPos = true;
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "SetSlotUpgradeMax", null,
				ZpGlobalText.Instance.GetString("MaxUpgrade_Popup_Message"),
				ZpGlobalText.Instance.GetString("MaxUpgrade_Popup_Title"),
				new ZpParameter(m_SlotType));
			return;
		}

		int itemClass = (int)ZpItemDB.Instance.GetItemDB(m_nItemID, KEY_ITEMDB.i_Class.ToString());
		Debug.LogError("m_ItemUid : " + m_ItemUid);
		ZpEventListener.Broadcast("ShowSkillGachaDialog", true, m_ItemUid);
	}
}
