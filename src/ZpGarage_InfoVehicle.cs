/*
 * Shows an owned vehicle part in the garage and drives its hidden-skill gacha buttons, plus the
 * decompose, set-info and evolution actions. RefreshUI fills the item widgets, asks m_upgradeInfo
 * whether a skill is possible, and then SetSkillGachaBtnState chooses which of the free, coupon
 * and cash buttons to show. Button presses record m_bUseCoupon and m_bFreeGacha and send an
 * open-hidden-skill request. The network result handlers then advance m_nSkillGachaCount, which
 * sets the cash price tier and the discount badge, and play the result. The counter is reset, with
 * a server release when it is non-zero, whenever another item is shown or the panel is emptied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using AldaRo;

public class ZpGarage_InfoVehicle : ZpGarage_InfoBase
{
	/// <summary>
	/// Clip indices of this panel's ZpPlaySound.
	/// </summary>
	enum SOUND_VALUE
	{
		PARTS_PARTSGRADEUP_OK,
	}

	//Item Name
	public UITexture m_textureItem;
	public UILabel m_itemName;
	public UISprite m_spriteClass;
	public UILabel m_upgradeLevel;
	public GameObject m_objLock;
	public UILabel m_equipLevel;

	//ButtonSlot
	public UIButton m_btnSkillGachaFree;
	public UIButton m_btnSkillGachaCoupon;
	public UIButton m_btnSkillGachaCash;
	public UILabel m_labelSkillBtnFree;
	public UILabel m_labelSkillBtnFreeDec;
	public UILabel m_labelSkillBtnCouponCount;
	public UILabel m_labelSkillBtnCashPrice;

	public GameObject m_objSaleRoot;
	public UILabel m_labelSkillGachaSaleName;
	public UILabel m_labelSkillGachaSalePercent;

    public UILabel mLabel_ReSkillGacha;
    public UILabel mLabel_LevelLimit;

	//UpgradeSlot
	public ZpGarage_InfoVehicle_UpgradeInfo m_upgradeInfo;

	// + 버튼
	public UIButton m_btnSetItemInfoPopup;
	public GameObject m_objItemInfoRoot;
	public GameObject m_objUpgradeInfoRoot;

    //Parts Evolution
    PartsEvolution_Manager m_PartsEvolutionManager = null;

	/// <summary>
	/// Counts the non-coupon skill gacha rolls that succeeded on the current item. A value of 0
	/// selects the base price, 1 the second price, and 2 or more the max-discount price.
	/// </summary>
	int m_nSkillGachaCount;
	/// <summary>
	/// Set while CoroutineSkillGachaResult runs, so NET_COUPON_COUNT_UPDATE does not release the
	/// global collider in the middle of it.
	/// </summary>
	bool m_bPlayedGachaAni;
	/// <summary>
	/// Remember how the pending request was paid until NET_OPEN_HIDDEN_SKILL_RESULT clears them.
	/// m_bFreeGacha also decides the last argument passed to ConfirmExpertSkillGacha.
	/// </summary>
	bool m_bUseCoupon;
	bool m_bFreeGacha;

	KMUserItem m_itemInfo = null;
	/// <summary>
	/// The sale badge is scaled to zero while hidden, so its original scale is kept here as the
	/// tween target.
	/// </summary>
	Vector3 m_vOriScaleSaleObj;
    
    public KMUserItem CurrentSelectItemInfo { get { return m_itemInfo; } }

    void Awake()
    {
        // broadcast event
		ZpEventListener.AddListener( NETEVENT.NET_OPEN_HIDDEN_SKILL_RESULT.ToString ( ), this );
		ZpEventListener.AddListener( NETEVENT.NET_COUPON_COUNT_UPDATE.ToString(), this );
		ZpEventListener.AddListener( "ConfirmSkillGachaResult", this );
		ZpEventListener.AddListener( "ResetSkillGachaSaleInfo", this );

		ZpUIHelper.AutoUILabelResize( m_labelSkillBtnFree, ZpGlobals.s_ScriptCSVGlobalText.GetString("AffectSkillGachaFreePrice") );
		ZpUIHelper.AutoUILabelResize( m_labelSkillBtnFreeDec, ZpGlobals.s_ScriptCSVGlobalText.GetString("parts_Skill_Free_Gacha") );
		ZpUIHelper.AutoUILabelResize( m_labelSkillGachaSaleName, ZpGlobals.s_ScriptCSVGlobalText.GetString("Discount") );
        ZpUIHelper.AutoUILabelResize(mLabel_ReSkillGacha, ZpGlobals.s_ScriptCSVGlobalText.GetString("Re_Skill_Gacha"));
        ZpUIHelper.AutoUILabelResize(mLabel_LevelLimit, ZpGlobals.s_ScriptCSVGlobalText.GetString("Level_Limit"));

		m_vOriScaleSaleObj = m_objSaleRoot.transform.localScale;
    }

	#region IGarageSlotInfo
	public override bool InitializeInfo( long _uID = 0 )
	{
		if( false == base.InitializeInfo( _uID ) ) 
			return false;

		RefreshInfo( _uID );
		return true;
	}

	public override void ReleaseInfoMenu()
	{
		base.ReleaseInfoMenu();

		ResetSkillGachaSaleInfo();
		m_upgradeInfo.ReleaseUpgradeInfo();
	}

	public override void EmptyItemInfoUI()
	{
		ResetSkillGachaSaleInfo();
		m_upgradeInfo.ReleaseUpgradeInfo();

		SetRareInfo( 0 );
	}

	public override void RefreshInfo( long _uID )
	{
		KMUserItem kmUserItem;
		if( false == ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory( _uID, out kmUserItem ) )
			return;
		
		base.RefreshInfo( _uID );
		RefreshUI( kmUserItem );	
	}

	protected override void RefreshUI( object _itemInfo )
	{
		KMUserItem kmUserItem = _itemInfo as KMUserItem;
		if( null == kmUserItem )
			return;

		// The gacha counter belongs to one item, so switching to a different UID resets it, while
		// refreshing the same item keeps it.
		if( null == m_itemInfo || m_itemInfo.itemUid != kmUserItem.itemUid )
		{
			ResetSkillGachaSaleInfo();
		}
		m_itemInfo = kmUserItem;

		m_bPlayedGachaAni = false;

		//Item Name
		ZpUIHelper.AutoUILabelResize( m_itemName, (string)ZpGlobals.s_ScriptItemDB.GetItemDB( m_itemInfo.itemId, KEY_ITEMDB.s_Name ) );
		m_textureItem.mainTexture = (Texture)ZpGlobals.AssetM.LoadIconTexture( ZpItemUtil.GetItemResourcePath( m_itemInfo.itemId ) + (string)ZpGlobals.s_ScriptItemDB.GetItemDB( m_itemInfo.itemId, KEY_ITEMDB.s_Icon.ToString() ) );

		ZpItemUtil.SetItemClassIcon( ref m_spriteClass, m_itemInfo.itemId );

		SetRareInfo( m_itemInfo.itemId );

		int itemReqLv = (int)ZpGlobals.s_ScriptItemDB.GetItemDB( m_itemInfo.itemId, KEY_ITEMDB.i_ReqLv.ToString() );
		// The lock and required level appear only when the item has a positive level requirement
		// above the player's level.
		if ( itemReqLv > 0 && itemReqLv > ZpGlobals.PlayerM.Level )
		{
			NGUITools.SetActive( m_objLock, true );
            ZpItemUtil.SetLabelForLevelInfo(ref m_equipLevel, itemReqLv, "");
		}
		else
		{
			NGUITools.SetActive( m_objLock, false );
		}

        int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_itemInfo.itemClass);
        // The numeric level is written first and then replaced by the max text once upgradeLevel
        // reaches the table's maximum for this item class.
        ZpItemUtil.SetLabelForLevelInfo(ref m_upgradeLevel, m_itemInfo.upgradeLevel, "");
		if ( m_itemInfo.upgradeLevel >= nMaxLevel )
			ZpUIHelper.AutoUILabelResize( m_upgradeLevel, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax") );

		// This must come before reading GetIsAbleSkill, which depends on the item just set.
		m_upgradeInfo.SetUpgradeInfo( m_itemInfo );

		SetSkillGachaBtnState ( m_upgradeInfo.GetIsAbleSkill, m_itemInfo );

		//(+) 버튼 On/Off
		SetActiveMagnifierButton();
	}
	#endregion

	#region Button SkillGacha
	void SetSkillGachaBtnState( bool _bEnableSkill, KMUserItem _itemInfo )
	{
		if (_itemInfo == null)
			return;

		bool bEnableSkill = _bEnableSkill;

		// There are three outcomes. With no skill possible, every gacha button is hidden. With a
		// skill possible but not yet opened, only the free button shows. With it opened, coupon
		// and cash show only if the item's affect flag is non-zero.
		if ( bEnableSkill )
		{
			if ( _itemInfo.isOpenSkill )
			{
				if ( (int)ZpItemDB.Instance.GetItemDB( _itemInfo.itemId, KEY_ITEMDB.i_AffectFlag.ToString() ) == 0 )
				{
					bEnableSkill = false;
				}
				else
				{
					bEnableSkill = true;
				}
				NGUITools.SetActiveSelf ( m_btnSkillGachaFree.gameObject, false );
				NGUITools.SetActiveSelf ( m_labelSkillBtnFreeDec.gameObject, false );
			}
			else
			{
				bEnableSkill = false;
				NGUITools.SetActiveSelf ( m_btnSkillGachaFree.gameObject, true );
				NGUITools.SetActiveSelf ( m_labelSkillBtnFreeDec.gameObject, true );
			}
		}
		else
		{
			NGUITools.SetActiveSelf ( m_btnSkillGachaFree.gameObject, false );
			NGUITools.SetActiveSelf ( m_labelSkillBtnFreeDec.gameObject, false );
		}

		NGUITools.SetActiveSelf ( m_btnSkillGachaCoupon.gameObject, bEnableSkill );
		NGUITools.SetActiveSelf ( m_btnSkillGachaCash.gameObject, bEnableSkill );

		if ( bEnableSkill )
		{
			SetSkillGachaPrice();
		}
		else if ( m_nSkillGachaCount < 1 )
		{
			m_objSaleRoot.transform.localScale = Vector3.zero;
			NGUITools.SetActiveSelf ( m_objSaleRoot, false );
		}
	}

	void SetSkillGachaPrice()
	{
		int _couponCount = ZpGlobals.PlayerM.GetCouponCount( KMCouponType.GACHA_HIDDEN_SKILL );
		ZpUIHelper.AutoUILabelResize( m_labelSkillBtnCouponCount, _couponCount.ToString() );
		m_btnSkillGachaCoupon.isEnabled = ( _couponCount > 0 ) ? true : false;

		// Must run before the price is read because during the skill cash guide it can raise the
		// counter from 0 to 1.
		CheckCashGuideSkill();
		ZpUIHelper.AutoUILabelResize( m_labelSkillBtnCashPrice, GetSkillGachaCashPrice( m_nSkillGachaCount ).ToString() );

		if ( m_nSkillGachaCount < 1 )
		{
			m_objSaleRoot.transform.localScale = Vector3.zero;
			NGUITools.SetActiveSelf ( m_objSaleRoot, false );
		}
		else
		{
			// Count 1 reads "Discount_percent" and any higher count reads "Discount_percent2". A
			// missing key leaves 0.
			long _discountPer = 0;
			if ( m_nSkillGachaCount == 1 )
			{
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue ( "Discount_percent", out _discountPer );
			}
			else
			{
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue ( "Discount_percent2", out _discountPer );
			}

			// The badge text is updated only for counts 1 and 2. From 3 on, it keeps whatever
			// state it already had.
			if ( m_nSkillGachaCount < 3 )
			{
				ZpUIHelper.AutoUILabelResize( m_labelSkillGachaSalePercent, string.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString("Percent2String"), _discountPer ) );

				NGUITools.SetActiveSelf ( m_objSaleRoot, true );
				// The bounce-in plays only when the badge is currently collapsed and the roll was
				// not paid by coupon, so repeat refreshes do not replay it.
				if ( false == m_bUseCoupon && m_objSaleRoot.transform.localScale == Vector3.zero )
				{
					TweenScale tween = TweenScale.Begin ( m_objSaleRoot, 0.4f, m_vOriScaleSaleObj );
					tween.from = Vector3.zero;
					tween.method = UITweener.Method.BounceIn;
				}
			}
		}
	}

	void ResetSkillGachaSaleInfo()
	{
		// While the skill cash guide is active, the counter is kept so the guide's discounted
		// price stays in place.
		if ( ZpGlobals.PlayerM.CashGuide == CASHGUIDE.SKILL )
			return;

		// The server is told to release its gacha state only if a roll was counted and the network
		// is in use.
		if ( m_nSkillGachaCount > 0 && ZpGlobals.UsingNetwork )
		{
			ZpGlobals.Network.SendTCP_ReleaseGachaState();
		}
		m_nSkillGachaCount = 0;
	}

	int GetSkillGachaCashPrice ( int nCount )
	{
		int affectprice = 0;

		if ( nCount < 1 )
		{
			affectprice = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue( "AffectGachaprice" );
		}
		else if ( nCount == 1 )
		{
			affectprice = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue( "AffectGachaSecondprice" );
		}
		else
		{
			affectprice = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue( "AffectGachaMaxDiscountprice" );
		}

		return affectprice;
	}

	void ConfirmBuySkillGachaCash()
	{
		if ( m_itemInfo == null )
			return;

		// The price tier is read from the counter at press time, so the cash check matches the
		// label shown.
		int affectprice = GetSkillGachaCashPrice ( m_nSkillGachaCount );
		if ( ZpItemUtil.CheckEnoughCash(affectprice) )
		{
			if (ZpGlobals.Network)
			{
				m_bUseCoupon = false;
				m_bFreeGacha = false;
				// The second argument is false because no coupon is used. The flags set above tell
				// the result handler this was a paid roll.
				ZpGlobals.Network.SendTCP_REQ_OpenHiddenSkill( m_itemInfo.itemUid, false );
			}
		}
	}

	IEnumerator CoroutineSkillGachaResult(int _nAffectID, long _itemUID, bool _bGacha)
	{
		Debug.Log("Gacha Set Result SkillID : " + _itemUID);
		m_bPlayedGachaAni = true;

		// The global collider is raised for the duration of the result display and lowered at the
		// end.
		ZpGlobals.GlobalGUI.ActiveCollider ( true );

		// 결과 연출 대기
		yield return new WaitForSeconds ( 0.0f );

		// The badge shrinks after the first paid roll while it is visible.
		if ( false == m_bUseCoupon && m_nSkillGachaCount == 1 && NGUITools.GetActive ( m_objSaleRoot ) )
		{
			TweenScale tween = TweenScale.Begin ( m_objSaleRoot, 0.2f, Vector3.zero );
			tween.method = UITweener.Method.EaseIn;
		}

		ZpGlobals.GlobalGUI.ConfirmExpertSkillGacha( _nAffectID, _itemUID, _bGacha );

		ZpGlobals.GlobalGUI.ActiveCollider( false );
		m_bPlayedGachaAni = false;
	}

	#endregion

	#region NGUI Button CallBack

	void SetActiveMagnifierButton()
	{
		NGUITools.SetActive( m_btnSetItemInfoPopup.gameObject, ZpItemUtil.IsSetitem( m_itemInfo.itemId ) );
	}

	void PressButtonItemDecompose()
	{
		// Only vehicle-type items can be decomposed. The period, decompose-flag and all-in-one-set
		// checks each stop with their own message.
		if( ZpItemDB.IsVehicleTypeForItemID( m_itemInfo.itemId ) )
		{
			if( true == m_itemInfo.bPeriod )
			{
				Debug.Log( "Impossible Decompose Item Is Period Item" );
				ZpGlobals.GlobalGUI.CreateTweetBox( ZpGlobalText.Instance.GetString( "PeriodItemIsNotDecomposed" ), 3.0f ) ;
			}
			else if( 0 == ( (int)ZpItemDB.Instance.GetItemDB( m_itemInfo.itemId, KEY_ITEMDB.i_Decompose.ToString() ) ) )
			{
				Debug.Log( "Impossible Decompose Item Is Not Decompose Item" );
				ZpGlobals.GlobalGUI.CreateTweetBox( ZpGlobalText.Instance.GetString( "ThisItemIsNotDecomposed" ), 3.0f ) ;
			}
			else if ( ZpGlobals.s_ScriptCSVDataPool.IfSetItemInfo.IsAllInOneParts((int)ZpItemDB.Instance.GetItemDB( m_itemInfo.itemId, KEY_ITEMDB.i_SetID.ToString() )))
			{
				Debug.Log( "Impossible Decompose AllInOneParts Is Not Decompose Item" );
				ZpGlobals.GlobalGUI.CreateTweetBox( ZpGlobalText.Instance.GetString( "AllInOnePartsItemIsNotDecomposed" ), 3.0f ) ;
			}
			else
			{
                ZpPlaySound snd = gameObject.GetComponentInChildren<ZpPlaySound>();
                snd.PlaySoundByIndex((int)SOUND_VALUE.PARTS_PARTSGRADEUP_OK);

				// The UID is stored on the garage manager before the dialog opens, and the dialog
				// is tagged with the decompose network event name.
				ZpGarage_GarageManager.DecomposeSelectItemUID = m_itemInfo.itemUid;
				ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot( NETEVENT.NET_DECOMPOSE_VEHICLE_ITEM.ToString(), ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("DecomposeVehiclePopupTitle"), m_itemInfo.itemId, ZpGlobalText.Instance.GetString("DecomposeVehiclePopupDesc"), null );
			}
		}
		else
		{
			ZpGlobals.GlobalGUI.CreateTweetBox( ZpGlobalText.Instance.GetString( "AvatarItemIsNotDecomposed" ), 3.0f ) ;
		}
	}

	void PressButton_GetVehiclePartsPopup()
	{
		Debug.Log( "--PressButton_GetVehiclePartsPopup--" );
		ZpEventListener.Broadcast( "CallGetVehiclePartsPopup", m_itemInfo, 0 );
	}

	#region CallBack
	
	void ConfirmSkillGachaResult(int _nAffectID, long _itemUID)
	{
		ZpGlobals.GlobalGUI.ActiveCollider ( false );

		// Results for any item other than the one shown are ignored, though the collider is still
		// lowered.
		if ( null == m_itemInfo || m_itemInfo.itemUid != _itemUID )
			return;

		// The last argument is true unless the pending roll was the free one.
		StartCoroutine ( CoroutineSkillGachaResult ( _nAffectID, m_itemInfo.itemUid, !m_bFreeGacha ) );
	}

	void NET_OPEN_HIDDEN_SKILL_RESULT( ZpParameter param )
	{
		// Missing data releases the collider so the UI is not left blocked.
		if ( null == m_itemInfo || null == param || param.Length() < 2 )
		{
			ZpGlobals.GlobalGUI.ActiveCollider ( false );
			return;
		}

		bool resultOb = (bool)param[1];
		// 카운트 업
		if ( resultOb && false == m_bUseCoupon )
		{
			m_nSkillGachaCount++;
			SetSkillGachaPrice();
		}
		else
		{
			SetSkillGachaBtnState( true, m_itemInfo );
		}

		// Both payment flags are cleared so the next result is not attributed to this request.
		m_bUseCoupon = false;
		m_bFreeGacha = false;
	}

	void NET_COUPON_COUNT_UPDATE()
	{
		// The collider is kept up while the result animation is playing.
		if ( false == m_bPlayedGachaAni )
			ZpGlobals.GlobalGUI.ActiveCollider ( false );

		if ( null == m_itemInfo )
			return;

		SetSkillGachaPrice();
	}

	#endregion

	void PressButton_SkillGachaCash()
	{
		ConfirmBuySkillGachaCash();
	}

	void PressButton_SkillGachaCoupon()
	{
		if ( null == m_itemInfo )
			return;

		if ( ZpGlobals.PlayerM.IsHaveCoupon( KMCouponType.GACHA_HIDDEN_SKILL ) )
		{
			if (ZpGlobals.UsingNetwork)
			{
				m_bUseCoupon = true;
				m_bFreeGacha = false;
				ZpGlobals.Network.SendTCP_REQ_OpenHiddenSkill( m_itemInfo.itemUid, true );
			}
		}
	}

	void PressButton_SkillGachFree()
	{
		if ( null == m_itemInfo )
			return;

		// An item whose affect flag is 0 gets an explanatory message box instead of a free roll
		// request, with the part type attached as the dialog parameter.
		if ( (int)ZpItemDB.Instance.GetItemDB( m_itemInfo.itemId, KEY_ITEMDB.i_AffectFlag.ToString() ) == 0 )
		{
			ZpPopupDialogBase.m_bForceStartClickPos = true;
			ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox
											, "SetSlotUpgradeMaxAfterOpenSkill"
											, null
											, ZpGlobalText.Instance.GetString("MaxUpgrade_Popup_Message")
											, ZpGlobalText.Instance.GetString("MaxUpgrade_Popup_Title")
											, new ZpParameter(ZpItemUtil.GetPartsType( m_itemInfo.itemId ))
											);
		}
		else if (ZpGlobals.Network)
		{
			m_bUseCoupon = false;
			m_bFreeGacha = true;
			ZpGlobals.Network.SendTCP_REQ_OpenHiddenSkill( m_itemInfo.itemUid, false );
		}
	}

	void PressButton_SetItemInfoPopup()
	{
		tagSetItemInfo tagSetInfo;
		if ( ZpItemUtil.GetSetItemInfo( m_itemInfo.itemId, out tagSetInfo, false ) )
		{
			// The three set pieces are sent in body, spoiler, wheel order.
			int[] nItemIDS = new int[3];
			nItemIDS[0] = tagSetInfo.BodyID;
			nItemIDS[1] = tagSetInfo.SpoilerID;
			nItemIDS[2] = tagSetInfo.WheelID;

			ZpEventListener.Broadcast( "ShowPackageViewPopup", false, nItemIDS );
		}
	}

    #endregion
    #region PartsEvolution
    void PressButton_PartsEvolution()
    {
        GameObject pObj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabPartsEvolution");
        if (null == pObj) { Debug.LogError(name + "PressButton_PartsEvolution\nLoadPrefab is Fail : prefabPartsEvolution "); return; }
        m_PartsEvolutionManager = pObj.GetComponent<PartsEvolution_Manager>();
        // The evolution popup receives the item currently shown, so m_itemInfo should be set
        // before this button is usable.
        m_PartsEvolutionManager.InitializePartsInfo(m_itemInfo);
    }
    #endregion

	#region Cash Guide
	// cash guide
	void CheckCashGuideSkill()
	{
		// In skill cash guide mode, a count of 0 is raised to 1 so the second-price tier shows, a
		// count above 1 ends the guide, and a count of exactly 1 is left alone.
		if ( ZpGlobals.PlayerM.CashGuide == CASHGUIDE.SKILL )
		{
			if ( m_nSkillGachaCount < 1 )
			{
				m_nSkillGachaCount++;
			}
			else if( m_nSkillGachaCount > 1 )
			{
				ZpGlobals.PlayerM.CashGuideInit();
			}
		}
	}
	#endregion
}
