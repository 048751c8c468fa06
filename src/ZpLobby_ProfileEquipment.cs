/*
 * Fills one profile equipment slot, either the character or a body, spoiler or wheel part, with an
 * icon, a name label, a class sprite, an upgrade level and a rare marker. SetMyEquipInfo reads the
 * local player's inventory, and SetOtherUserEquipInfo takes an item id and level from the caller.
 * Both end in SetEquipResources for an item or EmptyEquip for a blank slot, and SetUpgradeLevel
 * writes the level label.
 */
using UnityEngine;

public class ZpLobby_ProfileEquipment : MonoBehaviour
{
	public enum EquipmentType
	{
		CHARACTER = 0,
		BODY = 1,
		SPOILER,
		WHEEL,
		END
	}

	public UITexture m_TextureEquip;

	public UILabel m_LabelUpgrade;

	public UILabel m_LabelEquipName;

	public UISprite m_SpriteClass;

	public GameObject m_objRare;

	public void SetMyEquipInfo(EquipmentType _EquipType)
	{
		// END and any larger value leave the widgets untouched. A negative value would pass this
		// check and reach the character branch through default.
		if ((int)_EquipType >= 4)
		{
			return;
		}
		switch (_EquipType)
		{
		case EquipmentType.CHARACTER:
		default:
			if (m_TextureEquip != null)
			{
				NGUITools.SetActive(m_TextureEquip.gameObject, true);
			}
			if (m_SpriteClass != null)
			{
				NGUITools.SetActive(m_SpriteClass.gameObject, true);
			}
			if (m_LabelUpgrade != null)
			{
				NGUITools.SetActive(m_LabelUpgrade.gameObject, false);
			}
			// Picks the face icon by the selected original avatar type. Three types use fixed
			// default faces, DISNEY uses the owned avatar item or blanks the slot, and any other
			// type sets no icon. The -1 passes no level, because the mastery level is applied by
			// the block below.
			switch (ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType)
			{
				case BMAvatarClass.RIO:
					SetEquipResources(ZpInventory.defaultRioFace, -1);
					break;
				case BMAvatarClass.VANILLA:
					SetEquipResources(ZpInventory.defaultVanillaFace, -1);
					break;
				case BMAvatarClass.TOTO:
					SetEquipResources(ZpInventory.defaultTotoFace, -1);
					break;
				case BMAvatarClass.DISNEY:
				{
					AldaRo.KMUserItem originalAvatarItem;
					if (ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue(BMAvatarClass.DISNEY, out originalAvatarItem))
					{
						SetEquipResources(originalAvatarItem.itemId, -1);
					}
					else
					{
						EmptyEquip();
					}
					break;
				}
			}
			// Runs after SetEquipResources so it overrides the label and class sprite that call
			// set. The first property's mastery level is shown, and the label is hidden again at
			// the affect-skill table's maximum. With no properties or no owned item, the class
			// sprite is hidden.
			AldaRo.KMUserItem selectedAvatarItem;
			if (ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue(ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType, out selectedAvatarItem))
			{
				if (selectedAvatarItem.PropertyInfoArray.Length > 0)
				{
					Debug.Log((object)("Property : " + selectedAvatarItem.PropertyInfoArray[0].PropertyID));
					if (m_LabelUpgrade != null)
					{
						m_LabelUpgrade.gameObject.SetActive(true);
					}
					SetUpgradeLevel(selectedAvatarItem.PropertyInfoArray[0].MasteryLevel, false);
					if (ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillExpInfo.GetMaxLevel() == selectedAvatarItem.PropertyInfoArray[0].MasteryLevel)
					{
						if (m_LabelUpgrade != null)
						{
							m_LabelUpgrade.gameObject.SetActive(false);
						}
					}
					if (m_SpriteClass != null)
					{
						ZpItemUtil.SetItemClassIcon(ref m_SpriteClass, selectedAvatarItem.itemId, false);
					}
				}
				else if (m_SpriteClass != null)
				{
					m_SpriteClass.gameObject.SetActive(false);
				}
			}
			else if (m_SpriteClass != null)
			{
				m_SpriteClass.gameObject.SetActive(false);
			}
			break;
		case EquipmentType.BODY:
		{
			AldaRo.KMUserItem partItem;
			// Each part slot shows the owned part with its stored upgrade level, or an empty slot
			// when that part is not found.
			if (ZpInventory.Instance.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.BODY, out partItem))
			{
				SetEquipResources(partItem.itemId, partItem.upgradeLevel);
			}
			else
			{
				EmptyEquip();
			}
			break;
		}
		case EquipmentType.SPOILER:
		{
			AldaRo.KMUserItem partItem;
			if (ZpInventory.Instance.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.SPOILER, out partItem))
			{
				SetEquipResources(partItem.itemId, partItem.upgradeLevel);
			}
			else
			{
				EmptyEquip();
			}
			break;
		}
		case EquipmentType.WHEEL:
		{
			AldaRo.KMUserItem partItem;
			if (ZpInventory.Instance.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.WHEEL, out partItem))
			{
				SetEquipResources(partItem.itemId, partItem.upgradeLevel);
			}
			else
			{
				EmptyEquip();
			}
			break;
		}
		}
	}

	public void SetOtherUserEquipInfo(EquipmentType _EquipType, int _nItemID, int _nUpgradeLevel, int char_skill_level = 0)
	{
		if (_EquipType == EquipmentType.END)
		{
			return;
		}
		if (_nItemID <= 0)
		{
			EmptyEquip();
		}
		else
		{
			// Characters show the skill level and parts show their upgrade level: (CHARACTER, id,
			// 3, 5) shows 5 and (BODY, id, 3, 5) shows 3.
			SetEquipResources(_nItemID, _EquipType != 0 ? _nUpgradeLevel : char_skill_level);
		}
	}

	private void SetEquipResources(int _nItemID, int _nUpgradeLevel = -1)
	{
		string text;
		// Avatar icons come from a fixed folder and other items from their type's resource path;
		// the item database's icon name is appended to either.
		text = ((!ZpItemUtil.IsAvatar(_nItemID)) ? ZpItemUtil.GetItemResourcePath(_nItemID) : "Icon/AvatarImage/");
		text += (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Icon.ToString());
		if (m_TextureEquip != null)
		{
			m_TextureEquip.mainTexture = ZpGlobals.AssetM.LoadIconTexture(text);
			if (m_TextureEquip.mainTexture == null)
			{
				NGUITools.SetActive(m_TextureEquip.gameObject, false);
			}
		}
		if (m_LabelEquipName != null)
		{
			ZpUIHelper.AutoUILabelResize(m_LabelEquipName, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Name.ToString()), true);
		}
		Debug.Log((object)("ItemID : " + _nItemID));
		Debug.Log((object)("Level : " + _nUpgradeLevel));
		if (ZpItemUtil.IsAvatar(_nItemID))
		{
			Debug.Log((object)"INCharacter");
			// A level of 0 or below, such as the -1 from SetMyEquipInfo, hides the label instead
			// of showing it.
			if (_nUpgradeLevel <= 0)
			{
				if (m_LabelUpgrade != null)
				{
					m_LabelUpgrade.gameObject.SetActive(false);
				}
			}
			else
			{
				SetUpgradeLevel(_nUpgradeLevel, false);
			}
			if (m_SpriteClass != null)
			{
				ZpItemUtil.SetItemClassIcon(ref m_SpriteClass, _nItemID, false);
			}
		}
		else if (ZpItemUtil.IsCarParts(_nItemID))
		{
			if (m_SpriteClass != null)
			{
				ZpItemUtil.SetItemClassIcon(ref m_SpriteClass, _nItemID, false);
			}
			int itemClass = 0;
			itemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.i_Class.ToString());
			// An unset or non-positive class falls back to class 1 before the enhance table
			// lookup.
			if (itemClass <= 0)
			{
				itemClass = 1;
			}
			tagStatEnhanceInfo statEnhanceInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)itemClass, _nUpgradeLevel);
			if (statEnhanceInfo != null)
			{
				int maxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)itemClass);
				// The level is shown only when the class has an enhance entry for it and the level
				// does not exceed that class's maximum. Otherwise the label is hidden.
				if (maxLevel >= _nUpgradeLevel)
				{
					SetUpgradeLevel(_nUpgradeLevel, true, maxLevel);
				}
				else
				{
					NGUITools.SetActive(m_LabelUpgrade, false);
				}
			}
			else
			{
				NGUITools.SetActive(m_LabelUpgrade, false);
			}
		}
		ZpItemUtil.SetRareItemIcon(m_objRare, _nItemID);
	}

	/// <summary>
	/// Blanks the slot: the icon, class sprite, upgrade label and rare marker are hidden, and the
	/// name label shows the localized no-item text.
	/// </summary>
	private void EmptyEquip()
	{
		if ((bool)m_TextureEquip)
		{
			NGUITools.SetActive(m_TextureEquip.gameObject, false);
		}
		if ((bool)m_SpriteClass)
		{
			NGUITools.SetActive(m_SpriteClass.gameObject, false);
		}
		if ((bool)m_LabelUpgrade)
		{
			NGUITools.SetActive(m_LabelUpgrade.gameObject, false);
		}
		if ((bool)m_SpriteClass)
		{
			NGUITools.SetActive(m_SpriteClass.gameObject, false);
		}
		NGUITools.SetActive(m_objRare, false);
		if (m_LabelEquipName != null)
		{
			m_LabelEquipName.text = ZpGlobalText.Instance.GetString("Result_NoItem");
		}
	}

	private void SetUpgradeLevel(int _nLevel, bool _bVehicle, int _nLimitLevel = 0)
	{
		if (m_LabelUpgrade != null)
		{
			m_LabelUpgrade.gameObject.SetActive(true);
			if (_bVehicle)
			{
				// Vehicle levels are clamped to 0..limit, and the limit itself gets the localized
				// max text. With a limit of 10, level 7 shows as 7, level 10 shows the max text,
				// and -1 shows as 0.
				int shownLevel = Mathf.Clamp(_nLevel, 0, _nLimitLevel);
				if (shownLevel < _nLimitLevel)
				{
					ZpItemUtil.SetLabelForLevelInfo(ref m_LabelUpgrade, shownLevel, string.Empty);
				}
				else
				{
					m_LabelUpgrade.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax");
				}
			}
			else
			{
				ZpItemUtil.SetLabelForLevelInfo(ref m_LabelUpgrade, _nLevel, string.Empty);
			}
		}
	}
}
