/*
 * Popup listing the items received from selling parts, one per slot. Awake sets the localized
 * title and confirm text, listens for PressButton_Close and hides the animator object 0.3 seconds
 * later. InitializePartsItemSellResult then fills the slots.
 */
using UnityEngine;
using AldaRo;

public class ZpGarage_PartsItemSell_ResultPopup : ZpPopupDialogBase
{
	#region Local Variables
	public UILabel m_labelConfirmBtn;
	
	public UITexture[] m_arrayTextureItemIcon = null;

	public UILabel[] m_arrayLabelItemName = null;
	public UILabel[] m_arrayLabelItemCount = null;
	public UISprite[] m_arrayLabelItemClass = null;
	public GameObject[] m_arrayObjRare = null;
	public GameObject[] mArr_RotateEffect = null;

	public Animator mAnim_PopupAnim = null;

	public float mf_AlphaDuration = 0.0f;
	#endregion

	#region Private Functions
	private void Awake()
	{
		base.Initialize(true);
		SetIsStartCenterPosition(true, false);

		ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("PartsItemSell_Result_Popup_Title"));
		ZpUIHelper.AutoUILabelResize(m_labelConfirmBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Confirm"));

		ZpEventListener.AddListener("PressButton_Close", this);

		// Animation Count Set.
		Invoke("StopAnimation", 0.3f);
	}
	#endregion

	#region Public Functions
	public void InitializePartsItemSellResult(KMProductItem[] _arrayResultItems)
	{
		// A null result array closes the popup at once. An empty array keeps it open with every
		// slot blank.
		if (_arrayResultItems == null)
		{
			Destroy(this.gameObject);
			return;
		}
		
		// The icon array fixes the slot count, and the other arrays are indexed alongside it, so
		// they need at least as many elements; results beyond the slot count are not shown. For
		// example, 4 slots and 2 results fill slots 0 and 1 and blank slots 2 and 3.
		for (int i = 0; i < m_arrayTextureItemIcon.Length; i++)
		{
			if (i < _arrayResultItems.Length)
			{
				KMProductItem itemInfo = _arrayResultItems[i];

				// The icon path is the product resource path followed by the item's icon name from
				// the item DB.
				string strIconPath = ZpItemUtil.GetItemResourcePath(ItemType.PRODUCT);
				string sIcon = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemInfo.ItemID, KEY_ITEMDB.s_Icon.ToString());
				strIconPath += sIcon;

				m_arrayTextureItemIcon[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture( strIconPath );
				
				// A texture that fails to load hides the icon object instead of showing an empty
				// texture.
				if (m_arrayTextureItemIcon[i].mainTexture == null)
				{
					NGUITools.SetActiveSelf(m_arrayTextureItemIcon[i].gameObject, false);
				}
				
				ZpUIHelper.AutoUILabelResize(m_arrayLabelItemName[i], (string)ZpItemDB.Instance.GetItemDB(itemInfo.ItemID, KEY_ITEMDB.s_Name.ToString()));
				ZpUIHelper.AutoUILabelResize(m_arrayLabelItemCount[i], itemInfo.Quantity.ToString());
				ZpItemUtil.SetItemClassIcon(ref m_arrayLabelItemClass[i], itemInfo.ItemID, false);
				ZpItemUtil.SetRareItemIcon(m_arrayObjRare[i], itemInfo.ItemID);

				NGUITools.SetActiveSelf(mArr_RotateEffect[i].gameObject, true);
			}
			else
			{
				// Unused slots show the empty-item texture and hide the name, count, class sprite,
				// rarity mark and rotating effect.
				m_arrayTextureItemIcon[i].mainTexture = ZpItemUtil.LoadEmptyItemTexture();
				if (m_arrayTextureItemIcon[i].mainTexture == null)
					NGUITools.SetActiveSelf(m_arrayTextureItemIcon[i].gameObject, false);

				NGUITools.SetActiveSelf(m_arrayLabelItemName[i].gameObject, false);
				NGUITools.SetActiveSelf(m_arrayLabelItemCount[i].gameObject, false);
				NGUITools.SetActiveSelf(m_arrayLabelItemClass[i].gameObject, false);
				NGUITools.SetActiveSelf(m_arrayObjRare[i].gameObject, false);

				NGUITools.SetActiveSelf(mArr_RotateEffect[i].gameObject, false);
			}
		}
	}

	private void StopAnimation()
	{
		if ( null == mAnim_PopupAnim ) return;

		NGUITools.SetActive( mAnim_PopupAnim.gameObject, false );
	}
	#endregion
}
