/*
 * Runs the store popup that holds the item gacha tab and five in-app purchase tabs. It switches
 * between the tabs on request, passes mouse drags on to the gacha animation, and carries purchases
 * through to the server or the billing plugin. Opening goes through InitializeItemGachaInappStore,
 * which picks a tab by enum value. InitializeGachaInappStoreTabMenu keeps the current and previous
 * tab and fills the chosen tab with its rows from the store data. Purchases arrive as the
 * InAppStoreBuyConfirm event: real-money items first request a transaction ID, whose result starts
 * the billing purchase and its verification, while star-priced items go straight to a buy request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ZpItemGachaInappStorePopup : ZpPopupDialogBase
{
	
	/// <summary>
	/// Static, so it is shared by every instance; Update clears it once delay_time has gone past
	/// one second.
	/// </summary>
	public static bool IsPressButton = false;
	/// <summary>
	/// Set from outside while a gacha animation is running; Update drops the reference when the
	/// drag finishes or times out, and Update does nothing with the gacha once it is null.
	/// </summary>
	public ZpItemGachaInappStore_Gachya GachaAnimation { get { return m_GachaAnimation; } set { m_GachaAnimation = value; } }
	public ZpGachaResult ResultPopup { get { return m_resultPopup; } set { m_resultPopup = value; } }

	public ZpItemGachaInappStoreTabMenu_ItemGacha m_tabMenuItemGacha;
	public ZpItemGachaInappStoreTabMenu_Element m_tabMenuElement;
	public ZpItemGachaInappStoreTabMenu_Energy m_tabMenuEnergy;
	public ZpItemGachaInappStoreTabMenu_GameMoney m_tabMenuGameMoney;
	public ZpItemGachaInappStoreTabMenu_Cash m_tabMenuCash;
	public ZpItemGachaInappStoreTabMenu_Package m_tabMenuPackage;
	
	public ZpSystemGuide_GuideBtn m_btnGuide;

	/// <summary>
	/// The integer values are the same ones each tab class stores in m_nTabMenuType and the ones
	/// passed as _nTabType; Max means no tab is open.
	/// </summary>
	public enum eStoreInappTabMenuType
	{
		ItemGacha=0,
		Element,	// 원소
		Energy,		// 에너지
		GameMoney,	// 게임머니
		Cash,		// 캐쉬
		Package,	// 패키지
		Max
	}
	private eStoreInappTabMenuType m_eCurrentTabMenuType = eStoreInappTabMenuType.Max;
	private eStoreInappTabMenuType m_ePrevTabMenuType = eStoreInappTabMenuType.Max;

	private ZpItemGachaInappStore_Gachya m_GachaAnimation;
	private ZpGachaResult m_resultPopup;

	/// <summary>
	/// Written through the setter below, and read by Close to put the task bar camera back.
	/// </summary>
	private float m_nPrevTaskBarCamDepth;
	public float SetPrevTaskBarCamDepth { set { m_nPrevTaskBarCamDepth = value; } }

	private int m_nRealPrice;	// 실제 표기 가격
	private int m_nAmount;		// 실제 표기량(기본 양 + 추가 보너스)

	/// <summary>
	/// These two belong to the popup and are separate from the fields of the same names on
	/// m_GachaAnimation, which Update uses.
	/// </summary>
	public bool m_bGachaMoveClick;
	public float m_GachaMousePosY;

	public GameObject obj_tabbutton;
	public GameObject obj_gifttab;
	public UIGrid mGrid_ItemList;
	public UILabel txt_gift;

	private bool is_gift_star;

	/// <summary>
	/// Called by PressButton_Close only when the base close succeeds.
	/// </summary>
	private Action m_callFunctionWhenHide;
	public Action SetCallFunctionWhenHide { set { m_callFunctionWhenHide = value; } }

	/// <summary>
	/// Seconds counted since IsPressButton was set.
	/// </summary>
	private float delay_time;
	
	private void Awake()
	{
		Initialize(true);

		// Each string name here matches a method of this class with the same name, such as
		// InAppStoreBuyConfirm and ReleasePrevTabMenu.
		ZpEventListener.AddListener( NETEVENT.NET_INAPP_BUY_RESULT.ToString(),			this );
		ZpEventListener.AddListener( NETEVENT.NET_INAPP_TRANSACTION_RESULT.ToString(),	this );
		ZpEventListener.AddListener( NETEVENT.NET_INAPP_GET_ITEMINFO.ToString(),		this );
		ZpEventListener.AddListener( NETEVENT.NET_INAPP_PURCHASE_RESULT.ToString(),		this );
		ZpEventListener.AddListener( "InitializeGachaInappStoreTabMenu",	this );
		ZpEventListener.AddListener( "ReleasePrevTabMenu",	this );
		ZpEventListener.AddListener( "InAppStoreBuyConfirm",	this );

		m_LabelTitle.text = ZpGlobalText.Instance.GetString( "Store_TaskTitle" );

		NGUITools.SetActive(m_btnGuide.gameObject, true);
		m_btnGuide.m_guideMenuType = ZpGlobals.s_ScriptCSVDataPool.IfSystemGuideInfo.GetSystemGuideMenuTypeInMainMenuType(ZpMainMenuScene.MENU.STORE);

		#region 스토어가 활성화된 이후 언어가 변하여 스토어가 다시 그려질때를 위한 예외처리
		ZpUIHelper.AutoUILabelResize(txt_gift, ZpGlobalText.Instance.GetString("GiftTabName"), true);
		#endregion

		// Releases Element through Package, one by one, by pointing m_ePrevTabMenuType at each of
		// them; at i == Max no case matches, and ItemGacha (0) is not in the loop.
		for(int i = 1; i <= (int)eStoreInappTabMenuType.Max; i++)
		{
			m_ePrevTabMenuType = (eStoreInappTabMenuType)i;
			ReleasePrevTabMenu();
		}
		// Both are reset to Max, so the first tab request after Awake never matches the current
		// tab and always loads.
		m_eCurrentTabMenuType = eStoreInappTabMenuType.Max;
		m_ePrevTabMenuType = m_eCurrentTabMenuType;
	}

	private void Update()
	{
		if (IsPressButton)
		{
			// The check comes before the add, so the flag clears on the first frame after the
			// total passes 1.0 second.
			if (delay_time > 1.0f)
			{
				delay_time = 0f;
				IsPressButton = false;
			}

			delay_time += Time.deltaTime;
		}

		if (m_GachaAnimation == null) return;
		if (m_GachaAnimation.OnSkip) return;

		// A press only starts a drag when none is in progress; it records the press height that
		// the checks below measure from.
		if (Input.GetMouseButtonDown(0) && !GachaAnimation.m_bGachaMoveClick)
		{
			m_GachaAnimation.SetStik(1);

			m_GachaAnimation.m_GachaMousePosY = Input.mousePosition.y;
			m_GachaAnimation.m_bGachaMoveClick = true;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			m_GachaAnimation.SetStik(1);
			m_GachaAnimation.m_bGachaMoveClick = false;
			m_GachaAnimation.m_GachaMousePosY = 0f;
		}

		if (m_GachaAnimation.m_bGachaMoveClick)
		{
			// Downward drag bands, measured from the press height. With a press at y = 500: y =
			// 450 is past 40 but not 80, so SetStik(2); y = 410 is past 80, so the drag ends and
			// the animation is dropped. Exactly y = 420 matches neither test and falls to
			// SetStik(1).
			if (m_GachaAnimation.m_GachaMousePosY - 40f > Input.mousePosition.y)
			{
				if (Input.mousePosition.y > m_GachaAnimation.m_GachaMousePosY - 80f)
				{
					m_GachaAnimation.SetStik(2);
				}
				else if (m_GachaAnimation.m_GachaMousePosY - 80f > Input.mousePosition.y)
				{
					m_GachaAnimation.m_bGachaMoveClick = false;
					m_GachaAnimation.m_GachaMousePosY = 0f;
					// After this the reference is null, and Update returns early until a new
					// animation is assigned.
					m_GachaAnimation = null;
				}
				else
				{
					m_GachaAnimation.SetStik(1);
				}
			}
			else
			{
				m_GachaAnimation.SetStik(1);
			}
		}
		else
		{
			m_GachaAnimation.SetStik(1);
			m_GachaAnimation.m_GachaMousePosY = 0f;
		}
	}

	/// <summary>
	/// Clears the popup's own drag flag and drops the animation, which stops Update from handling
	/// gacha input.
	/// </summary>
	public void TimeoutGachaState()
	{
		m_bGachaMoveClick = false;
		m_GachaAnimation = null;
	}

	public void InitializeItemGachaInappStore(eStoreInappTabMenuType _eType, bool is_gift = false)
	{
		// Tells listeners the store is being entered; Close sends the matching leave event.
		ZpEventListener.Broadcast("OnInAppEnter_WaitingRoom");

		is_gift_star = is_gift;

		// Tab buttons are shown by default, and gift mode swaps them for the gift tab at the end.
		obj_tabbutton.SetActive(true);
		obj_gifttab.SetActive(false);

		ZpSingleton<ZpInAppManager>.instance.Initialize();

		if (ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.WAITING_ROOM)
		{
			m_tabMenuItemGacha.EnableCheckBtn(false);
		}

		// The tab is built while the window is at full scale, and the scale is set back to zero
		// right after.
		m_TweenScale.transform.localScale = Vector3.one;	// GachaWinodw를 소환시키는 bug를 막기 위해 순서를 조정했음.
		ShowGachaInappStoreTab(_eType);
		m_TweenScale.transform.localScale = Vector3.zero;

		if (is_gift)
		{
			obj_tabbutton.SetActive(false);
			obj_gifttab.SetActive(true);
		}
	}

	// 아이템 뽑기 팝업 상점 특정 탭 여는 함수
	public void ShowGachaInappStoreTab(eStoreInappTabMenuType _eType)
	{
		InitializeGachaInappStoreTabMenu(true, (int)_eType);
	}
	
	// 이전 탭 메뉴 해제
	private void ReleasePrevTabMenu()
	{
		// Releases the tab recorded as previous; Max, the value after Awake and at first open,
		// matches no case and releases nothing.
		switch (m_ePrevTabMenuType)
		{
			case eStoreInappTabMenuType.ItemGacha:
				m_tabMenuItemGacha.Release();
				break;
			case eStoreInappTabMenuType.Element:
				m_tabMenuElement.Release();
				break;
			case eStoreInappTabMenuType.Energy:
				m_tabMenuEnergy.Release();
				break;
			case eStoreInappTabMenuType.GameMoney:
				m_tabMenuGameMoney.Release();
				break;
			case eStoreInappTabMenuType.Cash:
				m_tabMenuCash.Release();
				break;
			case eStoreInappTabMenuType.Package:
				m_tabMenuPackage.Release();
				break;
		}
	}

	// 아이템 뽑기 & 인앱 상점 오픈
	private void InitializeGachaInappStoreTabMenu(bool _bCheck, int _nTabType)
	{
		if (false == _bCheck) return;
		// A request for Max skips the same-tab check, so it always passes through; a request for
		// the open tab is ignored.
		if (_nTabType != (int)eStoreInappTabMenuType.Max)
		{
			if ((int)m_eCurrentTabMenuType == _nTabType) return;
		}

		// The old tab is kept as the previous one for ReleasePrevTabMenu.
		m_ePrevTabMenuType = m_eCurrentTabMenuType;
		m_eCurrentTabMenuType = (eStoreInappTabMenuType)_nTabType;
		
		SetStartPosition(m_eCurrentTabMenuType);
		
		ZpGlobals.GlobalGUI.CloseTweetBox();

		switch (m_eCurrentTabMenuType)
		{
			case eStoreInappTabMenuType.ItemGacha:
				m_tabMenuItemGacha.InitializeTabMenu();
				break;
			case eStoreInappTabMenuType.Element:
				{
					List<tagInAppStoreInfo> contentsList2 = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetArrayByCategoryType(ZpInAppStore_TYPE.ELEMENT);
					m_tabMenuElement.InitializeTabMenu<tagInAppStoreInfo>(contentsList2);
				}
				break;
			case eStoreInappTabMenuType.Energy:
				{
					List<tagInAppStoreInfo> contentsList3 = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetArrayByCategoryType(ZpInAppStore_TYPE.FLOWER);
					m_tabMenuEnergy.InitializeTabMenu<tagInAppStoreInfo>(contentsList3);
				}
				break;
			case eStoreInappTabMenuType.GameMoney:
				{
					List<tagInAppStoreInfo> contentsList4 = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetArrayByCategoryType(ZpInAppStore_TYPE.GOLD);
					m_tabMenuGameMoney.InitializeTabMenu<tagInAppStoreInfo>(contentsList4);
				}
				break;
			case eStoreInappTabMenuType.Cash:
				{
					List<tagInAppStoreInfo> contentsList5 = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetArrayByCategoryType(ZpInAppStore_TYPE.STAR);
					// When fixed cash is disabled, only the first row with this ItemID is taken
					// out before the tab is filled; the loop stops after that one removal.
					if (!ZpGlobals.PlayerM.isEnable_Cash_Fixed)
					{
						for (int i = 0; i < contentsList5.Count; i++)
						{
							if (contentsList5[i].ItemID == 65000000)
							{
								contentsList5.RemoveAt(i);
								break;
							}
						}
					}
					m_tabMenuCash.InitializeTabMenu<tagInAppStoreInfo>(contentsList5);
				}
				break;
			case eStoreInappTabMenuType.Package:
				{
					List<tagInAppStoreInfo> contentsList6 = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetArrayByCategoryType(ZpInAppStore_TYPE.PACKAGE);
					m_tabMenuPackage.InitializeTabMenu<tagInAppStoreInfo>(contentsList6);
				}
				break;
		}
	}

	/// <summary>
	/// Chooses the object the popup opens from. ItemGacha uses the lobby bottom-menu button, but
	/// only when the lobby has no channel or game-mode selection open. Energy, GameMoney and Cash
	/// use the matching task bar counter when it is active. Element, Package and every failed check
	/// leave obj null.
	/// </summary>
	public void SetStartPosition( eStoreInappTabMenuType _type )
	{
		GameObject obj = null;
		switch( _type )
		{
		case eStoreInappTabMenuType.ItemGacha:
			{
				if ( ZpGlobals.SceneM.MainMenuScene != null )
				{
					if ( ZpGlobals.SceneM.MainMenuScene.IsInLobby() )
					{
						if ( ZpGlobals.SceneM.MainMenuScene.ChannelSelect == null && ZpGlobals.SceneM.MainMenuScene.GameModeSelect == null )
						{
							if ( ZpGlobals.SceneM.MainMenuScene.Lobby != null )
							{
								obj = ZpGlobals.SceneM.MainMenuScene.Lobby.m_bottomMenu.m_objItemGachaBtn;
							}
						}
					}
				}
			}
			break;
		case eStoreInappTabMenuType.Energy:
			{
				if( ZpTaskBar.TaskBar().Energy != null && ZpTaskBar.TaskBar().Energy.activeInHierarchy )
				{
					obj = ZpTaskBar.TaskBar().Energy;
				}
			}
			break;
		case eStoreInappTabMenuType.GameMoney:
			{
				if( ZpTaskBar.TaskBar().Silver != null && ZpTaskBar.TaskBar().Silver.activeInHierarchy )
				{
					obj = ZpTaskBar.TaskBar().Silver;
				}
			}
			break;
		case eStoreInappTabMenuType.Cash:
			{
				if( ZpTaskBar.TaskBar().Gold != null && ZpTaskBar.TaskBar().Gold.activeInHierarchy )
				{
					obj = ZpTaskBar.TaskBar().Gold;
				}			
			}
			break;
		}
		
		SetStartCenterPosition( GetStartPositionFromSelectedObj( obj ) );
	}

	protected override void Close()
	{
		ZpEventListener.Broadcast("OnInAppLeave_WaitingRoom");

		// Raises the task bar camera back to the saved depth but never lowers it. With a saved
		// depth of 10, a depth of 5 becomes 10 and a depth of 12 stays 12.
		if (ZpTaskBar.TaskBar().task_bar_camera_.depth <= m_nPrevTaskBarCamDepth)
		{
			ZpTaskBar.TaskBar().task_bar_camera_.depth = m_nPrevTaskBarCamDepth;
		}
		ZpTaskBar.TaskBar().SetButtonEnable(true);

		base.Close();
	}

	private void InAppStoreBuyConfirm(ZpParameter parm)
	{
		// A disabled popup ignores the broadcast.
		if (enabled == false) return;

		tagInAppStoreInfo info = (tagInAppStoreInfo)parm[0];
		int nSN = info.SN;
		int nItemID = info.ItemID;
		int nChargeType = info.ChargeType;

		// Kept in fields because NET_INAPP_TRANSACTION_RESULT needs them when the server answers
		// later. For example, RealCount 100 with BonusCount 20 gives an amount of 120.
		m_nRealPrice = info.RealPriceWon;
		m_nAmount = info.RealCount + info.BonusCount;

		ZpLog.Normal(ZpLog.E_Category.None, nSN);
		ZpLog.Normal(ZpLog.E_Category.None, nChargeType);

		// A positive won price means a real-money purchase, which first needs a transaction ID
		// from the server. Any other price is a star-priced item, which is bought directly.
		if (m_nRealPrice > 0)
		{
			if (ZpGlobals.UsingNetwork)
			{
				ZpGlobals.Network.SendTCP_InApp_TransactionID(nSN, (byte)ZpGlobals.PlayerM.Device.m_BillingStore, string.Empty);
			}
			else
			{
				// Offline no store takes the payment: the purchase ends unpaid, as a failed transaction.
				NET_INAPP_TRANSACTION_RESULT(false, nSN, string.Empty, string.Empty);
			}
		}
		else if (ZpGlobals.UsingNetwork)
		{
			ZpGlobals.Network.SendTCP_InApp_BuyItem(nSN, nItemID);
		}
		else
		{
			// Offline star purchases are applied to the local balances here. ChargeType 1 adds
			// energy and ChargeType 2 adds gold, each adding RealCount only.
			if (info.ChargeType == 1)
			{
				ZpGlobals.PlayerM.CashStar -= info.StarPrice;
				ZpGlobals.PlayerM.Energy += info.RealCount;
			}
			else if (info.ChargeType == 2)
			{
				ZpGlobals.PlayerM.CashStar -= info.StarPrice;
				ZpGlobals.PlayerM.GameMoneyGold += info.RealCount;
			}
			NET_INAPP_BUY_RESULT(true);
		}
	}
	
	/// <summary>
	/// Reports the result of a direct, star-priced buy with a message box.
	/// </summary>
	public void NET_INAPP_BUY_RESULT(bool bSuccess)
	{
		if (enabled == false) return;
		if(!bSuccess)
		{
			ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("InApp_Fail_Message"), ZpGlobalText.Instance.GetString("InApp_Fail_Title"), string.Empty);
		}
		else
		{
			ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("BuyItem_Success_Message"),ZpGlobalText.Instance.GetString("Store_Buy_Complete_Title"), string.Empty);
		}		
	}
	
	public void NET_INAPP_TRANSACTION_RESULT(bool bSuccess, int sailId, string transactionId, string applicationId)
	{
		// The waiting circle is stopped before the enabled check, so it closes even when the popup
		// is disabled.
		ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_PacketCSRqInAppPurchaseTransactionID, false);
		if (enabled == false) return;
		
		if(!bSuccess)
		{
			ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("InApp_Fail_Message"), ZpGlobalText.Instance.GetString("InApp_Fail_Title"), string.Empty);
			return;
		}
		
		tagInAppStoreInfo data = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetAppStoreInfoBySN(sailId);
		// The callbacks are installed before Purchase is called below, so the plugin's answer
		// reaches this handler.
		ZpSingleton<IAPManager>.instance._PurchaseResult = 
			delegate(string result)
			{
				if(result == "FALSE")
				{
					ZpSingleton<ZpInAppManager>.instance.Remove(transactionId);
					ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("InApp_Fail_Message"), ZpGlobalText.Instance.GetString("InApp_Fail_Title"), string.Empty);
					return;
				}
				// The single result is wrapped in brackets so that MakeBillingPurchaseList
				// receives it as a list; the parsed entries are then sent to the server for
				// verification.
				result = "[" + result + "]";
				AldaRo.BillingPurchaseData[] arListBillingPurchaseData = ZpSingleton<ZpInAppManager>.instance.MakeBillingPurchaseList(result);
				ZpGlobals.Network.SendTCP_InApp_Verify(AldaRo.BuyType.NORMAL, (byte)ZpGlobals.PlayerM.Device.m_BillingStore, string.Empty, applicationId, arListBillingPurchaseData);
				return;
			};
		ZpSingleton<IAPManager>.instance._ConsumeResult = 
			delegate(string result)
			{
				return;
			};
		// Records the pending receipt step, using the price and amount saved by
		// InAppStoreBuyConfirm.
		ZpSingleton<ZpInAppManager>.instance.Set(
			INAPPSTEP.RECEIPT, INAPPTYPE.SHOP_TYPE, sailId, 
				m_nRealPrice, m_nAmount, transactionId, 0);
									
		ZpSingleton<IAPManager>.instance.Purchase(transactionId, data.ProductId, m_nRealPrice.ToString());
	}
		
	public override bool PressButton_Close()
	{
		// Runs whether or not the close goes through.
		ZpGlobals.PlayerM.CashGuideInit();
		
		if( base.PressButton_Close() == true )
		{
			if( m_callFunctionWhenHide != null )
			{
				m_callFunctionWhenHide();
			}
					
			// Runs only after a successful close: the hide callback is called, the gacha state is
			// released, and the tweet box is closed.
			m_tabMenuItemGacha.ReleaseGachaState();			
			ZpGlobals.GlobalGUI.CloseTweetBox();
			return true;
		}
		
		return false;
	}
	
	#region 튜토리얼용 코드
	public void SetTutorialMode(eGachaTypeInfo _eGachaType)
	{		
		// UIDialogBase에 있는 MonoBehaviour 함수가 UIDrag~보다 먼저 호출돼서 Chilren에서 SetTutorialMode로 호출하면 혼자 호출되고 하위 UI 씬 패널이 이벤트를 가져가버림. 때문에 강제로 튜토리얼 컨트롤러를 꺼주고 직접 개체에 코드를 작성해서 이벤트 가로채기
		UIDragPanelContents[] tempDragPanelContents = GetComponentsInChildren<UIDragPanelContents>();
		if(tempDragPanelContents != null)
		{
			for(int i = 0; i < tempDragPanelContents.Length; i++)
			{
				tempDragPanelContents[i].enabled = false;
			}
		}
		
		// Listeners receive the gacha type once the drag panels have been disabled.
		ZpEventListener.Broadcast("SetInfoForTutorial", _eGachaType);
	}
	
	#endregion
}
