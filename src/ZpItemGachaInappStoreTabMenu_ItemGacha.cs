/*
 * Builds the rows of the item gacha tab and tracks gacha state for it. Each ItemGachaUIinfo wraps
 * one price entry with an icon chosen by gacha type and a purchase count used for discount checks.
 * The tab puts a gauge row first, then one row for each entry in the gacha data. It keeps coupon
 * labels current through events and tells the server to release the gacha state after a gacha buy.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemGachaUIinfo : ContentsUIinfo
{
	public tagGachaPriceInfo m_priceinfo;
	public int BillIconType = 0;
	public string m_strTitle = string.Empty;
	public string m_strDesc = string.Empty;
	public bool m_bCoupon = false;
	public string m_strIconName = null;
	private int m_nPurchaseCount = 0;
	
	public ItemGachaUIinfo(tagGachaPriceInfo _priceInfo, string _strTitle, string _strDesc, bool _bCoupon)
	{
		// Gacha types with no case, such as GACHA_GAGE, keep a null icon name.
		switch (_priceInfo.gacha_type)
		{
		case eGachaTypeInfo.TOTAL_NORMAL_GACHA: 
			m_strIconName = "gachya_item_nomal";
			break;
		case eGachaTypeInfo.TOTAL_HIGH_GACHA:
			m_strIconName = "gachya_item_Advanced";
			break;
		case eGachaTypeInfo.PAINT_NORMAL_GACHA:
			m_strIconName = "gachya_paint_nomal"; 
			break;
		case eGachaTypeInfo.PAINT_HIGH_GACHA:
			m_strIconName = "gachya_paint_Advanced";
			break;
		case eGachaTypeInfo.TOTAL_NORMAL_GACHA_TEN:
			m_strIconName = "gachya_item_nomal10"; 
			break;
		case eGachaTypeInfo.TOTAL_HIGH_GACHA_TEN:
			m_strIconName = "gachya_item_Advanced10";
			break;
		case eGachaTypeInfo.BODY_NOMAL_ONE:
			m_strIconName = "Item_NormalBody_1";
			break;
		case eGachaTypeInfo.BODY_HIGH_ONE:
			m_strIconName = "Item_LuxuryBody_1";
			break;
		case eGachaTypeInfo.BODY_NOMAL_TEN:
			m_strIconName = "Item_NormalBody_10";
			break;
		case eGachaTypeInfo.BODY_HIGH_TEN:
			m_strIconName = "Item_LuxuryBody_10";
			break;
		case eGachaTypeInfo.SPOILER_WHEEL_NOMAL_ONE:
			m_strIconName = "Item_NormalWW_1";
			break;
		case eGachaTypeInfo.SPOILER_WHEEL_HIGH_ONE:
			m_strIconName = "Item_LuxuryWW_1";
			break;
		case eGachaTypeInfo.SPOILER_WHEEL_NOMAL_TEN:
			m_strIconName = "Item_NormalWW_10";
			break;
		case eGachaTypeInfo.SPOILER_WHEEL_HIGH_TEN:
			m_strIconName = "Item_LuxuryWW_10";
			break;
		}
		
		m_priceinfo = _priceInfo;
		m_strTitle = _strTitle;
		m_strDesc = _strDesc;
		m_nPurchaseCount = 0;
		m_bCoupon = _bCoupon;
	}
	
	public int PurchaseCount	{ get { return m_nPurchaseCount; } }
	
	/// <summary>
	/// Discount starts once the count passes start_discount. With start_discount 2, the third
	/// purchase makes the count 3, and 3 &gt; 2 is true.
	/// </summary>
	public bool IsEnableDiscount()
	{
		return (PurchaseCount > m_priceinfo.start_discount);
	}
	public bool IsMaxPurchaseCount()
	{
		return (PurchaseCount >= m_priceinfo.max_discount);
	}
	
	public void AddPurchaseCount()
	{
		// The count is clamped to max_discount. With max 5 it stays at 5 after further adds, and
		// IsMaxPurchaseCount is then true.
		m_nPurchaseCount = Mathf.Clamp(m_nPurchaseCount + 1, 0, m_priceinfo.max_discount);
	}
}

public class ZpItemGachaInappStoreTabMenu_ItemGacha : ZpItemGachaInappStoreTabMenu_Base
{
	public UILabel m_labelCouponCountTotalGacha;
	public UILabel m_labelCouponCountPaintGacha;
	
	/// <summary>
	/// Set by the SetBuyItemGachaState event and cleared in ReleasePrevTabMenu... in
	/// ReleaseGachaState, so one buy leads to at most one release request.
	/// </summary>
	private bool m_bBuyItemGacha;
	private bool m_bGachaGageNewNotice; // ZpTaskBar에서 보고 있는 상태이기 때문에, 인앱 스토어의 GachaGageId 값을 가지고 있는게 맞지않은 것 같으나 다른 방법을 못찾아 이런 방식으로 사용.
	
	protected override void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();
		ZpEventListener.AddListener("SetBuyItemGachaState", this);
		ZpEventListener.AddListener("SetGachaGageNewNotice", this);
		
		m_nTabMenuType = (int)ZpItemGachaInappStorePopup.eStoreInappTabMenuType.ItemGacha;
		
		SetTabMenuTitle( ZpGlobals.s_ScriptCSVGlobalText.GetString("Gacha_TaskTitle") );
		
		m_bGachaGageNewNotice = false;
		
		m_strContentsPrefabName = "PrefabContentsItemGacha_GridItem";
		
		// Any leftover buy flag is released when the tab is set up.
		ReleaseGachaState();
	}
	
	public override bool InitializeTabMenu <T>( List<T> _contentsList )
	{
		// Listeners get the stored notice flag, and the coupon labels are refreshed before the
		// rows are built.
		ZpEventListener.Broadcast("ActiveGachaGageNewNotice", m_bGachaGageNewNotice);
		
		UpdateCouponCount();
		
		return base.InitializeTabMenu(_contentsList);
	}
	
	public override void InitializeTabMenu()
	{
		this.InitializeTabMenu<ItemGachaUIinfo>(GetGachaItemList());
	}
	
	public List<ItemGachaUIinfo> GetGachaItemList()
	{
		List<ItemGachaUIinfo> _ItemGachaList = new List<ItemGachaUIinfo>();
		ItemGachaUIinfo item = null;
		
		// A blank price entry whose only set value is the gacha type, used for the gauge row that
		// comes first in the list.
		tagGachaPriceInfo _priceInfo = new tagGachaPriceInfo();
		
		#region 맨 처음에는 가챠 게이지
		_priceInfo.gacha_type = eGachaTypeInfo.GACHA_GAGE;
		
		item = new ItemGachaUIinfo(
			_priceInfo,
			ZpGlobals.s_ScriptCSVGlobalText.GetString("Lair_totalgachaname_Ten_Title"),
			ZpGlobals.s_ScriptCSVGlobalText.GetString("Totalgacha_Class1"), false);
		_ItemGachaList.Add(item);
		#endregion
		
		List<tagGachaPriceInfo> tempList = ZpGlobals.s_ScriptCSVDataPool.IfGachaInfo.GetListData();
		for(int i = 0; i < tempList.Count; i++)
		{
			item = new ItemGachaUIinfo(
				tempList[i],
				ZpGlobals.s_ScriptCSVGlobalText.GetString(tempList[i].str_Title), 
				ZpGlobals.s_ScriptCSVGlobalText.GetString(tempList[i].str_class), false);
				
			_ItemGachaList.Add(item);
		}
		
		return _ItemGachaList;
	}
	
	public void ReleaseGachaState()
	{
		// The release request is sent only when online and only when a gacha buy was flagged.
		if(ZpGlobals.UsingNetwork)
		{
			if(m_bBuyItemGacha)
			{
				m_bBuyItemGacha = false;
				ZpGlobals.Network.SendTCP_ReleaseGachaState(); //아이템 뽑기 재개 요청
			}
		}
	}
	
	private void UpdateCouponCount()
	{
		SetLabelText(m_labelCouponCountTotalGacha, ZpGlobals.PlayerM.GetCouponCount(KMCouponType.GACHA_TOTAL).ToString());
		SetLabelText(m_labelCouponCountPaintGacha, ZpGlobals.PlayerM.GetCouponCount(KMCouponType.GACHA_PAINT).ToString());
	}
	
	private void SetBuyItemGachaState(bool _bUseCoupon)
	{
		m_bBuyItemGacha = true;
		
		if(_bUseCoupon)
		{
			UpdateCouponCount();
		}
	}

	private void SetGachaGageNewNotice(bool _bNewNotice)
	{
		m_bGachaGageNewNotice = _bNewNotice;
	}

	public int GetIndexInGridItemForTutorial(eGachaTypeInfo _eGachaType)
	{
		int nIndex = 0;
		
		Dictionary<object, ZpParameter> dicContentsList = GetContentsList(0);
		
		if(dicContentsList == null)
		{
			return nIndex;
		}
		
		foreach(KeyValuePair<object, ZpParameter> temp in dicContentsList)
		{
			ItemGachaUIinfo gachaItemInfo = temp.Value[0] as ItemGachaUIinfo;
			
			if(gachaItemInfo != null)
			{
				if(_eGachaType == gachaItemInfo.m_priceinfo.gacha_type)
				{
					ZpUIDraggablePanelEx dragPanel = GetDragPanelEx(0);
					
					// Counts the rows before the matching one, moves back by the panel's view
					// count and adds one, then clamps to the valid range. A match at position 6
					// with a view count of 4 gives 6 - 4 + 1 = 3.
					nIndex = Mathf.Clamp((nIndex - (dragPanel != null ? dragPanel.GetViewCount() : 0) + 1), 0, dicContentsList.Count - 1);
					
					break;
				}
			}
			
			nIndex += 1;
		}
		
		// If no row matches, the count of rows is returned without clamping.
		return nIndex;
	}
}
