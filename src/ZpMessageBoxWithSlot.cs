/*
 * Message box with an item slot. Setting ItemID resolves the slot's name and icon from the item
 * data, ItemUID lights upgrade-level dots from the player's inventory, and ItemLv writes a level
 * label. Awake records the dot row's base position and resets the slot decorations, so the setters
 * belong after Awake; ItemID and ItemLv need m_SlotItemImg and m_ItemLv to be assigned. Confirm
 * broadcasts the Yes event, with the item level when m_bCastLv is set. Any close that succeeds
 * also broadcasts CancelGachaPurchase and closes the tweet box.
 */
using UnityEngine;

public class ZpMessageBoxWithSlot : ZpMessageBox
{

	public UILabel m_ItemLv;
	public UILabel m_SlotItemName;
	public UISprite			m_spriteClass;				// 아이템 등급 아이콘
	public GameObject		m_objRare;					// 아이템 희귀도 아이콘

	public bool m_WeeklyItem;

	public Transform m_LevelDots;
	public UISprite[] m_LevelDotsBG;
	public UISprite[] m_LevelDotsOn;

	/// <summary>
	/// ItemUID places the dot row relative to this position.
	/// </summary>
	private Vector3 m_DotBasePos;

	public GameObject mObj_ItemEffect;

	/// <summary>
	/// When true, confirm sends m_nItemLv as the argument in place of the parameter.
	/// </summary>
	public bool		m_bCastLv = false;
	/// <summary>
	/// Changed only by ItemLv, and only for values it displays.
	/// </summary>
	protected int	m_nItemLv = 0;
	protected int	m_ItemID = 0;

	#region Properties

	public int ItemID
	{
		set
		{
			m_ItemID = value;
			string strResourcePath = string.Empty;
			string strIconName = string.Empty;
			
			// ID 0 means no item: the image and level label are hidden and nothing is loaded.
			if (m_ItemID == 0)
			{
				NGUITools.SetActive(m_SlotItemImg.gameObject, false);
				NGUITools.SetActive(m_ItemLv.gameObject, false);
				return;
			}
			else if (m_ItemID == 1)
			{
				// ID 1 shows the current avatar's default face: a per-class default ID, or the
				// current avatar ID for DISNEY; any other class leaves the ID at 0.
				long lItemdbID = 0;
				BMAvatarClass curAvatarClass = ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType;
				switch(curAvatarClass)
				{
				case BMAvatarClass.RIO:
					lItemdbID = ZpInventory.defaultRioFace;
					break;
				case BMAvatarClass.VANILLA:
					lItemdbID = ZpInventory.defaultVanillaFace;
					break;
				case BMAvatarClass.TOTO:
					lItemdbID = ZpInventory.defaultTotoFace;
					break;
				case BMAvatarClass.DISNEY:
					lItemdbID = ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarID();
					break;
				}

				ZpUIHelper.AutoUILabelResize(m_SlotItemName, (string)ZpGlobals.s_ScriptItemDB.GetItemDB((int)lItemdbID, KEY_ITEMDB.s_Name.ToString()), true);
				strResourcePath = "Icon/MessageIcon/";
				strIconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB((int)lItemdbID, KEY_ITEMDB.s_Faceicon.ToString());
				NGUITools.SetActive(m_ItemLv.gameObject, false);
			}
			else
			{
				tagPackageItemInfo tempPackageInfo;
				
				// 우편에서 지급품 받을 때 팩키지 아이콘도 보이도록 조치.
				if (ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetPackgeValue(m_ItemID, out tempPackageInfo))
				{
					// Package IDs use the package folder, icon and name, with the level label
					// hidden.
					strResourcePath = "Icon/package/";
					strIconName = tempPackageInfo.Icon;
					ZpUIHelper.AutoUILabelResize(m_SlotItemName, tempPackageInfo.Name, true);
					NGUITools.SetActive(m_ItemLv.gameObject, false);
				}
				else
				{
					ZpUIHelper.AutoUILabelResize(m_SlotItemName, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ItemID, KEY_ITEMDB.s_Name.ToString()), true);
					ItemType itemType = ZpItemUtil.GetItemType(m_ItemID);
					strResourcePath = ZpItemUtil.GetItemResourcePath(itemType);
					int iTempPartsID = ZpItemUtil.GetPartsID(m_ItemID);
					NGUITools.SetActive(m_ItemLv.gameObject, false);
					m_ItemLv.text = string.Empty;

					// Only vehicles and paints show the level label; every other type stays hidden
					// from the earlier SetActive call.
					if (itemType == ItemType.VEHICLE
					    || itemType == ItemType.PAINT)
					{
						NGUITools.SetActive(m_ItemLv.gameObject, true);
					}
					else if (itemType == ItemType.GOODS
					         || itemType == ItemType.SPECIAL
					         || itemType == ItemType.PAINT
					         || itemType == ItemType.COUPON)
					{
						NGUITools.SetActive(m_ItemLv.gameObject, false);
					}
					
					if (ZpItemUtil.IsCarParts(m_ItemID))
					{
						// #ENHANCE_ITEM
						ZpInventory.VEHICLE_PARTS partsType = ZpItemUtil.GetPartsType(m_ItemID);
						switch (partsType)
						{
						case ZpInventory.VEHICLE_PARTS.SPOILER:
							break;
						case ZpInventory.VEHICLE_PARTS.WHEEL:
							break;
						}
					}
					// Non-package items always take their icon name from the item DB.
					strIconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ItemID, KEY_ITEMDB.s_Icon.ToString());
				}
			}
			// Folder and icon name are joined without a separator, so each folder string above
			// ends with a slash.
			strResourcePath = strResourcePath + strIconName;
			m_SlotItemImg.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strResourcePath);

			// 메인텍쳐에 따라 스케일 조정
			if (m_SlotItemImg.mainTexture)
			{
				// Sized to the texture's pixels before MakePixelPerfect, and only when a texture
				// loaded.
				m_SlotItemImg.transform.localScale = new Vector3(m_SlotItemImg.mainTexture.width, m_SlotItemImg.mainTexture.height, m_SlotItemImg.transform.localScale.z);
			}

			if (m_PixelPerfect)
			{
				m_SlotItemImg.MakePixelPerfect();
			}

			if (ZpItemUtil.IsCarParts(m_ItemID)
			    && ZpItemUtil.GetPartsType(m_ItemID) != ZpInventory.VEHICLE_PARTS.VEHICLE)
			{
				// Car parts other than whole vehicles end at a fixed 110 by 110, overriding the
				// sizing above because this runs last.
				m_SlotItemImg.transform.localScale = new Vector3(110.0f, 110.0f, 1.0f);
			}

			// The slot image is shown even if no texture loaded.
			NGUITools.SetActive(m_SlotItemImg.gameObject, true);
			
			// 아이템 등급 아이콘, 이미지 리소스 가져오기
			ZpItemUtil.SetItemClassIcon(ref m_spriteClass, m_ItemID, false);
			ZpItemUtil.SetRareItemIcon(m_objRare, m_ItemID);
			
		}
	}

	public long ItemUID
	{
		set		// 내 인벤토리
		{
			long lUID = value;
			// UID 0, or a UID not in the inventory, leaves the dots as they were.
			if (lUID == 0)
			{
				return;
			}

			AldaRo.KMUserItem userItem;

			if (!ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(lUID, out userItem))
			{
				return;
			}
			
			tagStatEnhanceInfo enhanceInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)userItem.itemClass, userItem.upgradeLevel);
			
			if (enhanceInfo != null)
			{
				int iLevelMax = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)userItem.itemClass);
				
				// Caps the dot count at the number of background dots.
				if(iLevelMax > m_LevelDotsBG.Length)
				{
					iLevelMax = m_LevelDotsBG.Length;
				}
				
				for (int n = 0; n < iLevelMax; ++n)
				{
					NGUITools.SetActive(m_LevelDotsBG[n].gameObject, true);
					
					// Dots below the upgrade level are lit; for example, level 3 lights dots 0, 1
					// and 2. This setter only turns dots on, never off.
					if (userItem.upgradeLevel > n)
					{
						NGUITools.SetActive(m_LevelDotsOn[n].gameObject, true);
					}
				}
				
				// Shifts the row right by 5 for each dot fewer than 9; for example, a maximum of 5
				// gives (9 - 5) * 5 = 20.
				float fTempOffset = (9 - iLevelMax) * 5;
				m_LevelDots.localPosition = new Vector3(m_DotBasePos.x + fTempOffset, m_DotBasePos.y, m_DotBasePos.z);
			}
		}
	}

	//! 아이템 등급 프로퍼티
	public int ItemLv
	{
		set
		{
			// -1 clears the label only while an item ID is set, and 0 always clears it; in both
			// cases m_nItemLv keeps its previous value.
			if (value == -1 && m_ItemID != 0)
			{
				m_ItemLv.text = string.Empty;
				return;
			}
			else if (value == 0)
			{
				m_ItemLv.text = string.Empty;
				return;
			}

			ZpUIHelper.AutoUILabelResize(m_ItemLv, ZpGlobalText.Instance.GetString("Level") + " " + value.ToString(), true);

			m_nItemLv = value;
		}
	}

	#endregion

	#region Unity

	public bool WeeklyItem
	{
		set{
			m_WeeklyItem = value;
		}
	}

	protected void Awake()
	{
		base.Awake();

		if (m_LevelDots != null)
		{
			// Captured once, so later ItemUID calls offset from a fixed base.
			m_DotBasePos = m_LevelDots.transform.localPosition;
		}

		// The slot image starts on, and the rarity mark and class sprite start off until ItemID
		// sets them.
		NGUITools.SetActive(m_SlotItemImg.gameObject, true);
		// 희귀 아이템 off
		NGUITools.SetActive(m_objRare, false);
		
		if (m_spriteClass != null)
		{
			NGUITools.SetActive(m_spriteClass.gameObject, false);	// 등급이미지 off
		}
	}

	protected void Start()
	{
		base.Start();
	}

	#endregion

	#region 버튼이벤트
	
	protected override void Press_Comfirm()
	{
		if (msgBroadcastYes != null)
		{
			if (m_bCastLv)
			{
				// The level number is the event argument.
				ZpEventListener.Broadcast(msgBroadcastYes, m_nItemLv);
			}
			else
			{
				// 상태없이 메시지 처리.
				if (m_Parameter == null)
				{
					ZpEventListener.Broadcast(msgBroadcastYes);
				}
				else
				{
					// The whole ZpParameter object is passed.
					ZpEventListener.Broadcast(msgBroadcastYes, m_Parameter);
				}
			}
			
		}
		else
		{
			// 상태를 가지고 메시지 처리.
			ZpGlobals.GlobalGUI.GUI_Comfirm(hDelegate);
		}

		// Cleared so the close below does not broadcast the Yes event a second time, as the
		// back button would.
		backBtnCall = false;
		PressButton_Close();
	}

	public override bool PressButton_Close()
	{
		// The extra cleanup runs only when the base actually closed the box.
		bool bClose = base.PressButton_Close();

		if (bClose)
		{
			ZpEventListener.Broadcast("CancelGachaPurchase", new ZpParameter());

			ZpGlobals.GlobalGUI.CloseTweetBox();
		}

		return bClose;
	}
	#endregion
}
