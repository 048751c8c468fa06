/*
 * Detail panel for a selected item. SetItemInfo fills it, and PressButton_Unselected broadcasts
 * the DeselectItem event with the shown item's UID, which the controller handles.
 */
using UnityEngine;
using AldaRo;

public class ZpGarage_Disassemble_SelectedItemInfo : MonoBehaviour
{
	public GameObject m_objItemInfoRoot = null;

	public UITexture m_textureItemIcon = null;
	public UILabel m_labelItemName = null;
	public UILabel m_labelUpgradeLV = null;
	public UISprite m_spriteClass = null;
	public GameObject m_objRare = null;

	private KMUserItem m_itemInfo;

	public void SetItemInfo(KMUserItem _itemInfo)
	{
		bool bHide = _itemInfo == null ? true : false;

		NGUITools.SetActiveSelf(m_objItemInfoRoot, !bHide);

		// Null only hides the panel and keeps m_itemInfo. An item whose UID is already shown is
		// not reloaded.
		if (bHide == true ||
			(m_itemInfo != null && m_itemInfo.itemUid == _itemInfo.itemUid))
		{
			return;
		}

		m_itemInfo = _itemInfo;

		string strBasePath = ZpItemUtil.GetItemResourcePath(ZpItemUtil.GetItemType(_itemInfo.itemId));
		string strIconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_itemInfo.itemId, KEY_ITEMDB.s_Icon.ToString());
		m_textureItemIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strBasePath + strIconName);
		// On each reload, the icon object is shown or hidden depending on whether its texture
		// loaded.
		if (null == m_textureItemIcon.mainTexture)
		{ NGUITools.SetActive(m_textureItemIcon.gameObject, false); }
		else
		{ NGUITools.SetActive(m_textureItemIcon.gameObject, true); }
		ZpUIHelper.AutoUILabelResize(m_labelItemName, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_itemInfo.itemId, KEY_ITEMDB.s_Name));

		ZpItemUtil.SetLabelForLevelInfo(ref m_labelUpgradeLV, m_itemInfo.upgradeLevel);
		ZpItemUtil.SetItemClassIcon(ref m_spriteClass, _itemInfo.itemId);
		ZpItemUtil.SetRareItemIcon(m_objRare, _itemInfo.itemId);
	}

	public void PressButton_Unselected()
	{
		if (null != m_itemInfo)
		{
			ZpEventListener.Broadcast("DeselectItem", new object[] { m_itemInfo.itemUid });
		}
	}
}
