/*
 * Runs the popup where the player picks material parts to spend on enhancing one vehicle part's
 * stats, prices the enhancement in gold and stars, and sends the request. InitEnhanceItemInfo must
 * set the target item before StartActionWithStart runs, because that method and every price and
 * filter step read m_CurrentItemInfo. Tab presses rebuild the material grid from inventory, sort
 * presses reorder it, and the select and deselect events move items into and out of the slot grid
 * while updating the stat preview, the count label, the prices and mList_SelectConsumeItem. The
 * enhance buttons check currency and open a yes/no dialog that raises "SendPacket_StatEnhance"; a
 * later "RefreshUI_AfterEnhanceCompleted" clears the selection and totals.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using  AldaRo;


//===================================================================
//차량 스탯 강화 팝업 메니저
//===================================================================
public class ZpGarage_Stat_Enhance_Manager : ZpPopupDialogBase {
	public UILabel mLabel_EnhancePrice;
	public UILabel mLabel_EnhanceStarPrice;
	public UILabel mLabel_Retention;
	public UILabel mLabel_SelectItemCnt;
	public UILabel mLabel_SelectItemCntTitle;
	public UISprite mSpr_PriceType;
	public ZpUIButton mEnhanceButton;
	public ZpUIButton mEnhanceStarButton;
	/// <summary>
	/// Tab checkboxes in the order body, spoiler, wheel, matching the type arrays in
	/// StartActionWithStart and PressButton_Tab and the label order in InitTextString.
	/// </summary>
	public ZpUICheckbox[] mArrCheckBtn_Tab;
	/// <summary>
	/// Index 0 is the level sort button and index 1 the class sort button, as InitTextString labels
	/// them and PressButton_Sort maps them.
	/// </summary>
	public ZpUICheckbox[] mArrCheckBtn_Sort;

	/// <summary>
	/// Indexed by the integer value of E_GRID_SORT_TYPE in SetBtnSprite_SortOrder, so the array
	/// order must follow the enum order.
	/// </summary>
	public UISprite[] mArrSpr_SortType;

	/// <summary>
	/// Filled in InitEvent with the button GameObject names; the press handlers find the clicked
	/// button by name, so names must differ between buttons.
	/// </summary>
	private string[] mArrStr_TabBtnName;
	private string[] mArrStr_SortBtnName;

	/// <summary>
	/// Local Z rotations for a sort arrow sprite: 90 degrees when ascending and 270 degrees when
	/// descending.
	/// </summary>
	private Vector3 mVec_UpOrder;
	private Vector3 mVec_DownOrder;


	//----------멤버------------
	private Dictionary<E_GRID_SORT_TYPE,bool> mDict_Sort = new Dictionary<E_GRID_SORT_TYPE,bool>();

	/// <summary>
	/// Cast straight to ZpInventory.VEHICLE_PARTS when the list is built, so the two enums must
	/// share values.
	/// </summary>
	private E_CONSUME_TAB_TYPE m_CurrentTabType;
	private E_GRID_SORT_TYPE m_CurrentSortType;

	public ZpGarage_Stat_Enhance_ConsumeGridList m_ConsumeGrid; 
	public ZpGarage_Stat_Enhance_SelectConsumeGridList m_SelectConsumeGrid;

	public ZpGarage_Stat_Enhance_PartsInfo m_PartsInfo;
	public ZpGarage_Stat_Enhance_PartsStatInfo m_PartsStatInfo;

	private Dictionary<ZpInventory.VEHICLE_PARTS, List<KMUserItem>> mDict_ItemList = new Dictionary<ZpInventory.VEHICLE_PARTS, List<KMUserItem>>();
	
	public UILabel m_WarringText;

	/// <summary>
	/// Running gold cost: the sum, over the selected materials, of the level's GoldParam times each
	/// material's PartsExp; kept at zero or above.
	/// </summary>
	private int mn_TotalPrice;
	/// <summary>
	/// Derived from the gold total in SetTotalStarPrice and reset to zero together with it.
	/// </summary>
	private int mn_TotalStarPrice;

	/// <summary>
	/// Mirrors the slot grid's contents in selection order; the enhance buttons refuse to act when
	/// its count differs from the grid's, and its order sets the uid order sent to the server.
	/// </summary>
	private List<KMUserItem> mList_SelectConsumeItem = new List<KMUserItem>();
	
	public KMUserItem CurremtItemInfo { get { return m_CurrentItemInfo; } }
	/// <summary>
	/// The part being enhanced; null until InitEnhanceItemInfo runs.
	/// </summary>
	private KMUserItem m_CurrentItemInfo;
	
	public GameObject m_GoldSale;
	public GameObject m_StarSale;

	
	//===================================================================
	//function : Awake
	//===================================================================
	void Awake ()
	{		
		
		Initialize(true);
		mn_TotalPrice = 0;
		mn_TotalStarPrice = 0;
		
		// Sized to the button counts here and filled in InitEvent, which must run before any press
		// handler compares names.
		mArrStr_TabBtnName = new string[mArrCheckBtn_Tab.Length];
		mArrStr_SortBtnName = new string[mArrCheckBtn_Sort.Length];
		
		mVec_UpOrder = new Vector3(0,0, 90);
		mVec_DownOrder = new Vector3(0,0, 270);
		
		m_LabelTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Title");
		
		m_WarringText.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Garage_Stat_Enhance_Warring");
		
		// The selection is empty at this point, so the warning label starts visible.
		SelectItemCount();
		
		// Each event name matches a handler method of this class, such as SelectConsumeItem and
		// SendPacket_StatEnhance.
		ZpEventListener.AddListener("SelectConsumeItem", this);
		ZpEventListener.AddListener("DeSelectConsumeItem", this);
		ZpEventListener.AddListener("ConfirmStatEnhance", this);
		ZpEventListener.AddListener("InitConsumeListItem", this);
		ZpEventListener.AddListener("RefreshUI_AfterEnhanceCompleted", this);
		ZpEventListener.AddListener("SendPacket_StatEnhance", this);
		ZpEventListener.AddListener("SendPacket_StatEnhanceStar", this);
		ZpEventListener.AddListener("OpenGoldShop", this);
		ZpEventListener.AddListener("OpenStarShop", this);
	}
	
	#region BasicFunction
	
	/// <summary>
	/// Chooses the first tab whose material list is not empty, falling back to the first tab, sets
	/// the sale badges, then checks that tab and runs its click handler to build the grid. Example:
	/// body has no materials and spoiler has two, so the spoiler tab opens.
	/// </summary>
	protected override void StartActionWithStart()
	{
		base.StartActionWithStart();
		
		InitEvent();
		InitTextString();
		
		GameObject pGoItem = mArrCheckBtn_Tab[0].gameObject;
		// The cast to VEHICLE_PARTS below relies on these tab values lining up with the parts
		// enum.
		E_CONSUME_TAB_TYPE[] aType = new E_CONSUME_TAB_TYPE[3]{E_CONSUME_TAB_TYPE.eTAB_BODY,E_CONSUME_TAB_TYPE.eTAB_SPOILER,E_CONSUME_TAB_TYPE.eTAB_WHEEL};
		for(int i = 0; i < aType.Length; i++)
		{
			List<KMUserItem> userList = GetConsumePartsList((ZpInventory.VEHICLE_PARTS)aType[i]);
			if(userList == null) continue;
			
			if(userList.Count > 0)
			{
				pGoItem = mArrCheckBtn_Tab[i].gameObject;
				break;
			}
		}
		
		// A sale is shown when any active sale entry has the same class and parts type as the
		// target item; both badges share one flag.
		List<GarageEnhanceSale> gesList = ZpGlobals.PlayerM.Garage_Enhance_Sale;//진행 이벤트 스토어 리스트 가져오기
		ZpInventory.VEHICLE_PARTS type = ZpItemUtil.GetPartsType(m_CurrentItemInfo.itemId);
		bool eventCheck = false;
		foreach(GarageEnhanceSale item in gesList)
		{
			if((int) item.itemclass == m_CurrentItemInfo.itemClass && item.itemparts == type)
			{
				eventCheck = true;
				break;
			}
		}
		NGUITools.SetActive(m_GoldSale, eventCheck);
		NGUITools.SetActive(m_StarSale, eventCheck);
		
		ZpUICheckbox pCheck = pGoItem.GetComponent<ZpUICheckbox>();
		// The checkbox is checked before the click is simulated because PressButton_Tab returns
		// early for an unchecked tab.
		pCheck.isChecked = true;
		
		UIEventListener tabUIEvent = pGoItem.GetComponent<UIEventListener>();
		// Calls the delegate attached in InitEvent directly, so InitEvent must have run earlier in
		// this method.
		tabUIEvent.onClick(pGoItem);
	}
	
	/// <summary>
	/// Stores the target item and resets the sort state to level descending and class ascending
	/// with the body tab; call before the popup starts.
	/// </summary>
	public void InitEnhanceItemInfo(KMUserItem _UserItemInfo)
	{
		m_CurrentItemInfo = _UserItemInfo;
		//처음 돌아가는 정렬순서.
		mDict_Sort[E_GRID_SORT_TYPE.eSORT_LEVEL] = true;
		mDict_Sort[E_GRID_SORT_TYPE.eSORT_CLASS] = false;
		m_CurrentTabType = E_CONSUME_TAB_TYPE.eTAB_BODY;
		
		m_PartsInfo.SetItemInfo(m_CurrentItemInfo);
		m_PartsStatInfo.SetItemInfo(m_CurrentItemInfo);
	}
	
	/// <summary>
	/// Attaches a UIEventListener to every tab and sort button and records each button name for the
	/// name lookup in the press handlers.
	/// </summary>
	private void InitEvent()
	{
		//탭 버튼
		for(int i = 0; i < mArrCheckBtn_Tab.Length; i++)
		{
			GameObject pGoItem = mArrCheckBtn_Tab[i].gameObject;
			if(null == pGoItem) continue;

			UIEventListener UIEvent = pGoItem.AddComponent<UIEventListener>();
			UIEvent.onClick += PressButton_Tab;

			mArrStr_TabBtnName[i] = pGoItem.name;
		}
		
		//정렬 버튼
		for(int i = 0; i < mArrCheckBtn_Sort.Length; i++)
		{
			GameObject pGoItem = mArrCheckBtn_Sort[i].gameObject;
			if(null == pGoItem) continue;

			UIEventListener UIEvent = pGoItem.AddComponent<UIEventListener>();
			UIEvent.onClick += PressButton_Sort;

			mArrStr_SortBtnName[i] = pGoItem.name;
		}
	}

	private void InitTextString()
	{			
		m_LabelTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Title");
		mLabel_SelectItemCntTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Select_Consume_Title");
		//탭 버튼
		string[] aStr_TabButtonName = new string[3]{ZpGlobals.s_ScriptCSVGlobalText.GetString("IllustratedBook_SerchSecondCarParts_1"),
													ZpGlobals.s_ScriptCSVGlobalText.GetString("IllustratedBook_SerchSecondCarParts_2"),
													ZpGlobals.s_ScriptCSVGlobalText.GetString("IllustratedBook_SerchSecondCarParts_3")};
		for(int i = 0; i < aStr_TabButtonName.Length; ++i)
		{
			if(mArrCheckBtn_Tab[i])
			{
				mArrCheckBtn_Tab[i].nameLabel.text = aStr_TabButtonName[i];
			}
		}
		//정렬 버튼
		mArrCheckBtn_Sort[0].nameLabel.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("CarParts_Sort_UpgradeLV");
		mArrCheckBtn_Sort[1].nameLabel.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("CarParts_Sort_Class");
		
		SetLabelEnhancePrice();

		//총 선택 가능한 재료 수
		long lAbleCheckCount = 0;
		// Reads the maximum number of selectable materials from the constant table for the "0 of
		// max" label.
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Enhance_Item_Count_MAX", out lAbleCheckCount);
		mLabel_SelectItemCnt.text = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Select_Count_TotalCount"), 0, (int)lAbleCheckCount);
	}
	//===================================================================
	//function : RefreshUI_AfterEnhanceCompleted, SendPacket_GarageEnhanceItem에서 호출
	//input    : _RefreshUserItem(강화 후 강화된 아이템 정보)
	//return   : 
	//describe : 강화 완료 후 UI 갱신
	//===================================================================
	private void RefreshUI_AfterEnhanceCompleted(KMUserItem _RefreshUserItem)
	{
		// Results for any other item are ignored, so the popup only reacts to its own target.
		if(m_CurrentItemInfo.itemUid != _RefreshUserItem.itemUid){return;}
		
		//메인아이템 최신화
		m_CurrentItemInfo = _RefreshUserItem;
		//부품 갯수 갱신
		mList_SelectConsumeItem.Clear();
		//재료 장비 리스트 최신화
		m_ConsumeGrid.ClearGrid();
		// Rebuilds the material list for the tab that is open, using the refreshed target item.
		m_ConsumeGrid.InitGridItems(GetConsumePartsList((ZpInventory.VEHICLE_PARTS)m_CurrentTabType));

		int nCnt = m_ConsumeGrid.GetGridListCount();
		mLabel_Retention.text = String.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Consume_List"), nCnt);
		// Reapplies the current sort with its stored direction without flipping it, unlike a sort
		// button press.
		SortConsumeList(m_CurrentSortType, m_ConsumeGrid.GetConsumeList(), mDict_Sort[m_CurrentSortType]);
		//강화 슬롯 리스트 갱신
		m_SelectConsumeGrid.ClearGrid();
		
		//강화 슬롯 영역 갱신

		m_PartsInfo.SetItemInfo(m_CurrentItemInfo);
		m_PartsStatInfo.SetItemInfo(m_CurrentItemInfo);
		// Passes null because the selection was just cleared.
		m_PartsStatInfo.SetEnhanceStat(null);
		//계산에 사용되는 멤버 초기화
		mn_TotalPrice = 0;
		mn_TotalStarPrice = 0;
		SetLabelEnhancePrice();
		SetEnableEnhanceButton(false);
		SetEnableEnhanceStarButton(false);
		
		long lAbleCheckCount = 0;
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Enhance_Item_Count_MAX", out lAbleCheckCount);
		mLabel_SelectItemCnt.text = String.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Select_Count_TotalCount"), 0, (int)lAbleCheckCount);

	}
	//===================================================================
	//function : Consume 탭 타입에 해당하는 강화용 부품 리스트를 List로 변환후 반환
	//input    : _vehicleParts(강화 재료 탭 타입)
	//===================================================================
	private List<KMUserItem> GetConsumePartsList(ZpInventory.VEHICLE_PARTS _vehicleParts)
	{
		// Gets the inventory parts of this type that can serve as enhancement material for the
		// target uid, then removes any whose skill affect is listed and whose upgrade has not
		// finished. An empty list is logged and returned as is, not as null.
		List<KMUserItem> consumeList = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_AbleStatEnhance(_vehicleParts, m_CurrentItemInfo.itemUid);

		if(consumeList.Count <= 0)
		{
			Debug.LogError(base.name + "InitConsumeList()\n" + m_CurrentTabType.ToString() + "is none Consume List.");
			return consumeList;
		}

		// Iterates over an array copy so that removing from consumeList does not break the
		// enumeration.
		foreach(KMUserItem item in consumeList.ToArray())
		{
			if(ZpGlobals.s_ScriptCSVDataPool.IfAffect.IsContainAffectID(item.SkillInfo))
			{
				if(!ZpItemUtil.IsItemUpgradeEnd(item.SkillInfo.UpgradeCompleteDate))
				{
					consumeList.Remove(item);
				}
			}
		}

		return consumeList;
	}

	
	/// <summary>
	/// Rebuilds the grid for a parts type, applies the class sort by simulating a press on the
	/// class button, updates the owned count, and re-checks items already in the slot grid so the
	/// selection stays visible across tabs.
	/// </summary>
	private void SetConsumeGridList(ZpInventory.VEHICLE_PARTS _vehicleParts)
	{
		if(null == m_ConsumeGrid){return;}

		m_ConsumeGrid.ClearGrid();
		m_ConsumeGrid.InitGridItems(GetConsumePartsList(_vehicleParts));
		// The simulated press flips the class direction; after RefreshConsumeList resets it to
		// false, this makes it true, which is descending.
		PressButton_Sort(mArrCheckBtn_Sort[1].gameObject);

		int nCnt = m_ConsumeGrid.GetGridListCount();
		mLabel_Retention.text = String.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Consume_List"), nCnt);

		List<KMUserItem> selectedList = m_SelectConsumeGrid.GetSelectUserItemList();
		if(selectedList == null) return;
		
		foreach(KMUserItem item in selectedList)
		{
			m_ConsumeGrid.SelectItemCheck(item.itemUid, true);
		}
	}

	/// <summary>
	/// Resets both sort directions and arrows before rebuilding, and records the new tab only after
	/// the grid has been rebuilt.
	/// </summary>
	private void RefreshConsumeList(E_CONSUME_TAB_TYPE _eConsumeTabType)
	{
		//탭 전환 시 정렬 초기화
		mDict_Sort[E_GRID_SORT_TYPE.eSORT_LEVEL] = true;
		mDict_Sort[E_GRID_SORT_TYPE.eSORT_CLASS] = false;
		SetBtnSprite_SortOrder(E_GRID_SORT_TYPE.eSORT_LEVEL, mDict_Sort[E_GRID_SORT_TYPE.eSORT_LEVEL]);
		SetBtnSprite_SortOrder(E_GRID_SORT_TYPE.eSORT_CLASS, mDict_Sort[E_GRID_SORT_TYPE.eSORT_CLASS]);

		//강화 재료 장비 리스트 갱신
		SetConsumeGridList((ZpInventory.VEHICLE_PARTS)_eConsumeTabType);

		//현재 선택된 탭 변경
		m_CurrentTabType = _eConsumeTabType;

	}
	
	/// <summary>
	/// Sorts by upgrade level or item class, descending when _bOrder is true, then replaces the
	/// grid contents with the sorted items.
	/// </summary>
	private void SortConsumeList(E_GRID_SORT_TYPE _eSortType, List<KMUserItem> _ListConsumeItem , bool _bOrder)
	{
		if(_ListConsumeItem == null){return;}

		IEnumerable<KMUserItem> sortingList = null;//정렬용 List
		
		switch(_eSortType)
		{
		case E_GRID_SORT_TYPE.eSORT_LEVEL :
			if(_bOrder == false) sortingList = _ListConsumeItem.OrderBy(ItemInfo => ItemInfo.upgradeLevel);
			else sortingList = _ListConsumeItem.OrderByDescending(ItemInfo => ItemInfo.upgradeLevel);
			break;
		case E_GRID_SORT_TYPE.eSORT_CLASS :
			if(_bOrder == false) sortingList = _ListConsumeItem.OrderBy(ItemInfo => ItemInfo.itemClass);
			else sortingList = _ListConsumeItem.OrderByDescending(ItemInfo => ItemInfo.itemClass);
			break;
		}
		
		// The lazy LINQ query is copied into a new list before ClearGrid, so the sort is finished
		// even if the list passed in belongs to the grid.
		var resultList = new List<KMUserItem>();
		
		foreach(KMUserItem item in sortingList)
		{
			resultList.Add(item);
		}
		
		if(null == m_ConsumeGrid){return;}

		m_ConsumeGrid.ClearGrid();
		m_ConsumeGrid.InitGridItems(resultList);
	}

	/// <summary>
	/// Adds a material to the slot grid, rejecting it with a popup when the slots are full or the
	/// target would pass its class's maximum level. Only after both checks does it update the stat
	/// preview, count, price and mirror list.
	/// </summary>
	private void SelectConsumeItem(KMUserItem _SelectConsumeItem)
	{
		if(_SelectConsumeItem == null){return;}

		//슬로 리스트에 한계치 만큼담겼으면 못담는다고 팝업
		if(!m_SelectConsumeGrid.CheckAddGridItem(_SelectConsumeItem.itemUid))
		{
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox
				, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None
				, ZpGlobalText.Instance.GetString("Cannot_Add_Enhance_Parts")
				, string.Empty
				, string.Empty);
			m_ConsumeGrid.SelectItemCheck(_SelectConsumeItem.itemUid, false);
			return;
		}

		if(!m_SelectConsumeGrid.AddGridItem(_SelectConsumeItem)) return;

		// Compares the class's maximum level with the stat panel's NextLevel, which does not yet
		// include this item; example: maximum 10 and NextLevel 10 rejects the item.
		int nMax = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_CurrentItemInfo.itemClass);

		if(nMax <= m_PartsStatInfo.NextLevel)
		{
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox
				, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None
				, ZpGlobalText.Instance.GetString("Cannot_Add_Enhance_Parts_MAX_Level")
				, string.Empty
				, string.Empty);
			// Undoes the add just made so the slot grid and the material grid checkmark stay
			// consistent.
			m_SelectConsumeGrid.RemoveGridItem(_SelectConsumeItem.itemUid);
			m_ConsumeGrid.SelectItemCheck(_SelectConsumeItem.itemUid, false);
			return;
		}

		//강화 슬롯에 연출 시점에서 스탯 갱신
		List<KMUserItem> selectedList = m_SelectConsumeGrid.GetSelectUserItemList();
		m_PartsStatInfo.SetEnhanceStat(selectedList);

		//선택된 리스트 갯수 갱신
		SetSelectConsumeListCnt();

		//선택된 재료장비 1개당 가격을 총합에 반영
		SetEnhancePrice(_SelectConsumeItem, true);

		//선택된 장비 리스트에 추가
		mList_SelectConsumeItem.Add(_SelectConsumeItem);

		SelectItemCount();
	}

	/// <summary>
	/// Reverse of SelectConsumeItem; it stops when the slot grid did not hold the item, so a
	/// repeated deselect changes no totals.
	/// </summary>
	private void DeSelectConsumeItem(KMUserItem _DeselectConsumeItem)
	{
		if(_DeselectConsumeItem == null){return;}
		//강화슬롯에서 처리
		if(!m_SelectConsumeGrid.RemoveGridItem(_DeselectConsumeItem.itemUid)) return;
		//재료장비에서 처리
		m_ConsumeGrid.SelectItemCheck(_DeselectConsumeItem.itemUid, false);

		//강화 슬롯에 연출 시점에서 스탯 갱신
		List<KMUserItem> selectedList = m_SelectConsumeGrid.GetSelectUserItemList();
		m_PartsStatInfo.SetEnhanceStat(selectedList);

		//선택된 리스트 갯수 갱신
		SetSelectConsumeListCnt();

		//선택된 재료장비 1개당 가격을 총합에 반영
		SetEnhancePrice(_DeselectConsumeItem, false);

		//선택된 장비 리스트에서 삭제
		mList_SelectConsumeItem.Remove(_DeselectConsumeItem);

		SelectItemCount();
	}

	/// <summary>
	/// Shows the warning whenever no material is selected and hides it otherwise.
	/// </summary>
	private void SelectItemCount()
	{
		if(mList_SelectConsumeItem == null) 
		{
			m_WarringText.gameObject.SetActive(true);
		}
		else if(mList_SelectConsumeItem.Count > 0) 
		{
			m_WarringText.gameObject.SetActive(false);
		}
		else
		{
			m_WarringText.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Enables each enhance button separately, by whether the player's gold or stars cover that
	/// button's total.
	/// </summary>
	private void CheckEnhanceEnable(bool _bShowPopup)
	{
		if(!ZpItemUtil.CheckEnoughGameMoney(mn_TotalPrice, ZpGlobals.PlayerM.GameMoneyGold, false))
		{
			SetEnableEnhanceButton(false);
		}
		else
		{
			SetEnableEnhanceButton(true);
		}
		
		if(!ZpItemUtil.CheckEnoughGameMoney(mn_TotalStarPrice, ZpGlobals.PlayerM.CashStar, false))
		{
			SetEnableEnhanceStarButton(false);
		}
		else
		{
			SetEnableEnhanceStarButton(true);
		}
	}

	/// <summary>
	/// A zero total always turns the button's look off; isEnabled stays true, so a press still
	/// reaches PressButton_Enhance, which repeats the checks.
	/// </summary>
	private void SetEnableEnhanceButton(bool _bEnable)
	{
		bool bEnable = _bEnable;

		if(mn_TotalPrice == 0 || bEnable == false)
			bEnable = false;
		else if(mn_TotalPrice != 0)
			bEnable = true;

		mEnhanceButton.TransForSpriteAndLabel(bEnable, "button_bg_on");
		
		mEnhanceButton.isEnabled = true;
	}

	private void SetEnableEnhanceStarButton(bool _bEnable)
	{
		bool bEnable = _bEnable;
		
		if(mn_TotalStarPrice == 0 || bEnable == false)
			bEnable = false;
		else if(mn_TotalStarPrice != 0)
			bEnable = true;

		mEnhanceStarButton.TransForSpriteAndLabel(bEnable, "button_bg_on");
		
		mEnhanceStarButton.isEnabled = true;
	}

	//===================================================================
	//function : CloseStore에서 호출
	//===================================================================
	private void CheckEnhanceEnableAfterCloseStore()
	{
		CheckEnhanceEnable(false);
		//강화 재료 갱신
		if(m_SelectConsumeGrid.GetSelectListCnt() == 0)
		{
			SetEnableEnhanceButton(false);
			SetEnableEnhanceStarButton(false);
		}
		
		SetConsumeGridList((ZpInventory.VEHICLE_PARTS)m_CurrentTabType);
	}

	private void OpenGoldShop()
	{
		ZpGlobals.GlobalGUI.ShowItemGachaInappStorePopup(ZpItemGachaInappStorePopup.eStoreInappTabMenuType.GameMoney, false, CheckEnhanceEnableAfterCloseStore);
	}

	private void OpenStarShop()
	{
		ZpGlobals.GlobalGUI.ShowItemGachaInappStorePopup(ZpItemGachaInappStorePopup.eStoreInappTabMenuType.Cash, false, CheckEnhanceEnableAfterCloseStore);
	}

	/// <summary>
	/// Shows the slot grid's current count against the configured maximum.
	/// </summary>
	private void SetSelectConsumeListCnt()
	{
		long lAbleCheckCount = 0;
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Enhance_Item_Count_MAX", out lAbleCheckCount);

		int cnt = m_SelectConsumeGrid.GetSelectListCnt();
		mLabel_SelectItemCnt.text = String.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Select_Count_TotalCount"), cnt, (int)lAbleCheckCount);
	}
	//===================================================================
	//function : (재료 장비의 개별 가격)x(장착하는 재료 장비의 개수)
	//input    : _ConsumeItem(선택된 강화 재료), _bIsSelect(select or deselect)
	//===================================================================
	private void SetEnhancePrice(KMUserItem _ConsumeItem, bool _bIsSelect)
	{
		tagStatEnhanceInfo tagInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)m_CurrentItemInfo.itemClass, m_CurrentItemInfo.upgradeLevel);
		
		if(tagInfo == null){return;}
		
		int i_itemExp = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_ConsumeItem.itemId, KEY_ITEMDB.i_PartsExp.ToString());

		int nGoldParam = tagInfo.GoldParam * i_itemExp;

		if(_bIsSelect) mn_TotalPrice += nGoldParam;
		else mn_TotalPrice -= nGoldParam;

		// A total at or below zero resets both prices and turns both buttons off.
		if(0 >= mn_TotalPrice) 
		{
			mn_TotalPrice = 0;
			mn_TotalStarPrice = 0;
			SetEnableEnhanceStarButton(false);
			SetEnableEnhanceButton(false);
		}
		else
		{
			SetTotalStarPrice();//총 비용 별환산
			CheckEnhanceEnable(_bIsSelect);//골드나 별 체크후 버튼 활성화 or 비활성화
		}
		SetLabelEnhancePrice();
	}

	/// <summary>
	/// Integer division by the exchange ratio, raised to 1 when it yields 0; with a ratio of 100,
	/// gold 250 gives 2 stars and gold 80 gives 1.
	/// </summary>
	private void SetTotalStarPrice()
	{
		mn_TotalStarPrice = mn_TotalPrice / ZpPrice.GetExchangeRatio;

		if(mn_TotalStarPrice == 0)//최소 가격 1로 고정;
		{
			mn_TotalStarPrice = 1;
		}
	}

	/// <summary>
	/// Writes both totals to their labels, resizing the labels to fit the digits.
	/// </summary>
	private void SetLabelEnhancePrice()
	{
		ZpUIHelper.AutoUILabelResize(mLabel_EnhancePrice, Convert.ToString(mn_TotalPrice), true);
		ZpUIHelper.AutoUILabelResize(mLabel_EnhanceStarPrice, Convert.ToString(mn_TotalStarPrice), true);		
	}



	private void PressBtn_Close()
	{
	    base.PressButton_Close();
	}

	private void PressButton_Manual()
	{
	}

	/// <summary>
	/// Acts only with a non-empty selection whose mirror list matches the slot grid, and only when
	/// gold covers the total; then goes on to the class warning check.
	/// </summary>
	private void PressButton_Enhance()
	{
		if(mList_SelectConsumeItem == null){return;}
		if(mList_SelectConsumeItem.Count != m_SelectConsumeGrid.GetSelectListCnt() || m_SelectConsumeGrid.GetSelectListCnt() == 0){return;}

		if(!ZpItemUtil.CheckEnoughGameMoney(mn_TotalPrice, ZpGlobals.PlayerM.GameMoneyGold, true)){return;}
		
		CheckConsumeList_HighClass(KMGoodsType.GAMEMONEY);
	}

	private void PressButton_EnhanceStar()
	{
		if(mList_SelectConsumeItem == null){return;}
		if(mList_SelectConsumeItem.Count != m_SelectConsumeGrid.GetSelectListCnt() || m_SelectConsumeGrid.GetSelectListCnt() == 0){return;}

		if(!ZpItemUtil.CheckEnoughGameMoney(mn_TotalStarPrice, ZpGlobals.PlayerM.CashStar, true)){return;}
		
		CheckConsumeList_HighClass(KMGoodsType.CASH);
	}

	//상급 강화용 부품 체크
	private void CheckConsumeList_HighClass(KMGoodsType pricetype)
	{
		ItemClass numTemp = ItemClass.None;//처음엔 아무 표시도 하지 않고 처리
		foreach(KMUserItem insertItem in mList_SelectConsumeItem)
		{
			if(insertItem.itemClass > 2) numTemp = (ItemClass)insertItem.itemClass;

			if(numTemp != ItemClass.None && (int)numTemp < insertItem.itemClass) numTemp = (ItemClass) insertItem.itemClass;
		}

		if(numTemp == ItemClass.None)
		{
			CreateDialog_ConfirmEnhace(pricetype);
		}
		else
		{
			ZpPopupDialogBase.m_bForceStartClickPos = true;

			string desc = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Confirm_Warning"), ZpUtility.ConvertToString(numTemp));
			
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "SendPacket_StatEnhance", null, desc, ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Confirm_Title"),
			                                 new ZpParameter((int)pricetype));
		}
	}

	void CreateDialog_ConfirmEnhace(KMGoodsType pricetype)
	{
		ZpPopupDialogBase.m_bForceStartClickPos = true;

		string desc = ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Confirm_Desc");
		
		ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "SendPacket_StatEnhance", null, desc, ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Confirm_Title"),
		                                 new ZpParameter((int)pricetype));
	}
	
	/// <summary>
	/// Handles the confirmation: reads the price type from the first parameter and sends the target
	/// uid with the material uids in selection order.
	/// </summary>
	private void SendPacket_StatEnhance(ZpParameter _param)
	{
		long[] lSelectConsume = new long[mList_SelectConsumeItem.Count];

		int pricetype = (int)_param[0];

		for(int i = 0; i < mList_SelectConsumeItem.Count; i++)
		{
			lSelectConsume[i] = mList_SelectConsumeItem[i].itemUid;
		}
		//강화할 파츠: m_CurrentItemInfo.itemUid, 재료 장비들 : lSelectConsume[]
		ZpGlobals.Network.SendTCP_EnhanceItem(pricetype, m_CurrentItemInfo.itemUid, lSelectConsume);
	}
	
	/// <summary>
	/// Sets a grid item's checkmark by whether its uid is in the current selection, using a linear
	/// scan.
	/// </summary>
	private void InitConsumeListItem(long _lItemUID)
	{
		bool bIsSelected = false;
						
		if(mList_SelectConsumeItem == null)
		{
			m_ConsumeGrid.SelectItemCheck(_lItemUID, bIsSelected);
			return;
		}
		
		for(int i = 0; i < mList_SelectConsumeItem.Count; i++)
		{
			if(_lItemUID == mList_SelectConsumeItem[i].itemUid) 
			{
				bIsSelected = true;
				break;
			}
		}
		
		m_ConsumeGrid.SelectItemCheck(_lItemUID, bIsSelected);
	}
	
	#endregion
	
	#region EventManager
	
	/// <summary>
	/// Maps the clicked button to a tab type by name, then rebuilds the list only when that tab's
	/// checkbox is checked, so a click that leaves it unchecked does nothing.
	/// </summary>
	public void PressButton_Tab(GameObject _objBtn)
	{
		//누른 탭의 카테고리 타입
		E_CONSUME_TAB_TYPE eSelectType = E_CONSUME_TAB_TYPE.eTAB_MAX;
		
		E_CONSUME_TAB_TYPE[] m_arrTabType = new E_CONSUME_TAB_TYPE[3]{E_CONSUME_TAB_TYPE.eTAB_BODY,E_CONSUME_TAB_TYPE.eTAB_SPOILER,E_CONSUME_TAB_TYPE.eTAB_WHEEL};
		int nTempIdx = 0;
		for(int i = 0; i < mArrStr_TabBtnName.Length ; ++i)
		{
			if(_objBtn.name != mArrStr_TabBtnName[i]) continue;

			eSelectType = m_arrTabType[i];
			nTempIdx = i;
		}
		
		ZpUICheckbox pCheckBtn = mArrCheckBtn_Tab[nTempIdx];
		
		if(!pCheckBtn.isChecked) return;

		//강화 재료 장비 리스트 갱신
		RefreshConsumeList(eSelectType);
	}
	
	/// <summary>
	/// Flips the stored direction for the pressed sort type, re-sorts the grid, turns the arrow,
	/// and re-checks selected items, since rebuilding the grid drops their checkmarks. Example:
	/// class stored as false becomes true, so the list sorts by class descending.
	/// </summary>
	public void PressButton_Sort(GameObject _objBtn)
	{
		//sortType을 체크
		E_GRID_SORT_TYPE ESortType = E_GRID_SORT_TYPE.eSORT_MAX;

		E_GRID_SORT_TYPE[] eArrString = new E_GRID_SORT_TYPE[2]{E_GRID_SORT_TYPE.eSORT_LEVEL, E_GRID_SORT_TYPE.eSORT_CLASS};

		for(int i = 0; i < mArrStr_SortBtnName.Length; ++i)
		{
			if(_objBtn.name != mArrStr_SortBtnName[i]) continue;

			ESortType = eArrString[i];
		}
		
		bool bIfOrder = (!mDict_Sort[ESortType]);
		mDict_Sort[ESortType] = bIfOrder;
		
		SortConsumeList(ESortType, m_ConsumeGrid.GetConsumeList(), bIfOrder);
		SetBtnSprite_SortOrder(ESortType, bIfOrder);

		List<KMUserItem> selectedList = m_SelectConsumeGrid.GetSelectUserItemList();
		if(selectedList == null) return;

		foreach(KMUserItem item in selectedList)
		{
			m_ConsumeGrid.SelectItemCheck(item.itemUid, true);
		}

		m_CurrentSortType = ESortType;
	}
	
	/// <summary>
	/// True, meaning descending, turns the arrow to 270 degrees; false turns it to 90 degrees.
	/// </summary>
	private void SetBtnSprite_SortOrder(E_GRID_SORT_TYPE _eGridSortType, bool _bOrder)
	{
		UISprite pSprite = mArrSpr_SortType[(int)_eGridSortType];
		Transform pTransformSprite = pSprite.transform;

		if(null == pSprite) {return;}
		
		if(_bOrder == true) pTransformSprite.localEulerAngles = mVec_DownOrder;
		else pTransformSprite.localEulerAngles = mVec_UpOrder;
	}
	
	/// <summary>
	/// Opens the store on its cash tab with the same recheck callback as OpenStarShop.
	/// </summary>
	private void OpenCashShop()
	{
		ZpGlobals.GlobalGUI.ShowItemGachaInappStorePopup(ZpItemGachaInappStorePopup.eStoreInappTabMenuType.Cash, false, CheckEnhanceEnableAfterCloseStore);
	}
	#endregion
}
