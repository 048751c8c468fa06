/*
 * Represents one grid row made of a fixed set of element slots, optionally with a gachapon button.
 * Each fill method hides every slot and then shows and fills the first N slots for N input values,
 * so the input must be no longer than ItemElementPare. Checkbox state on the active slots records
 * the selected element and is read back by IsCheckedRadioElementItem.
 */
using UnityEngine;

public class ZpStore_StoreManager_Grid_Item : MonoBehaviour
{
	public ZpStore_StoreManager_Grid_Item_Element[] ItemElementPare;

	public UIButton m_BtnGachapon;

	public UISprite m_SpriteGashapon;

	/// <summary>
	/// Shop and VIP rows destroy the gachapon button, while package rows keep it as Awake left it,
	/// hidden.
	/// </summary>
	public void RefreshItemValue(tagShopItemInfo[] pareItemInfoValue)
	{
		foreach (ZpStore_StoreManager_Grid_Item_Element element in ItemElementPare)
		{
			NGUITools.SetActive(element.gameObject, false);
		}
		for (int j = 0; j < pareItemInfoValue.Length; j++)
		{
			NGUITools.SetActive(ItemElementPare[j].gameObject, true);
			ItemElementPare[j].RefreshElement(pareItemInfoValue[j]);
		}
		if ((bool)m_BtnGachapon)
		{
			Object.Destroy(m_BtnGachapon.gameObject);
			m_BtnGachapon = null;
		}
	}

	public void RefreshItemValue(tagPackageItemInfo[] pareItemInfoValue)
	{
		foreach (ZpStore_StoreManager_Grid_Item_Element element in ItemElementPare)
		{
			NGUITools.SetActive(element.gameObject, false);
		}
		for (int j = 0; j < pareItemInfoValue.Length; j++)
		{
			NGUITools.SetActive(ItemElementPare[j].gameObject, true);
			ItemElementPare[j].RefreshElement(pareItemInfoValue[j]);
		}
	}

	public void RefreshVIPItemValue(tagVIPShopItem[] _vipItem)
	{
		foreach (ZpStore_StoreManager_Grid_Item_Element element in ItemElementPare)
		{
			NGUITools.SetActive(element.gameObject, false);
		}
		for (int j = 0; j < _vipItem.Length; j++)
		{
			NGUITools.SetActive(ItemElementPare[j].gameObject, true);
			ItemElementPare[j].RefreshElement(_vipItem[j]);
		}
		if (m_BtnGachapon != null)
		{
			Object.Destroy(m_BtnGachapon.gameObject);
			m_BtnGachapon = null;
		}
	}

	/// <summary>
	/// Only active slots are touched; each is unchecked first and checked again, with its magnifier
	/// button shown, when its SN equals itemSN.
	/// </summary>
	public void SetCheckItemByItemSN(int itemSN)
	{
		foreach (ZpStore_StoreManager_Grid_Item_Element element in ItemElementPare)
		{
			if (ZpUtility.GetActive(element.gameObject))
			{
				tagShopItemInfo getValue = element.getValue;
				UICheckbox checkbox = element.GetComponent<UICheckbox>();
				checkbox.isChecked = false;
				if (itemSN == getValue.SN)
				{
					checkbox.isChecked = true;
					element.SetActiveMagnifierButton(true);
				}
				else
				{
					element.SetActiveMagnifierButton(false);
				}
			}
		}
	}

	/// <summary>
	/// Returns true with the first checked active slot's value. When none is checked the result is
	/// false but ElementItem still holds the first slot's value, active or not, so callers need the
	/// return value.
	/// </summary>
	public bool IsCheckedRadioElementItem(out tagShopItemInfo ElementItem)
	{
		bool result = false;
		ElementItem = ItemElementPare[0].getValue;
		foreach (ZpStore_StoreManager_Grid_Item_Element element in ItemElementPare)
		{
			if (!ZpUtility.GetActive(element.gameObject))
			{
				continue;
			}
			UICheckbox checkbox = element.GetComponent<UICheckbox>();
			if (checkbox.isChecked)
			{
				result = true;
				ElementItem = element.getValue;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Keeps the gachapon button hidden until SetActiveGachapon shows it.
	/// </summary>
	private void Awake()
	{
		if ((bool)m_BtnGachapon)
		{
			NGUITools.SetActive(m_BtnGachapon.gameObject, false);
		}
	}

	/// <summary>
	/// Gachapon rows show only the second slot, so ItemElementPare needs at least two entries;
	/// is_parts picks the item-roll sprite, otherwise the character-roll sprite is used.
	/// </summary>
	public void SetActiveGachapon(tagShopItemInfo _ItemInfoValue, bool is_parts)
	{
		foreach (ZpStore_StoreManager_Grid_Item_Element element in ItemElementPare)
		{
			NGUITools.SetActive(element.gameObject, false);
		}
		string spriteName = string.Empty;
		spriteName = ((!is_parts) ? "Btn_CharactersRoll" : "Btn_ItemRoll");
		if ((bool)m_SpriteGashapon)
		{
			m_SpriteGashapon.spriteName = spriteName;
		}
		if ((bool)m_BtnGachapon)
		{
			NGUITools.SetActive(m_BtnGachapon.gameObject, true);
		}
		NGUITools.SetActive(ItemElementPare[1].gameObject, true);
		ItemElementPare[1].RefreshElement(_ItemInfoValue);
	}

	private void PressButton_Gachapon()
	{
		// The total gacha dialog is requested by event only while the main menu scene exists.
		if ((bool)ZpGlobals.SceneM && (bool)ZpGlobals.SceneM.MainMenuScene)
		{
			ZpEventListener.Broadcast("ShowGachaDialog", true, eGachaType.TOTAL_GACHA);
		}
	}
}
