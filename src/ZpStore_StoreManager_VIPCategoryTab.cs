/*
 * Runs the VIP store tab: it fills the tab's item grid, counts down to the next refresh and sends
 * refresh requests, through a paid confirmation while the countdown runs and a direct request once
 * it ends. InitializeVipShop activates the tab, hands the sale list to the store manager and
 * restarts the countdown coroutine. That coroutine switches the refresh button between its timer
 * view and its icon and text view through SetVIPRefreshEnable. Event handlers are registered in
 * OnEnable and removed in OnDisable, so they are registered only while the tab is enabled. Several
 * of them end by requesting fresh VIP shop info from the server.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using static ZpGlobalGUI;
using AldaRo;



public class ZpStore_StoreManager_VIPCategoryTab : MonoBehaviour
{
	// 스토어 매니져
	public ZpStore_StoreManager StoreManager ;

	// 수동 리프레쉬 버튼
	public ZpUIButton m_BtnVIPRefresh ;

	// 수동 버튼 아이콘
	public UISprite m_SpriteRefreshIcon ;

	// 수동 버튼 텍스트
	public UILabel m_LabelVIPRefresh ;

	// 수동 가능 부분 시간
	public UILabel m_LabelVIPRefreshTime ;

	/// <summary>
	/// Open paid-refresh confirmation, cleared by ReleaseRefreshPayPopup and closed by
	/// SetVIPRefreshEnable(true) when the countdown ends.
	/// </summary>
	private ZpPopupDialogBase m_RefreshPayPopup ;

	void Awake()
	{
		m_LabelVIPRefresh.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_Use_Refresh") ;
	}

	void OnEnable()
	{
		ZpEventListener.AddListener( "ReleaseRefreshPayPopup" , this ) ;
		ZpEventListener.AddListener( "SendPayVIPItemRefresh" , this ) ;
		ZpEventListener.AddListener( "RefreshVIPStore", this );
		ZpEventListener.AddListener( NETEVENT.NET_TUNING_PAINTSHOP_BUY_RESULT.ToString() , this  ) ; // 페인트샵 구매완료
		ZpEventListener.AddListener( NETEVENT.NET_VIP_GRADE_CHANGE_NOTICE.ToString(), this );
	}

	void OnDisable()
	{
		ZpEventListener.RemoveListener( this ) ;
	}

	public void Show( bool isShow )
	{
		// Only hiding is done here; InitializeVipShop is what makes the tab active.
		if( isShow == false ) NGUITools.SetActive( gameObject, isShow) ;
	}

	public void InitializeVipShop( long _lRefreshTime , VIPSaleItem[] _arraySaleList )
	{
		if( NGUITools.GetActive( gameObject ) == false ) NGUITools.SetActive( gameObject , true ) ;

		StoreManager.RefreshGrid_VIPItem( _arraySaleList ) ;

		if( m_BtnVIPRefresh )
		{
			NGUITools.SetActiveSelf( m_BtnVIPRefresh.gameObject , true ) ;
			// Stopping by name before restarting keeps a single countdown running; a string-named
			// StopCoroutine only stops coroutines started by name, which is why StartCoroutine
			// uses the string form too.
			StopCoroutine( "CoroutineVIPRefreshTime" ) ;
			StartCoroutine( "CoroutineVIPRefreshTime" , _lRefreshTime ) ;
		}
	}

	private void RefreshVIPStore()
	{
		if (ZpGlobals.UsingNetwork)
		{
			ZpGlobals.Network.SendTCP_VIPShopInfo();
		}
	}
	

	IEnumerator CoroutineVIPRefreshTime( long _lRefreshTime )
	{
		SetVIPRefreshEnable( false ) ;
		
		if( m_LabelVIPRefreshTime != null )
		{
			// _lRefreshTime is read as DateTime ticks, and the remaining time is measured against
			// ZpRealTime.NowRealTime().
			System.DateTime refreshTime = new System.DateTime(_lRefreshTime) ;
			System.TimeSpan remainTime = new System.TimeSpan();
			while(true)
			{
				remainTime = refreshTime.Subtract(ZpRealTime.NowRealTime());
				// A remaining time of zero or less ends the loop and switches the button to its
				// refresh-ready view.
				if (remainTime.Ticks <= 0) break;
				
				// Only the Hours component is shown, so whole days drop out: 1 day 2 h 3 min 4 s
				// left displays as 02:03:04.
				m_LabelVIPRefreshTime.text = string.Format("{0:00}:{1:00}:{2:00}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
				
				yield return new WaitForSeconds(1.0f) ;
			}
			
			SetVIPRefreshEnable(true);
		}
	}

	private void SetVIPRefreshEnable( bool _bEnable )
	{
		// The countdown label and the icon and text pair are always shown opposite each other, and
		// PressButton_RefreshVIPItem reads the label's visibility as the refresh state.
		NGUITools.SetActiveSelf( m_LabelVIPRefreshTime.gameObject , !_bEnable ) ;
		NGUITools.SetActiveSelf( m_SpriteRefreshIcon.gameObject , _bEnable ) ;
		NGUITools.SetActiveSelf( m_LabelVIPRefresh.gameObject , _bEnable ) ;

		// 수동 가능 시간이면 현재 창이 있으면 닫음
		if( _bEnable && m_RefreshPayPopup != null ) m_RefreshPayPopup.PressButton_Close() ;
	}

	private void ReleaseRefreshPayPopup()
	{
		m_RefreshPayPopup = null ;
	}

	private void SendPayVIPItemRefresh()
	{
		if (ZpGlobals.UsingNetwork)
		{
			ZpGlobals.Network.SendTCP_VIPShopItemRefresh(true);
		}
	}

	private void NET_TUNING_PAINTSHOP_BUY_RESULT( long _lBodyItemUID, int _nPaintItemID )
	{
		// 차량 원래 데이터로 돌린 다음에 장착하고.. 해야지
		KMUserItem item ;
		ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory( _lBodyItemUID , out item ) ;
		// An unknown body UID ends the handler with no dialog and no store refresh.
		if( item == null ) return ;
		// Attach the bought paint to the body before equipping the original vehicle.
		item.attachItemID = _nPaintItemID ;
		ZpInventory.Instance.EquipOriginalVehicle(item);
		ZpGlobals.s_ScriptInventoryM.UpdateCurrentItemValueByOriginalItemValue() ;
		ZpGlobals.GlobalGUI.CreateDialogWithSlot( ZpGlobalGUIDelegateManager.hGUIDelegate.None, MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("Tuning_PaintShop_BuyComplete_Title"), _nPaintItemID
			, ZpGlobalText.Instance.GetString("Tuning_PaintShop_BuyComplete") ) ;

		// After equipping, item icon grids are told to refresh and VIP shop info is requested
		// again.
		ZpEventListener.Broadcast("OnRefreshGridItemsHaveIcon");
		RefreshVIPStore();
	}

	private void NET_VIP_GRADE_CHANGE_NOTICE()
	{
		// A grade change triggers a request only while the tab is active and the network is in
		// use.
		if(NGUITools.GetActive(gameObject) && ZpGlobals.UsingNetwork)
		{
			ZpGlobals.Network.SendTCP_VIPShopInfo();
		}
	}
	
	private void PressButton_RefreshVIPItem()
	{
		// A visible countdown label means the refresh is not yet ready, so this branch asks for a
		// paid refresh; the else branch sends the request with false.
		if( NGUITools.GetActive( m_LabelVIPRefreshTime.gameObject ) )
		{
			// 클릭하고 얼마있다 풀리므로 먼저 닫아버림
			int nValue = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("Vip_Refresh_Gold") ;
			// The cost comes from the Vip_Refresh_Gold constant; when CheckEnoughCash fails, no
			// dialog is created and nothing is sent.
			if( ZpItemUtil.CheckEnoughCash( nValue , true ) )
			{
				ZpPopupDialogBase.m_bForceStartClickPos = true ;
				// The dialog callbacks are the SendPayVIPItemRefresh and ReleaseRefreshPayPopup
				// names registered in OnEnable; the first sends the refresh with true and the
				// second drops the stored popup reference.
				m_RefreshPayPopup = ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBoxYesOrNo , "SendPayVIPItemRefresh" , "ReleaseRefreshPayPopup" ,
				                                    string.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_Refresh_use_Popup_Description"), nValue),
				                                    ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_Refresh_use_Popup_Title") , null ).GetComponent<ZpPopupDialogBase>() ;
			}
		}
		else
		{
			// 서버에 자동 위임
			if( ZpGlobals.UsingNetwork ) ZpGlobals.Network.SendTCP_VIPShopItemRefresh( false ) ;
		}
	}
}
