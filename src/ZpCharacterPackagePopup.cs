/*
 * Shows a time-limited character package offer and runs its purchase. Init takes a product ID,
 * loads the sale window, starts the ChangeTime countdown and fills the main character and two
 * sub-item slots from the package rows. The buy button is replaced by an ended view when the
 * purchase limit is reached, the sale ends, or the owned character is at max mastery. A purchase
 * runs Press_BuyBtn, then ComfirmBuy, then InAppStoreBuyConfirm. For a real-money price,
 * NET_INAPP_TRANSACTION_RESULT then starts the store purchase and sends its receipt for
 * verification, using the price and amount stored in the earlier step. A successful consume raises
 * the buy count and re-runs Init.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


//-------------------------------
public class ZpCharacterPackagePopup : ZpPopupDialogBase
{
	//-------------------------------
	public ZpCharacterPackageSkillPop		PopMene;

	public Animator							star_bling;
	public UILabel							str_SubTitle;
	public UILabel							str_LimitDay;
	public UILabel							str_LimitText;
	public UILabel							str_timeday;
	//------
	public UILabel[]						str_time_hour;
	public UILabel[]						str_time_min;
	public UILabel[]						str_time_sec;

	public GameObject						go_BuyBtn;
	public GameObject						go_EndSell;
	public UISprite							spr_pay;
	public UILabel							str_buyPay;
	public UILabel							str_buyEnd;

	public UILabel							lbl_CharacterName;
	public UILabel							lbl_CharacterSkillName;
	public UITexture						tex_CharacterSkillIcon;
	public UITexture						tex_CharacterImg;

	/// <summary>
	/// Slot 0 receives package rows whose i_LMainProduct is 2, and slot 1 receives rows whose value
	/// is 3, so two elements are needed.
	/// </summary>
	public ZpCharacterPackageSubItem[]		SubItemInfo;
	//-------
	private string							m_ProductID		= string.Empty;
	/// <summary>
	/// Date_EndDay drives the countdown, and both dates fill the period label.
	/// </summary>
	private tagCharacterEventSetTimerInfo	m_PackageTimeInfo;
	/// <summary>
	/// This is the store row found through the first package row's ID. It rides through the confirm
	/// dialog as parameter 0 and comes back to InAppStoreBuyConfirm.
	/// </summary>
	private tagInAppStoreInfo				InAppShopInfo;

	//------------------------	구매하기 용
	[HideInInspector]
	public ZpInAppStore_TYPE				m_Category; // 결재분류(star or 현금)
	/// <summary>
	/// These three are filled in InAppStoreBuyConfirm. m_RealPrice and m_Amount are read later by
	/// NET_INAPP_TRANSACTION_RESULT, so that step must run first.
	/// </summary>
	private int								m_StarPrice; // 별
	private int								m_RealPrice; // 캐쉬원화
	private int								m_Amount;
	
	//-------------------------------
	void Awake()
	{
		Initialize(true);
		
		// Each name except TaskBar_RefreshUI matches a handler method of this class. ComfirmBuy
		// and InAppStoreBuyConfirm are also the callback names given to the dialogs below.
		ZpEventListener.AddListener(NETEVENT.NET_INAPP_TRANSACTION_RESULT.ToString(),	this);
		ZpEventListener.AddListener("InAppConsumeResult",								this);
		ZpEventListener.AddListener("InAppVerifyResult",								this);
		ZpEventListener.AddListener("InAppVerifyFSResult",								this);
		ZpEventListener.AddListener("InAppStoreBuyConfirm",								this);
		ZpEventListener.AddListener("TaskBar_RefreshUI",								this);
		ZpEventListener.AddListener("ComfirmBuy",										this);

		// 구매하기 -----> 구매물품
		ZpEventListener.AddListener(NETEVENT.NET_INAPP_TRANSACTION_RESULT.ToString(), this);
	} //Awake()
	
	
	
	//-------------------------------
	void Start()
	{
		// The title text set here is reused as the product name in the ComfirmBuy price message.
		m_LabelTitle.text	= ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterPackageTitle");
		str_SubTitle.text	= ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterPackageSubTitle");
		str_LimitText.text	= ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterPackageWarring");
	} //Start()
	
	
	
	//-------------------------------
	void Update()
	{
		
	} //Update()
	
	
	
	//-------------------------------
	public void Init( string _ProductID )
	{
        // The flag and the buy state are reset because Init is re-run after each consumed
        // purchase. The later checks may switch back to the ended view.
        isGetCharacter = false;

		go_BuyBtn.SetActive( true );
		go_EndSell.SetActive( false );

		m_ProductID = _ProductID;
		
		m_PackageTimeInfo = ZpGlobals.s_ScriptCSVDataPool.ICSVCharacterEventSetTimerInfo.GetCharacterEventSetTimerInfo( m_ProductID );
		// The four placeholders of the "CharacterPackageDay" format take start month, start day,
		// end month and end day, for example 3, 1, 3 and 15.
		str_LimitDay.text = String.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterPackageDay"), 
		                                  m_PackageTimeInfo.Date_StartDay.Month,
		                                  m_PackageTimeInfo.Date_StartDay.Day,
		                                  m_PackageTimeInfo.Date_EndDay.Month,
		                                  m_PackageTimeInfo.Date_EndDay.Day );
		
		// The coroutine is started by name so that PressButtonClose can stop it with the same
		// string.
		StartCoroutine( "ChangeTime" );
		
		SetInitSellItem();
	} //Init()


	//-------------------------------
	void SetInitSellItem()
	{
		// Row 0 supplies both the store lookup ID and the purchase limit, so the list must hold at
		// least one row.
		List< tagCharacterPackageInfo > sList = ZpGlobals.s_ScriptCSVDataPool.ICharacterPackageInfo.GetValueList( m_ProductID );
		int ChangeID = sList[ 0 ].ID;
		InAppShopInfo = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetAppStoreInfoBySN( ChangeID );

		// 가격 셋팅하기
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
		{
			// iPhone and the macOS editor show the dollar price. Every other platform shows the
			// won price with comma grouping.
			spr_pay.spriteName = "icon_store_Dollar2";
			str_buyPay.text		= InAppShopInfo.RealPriceDollar.ToString();
		}
		else
		{
			spr_pay.spriteName = "icon_store_paper2";
			str_buyPay.text		= ZpUIHelper.GetValueToCommaNumber( InAppShopInfo.RealPriceWon );
		}
		
		for( int i = 0 ; i < sList.Count ; ++i )
		{
			// i_LMainProduct picks the slot: 1 is the main character, 2 is the first sub slot and
			// 3 is the second. Any other value is ignored.
			switch( sList[ i ].i_LMainProduct )
			{
            case 1:// 미녀
                SetMainCharacterInfo(sList[i]);
                break;
			case 2: //부 상품
				SubItemInfo[ 0 ].InitInfo( sList[ i ] );
				break;
			case 3: //부 상품
				SubItemInfo[ 1 ].InitInfo( sList[ i ] );
				break;
			}
        }
        string temp = string.Format("@@@@@@@@@@ ItemList[0].i_LpurchaseLimite : {0} == ZpGlobals.PlayerM.CharacterPackgeBuyCount : {1}", sList[0].i_LpurchaseLimite, ZpGlobals.PlayerM.CharacterPackgeBuyCount);
        Debug.Log(temp);
        // The limit check runs after the slots are filled, so the contents stay visible. For
        // example, a limit of 1 with a buy count of 1 broadcasts the event and shows the ended
        // view.
        if (sList[0].i_LpurchaseLimite <= ZpGlobals.PlayerM.CharacterPackgeBuyCount)
        {
            ZpEventListener.Broadcast("CharacterPackageSellCountEnd");
            EndSellPackage();
            return;
        }
	}

    /// <summary>
    /// Follows reward ID to the first reward entry's target, then to the items row, then to
    /// m_nTargetItemId. That item supplies the name, the first affect ID and the affect type, which
    /// give the skill name, icon, popup text and the ownership check.
    /// </summary>
    void SetMainCharacterInfo( tagCharacterPackageInfo _info)
    {
        List<tagRewardInfo> asList = null;
        ZpGlobals.s_ScriptCSVDataPool.IfReward.TryGetValue(_info.i_LRewardID01, out asList);

        tagItemsInfo item;
        ZpGlobals.s_ScriptCSVDataPool.IfItems.TryGetValue(asList[0].m_nTargetID, out item);

        lbl_CharacterName.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(item.m_nTargetItemId, KEY_ITEMDB.s_Name);

        // This affect ID is passed to SetSkillInfo as its propertyID.
        int nEquipAffectID = (int)ZpItemDB.Instance.GetItemDB(item.m_nTargetItemId, KEY_ITEMDB.i_AffectID1.ToString());
        int nAffectType = (int)ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectTypeFromAffectID(nEquipAffectID);
        lbl_CharacterSkillName.text = ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.GetSkillNameForAffectType(nAffectType);
        SetTexture(ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.GetBigIconNameForAffectType(nAffectType), ref tex_CharacterSkillIcon);
        SetItemIllust(item.m_nTargetItemId);

        SetSkillInfo(nAffectType, nEquipAffectID);

        AvatartListCheck(item.m_nTargetItemId);
    }

    /// <summary>
    /// This is true when the player's DISNEY-class MyRoom avatar inventory holds the package's main
    /// character. Press_BuyBtn uses it to add an extra yes/no confirmation.
    /// </summary>
    bool isGetCharacter = false;
    void AvatartListCheck(int _ItemId)
    {
        isGetCharacter = false;
        List<AldaRo.KMUserItem> ItemList = ZpGlobals.s_ScriptInventoryM.GetAvatarItemInventory_MyRoom(BMAvatarClass.DISNEY);

        for (int i = 0; i < ItemList.Count; ++i)
        {
            if (ItemList[i].itemId == _ItemId)
            {
                isGetCharacter = true;

                int MasteryLevelMax = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillExpInfo.GetMaxLevel();
                // Only the first property entry's mastery is compared with the table maximum. At
                // the maximum the buy button gives way to the "CharacterPackageWarring_3" text;
                // below it, buying stays allowed.
                int NowMasteryLevel = ItemList[i].PropertyInfoArray[0].MasteryLevel;

                if (NowMasteryLevel == MasteryLevelMax)
                {
                    go_BuyBtn.SetActive(false);
                    go_EndSell.SetActive(true);
                    str_buyEnd.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterPackageWarring_3"); // 구매불가
                }

                // The search stops at the first matching item ID.
                break;
            }
        }
    }

    void SetSkillInfo(int nAffectType, int propertyID)
    {
        //정보 구성
        ExpertSkillInfo _skillInfo;
        tagAffect pTable;
        // The affect row supplies the notify value and the AffectType key. sAffectInfo is set only
        // when that key has an affect info entry.
        ZpGlobals.s_ScriptCSVDataPool.IfAffect.TryGetAffect(propertyID, out pTable);
        _skillInfo = new ExpertSkillInfo();
        _skillInfo.type = nAffectType;
        _skillInfo.notify = pTable.Notify;
        _skillInfo.isLock = false;
        _skillInfo.isSet = false;

        tagSkillInfo sInfo = new tagSkillInfo();
        sInfo.SetCharacterSkill(propertyID, /*maxmess*/1);

        tagAffectInfo outValue1;
        if (ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.TryGetValue(pTable.AffectType, out outValue1))
        {
            _skillInfo.sAffectInfo = outValue1;
        }


        // The popup is filled once here and kept hidden until PressButton_IconTouch shows it.
        PopMene.Init(_skillInfo);
        PopMene.gameObject.SetActive(false);
    }

    private void SetItemIllust(int itemID)
    {
        ItemType type = ZpItemUtil.GetItemType(itemID);
        string strPath = "Icon/" + "CostumeBody/";
        string strPath2 = "Icon/" + "AvatarImage/";

        string iconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.s_Icon.ToString());
        strPath += iconName;

        // The costume body folder is tried first, then the AvatarImage folder with the same icon
        // name. If both loads fail, the image gets a null texture.
        Texture2D tex_iconAvatar = ZpGlobals.AssetM.LoadIconTexture(strPath);

        if (tex_iconAvatar == null)
        {
            strPath2 += iconName;
            tex_iconAvatar = ZpGlobals.AssetM.LoadIconTexture(strPath2);
        }
        tex_CharacterImg.mainTexture = (Texture)tex_iconAvatar;
    }

    void SetTexture(string _strIcon, ref UITexture texture)
    {
        string strPath = "Icon/ExpertSkill/";
        strPath += _strIcon;
        Texture2D tex = ZpGlobals.AssetM.LoadIconTexture(strPath);
        // A failed load leaves the current texture unchanged.
        if (tex)
        {
            texture.mainTexture = tex;
        }
    }

    //-------------------------------
    void PressButton_IconTouch()
    {
        PopMene.gameObject.SetActive(true);
        // The skill icon is dimmed to alpha 0.1 while the popup is open. PressButton_ClossSkill
        // restores alpha 1.
        tex_CharacterSkillIcon.color = new Color(1, 1, 1, 0.1f);
    }

    //-------------------------------
    void PressButton_ClossSkill()
    {
        PopMene.gameObject.SetActive(false);
        tex_CharacterSkillIcon.color = new Color(1, 1, 1, 1);
    }
    //-------------------------------
    void PressButtonClose()
    {
		// The countdown is stopped so it no longer writes to the labels after the dialog closes.
		StopCoroutine( "ChangeTime" );
		PressButton_Close();
	} //PressButtonClose()
	
	
	
	//-------------------------------
	IEnumerator ChangeTime( )
	{
		// This exits when Init has not set a product.
		if( m_ProductID.Length <= 0 )
		{
			yield break;
		}
		
		while( true )
		{
			// Once the end time is reached, the coroutine broadcasts the event, shows the ended
			// view and leaves the loop.
			if( m_PackageTimeInfo.Date_EndDay.Ticks <= ZpRealTime.NowRealTime().Ticks )
			{
				ZpEventListener.Broadcast("CharacterPackageSellEnd");
				EndSellPackage( );
				break;
			}

			long tick = m_PackageTimeInfo.Date_EndDay.Ticks - ZpRealTime.NowRealTime().Ticks;
			// The remaining ticks become a DateTime so Hour, Minute and Second give the sub-day
			// parts. For example, 2 days and 5:07:09 left gives Hour 5, Minute 7 and Second 9.
			System.DateTime LimitTime = new System.DateTime( tick );
			
			SetTimeText( LimitTime );
			
			// The display refreshes twice a second.
			yield return new WaitForSeconds( 0.5f );
		}
		
		yield break;
	}
	
	
	
	//-------------------------------
	void EndSellPackage( )
	{
		// The ended view is shared by the purchase-limit path and the sale-end path. It shows the
		// "EVENT_ALL_END" text, zero days and all-zero digits.
		str_buyEnd.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("EVENT_ALL_END");//"판매기간이 아님."

		go_BuyBtn.SetActive( false );
		go_EndSell.SetActive( true );
		
		str_timeday.text = String.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterPackageTime"), 0 );
		str_time_hour[ 0 ].text = "0";
		str_time_hour[ 1 ].text = "0";
		str_time_min[ 0 ].text = "0";
		str_time_min[ 1 ].text = "0";
		str_time_sec[ 0 ].text = "0";
		str_time_sec[ 1 ].text = "0";
	} //EndSellPackage()
	
	
	
	//-------------------------------
	void SetTimeText( System.DateTime LimitTime )
	{
		// Days come from a TimeSpan of the same ticks. Each two-digit field is split into tens and
		// ones, so Minute 47 gives "4" and "7", and Hour 5 gives "0" and "5".
		str_timeday.text = String.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterPackageTime"), TimeSpan.FromTicks( LimitTime.Ticks ).Days );
		str_time_hour[ 0 ].text = ( LimitTime.Hour / 10 ).ToString();
		str_time_hour[ 1 ].text = ( LimitTime.Hour % 10 ).ToString();
		str_time_min[ 0 ].text = ( LimitTime.Minute / 10 ).ToString();
		str_time_min[ 1 ].text = ( LimitTime.Minute % 10 ).ToString();
		str_time_sec[ 0 ].text = ( LimitTime.Second / 10 ).ToString();
		str_time_sec[ 1 ].text = ( LimitTime.Second % 10 ).ToString();
	} //SetTimeText()
	

	//구매하기------------------

	/// <summary>
	/// 버튼 프레스
	/// </summary>
	void Press_BuyBtn()
	{
        // An owned character first gets a yes/no dialog whose callback name is "ComfirmBuy".
        // Otherwise the price confirmation opens directly.
        if (isGetCharacter)
        {
            Debug.Log("@@@@@@@@@@ Press_BuyBtn");
            // 구매확인창
            ZpPopupDialogBase.m_bForceStartClickPos = true;
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo
                                             , "ComfirmBuy"
                                             , null
                                             , ZpGlobalText.Instance.GetString("CharacterPackageWarring_2")
                                             , ZpGlobalText.Instance.GetString("CharacterPackageTitle")
                                             );

        }
        else
        {
            ComfirmBuy();
        }
	}

    void ComfirmBuy()
    {
        Debug.Log("@@@@@@@@@@ ComfirmBuy() ");
        string sBuyConfirmMessage = ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message");
        // 전체가격 확인
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            // The two format strings take their arguments in different orders. iOS gets title,
            // "Dollar" and price; other platforms get title, price and "Won".
            sBuyConfirmMessage = string.Format(ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_IOS")
                                                       , m_LabelTitle.text
                                                       , ZpGlobalText.Instance.GetString("Dollar")
                                                       , str_buyPay.text
                                                       );
        }
        else
        {
            sBuyConfirmMessage = String.Format(ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_Android")
                                                       , m_LabelTitle.text
                                                       , str_buyPay.text
                                                       , ZpGlobalText.Instance.GetString("Won")
                                                       );
        }
        // 구매 확인창 호출
        Debug.Log("@@@@@@@@@@ ComfirmBuy() call messagebox ");
        // The "InAppStoreBuyConfirm" callback receives InAppShopInfo as parameter 0.
        ZpGlobals.GlobalGUI.CreateDialogByStore(ZpGlobalGUI.DialogType.MessageBoxStore
                                                , "InAppStoreBuyConfirm"
                                                , null
                                                , sBuyConfirmMessage
                                                , ZpGlobalText.Instance.GetString("InApp_BuyWithdrawn_Message")
                                                , ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Title")
                                                , new ZpParameter(new object[] {   InAppShopInfo }));
        Debug.Log("@@@@@@@@@@ ComfirmBuy() end ");
    }

    void InAppStoreBuyConfirm(ZpParameter parm)
    {
        Debug.Log("@@@@@@@@@@ InAppStoreBuyConfirm() start ");
        tagInAppStoreInfo sShopInfo = (tagInAppStoreInfo)parm[0];
        int sn = sShopInfo.SN;
        int itemId = sShopInfo.ItemID;
        int chargeType = sShopInfo.ChargeType;

        m_Category = sShopInfo.Category;
        m_RealPrice = sShopInfo.RealPriceWon;
        m_StarPrice = sShopInfo.StarPrice;

        // The amount sent with the receipt is the real count plus the bonus count.
        m_Amount = sShopInfo.RealCount + sShopInfo.BonusCount;

        ZpLog.Normal(ZpLog.E_Category.None, sn);
        ZpLog.Normal(ZpLog.E_Category.None, chargeType);

        Debug.Log("@@@@@@@@@@ InAppStoreBuyConfirm() SN : " + sn.ToString());
        // A won price above zero takes the real-money path. There a transaction ID is requested,
        // and the answer arrives through NET_INAPP_TRANSACTION_RESULT. Otherwise the item is
        // bought with stars.
        if (m_RealPrice > 0)
        {
            if (ZpGlobals.UsingNetwork)
            {
                ZpGlobals.Network.SendTCP_InApp_TransactionID(sn, (byte)ZpGlobals.PlayerM.Device.m_BillingStore, string.Empty);
            }
            else
            {
                // Offline no store takes the payment: the purchase ends unpaid, as a failed transaction.
                NET_INAPP_TRANSACTION_RESULT(false, sn, string.Empty, string.Empty);
            }
        }
        else
        {
            if (ZpGlobals.UsingNetwork)
            {
                ZpGlobals.Network.SendTCP_InApp_BuyItem(sn, itemId);
                // 구매 결과는 패킷을 받으면 처리 한다.
            }
            else
            {
                // Offline, a star purchase is applied locally by deducting StarPrice. Charge type
                // 1 adds energy and type 2 adds gold; any other type changes nothing.
                if (sShopInfo.ChargeType == 1)
                {
                    ZpGlobals.PlayerM.CashStar -= sShopInfo.StarPrice;
                    ZpGlobals.PlayerM.Energy += sShopInfo.RealCount;
                }
                else if (sShopInfo.ChargeType == 2)
                {
                    ZpGlobals.PlayerM.CashStar -= sShopInfo.StarPrice;
                    ZpGlobals.PlayerM.GameMoneyGold += sShopInfo.RealCount;
                }
            }
        }
        Debug.Log("@@@@@@@@@@ InAppStoreBuyConfirm() end ");
    }

	/// <summary>
	/// 구매 검증 결과를 받으면 창을 닫는다.
	/// </summary>
	void InAppVerifyResult()
	{
        UnityEngine.Debug.LogError("ZpCharacterPackagePopup");
		NGUIDebug.Log("ZpCharacterPackagePopup::InAppVerifyResult : ");
        // The failure dialogs name this method as their callback, so closing such a dialog also
        // closes the popup.
        PressButton_Close() ;
	} //InAppVerifyResult()
	

	
	/// <summary>
	/// FS 구매 성공했을때.
	/// </summary>
	/// <param name="parm">Parm.</param>
	void InAppVerifyFSResult( ZpParameter parm )
	{
        UnityEngine.Debug.LogError("ZpCharacterPackagePopup");

		NGUIDebug.Log("ZpCharacterPackagePopup::InAppVerifyFSResult : ");
		//최종검사 성공했을때
		PressButton_Close() ;
	} //InAppVerifyFSResult()
	
	
	
	/// <summary>
	/// 그 결과를, 상점 서버에 보내서 최종검사를 한다.
	/// </summary>
	/// <param name="transactionId">Transaction identifier.</param>
	public void NET_INAPP_TRANSACTION_RESULT( bool bSuccess, int sailId, string transactionId, string applicationId )
	{
	    // The waiting circle is stopped before the enabled check, so it is cleared even when a
	    // disabled popup ignores the result.
	    ZpGlobals.GlobalGUI.StopWaitingCircle( C2SPacketEnum.CMD_PacketCSRqInAppPurchaseTransactionID, false );
		if( enabled == false )
		{
			return;
		}
		
		if( bSuccess == false )
		{//실패했다면 실패 메시지 팝업
			ZpPopupDialogBase.m_bForceStartClickPos = true;
			
			ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox
			                                 , "InAppVerifyResult"
			                                 , "InAppVerifyResult"
			                                 , ZpGlobalText.Instance.GetString("InApp_Fail_Message")
			                                 , ZpGlobalText.Instance.GetString("InApp_Fail_Title"));
			
			return;
		}
		
		// This row supplies the store ProductId passed to Purchase below.
		tagInAppStoreInfo appInfo = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetAppStoreInfoBySN( sailId );
		
		// The callback is installed before Purchase runs. "FALSE" drops the pending transaction
		// and shows the failure dialog. Any other result is wrapped in square brackets, parsed
		// into purchase data and sent for verification with applicationId.
		ZpSingleton< IAPManager >.instance._PurchaseResult = delegate(string result)
		{
			if (result == "FALSE")
			{
				ZpSingleton< ZpInAppManager >.instance.Remove(transactionId);
                //실패.InAppStoreBuyConfirm_Fail
                ZpPopupDialogBase.m_bForceStartClickPos = true;
				ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox
				                                 , "InAppVerifyResult"
				                                 , "InAppVerifyResult"
				                                 , ZpGlobalText.Instance.GetString("InApp_Fail_Message")
				                                 , ZpGlobalText.Instance.GetString("InApp_Fail_Title"));
				return;
			}
			
			result = "[" + result + "]";
			AldaRo.BillingPurchaseData[] BillingPurchaseData = ZpSingleton<ZpInAppManager>.instance.MakeBillingPurchaseList( result );
			
			ZpGlobals.Network.SendTCP_InApp_Verify( AldaRo.BuyType.NORMAL
			                                       , (byte)ZpGlobals.PlayerM.Device.m_BillingStore
			                                       , string.Empty
			                                       , applicationId
			                                       , BillingPurchaseData );
		};
		
		ZpSingleton< IAPManager >.instance._ConsumeResult = delegate(string result)
		{
		};
		
		// This records the receipt step together with the price and amount stored by
		// InAppStoreBuyConfirm.
		ZpSingleton< ZpInAppManager >.instance.Set(INAPPSTEP.RECEIPT
		                                           , INAPPTYPE.SHOP_TYPE
		                                           , sailId
		                                           , m_RealPrice
		                                           , m_Amount
		                                           , transactionId
		                                           , 0 );

        ZpSingleton<IAPManager>.instance.Purchase(transactionId, appInfo.ProductId, m_RealPrice.ToString());
	} //NET_INAPP_TRANSACTION_RESULT()

    void InAppConsumeResult( bool bSuccess )
    {
        // On success the local buy count goes up by one and Init re-runs. Init then rechecks the
        // limit and may switch to the ended view.
        Debug.Log("@@@@@@@@@@ ZpCharacterPackagePopup InAppConsumeResult : " + ZpGlobals.PlayerM.CharacterPackgeBuyCount.ToString());
        if (bSuccess == true)
        {
            ZpGlobals.PlayerM.CharacterPackgeBuyCount += 1;
            Debug.Log("@@@@@@@@@@ ZpCharacterPackagePopup InAppConsumeResult ++ : " + ZpGlobals.PlayerM.CharacterPackgeBuyCount.ToString());
            Init(m_ProductID);
        }
    }
}
