/*
 * Shows the outcome of a one-item or ten-item gacha draw and decides when the reveal is finished.
 * Awake hides the buttons and starts a polling coroutine. The caller then picks a mode through one
 * of the Initialize overloads, which records the expected result count and either activates the
 * single item or staggers in the list items. The poll reads each ZpGachaResultItem's _bOpen and
 * _Close flags, opens everything on timeout, and at the end shows the confirm and retry buttons
 * chosen from the prices SetBtnPrice copied. Retrying and closing both end in the base close but
 * broadcast different purchase events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRo;

public class ZpGachaResult : ZpPopupDialogBase
{
	public ZpGachaResultItem GachaResultItem;	// 1개짜리 결과 창
	/// <summary>
	/// Used only in ten-item mode; index 0 being active is how the poll recognises that mode, and
	/// CoroutineTenStartGachaResult waits on the last entry.
	/// </summary>
	public List<ZpGachaResultItem> m_ListGachaResultItem; // 10개짜리 결과 창
	
	public UIButton _OKBtn;					// 결과창종료 버튼
	public UIButton _OutOKBtn;					// 결과창종료 버튼
	public UIButton _AgainStarBtn;				// 다시뽑기 버튼(재화:별)
	public UIButton _AgainGoldBtn;				// 다시뽑기 버튼(재화:골드)
	public UIButton _AllOpenBtn;				// 전체 오픈 버튼
	public GameObject _Titletext;				// 결과 텍스트
	public UILabel _TouchText;					// 탭하세요 텍스트
	
	public Camera touchCamera;
	
	public UILabel m_PurchaseStarBtnPrice;		// 버튼의 가격
	public UILabel m_PurchaseGoldBtnPrice;		// 버튼의 가격
	
	public UILabel m_labelRepurchaseGameMoneyBtn;
	public UILabel m_labelRepurchaseCashBtn;
	public UILabel m_labelAllOpen;
	public UILabel m_labelOK;
	public UILabel m_labelOKTen;
	
	#region Inner Values
	/// <summary>
	/// Set to 1 or 10 by the Initialize overloads; the poll ends ten-item mode when the number of
	/// closed list items equals it, and the IsGachaResult queries branch on it being 1.
	/// </summary>
	private int ResultNum;
	private int OpenResultNum;
	private int GachayaType;
	
	private bool bGachyaTimeOut;
	/// <summary>
	/// Passed to every item so it reveals without the ball animation; the poll also treats an
	/// unclosed single item as live while this is set.
	/// </summary>
	private bool bSkip;
	#endregion
	
	#region UnityEngine.MonoBehaviour Methods
	// Use this for initialization
	void Awake()
	{
		Initialize(true);		// call 'Awake' in base class
		SetIsStartCenterPosition(true, false);

		// 초기 버튼 닫기
		_OKBtn.gameObject.SetActive(false);
		_OutOKBtn.gameObject.SetActive(false);
		_AgainStarBtn.gameObject.SetActive(false);
		_AgainGoldBtn.gameObject.SetActive(false);
		_AllOpenBtn.gameObject.SetActive(false);
		
		_TouchText.gameObject.SetActive(true);
		_Titletext.gameObject.SetActive(false);

		ZpUIHelper.AutoUILabelResize(_TouchText, ZpGlobals.s_ScriptCSVGlobalText.GetString("Gacha_touch"), true);
		ZpUIHelper.AutoUILabelResize(m_labelRepurchaseGameMoneyBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Gacha_OneMore"), true);
		ZpUIHelper.AutoUILabelResize(m_labelRepurchaseCashBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Gacha_OneMore"), true);
		ZpUIHelper.AutoUILabelResize(m_labelAllOpen, ZpGlobals.s_ScriptCSVGlobalText.GetString("Gacha_ALL_Open"), true);
		ZpUIHelper.AutoUILabelResize(m_labelOK, ZpGlobals.s_ScriptCSVGlobalText.GetString("Confirm"), true);
		ZpUIHelper.AutoUILabelResize(m_labelOKTen, ZpGlobals.s_ScriptCSVGlobalText.GetString("Confirm"), true);
		
		// Both layouts start hidden so the poll can tell the modes apart by which one an
		// Initialize overload switches on.
		GachaResultItem.gameObject.SetActive(false);
		for( int i = 0, nEntries = m_ListGachaResultItem.Count; i < nEntries; i++ )
		{
			m_ListGachaResultItem[i].gameObject.SetActive(false);
		}
		
		// With both prices empty, ResultButton falls back to the lone outer OK button unless
		// SetBtnPrice fills one.
		m_PurchaseStarBtnPrice.text = string.Empty;
		m_PurchaseGoldBtnPrice.text = string.Empty;
		
		// Started before either Initialize overload runs, so early ticks find no active item and
		// simply fall through every check.
		StartCoroutine("CoroutineGachaResultUpdate");
		
		ZpEventListener.Broadcast("ShowGachaSaleInfo");
	}
	
	// 닫힐시
	protected override void Close()
	{
		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_TOUCH_DONE.ToString());
		
		base.Close();
	}
	#endregion
	
	#region local Method
	/// <summary>
	/// Ticks every 0.1 seconds, adding 0.1 to timeval, so the 5-second auto-open comes after about
	/// 50 ticks. The single-item branch finishes once the item's _bOpen is set; the ten-item branch
	/// waits until all list items report _Close.
	/// </summary>
	private IEnumerator CoroutineGachaResultUpdate()
	{
		float timeval = 0;
		bool btimeOut = false;
		
		while(true)
		{
			// 결과창 타임아웃시 자동으로 연출이 진행된다.
			if((OpenResultNum == 0 && timeval >= 5f) || (bGachyaTimeOut && btimeOut == false))
			{
				btimeOut = true;
				PressButton_AllOpen();				
			}
			
			if(true == GachaResultItem.gameObject.activeSelf || (bSkip && GachaResultItem._Close == false))
			{
				if(GachaResultItem._bOpen == true)
				{
					_TouchText.gameObject.SetActive(false);
					_Titletext.gameObject.SetActive(true);
					
					ResultButton();
					
					ZpNotification.SetEnableShowNoti(true);
					yield break;
				}
			}
			
			if(true == m_ListGachaResultItem[0].gameObject.activeSelf)
			{
				OpenResultNum = 0;
				
				for(int i = 0; i < m_ListGachaResultItem.Count; i++)
				{
					if(m_ListGachaResultItem[i]._Close == true)
					{
						OpenResultNum++;
					}
				}
				
				if(OpenResultNum == ResultNum)
				{
					_TouchText.gameObject.SetActive(false);
					_Titletext.gameObject.SetActive(true);
					
					ResultButton();
					ZpNotification.SetEnableShowNoti(true);
					yield break;
				}
			}

			timeval += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public void Initialize(int itemID, int itemLV, eGachaType gacha_type, bool InTimeout, bool InSkip, long itemUID_ = 0)
	{
		ResultNum = 1;
		bGachyaTimeOut = InTimeout;
		bSkip = InSkip;
		
		SetBtnPrice();
		
		GachaResultItem.gameObject.SetActive(true);
		GachaResultItem.SetItemInfo(itemID, itemLV, gacha_type, bSkip);
	}
	
	/// <summary>
	/// The array is indexed by list position, so it needs at least as many entries as
	/// m_ListGachaResultItem; ResultNum stays 10 whatever the list size.
	/// </summary>
	public void Initialize( KMBuyItemInfo[] _itemInfo, eGachaType gacha_type, bool InTimeout, bool InSkip )
	{
		ResultNum = 10;
		bGachyaTimeOut = InTimeout;
		bSkip = InSkip;
		
		SetBtnPrice();
		
		StartCoroutine(CoroutineTenGachaResult(_itemInfo, gacha_type));
	}
	
	/// <summary>
	/// Copies the gacha contents' price text to the star label for STAR and to the gold label for
	/// any other type. Missing contents clear both labels; an empty source text leaves them as they
	/// are.
	/// </summary>
	public void SetBtnPrice()
	{
		if(ZpGlobals.GlobalGUI.ItemGachaContents == null)
		{
			m_PurchaseStarBtnPrice.text = string.Empty;
			m_PurchaseGoldBtnPrice.text = string.Empty;
			return;
		}
		
		GachayaType = ZpGlobals.GlobalGUI.ItemGachaContents.IconType();

		if(ZpGlobals.GlobalGUI.ItemGachaContents.m_labelPurchaseBtnPrice.text != string.Empty)
		{
			if(GachayaType == (int)eBuyType.STAR)
			{
				ZpUIHelper.AutoUILabelResize(m_PurchaseStarBtnPrice, ZpGlobals.GlobalGUI.ItemGachaContents.m_labelPurchaseBtnPrice.text, true);
			}
			else
			{
				ZpUIHelper.AutoUILabelResize(m_PurchaseGoldBtnPrice, ZpGlobals.GlobalGUI.ItemGachaContents.m_labelPurchaseBtnPrice.text, true);
			}
		}
	}
	
	/// <summary>
	/// Fills the items in list order, waiting 0.2 seconds between them unless skipping, so ten
	/// items take about 2 seconds. Costume items with property data show the first property's
	/// MasteryLevel instead of upgradeLevel.
	/// </summary>
	private IEnumerator CoroutineTenGachaResult(KMBuyItemInfo[] _itemInfo, eGachaType gacha_type)
	{
		if(bGachyaTimeOut == false)
		{
			_AllOpenBtn.gameObject.SetActive(true);
		}

		int itemLV = 0;

		for(int i = 0; i < m_ListGachaResultItem.Count; i++)
		{
			m_ListGachaResultItem[i].gameObject.SetActive(true);

			itemLV = _itemInfo[i].upgradeLevel;

			ItemType itemtype = ZpItemUtil.GetItemType(_itemInfo[i].itemID);

			if ( itemtype == ItemType.COSTUME )
			{
				if ( ( _itemInfo[i].PropertyInfoArray != null ) && ( _itemInfo[i].PropertyInfoArray.Length > 0 ) )
				{
					itemLV = _itemInfo[i].PropertyInfoArray[0].MasteryLevel;
				}
			}

			m_ListGachaResultItem[i].SetItemInfo(_itemInfo[i].itemID, itemLV, gacha_type, bSkip);

			if(bSkip == false)
			{
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
	
	/// <summary>
	/// With no price on either label only the outer OK shows; otherwise the inner OK plus the retry
	/// button matching GachayaType, and any other type leaves both retry buttons as they were.
	/// </summary>
	public void ResultButton()
	{
		// 모두 결과창이 오픈
		_AllOpenBtn.gameObject.SetActive(false);
		
		if(m_PurchaseStarBtnPrice.text == string.Empty && m_PurchaseGoldBtnPrice.text == string.Empty)
		{
			_OKBtn.gameObject.SetActive(false);
			_OutOKBtn.gameObject.SetActive(true);
			_AgainStarBtn.gameObject.SetActive(false);
		}
		else
		{
			_OKBtn.gameObject.SetActive(true);
			_OutOKBtn.gameObject.SetActive(false);
			switch(GachayaType)
			{
			case (int)eBuyType.STAR :
				_AgainStarBtn.gameObject.SetActive(true);
				_AgainGoldBtn.gameObject.SetActive(false);
				break;
			case (int)eBuyType.GOLD :
				_AgainStarBtn.gameObject.SetActive(false);
				_AgainGoldBtn.gameObject.SetActive(true);
				break;
			}
		}
	}
	
	// 결과창 시작했나요?
	public bool IsGachaResultStart()
	{
		// One-item mode returns the item's _bOpen, or true when the item is null; ten-item mode is
		// true once any list item has started opening.
		if(ResultNum == 1)
		{
			if(GachaResultItem != null)
			{
				return GachaResultItem._bOpen;
			}
		}
		else
		{
			for(int i = 0; i < m_ListGachaResultItem.Count; i++)
			{
				if(m_ListGachaResultItem[i]._bOpen == true)
				{
					return true;
				}
			}
			return false;
		}
		return true;
	}
	
	// 결과창 종료했나요?
	public bool IsGachaResultEnd()
	{
		if(ResultNum == 1)
		{
			if(GachaResultItem != null)
			{
				return GachaResultItem._Close;
			}
		}
		else
		{
			for(int i = 0; i < m_ListGachaResultItem.Count; i++)
			{
				if(m_ListGachaResultItem[i]._Close == false)
				{
					return false;
				}
			}
		}
		return true;
	}
	
	// 모두 보기 버튼 클릭
	private void PressButton_AllOpen()
	{
		// An unclosed active single item is opened alone. Otherwise the whole list is opened,
		// staggered by 0.2 seconds only if some list item is still inactive because
		// CoroutineTenGachaResult has not finished bringing them in.
		_AllOpenBtn.gameObject.SetActive(false);
		
		if(GachaResultItem.gameObject.activeSelf == true && GachaResultItem._Close == false)
		{
			GachaResultItem.SetStartGachaResult();
		}
		else
		{
			bool incorOpen = false;
			
			for(int i = 0; i < m_ListGachaResultItem.Count; i++)
			{
				if(m_ListGachaResultItem[i].gameObject.activeSelf == false)
				{
					incorOpen = true;
					break;
				}
			}
			
			StartCoroutine(CoroutineTenStartGachaResult(incorOpen));
		}
	}
	
	
	/// <summary>
	/// Items already opening ignore SetStartGachaResult. Completion is judged by the last list item
	/// alone.
	/// </summary>
	private IEnumerator CoroutineTenStartGachaResult(bool IncorOpen)
	{
		int length = m_ListGachaResultItem.Count;
		for(int i = 0; i < length; i++)
		{
			m_ListGachaResultItem[i].SetStartGachaResult();
			
			if(IncorOpen)
			{
				yield return new WaitForSeconds(0.2f);
			}
		}
		
		// 모두 종료 체크
		while(m_ListGachaResultItem[m_ListGachaResultItem.Count - 1]._Close == false)
		{
			yield return null;
		}
		
		ZpNotification.SetEnableShowNoti(true);
	}
	
	// 다시뽑기 버튼 클릭시
	private void PressButton_AgainGachya()
	{
		// Drops the store popup's reference before asking for another purchase, then calls the
		// base close directly so this class's CancelGachaPurchase broadcast is skipped.
		ZpGlobals.GlobalGUI.ItemGachaInappStorePopup.ResultPopup = null; 
		ZpEventListener.Broadcast("SendGachaPurchasePacket", new ZpParameter(true));
		m_bClosePossibleAfterDestroy = false;
		base.PressButton_Close();
	}
	
	// Destroy 완료 후에 닫기가 가능하지 않도록 조치
	public override bool PressButton_Close()
	{
		m_bClosePossibleAfterDestroy = false;
		if(base.PressButton_Close())
		{
			ZpEventListener.Broadcast("CancelGachaPurchase", new ZpParameter());
			return true;
		}
		return false;
	}
	#endregion
}
