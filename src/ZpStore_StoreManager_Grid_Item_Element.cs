using UnityEngine;

/// <summary>
///	<para> 파   일 : ZpStore_StoreManager_Grid_Item_Element </para> 
///	<para> 작성 일 : 2014-10-01 </para> 
/// </summary>
/// <summary>
///
///	<para> 내   용 : Element </para>
/// </summary>
public class ZpStore_StoreManager_Grid_Item_Element : MonoBehaviour
{	
	/// <summary>
	/// Not read anywhere in this class.
	/// </summary>
	private const float DURATION_ROTATION_DESC = 0.3f;			// Element 회전 관련 -설명-

	/** 사운드 타입 */
	private enum SOUND_TYPE
	{
		/// <summary>
		/// Body starts at 1 so these values line up with the item DB i_PartsType cast in
		/// RefreshElement, and so m_itemType - Body gives a 0-based sound index (Body 0, Spolier 1,
		/// Wheel 2, Costume 3, Paint 4).
		/// </summary>
		Body = 1,
		Spolier,
		Wheel,
		Costume,
		Paint,
		NONE
	}//..enum SOUND_TYPE
	/// <summary>
	/// Stays NONE until a RefreshElement sets it; NONE - Body is index 5.
	/// </summary>
	private SOUND_TYPE m_itemType = SOUND_TYPE.NONE;

	private tagShopItemInfo value;			// 상점 아이템 정보
	public tagShopItemInfo getValue{
		get {return value;}
	}//..getValue

	public ZpUICheckboxButton CheckBoxItem;	// 선택 체크박스
	public UILabel LabelLevel;				// 레벨값
	public GameObject obj_level_limit;		// 레벨제한 아이템 표시
	public UILabel LabelName;				// 아이템이름
	public UILabel LabelOwned;				// 소유중 라벨
	/// <summary>
	/// Set only by the VIP overload of RefreshElement; the shown code never clears it, so a reused
	/// element keeps sending VIP selection events.
	/// </summary>
	private bool m_bVIPItem = false;

	// 아이콘 관련 아이템 표시
	public GameObject TagNew;				// 신규 표시
	public GameObject TagHot;				// Hot 표시
	public GameObject TagSale;				// Sale 타입 표시
	public UILabel LabelSaleRatio;			// Sale 타입 할인율

	public UITexture TextureItemIcon;		// 아이콘 텍스쳐
	public UITexture TextureClass;			// 아이템 잠금 표시

	public GameObject HaveIcon;				// 소유, 컬러칩

	// 돋보기 버튼
	public UIButton ButtonMagnifier;		// 돋보기
	
	// 내부 정보
	private int m_ItemID;
	/// <summary>
	/// Captured in Awake before any refresh moves or scales the icon; Body and Paint restore these
	/// values.
	/// </summary>
	private Vector3	m_IconBasePos;			// 초기 아이템 아이콘 좌표
	private Vector3	m_IconBaseScale;		// 초기 아이템 아이콘 크기
	// 변경한 아이템 아이콘 위치
	private Vector3	m_IconMinPos = new Vector3(114.0f, -60.0f, -3.0f);
	private Vector3	m_IconMinScale = new Vector3(100.0f, 100.0f, 1.0f);
	
	
	void Awake()
	{
		LabelOwned.text = ZpGlobalText.Instance.GetString("Owned");
		
		// 원래 위치 크기 저장		
		m_IconBasePos = TextureItemIcon.transform.localPosition;		// 초기 아이템 아이콘 좌표
		// Keeps the icon's original x, so only the y and z of the initializer above take effect.
		m_IconMinPos = new Vector3(m_IconBasePos.x, m_IconMinPos.y, m_IconMinPos.z);		
		m_IconBaseScale = TextureItemIcon.transform.localScale;			// 초기 아이템 아이콘 크기

		// 아이템 잠금 표시
		NGUITools.SetActive( TextureClass.gameObject, false);
		
		// 돋보기 버튼 비활성화
		SetActiveMagnifierButton( false);
		
		NGUITools.SetActive(TagNew.gameObject, false);
		NGUITools.SetActive(TagHot.gameObject, false);
		NGUITools.SetActive(TagSale.gameObject, false);
		NGUITools.SetActive( LabelSaleRatio.gameObject, false);
		
		LabelLevel.gameObject.SetActive(false);
	}//..Awake()
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}//..OnDestroy()

	/** @brief element 선택에 따른 아이템 선택
	 * @param 
	 * @return 
	 * @date 2014-08-12
	 */
	private void PressCheckBox_Element()
	{
		UICheckbox chkbox = GetComponent< UICheckbox>();
		// Unchecking sends this value instead of an SN, which tells listeners nothing is selected.
		int ownedPackageItemID = ZpStore.CHECKED_ITTEM_ID_NULL;
		
		if(chkbox.isChecked)
		{
			ownedPackageItemID = value.SN;
		}//..if()
		
		if( m_bVIPItem)
		{
			// VIP 아이템 그리드 갱신
			ZpEventListener.Broadcast( "OnSelectStoreGridVIPItemElement", ownedPackageItemID, (ownedPackageItemID == ZpStore.CHECKED_ITTEM_ID_NULL ? ZpStore.CHECKED_ITTEM_ID_NULL : 0));
			
		}//..if() VIP 상점 상품
		else
		{
			// 아이템 갱신
			ZpEventListener.Broadcast("OnSelectStoreGridItemElement", ownedPackageItemID, true);
		}//..상점 상품
		
		// 사운드 출력
		ZpPlaySound ps = gameObject.GetComponent<ZpPlaySound>();
		// Example: Wheel (3) - Body (1) plays sound index 2.
		ps.PlaySoundByIndex((int)(m_itemType - SOUND_TYPE.Body));
	}//..PressCheckBox_Element()
	
	// 패키지 상품인 경우 체크박스 처리 -2014-09-25
	private void PressCheckBox_PackageElement()
	{
		UICheckbox chkbox = GetComponent< UICheckbox>();
		int ownedPackageID = ZpStore.CHECKED_ITTEM_ID_NULL;
		
		if(chkbox.isChecked)
		{
			ownedPackageID = value.PackageID;
		}//..if()
	
		// 패키지 정보 미리보기
		ZpEventListener.Broadcast("ShowPackageItem", chkbox.isChecked, ownedPackageID);
		
		// 사운드 출력
		ZpPlaySound ps = gameObject.GetComponent<ZpPlaySound>();
		// Packages always use the first sound, whatever the item type.
		ps.PlaySoundByIndex(0);
	}//..PressCheckBox_PackageElement() 

	/** @brief 돋보기 버튼 클릭
	 * @param 
	 * @return 
	 * @date 2014-12-08
	 */
	private void PressButton_PackageMagnifier()
	{
		// Whether the item counts as a package depends on the currently selected tab, not only on
		// the item itself.
		if( IsPackageItem())
		{
			// 패키지 아이템
			tagPackageItemInfo packageItemInfo;
			if( ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetPackgeValue( value.PackageID, out packageItemInfo))
			{
				// 패키지 상품 - PackageID : packageItemInfo.ItemID
				ZpEventListener.Broadcast( "ShowPackageViewPopup", true, packageItemInfo.ItemID);
			}//..if()
		}//..if() 패키지 아이템
		else
		{
			// 세트 아이템
			tagSetItemInfo setItemInfo;
			if( ZpItemUtil.GetSetItemInfo( value.ItemID, out setItemInfo, false))
			{
				// 주의 : 세트의 아이템ID가 아닌 경우, null
				int[] itemIDs = { setItemInfo.BodyID, setItemInfo.SpoilerID, setItemInfo.WheelID};
				ZpEventListener.Broadcast( "ShowPackageViewPopup", false, itemIDs);
			}//..if()
		}//..if() 세트 아이템
	}//..PressButton_PackageMagnifier()	
	
	/** @brief 돋보기 버튼 활성/비활성 여부
	 * @param _bActive (bool)
	 * @return 
	 * @date 2014-12-08
	 */
	public void SetActiveMagnifierButton( bool _bActive)
	{
		if( _bActive)
		{
			// A true request shows the button only for packages or set items; single items get it
			// hidden instead.
			if( IsPackageItem() || ZpItemUtil.IsSetitem( value.ItemID))
			{
				// Package | Set에 대한 돋보기 버튼 활성화
				if( ButtonMagnifier)
				{
					NGUITools.SetActive( ButtonMagnifier.gameObject, _bActive);
				}//..if()
			}//..if() Package
			else
			{
				if( ButtonMagnifier)
				{
					NGUITools.SetActive( ButtonMagnifier.gameObject, false);
				}//..if()
			}//..if() 단일 아이템
		}//..if() 돋보기 버튼 활성화
		else
		{
			if( ButtonMagnifier)
			{
				NGUITools.SetActive( ButtonMagnifier.gameObject, _bActive);
			}//..if()
		}//..if() 돋보기 버튼 비활성화
	}//..SetActiveMagnifierButton()	
	
	/** @brief Package인지 여부
	 * @param 
	 * @return 
	 * @date 2014-12-08
	 */
	private bool IsPackageItem()
	{
		// True only with a positive PackageID while the ETC tab is on its first sub-category
		// (index 0).
		if( value.PackageID > 0 &&
			ZpGlobals.SceneM &&
			ZpGlobals.SceneM.MainMenuScene.Store.StoreManager.ItemTypeCategoryTab.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.ETC && 
			((int)ZpGlobals.SceneM.MainMenuScene.Store.StoreManager.ItemTypeCategoryTab.EtcTab.getCurrentCategoryTab == 0))
		{
			return true;
		}//..if()
		
		return false;
	}//..IsPackageItem()

	/** @brief 아이템 갱신
	 * @param 
	 * @return 
	 * @date 2014-08-12
	 */
	public void RefreshElement(tagShopItemInfo shopItemInfo)
	{
		// Elements are reused across refreshes, so visibility and the checkbox are reset before
		// the new item is applied.
		NGUITools.SetActive( gameObject, true);

		// 체크확인 초기화
		CheckBoxItem.isChecked = false;
		
		value = shopItemInfo;
		int ItemID = value.ItemID;
		
		// 아이템 이름
		string strColorName = "[FFFFFF]";
		// Cash-priced items get a yellow name and all others white, using NGUI's [RRGGBB] colour
		// prefix.
		if (shopItemInfo.Price.GetPriceType() == KMGoodsType.CASH)
		{
			strColorName = "[FFDF00]";
		}
		
		LabelName.text = strColorName + (string)ZpGlobals.s_ScriptItemDB.GetItemDB(ItemID, KEY_ITEMDB.s_Name.ToString());

		// 아이템 출력 조건
		m_ItemID = ItemID;
		
		// 아이템 정보(아이템 종류, 관련 폴더명)
		ItemType itemType = ZpItemUtil.GetItemType( ItemID);
		string _strResourcePath = ZpItemUtil.GetItemResourcePath( itemType);
		NGUITools.SetActive( TextureClass.gameObject, false);

		// 아바타
		if( itemType == ItemType.COSTUME)
		{
			m_itemType = SOUND_TYPE.Costume;
			
			// 아이콘 변경
			TextureItemIcon.transform.localScale = m_IconMinScale;
			
			// 파츠 - 캐릭터 속성
			if( (int)ZpItemDB.Instance.GetItemDB( ItemID, KEY_ITEMDB.i_AffectID1.ToString()) > 0)
			{
				// The grade slot is reused to show the character property icon when AffectID1 is
				// positive.
				TextureClass.gameObject.SetActive( true);

				int propertyType = (int)ZpItemDB.Instance.GetItemDB( ItemID, KEY_ITEMDB.i_AffectID1.ToString());
				TextureClass.mainTexture = ZpItemUtil.GetCharacterPropertyTypeIcon( propertyType);
			}//..if()
		}//..if() 아바타 전용 시스템
		// 차량
		else if( itemType == ItemType.VEHICLE)
		{
			// 캐릭터 - 차량, 바디, 스포일러, 휠, 페인트
			SOUND_TYPE vehicleType = (SOUND_TYPE)(int)ZpGlobals.s_ScriptItemDB.GetItemDB( ItemID, KEY_ITEMDB.i_PartsType.ToString());				
			// Any other parts type leaves m_itemType and the icon transform as the previous
			// refresh left them.
			switch( vehicleType)
			{
				case SOUND_TYPE.Body:
				case SOUND_TYPE.Paint:
				{
					m_itemType = vehicleType;
				
					// 아이콘 변경
					TextureItemIcon.transform.localPosition = m_IconBasePos;
					TextureItemIcon.transform.localScale = m_IconBaseScale;
				}break;
				// Spoiler and wheel icons are drawn smaller and placed at m_IconMinPos.
				case SOUND_TYPE.Spolier:
				case SOUND_TYPE.Wheel:
				{
					m_itemType = vehicleType;
				
					// 아이콘 변경
					TextureItemIcon.transform.localPosition = m_IconMinPos;
					TextureItemIcon.transform.localScale = m_IconMinScale;
				}break;
			}//..vehicleType
		}//..if() 차량
		else
		{
			// 페인트ID
			m_itemType = SOUND_TYPE.Paint;
		}//..if()
		
		// 아이템 태그 정보
		SetItemTagInfo();		
				
		// 보유 여부 아이콘 설정
		SetHaveIcon( shopItemInfo.ItemID);
						
		// 아이템 아이콘
		if( ItemID == 0)
		{
			// 아이템이 없는 경우 - 예약, 미확정 아이템 
			NGUITools.SetActive( TextureItemIcon.gameObject, false);
		}//..if() 아이템이 없음
		else
		{
			NGUITools.SetActive( TextureItemIcon.gameObject, true);
			// 텍스쳐 출력
			string strIconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB( ItemID, KEY_ITEMDB.s_Icon.ToString());
			// The icon path is the type's resource folder followed by the DB icon name.
			_strResourcePath += strIconName;

			TextureItemIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture( _strResourcePath);				
		}//..if() 아이템 있음
		
		// 아이템 등급
		if( itemType == ItemType.VEHICLE)
		{
			int itemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB( ItemID, KEY_ITEMDB.i_Class.ToString());
			// Grade 0 is shown as grade 1, so only a negative class hides the grade icon. Example:
			// class 3 loads "Icon/ClassIcon/icon_itemgrade_slot_t3".
			if( itemClass == 0)
			{
				itemClass = 1;
			}//..if()
			
			if( itemClass > 0)
			{
				NGUITools.SetActive( TextureClass.gameObject, true);
				
				string strClassIconName = "Icon/ClassIcon/icon_itemgrade_slot_t";
				TextureClass.mainTexture = ZpGlobals.AssetM.LoadIconTexture( strClassIconName + itemClass.ToString());
			}//..if()
		}//..if()
		
		// 돋보기 버튼 활성/비활성 체크
		SetActiveMagnifierButton( NGUITools.GetActive(ButtonMagnifier.gameObject));
	}//..RefreshElement()
	
	/** @brief 아이템 갱신
	 * @param 
	 * @return 
	 * @date 2015-03-24
	 */
	public void RefreshElement(tagVIPShopItem _vipItemInfo)
	{
		// Must be set before the shared refresh so the checkbox press sends the VIP event.
		m_bVIPItem = true;
		RefreshElement( _vipItemInfo.itemInfo);
		// Unsold VIP items are still listed but cannot be checked.
		CheckBoxItem.isEnabled = _vipItemInfo.bSell;
	}//..RefreshElement()
	
	/** @brief 보유 여부 아이콘 설정
	 * @param 
	 * @return 
	 * @date 2014-08-12
	 */
	public void SetHaveIcon( int itemId)
	{
		LabelLevel.gameObject.SetActive(false);
		// 파츠 - 현재 보유 차량의 칠 타입 여부
		if( ZpItemUtil.IsPaint(itemId))
		{
			// 파츠 - 현재 차량의 칠 타입 - 장착 여부
			if( ZpGlobals.s_ScriptInventoryM.GetEquipPiantItemId() == itemId)
			{
				// Paint items never show owned or level-lock marks, equipped or not.
				HaveIcon.gameObject.SetActive(false);
				LabelOwned.gameObject.SetActive(false);
				if( obj_level_limit != null) obj_level_limit.SetActive( false);
			}//..if()
			else
			{
				HaveIcon.gameObject.SetActive(false);
				LabelOwned.gameObject.SetActive(false);
				if( obj_level_limit != null) obj_level_limit.SetActive( false);
			}//..else()
		}//..if() 파츠
		else if( ZpItemUtil.GetItemType(itemId) == ItemType.PRODUCT)		// 상품류는 항상 갖고 있음
		{
			// Products show the owned mark only if the inventory holds them.
			if( ZpGlobals.s_ScriptInventoryM.IsContainProductItem( itemId))
			{
				NGUITools.SetActive(HaveIcon.gameObject, true);
				NGUITools.SetActive(LabelOwned.gameObject, true);
				if( obj_level_limit != null) obj_level_limit.SetActive( false);
			}//..if()
			else
			{
				NGUITools.SetActive(HaveIcon.gameObject, false);
				NGUITools.SetActive(LabelOwned.gameObject, false);
				if( obj_level_limit != null) obj_level_limit.SetActive( false);
			}//..else()
		}//..if() 제품
		else
		{
			if(false == ZpGlobals.s_ScriptInventoryM.IsContainsItemID(itemId))
			{
				NGUITools.SetActive(LabelOwned.gameObject, false);
				
				// 사용자 레벨에 따른 아이템 출력(노출)
				int itemReqLv = (int)ZpGlobals.s_ScriptItemDB.GetItemDB( itemId, KEY_ITEMDB.i_ReqLv.ToString());
				// A required level of 0 or less means no level limit.
				if( itemReqLv > 0)								// 레벨 제한
				{
					if( itemReqLv <= ZpGlobals.PlayerM.Level)		{ NGUITools.SetActive( HaveIcon.gameObject, false); if( obj_level_limit != null) obj_level_limit.SetActive( false);}				// 클리어
					else
					{
						string strMissColorName = "[FF0000]";
						// Example: required level 10 with player level 8 shows a red 10 and the
						// lock mark.
						ZpItemUtil.SetLabelForLevelInfo( ref LabelLevel, itemReqLv, strMissColorName);	// 미션			
						NGUITools.SetActive( HaveIcon.gameObject, false);
						LabelLevel.gameObject.SetActive(true);
						
						obj_level_limit.SetActive( true);				
					}//..else()
				}//..if() 레벨 제한									
				else		{ NGUITools.SetActive( HaveIcon.gameObject, false); obj_level_limit.SetActive( false);}																					// 노미션
			}//..if() 
			else
			{
				// An owned item still shows the level lock if the player is below its required
				// level.
				NGUITools.SetActive(HaveIcon.gameObject, true);
				NGUITools.SetActive(LabelOwned.gameObject, true);
				
				int itemReqLv = (int)ZpGlobals.s_ScriptItemDB.GetItemDB( itemId, KEY_ITEMDB.i_ReqLv.ToString());
				if( itemReqLv > ZpGlobals.PlayerM.Level)								// 레벨 제한
				{
					string strMissColorName = "[FF0000]";
					ZpItemUtil.SetLabelForLevelInfo( ref LabelLevel, itemReqLv, strMissColorName);	// 미션			
					LabelLevel.gameObject.SetActive(true);
					
					obj_level_limit.SetActive( true);				
				}//..if()
				else
				{
					obj_level_limit.SetActive( false);
				}//..else()				
			}//..else() 
		}//..if() 일반 아이템
	}//..SetHaveIcon()
	
	public void RefreshElement(tagPackageItemInfo shopItemInfo)
	{
		NGUITools.SetActive( gameObject, true);

		// 체크확인 초기화
		CheckBoxItem.isChecked = false;
		
		// 패키지상품인 경우
		value = new tagShopItemInfo();
		value.SN = shopItemInfo.PackageID;
		value.ItemID = shopItemInfo.PackageID;
		value.PackageID = shopItemInfo.PackageID;
		value.GoodsTagInfoList = shopItemInfo.GoodsTagInfoList;
		value.DiscountRate = shopItemInfo.DiscountRate;
		
		int ItemID = value.ItemID;
		
		// 아이템 이름
		string strColorName = "[FFFFFF]";
		if (shopItemInfo.Price.GetPriceType() == KMGoodsType.CASH)
		{
			strColorName = "[FFDF00]";
		}
		
		LabelName.text = strColorName + shopItemInfo.Name;

		// 아이템 태그 정보
		SetItemTagInfo();		
				
		// 패키지 소유, 레벨 제한 표시 없음
		LabelLevel.gameObject.SetActive(false);
		NGUITools.SetActive(HaveIcon.gameObject, false);
		NGUITools.SetActive(LabelOwned.gameObject, false);	
		if( obj_level_limit != null) obj_level_limit.SetActive( false);
		
		NGUITools.SetActive( TextureClass.gameObject, false);
		
		// 아이템 출력 조건
		m_ItemID = ItemID;
					
		// Re-enabled because an earlier fill with ItemID 0 leaves the icon hidden.
		NGUITools.SetActive( TextureItemIcon.gameObject, true);
						
		// 아이템 아이콘
		if( ItemID == 0)
		{
			// 아이템이 없는 경우 - 예약, 미확정 아이템 
			NGUITools.SetActive( TextureItemIcon.gameObject, false);
		}//..if() 아이템이 없음
		else
		{
			// 텍스쳐 출력
			string strResourcePath = "Icon/package/";
			// Package icons load from "Icon/package/" plus the package's own icon name, not from
			// the item DB.
			string strIconName = shopItemInfo.Icon;
			strResourcePath += strIconName;

			TextureItemIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture( strResourcePath);				
		}//..if() 아이템 있음
	}//..RefreshElement()	
	
	// 아이템 태그 출력
	private void SetItemTagInfo()
	{
		// HOT takes priority over NEW, so at most one of them is shown; SALE is decided on its
		// own.
		if( value.IsHaveTag( eGoodsTagType.HOT))
		{
			NGUITools.SetActive( TagHot, true);			
			NGUITools.SetActive( TagNew, false);
		}//..if()
		else if( value.IsHaveTag( eGoodsTagType.NEW))
		{
			NGUITools.SetActive( TagNew, true);
			NGUITools.SetActive( TagHot, false);
		}//..if()
		else
		{
			NGUITools.SetActive(TagNew, false);
			NGUITools.SetActive( TagHot, false);
		}//..if()
			
		// Sale 타입
		if( value.IsHaveTag( eGoodsTagType.SALE))
		{
			NGUITools.SetActive( TagSale, true);
			// The ratio label is shown only together with the SALE tag.
			NGUITools.SetActive( LabelSaleRatio.gameObject, true);
			// 할인율 텍스트
			LabelSaleRatio.text = value.GetSaleRate().ToString() + "%";										
		}//..if()
		else
		{
			NGUITools.SetActive( TagSale, false);							// Sale 없음
			NGUITools.SetActive( LabelSaleRatio.gameObject, false);			// 할인율 없음
		}//..if()
	}//..SetItemTagInfo()		
}//..class ZpStore_StoreManager_Grid_Item_Element
