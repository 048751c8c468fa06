/*
 * Represents one paint shop grid cell. RefreshElement fills the name, HOT/NEW/SALE tags, sale
 * percentage and icon from a tagShopItemInfo. It then runs the same owned-marker check that the
 * RefreshGridPaintItemElement broadcast triggers. Pressing the checkbox broadcasts the item's SN,
 * or the null ID when unchecked.
 */
using UnityEngine;

public class ZpTuningShop_PaintItemElement : MonoBehaviour
{
	/// <summary>
	/// This index is passed to PlaySoundByIndex when the checkbox is pressed.
	/// </summary>
	public static readonly int SOUND_TYPE_PAINT_INDEX = 4;

	#region Public Members

	public tagShopItemInfo getValue
	{
		get
		{
			return value;
		}
	}

	public UICheckbox CheckBoxItem;

	public UILabel LabelName;
	public UILabel LabelOwned;

	public GameObject TagNew;
	public GameObject TagHot;
	public GameObject TagSale;
	public UILabel LabelSaleRatio;

	public UITexture TextureItemIcon;
	public GameObject HaveIcon;
	#endregion

	#region Private Members

	private tagShopItemInfo value;

	private enum E_PRICE_OPTION
	{
		Icon_Hot = 1,
		Icon_New = 2,
	}

	#endregion

	#region UnityEngine Memberss

	/// <summary>
	/// All tags start hidden until RefreshElement decides which to show.
	/// </summary>
	private void Awake()
	{
		ZpEventListener.AddListener("RefreshGridPaintItemElement", this);

		NGUITools.SetActive(TagNew.gameObject, false);
		NGUITools.SetActive(TagHot.gameObject, false);
		NGUITools.SetActive(TagSale.gameObject, false);
		NGUITools.SetActive(LabelSaleRatio.gameObject, false);
	}

	private void OnDestroy()
	{
		// Unregisters so a destroyed cell no longer receives refresh broadcasts.
		ZpEventListener.RemoveListener(this);
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Activates the object and clears the check, so a reused cell starts unselected. Cash-priced
	/// items get a different name colour tag, and HOT takes precedence over NEW.
	/// </summary>
	public void RefreshElement(tagShopItemInfo shopItemInfo)
	{
		NGUITools.SetActive(this.gameObject, true);

		CheckBoxItem.isChecked = false;

		value = shopItemInfo;

		int ItemId = value.ItemID;

		string colorTag = "[FFFFFF]";

		if (value.Price.GetPriceType() == KMGoodsType.CASH)
		{
			colorTag = "[FFDF00]";
		}

		LabelName.text = colorTag +
			(string)ZpGlobals.s_ScriptItemDB.GetItemDB(value.ItemID, KEY_ITEMDB.s_Name.ToString());

		if (value.IsHaveTag(eGoodsTagType.HOT))
		{
			NGUITools.SetActive(TagHot.gameObject, true);
			NGUITools.SetActive(TagNew.gameObject, false);
		}
		else if (value.IsHaveTag(eGoodsTagType.NEW))
		{
			NGUITools.SetActive(TagNew.gameObject, true);
			NGUITools.SetActive(TagHot.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(TagNew.gameObject, false);
			NGUITools.SetActive(TagHot.gameObject, false);
		}

		if (value.IsHaveTag(eGoodsTagType.SALE))
		{
			NGUITools.SetActive(TagSale.gameObject, true);
			NGUITools.SetActive(LabelSaleRatio.gameObject, true);
			LabelSaleRatio.text = value.GetSaleRate().ToString() + "%";
		}
		else
		{
			NGUITools.SetActive(TagSale.gameObject, false);
			NGUITools.SetActive(LabelSaleRatio.gameObject, false);
		}

		// The icon path is the paint resource folder followed by the item's icon name from the
		// item DB.
		string szPath = ZpItemUtil.GetItemResourcePath(ItemType.PAINT);
		string szTemp = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(value.ItemID, KEY_ITEMDB.s_Icon.ToString());
		szPath += szTemp;

		TextureItemIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(szPath);

		RefreshGridPaintItemElement();
	}

	/// <summary>
	/// Does nothing before an item is assigned. The owned marker stays hidden if the original
	/// vehicle has no paint part, and shows only when the equipped paint ID equals this cell's
	/// item.
	/// </summary>
	private void RefreshGridPaintItemElement()
	{
		if (null == value)
		{
			return;
		}
		if (!ZpGlobals.s_ScriptInventoryM.IsContainOriginalVehicleParts(ZpInventory.VEHICLE_PARTS.PAINT))
		{
			NGUITools.SetActive(HaveIcon.gameObject, false);
			NGUITools.SetActive(LabelOwned.gameObject, false);

			return;
		}

		if (ZpGlobals.s_ScriptInventoryM.GetEquipPiantItemId() != value.ItemID)
		{
			NGUITools.SetActive(HaveIcon.gameObject, false);
			NGUITools.SetActive(LabelOwned.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(HaveIcon.gameObject, true);
			NGUITools.SetActive(LabelOwned.gameObject, true);

			LabelOwned.text = ZpGlobalText.Instance.GetString("Owned");
		}
	}

	#endregion

	#region Handler Events

	/// <summary>
	/// Reads this object's UICheckbox: checked sends value.SN and unchecked sends
	/// CHECKED_ITTEM_ID_NULL. The sound plays only if a ZpPlaySound component is present.
	/// </summary>
	private void PressCheckBox_Element()
	{
		UICheckbox AUICheckBox = GetComponent<UICheckbox>();

		int CHECKED_state = ZpStore.CHECKED_ITTEM_ID_NULL;
		if (AUICheckBox.isChecked)
		{
			CHECKED_state = value.SN;
		}

		ZpEventListener.Broadcast("OnSelectPaintShopGridItemElement", CHECKED_state);

		ZpPlaySound PlaySound = this.gameObject.GetComponent<ZpPlaySound>();
		if (null != PlaySound)
		{
			PlaySound.PlaySoundByIndex(SOUND_TYPE_PAINT_INDEX);
		}
	}

	#endregion
}
