/*
 * Drives one garage grid cell for a user-owned vehicle part or costume. Initialize checks that the
 * item is in the inventory, picks a sound type and icon layout from the part type, syncs the
 * checkbox with the room's selected UID, and fills the level, level-lock, icon, class, rare and
 * equipped marks. Cells can be initialized again with other items, so each branch resets the icon
 * transform and checkbox state it relies on. A press passes through a static press flag, an expiry
 * check and a level check before it broadcasts the selection and plays the sound for the stored
 * sound type.
 */
using UnityEngine;
using AldaRo;
using System.Collections;

public class ZpGarage_Grid_Item_Element : ZpGeneralContents
{
	public ZpUICheckbox CheckBoxItem;
	public UILabel LabelName;
	public UITexture TextureItemIcon;
	public UISprite SpriteClass;
	public GameObject objRare;

	public GameObject obj_level_limit;
	
	public UILabel labelLimitedLevel;
	
	public GameObject objUpgradeTimer;

	public GameObject PeriodMask;

	public UILabel txt_upgradeLV;
	public UISprite SpriteEquippedItem;

	private KMUserItem value;
	public KMUserItem getValue { get { return value; } }

	private bool mb_EquipEnableLevel;
	public bool EquipEnableLevel { get { return mb_EquipEnableLevel; } }

	// 사운드
	private SOUND_TYPE m_itemType = SOUND_TYPE.NONE;
	/// <summary>
	/// Only ever set to false here, so the decompose toggle branch in PressCheckBox_Element is
	/// skipped unless something else sets it.
	/// </summary>
	private bool is_check_decompose;
	Vector3 m_IconMinPos = new Vector3(64, -60, -3);
	Vector3 m_IconMinScale = new Vector3(100, 100, 1);
	/// <summary>
	/// Captured from the prefab in Awake so Body and Paint items can restore the icon after an
	/// earlier costume, spoiler or wheel item shrank it in this reused cell.
	/// </summary>
	Vector3 m_IconBasePos = new Vector3();
	Vector3 m_IconBaseScale = new Vector3();
	void Awake()
	{
		m_IconBasePos = TextureItemIcon.transform.localPosition;
		m_IconBaseScale = TextureItemIcon.transform.localScale;
		
		is_check_decompose = false;

		// The class sprite starts hidden. ZpItemUtil.SetItemClassIcon decides its final state
		// during Initialize.
		NGUITools.SetActive(SpriteClass.gameObject, false);
	}

	void OnDisable()
	{
		// Stopping by string name only cancels coroutines started by string, which is how
		// SetPeriodTimer starts this one.
		StopCoroutine("CoroutinePeriodTimer");
	}

	public override void Initialize (ZpParameter _parms) 
	{
		// Empty or wrong-typed parameters hide the cell instead of showing stale data from a
		// previous item.
		if (_parms == null || _parms.Length() < 1)
		{
			NGUITools.SetActiveSelf(gameObject, false);
			return;
		}
		
		value = _parms[0] as KMUserItem;
		if (value == null)
		{
			NGUITools.SetActiveSelf(gameObject, false);
			return;
		}
		
		NGUITools.SetActive(gameObject, true);
		
		// The timer badge shows while either the item's own upgrade or its skill's upgrade is
		// still running. The skill check applies only when the affect table knows that skill.
		NGUITools.SetActive(objUpgradeTimer, ( !ZpItemUtil.IsItemUpgradeEnd(value.UpgradeCompleteDate) || ( ZpGlobals.s_ScriptCSVDataPool.IfAffect.IsContainAffectID(value.SkillInfo) && !ZpItemUtil.IsItemUpgradeEnd(value.SkillInfo.UpgradeCompleteDate) ) ) );
		
		int nItemId = value.itemId;

		ZpUIHelper.AutoUILabelResize(LabelName, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemId, KEY_ITEMDB.s_Name.ToString()), true);
		
		ItemType enItemType = ZpItemUtil.GetItemType(nItemId); 
		int		 nPartsID = ZpItemUtil.GetPartsID(nItemId);
		string strResourcePath = ZpItemUtil.GetItemResourcePath(enItemType);
		long lUID = value.itemUid;

		KMUserItem itemCheck = null;

		// Only vehicles and costumes are looked up in the inventory. For any other type itemCheck
		// stays null, so the error below is logged and the cell keeps its old visuals.
		if(enItemType == ItemType.VEHICLE || 
		   enItemType == ItemType.COSTUME )
		{			
			if (!ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(lUID, out itemCheck))
			{
                return;
			}
		}

		if (itemCheck == null )
		{
			Debug.LogError("ZpGarage_Grid_ItemElement::Initialize() -  Item ID : " + value.itemId + ", Item UID : " + value.itemUid + ", not contain user Inventory.");
            return;
		}

		int nClass = itemCheck.itemClass;
		int nLevel = itemCheck.upgradeLevel;

		long lSelectUID = ZpGlobals.SceneM.MainMenuScene.MyRoom.SelectdItemUID;
		
		if (enItemType == ItemType.COSTUME)
		{
			m_itemType = SOUND_TYPE.Costume;

			TextureItemIcon.transform.localScale = m_IconMinScale;

			if ( itemCheck.PropertyInfoArray.Length > 0 )
			{	
				txt_upgradeLV.gameObject.SetActive(true);
				ZpItemUtil.SetLabelForLevelInfo(ref txt_upgradeLV, itemCheck.PropertyInfoArray[0].MasteryLevel, string.Empty);
			}
			else
			{
				txt_upgradeLV.gameObject.SetActive(false);
			}
		
			
			
			bool bChecked = CheckBoxItem.isChecked;
			
			// When nothing is selected, the cell whose UID matches the currently worn avatar
			// becomes checked and broadcasts itself as the selection, so the info panel opens on
			// the worn item.
			if(lSelectUID == ZpGarage.CHECKED_ITTEM_ID_NULL)
			{
				KMUserItem checkItem;
				BMAvatarClass AvatarType = ZpItemUtil.GetAvatarType(value.itemId);
				if(ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(AvatarType, out checkItem))
				{
					if(value.itemUid == checkItem.itemUid)
					{
						ZpEventListener.Broadcast("OnSelectMyRoomGridItemElement", value.itemUid, true);
						CheckBoxItem.isChecked = true;
					}
					else
					{
						CheckBoxItem.isChecked = false;
					}
				}
				else
				{
					CheckBoxItem.isChecked = false;
				}
			}
			else
			{
				if(lSelectUID == value.itemUid)
				{
					CheckBoxItem.isChecked = true;
				}
				else
				{
					CheckBoxItem.isChecked = false;
				}
			}

			// On a state change, the tween's start alpha and the sprite alpha are both set to the
			// new state so the check mark does not fade from its previous value.
			if(bChecked != CheckBoxItem.isChecked)
			{
				TweenColor Tcolor = CheckBoxItem.checkSprite.GetComponent<TweenColor>();
				if(Tcolor != null)
				{
					Color c = Tcolor.from;
					c.a = (CheckBoxItem.isChecked ? 1.0f : 0.0f);
					Tcolor.from = c;
					
					if(CheckBoxItem.checkSprite != null)
					{
						CheckBoxItem.checkSprite.alpha = c.a;
					}
				}
			}			
		}
		else if (enItemType == ItemType.VEHICLE)
		{
			int nPartsType = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemId, KEY_ITEMDB.i_PartsType.ToString());
			// Part types from the item DB share numbers with SOUND_TYPE (1 Body, 2 Spolier, 3
			// Wheel, 5 Paint). The raw value is cast straight into m_itemType. Any other part type
			// leaves m_itemType and the icon transform unchanged.
			if (nPartsType == (int)SOUND_TYPE.Body)
			{
				m_itemType = (SOUND_TYPE)nPartsType;

				TextureItemIcon.transform.localPosition = m_IconBasePos;
				TextureItemIcon.transform.localScale = m_IconBaseScale;
			}
			else if (nPartsType == (int)SOUND_TYPE.Spolier)//spoiler
			{
				m_itemType = (SOUND_TYPE)nPartsType;
				TextureItemIcon.transform.localScale = m_IconMinScale;
			}
			else if (nPartsType == (int)SOUND_TYPE.Wheel)
			{
				m_itemType = (SOUND_TYPE)nPartsType;
				TextureItemIcon.transform.localScale = m_IconMinScale;
			}
			else if (nPartsType == (int)SOUND_TYPE.Paint)
			{
				m_itemType = (SOUND_TYPE)nPartsType;

				TextureItemIcon.transform.localPosition = m_IconBasePos;
				TextureItemIcon.transform.localScale = m_IconBaseScale;
			}

			bool bChecked = CheckBoxItem.isChecked;
			// Same selection rule as the costume branch, but it matches against the currently
			// fitted part of the same vehicle part type.
			if(lSelectUID == ZpGarage.CHECKED_ITTEM_ID_NULL)
			{
				ZpInventory.VEHICLE_PARTS PartsType = ZpItemUtil.GetPartsType(value.itemId);
				KMUserItem checkItem;
				if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(PartsType, out checkItem))
				{
					if(value.itemUid == checkItem.itemUid)
					{
						ZpEventListener.Broadcast("OnSelectMyRoomGridItemElement", value.itemUid, true);
						CheckBoxItem.isChecked = true;
					}
					else
					{
						CheckBoxItem.isChecked = false;
					}
				}
				else
				{
					CheckBoxItem.isChecked = false;
				}
			}
			else
			{
				if(lSelectUID == value.itemUid)
				{
					CheckBoxItem.isChecked = true;
				}
				else
				{
					CheckBoxItem.isChecked = false;
				}
			}

			if(bChecked != CheckBoxItem.isChecked)
			{
				TweenColor Tcolor = CheckBoxItem.checkSprite.GetComponent<TweenColor>();
				if(Tcolor != null)
				{
					Color c = Tcolor.from;
					c.a = (CheckBoxItem.isChecked ? 1.0f : 0.0f);
					Tcolor.from = c;
					
					if(CheckBoxItem.checkSprite != null)
					{
						CheckBoxItem.checkSprite.alpha = c.a;
					}
				}
			}
			int nItemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemId, KEY_ITEMDB.i_Class.ToString());
			if (nItemClass <= 0) 
				nItemClass = 1;
			// With enhance data, the label level is clamped to the class maximum. For example, a
			// max of 10 and an upgradeLevel of 12 gives 10, and then the text is replaced by the
			// max-level string. Without enhance data the raw upgradeLevel is shown.
			tagStatEnhanceInfo info = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)(itemCheck.itemClass), itemCheck.upgradeLevel);
			if (info != null)
			{
				int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)(itemCheck.itemClass));
				int nReportLevel = Mathf.Clamp(itemCheck.upgradeLevel, 0, nMaxLevel);
				ZpItemUtil.SetLabelForLevelInfo(ref txt_upgradeLV, nReportLevel, string.Empty);
				if (nReportLevel >= nMaxLevel )
				{
					ZpUIHelper.AutoUILabelResize(txt_upgradeLV, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax"), true);
				}
			}
			else
			{
				ZpItemUtil.SetLabelForLevelInfo(ref txt_upgradeLV, itemCheck.upgradeLevel, string.Empty);
			}
		}

		int nItemReqLevel = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemId, KEY_ITEMDB.i_ReqLv.ToString());
		// A required level of 0 or less means no limit. A higher requirement than the player's
		// level shows the lock overlay and greys the upgrade label.
		if (nItemReqLevel > 0  && nItemReqLevel > ZpGlobals.PlayerM.Level)
		{
			obj_level_limit.SetActive(true);
			txt_upgradeLV.color = new Color(50.0f/255.0f, 50.0f/255.0f, 50.0f/255.0f);
			ZpItemUtil.SetLabelForLevelInfo(ref labelLimitedLevel, nItemReqLevel, string.Empty);
		}
		else
		{
			obj_level_limit.SetActive(false);
			txt_upgradeLV.color = Color.white;
		}

		string strIconTex = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemId, KEY_ITEMDB.s_Icon.ToString());		//tk파일명
		// The icon path is the type's resource folder followed by the DB icon name.
		strResourcePath = strResourcePath  + strIconTex;
		TextureItemIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strResourcePath);
		ZpItemUtil.SetItemClassIcon(ref SpriteClass, nItemId, false);
		
        ZpItemUtil.SetRareItemIcon(objRare, nItemId);

		SetEquippedItem();
	}

	/// <summary>
	/// The equipped mark compares against the original vehicle part or avatar, not the current
	/// selection. For avatars it also requires the original selected avatar type to equal this
	/// item's type, so costumes of another avatar never show the mark.
	/// </summary>
	void SetEquippedItem()
	{
		bool bTmp = false;
		if (ZpItemUtil.IsCarParts(value.itemId))
		{
			KMUserItem checkItem;
			ZpInventory.VEHICLE_PARTS PartsType = ZpItemUtil.GetPartsType(value.itemId);
			if (ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(PartsType, out checkItem))
			{
				bTmp = (value.itemUid == checkItem.itemUid);
			}
		}
		else if (ZpItemUtil.IsAvatar(value.itemId))
		{
			KMUserItem checkItem;
			BMAvatarClass AvatarType = ZpItemUtil.GetAvatarType(value.itemId);
			if(ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType == AvatarType && ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue(AvatarType, out checkItem))
			{
				bTmp = (value.itemUid == checkItem.itemUid);
			}
		}

		SetEnableEquipedItemMark(bTmp);
	}

	public void SetEnableEquipedItemMark(bool _bEnable)
	{
		NGUITools.SetActive(SpriteEquippedItem.gameObject, _bEnable);
	}

	/// <summary>
	/// The mask shows at once if the expiry tick has passed. Any running countdown is stopped
	/// before a new one starts, so only one countdown runs per cell.
	/// </summary>
	void SetPeriodTimer( bool isPeriodFlag, long expirationTick )
	{
		if (PeriodMask == null)
			return;
		
		if (ZpRealTime.NowRealTime().Ticks > expirationTick)
			PeriodMask.SetActive(true);
		else
			PeriodMask.SetActive(false);
		
		StopCoroutine("CoroutinePeriodTimer");
		if ( isPeriodFlag )
			StartCoroutine("CoroutinePeriodTimer", expirationTick);
	}

	/// <summary>
	/// Polls until expiry is within 10 seconds (every second in dev mode) or within one hour (every
	/// 60 seconds otherwise). For example, with 3 hours left it loops about 2 hours and then shows
	/// the mask with an hour still remaining.
	/// </summary>
	IEnumerator CoroutinePeriodTimer( long expirationTick )
	{
		if (PeriodMask == null)
			yield break;
		
		if (ZpPeriodManager.s_DevMode)
		{
			while (ZpRealTime.NowRealTime().AddSeconds(10).Ticks < expirationTick)
				yield return new WaitForSeconds(1);
		}
		else
		{
			while (ZpRealTime.NowRealTime().AddHours(1).Ticks < expirationTick)
				yield return new WaitForSeconds(60);
		}
		
		PeriodMask.SetActive(true);
	}

	public void TutorialSelect()
	{
		PressCheckBox_Element();
	}

	void PressCheckBox_Element()
	{
		// While the static press flag is set, a second press only snaps the checkbox back to the
		// real selection, so the toggle the press caused is undone.
		if (ZpGarage.IsPressButton)
		{
			CheckBoxItem.isChecked = (ZpGlobals.SceneM.MainMenuScene.MyRoom.SelectdItemUID == getValue.itemUid ? true : false);
			return;
		}
		
		ZpGarage.IsPressButton = true;
		
		if (is_check_decompose)
		{
			CheckBoxItem.isChecked = !CheckBoxItem.isChecked;
			return;
		}
		
		ItemType enItemType = ZpItemUtil.GetItemType(value.itemId); 
		KMUserItem itemCheck = new KMUserItem();
		
		if(enItemType == ItemType.VEHICLE || 
		   enItemType == ItemType.COSTUME )
		{			
			if (!ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(value.itemUid, out itemCheck))
			{
				return;
			}
		}
		
		if (itemCheck == null )
		{
			Debug.LogError("ZpGarage_Grid_ItemElement::Initialize() -  Item ID : " + value.itemId + ", Item UID : " + value.itemUid + ", not contain user Inventory.");
			return;
		}
		
		if (itemCheck.bPeriod)
		{
			// An expired period item is unchecked and unmarked. It opens a repurchase dialog,
			// which raises "OnRepurchaseConfirm" with the item ID, instead of selecting the item.
			if (itemCheck.lExpirationDateTick <= ZpRealTime.NowRealTime().Ticks)
			{
				CheckBoxItem.isChecked = false;
				SetEnableEquipedItemMark(false);
				
				ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot (
					"OnRepurchaseConfirm",
					null,
					ZpGlobalGUI.MsgBoxTitleIcon.None,
					ZpGlobalText.Instance.GetString("Period_Title"), 
					itemCheck.itemId,
					string.Format(ZpGlobalText.Instance.GetString("Period_Repurchase_Confirm"), ZpItemDB.Instance.GetItemDB(itemCheck.itemId, KEY_ITEMDB.s_Name.ToString())),
					new ZpParameter(new object[]{itemCheck.itemId}));
				
				return;
			}
		}
		
		int nItemReqLevel = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemCheck.itemId, KEY_ITEMDB.i_ReqLv.ToString());
		// A level-locked item still gets selected and broadcast below. EquipEnableLevel only
		// records that it cannot be equipped, after a short message is shown.
		if (nItemReqLevel > 0  && nItemReqLevel > ZpGlobals.PlayerM.Level)
		{
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("ReqLv_NotEquip_Message"), 0.8f);
			mb_EquipEnableLevel = false;
		}
		else
		{
			mb_EquipEnableLevel = true;
		}

        long lSelectItemUID = value.itemUid;
		ZpEventListener.Broadcast("OnSelectMyRoomGridItemElement", lSelectItemUID, true);

		
		// 사운드 플레이
		ZpPlaySound itemSound = transform.GetComponentInChildren<ZpPlaySound>();
		// Sound indices are zero-based against SOUND_TYPE. For example, Wheel (3) plays index 2
		// and Costume (4) plays index 3. A cell never given a type plays NONE's index 6.
		itemSound.PlaySoundByIndex((int) m_itemType - 1);
	}

	// 사운드 타입
	private enum SOUND_TYPE
	{
		Body = 1,
		Spolier = 2,
		Wheel = 3,
		Costume = 4,
		Paint = 5,
		Destroy = 6,
		NONE = 7,
	}
}
