/*
 * Result dialog for a disassembly. It titles itself and its confirm button from the global text
 * table, listens for the close button, and hides its animation object 0.3 seconds after Awake.
 * InitializeDisassembleResult fills fixed slots from parallel arrays: icon, name, count, class
 * sprite, rare marker and rotating effect. Each of those arrays therefore needs at least as many
 * entries as m_arrayTextureItemIcon.
 */
using UnityEngine;
using AldaRo;

public class ZpGarage_Disassemble_ResultPopup : ZpPopupDialogBase
{
	public UILabel m_labelConfirmBtn;

	public UITexture[] m_arrayTextureItemIcon = null;

	public UILabel[] m_arrayLabelItemName = null;	
	public UILabel[] m_arrayLabelItemCount = null;
	public UISprite[] m_arrayLabelItemClass = null;

	public GameObject[] m_arrayObjRare = null;

	public GameObject [] mArr_RotateEffect;
	public Animator mAnim_PopupAnim = null;
	public float mf_AlphaDuration;
	private void Awake()
	{
		base.Initialize(true);

        SetIsStartCenterPosition(true,false);

		ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Disassemble_Result_Popup_Title"));
		ZpUIHelper.AutoUILabelResize(m_labelConfirmBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Confirm"));

		ZpEventListener.AddListener("PressButton_Close", this);
		Invoke("StopAnimation", 0.3f);
	}

	public void InitializeDisassembleResult(KMProductItem [] _arrayResultItems)
	{
		// A null result array destroys the popup instead of showing empty slots.
		if (null == _arrayResultItems)
		{
			Destroy(gameObject);
			return;
		}

		// Slot i shows result i when one exists and is emptied otherwise. With 4 slots and 2
		// results, slots 0 and 1 are filled, while slots 2 and 3 get the empty texture with their
		// labels, markers and effects hidden. Results beyond the slot count are not shown.
		for (int i = 0; i < m_arrayTextureItemIcon.Length; ++i)
		{
			if (i < _arrayResultItems.Length)
			{
				KMProductItem resultItem = _arrayResultItems[i];

				string strPath = ZpItemUtil.GetItemResourcePath(ItemType.PRODUCT);
				string strIconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(resultItem.ItemID, KEY_ITEMDB.s_Icon.ToString());

				strPath += strIconName;
				m_arrayTextureItemIcon[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture(strPath);
				// An icon that fails to load hides its texture object.
				if (null == m_arrayTextureItemIcon[i].mainTexture)
				{
					NGUITools.SetActiveSelf(m_arrayTextureItemIcon[i].gameObject, false);
				}

				ZpUIHelper.AutoUILabelResize(m_arrayLabelItemName[i], (string)ZpItemDB.Instance.GetItemDB(resultItem.ItemID, KEY_ITEMDB.s_Name.ToString()));
				ZpUIHelper.AutoUILabelResize(m_arrayLabelItemCount[i], resultItem.Quantity.ToString());

				ZpItemUtil.SetItemClassIcon(ref m_arrayLabelItemClass[i], resultItem.ItemID);
				ZpItemUtil.SetRareItemIcon(m_arrayObjRare[i], resultItem.ItemID);
				NGUITools.SetActiveSelf(mArr_RotateEffect[i].gameObject , true);
			}
			else
			{
				m_arrayTextureItemIcon[i].mainTexture = ZpItemUtil.LoadEmptyItemTexture();

				if(null == m_arrayTextureItemIcon[i].mainTexture)
				{
					NGUITools.SetActiveSelf(m_arrayTextureItemIcon[i].gameObject, false);
				}
				
				NGUITools.SetActiveSelf(m_arrayLabelItemName[i].gameObject,false);
				NGUITools.SetActiveSelf(m_arrayLabelItemCount[i].gameObject, false);
				NGUITools.SetActiveSelf(m_arrayLabelItemClass[i].gameObject, false);
				NGUITools.SetActiveSelf(m_arrayObjRare[i].gameObject, false);
				NGUITools.SetActiveSelf(mArr_RotateEffect[i].gameObject, false);
			}
		}
	}


	void StopAnimation()
	{
		if (null == mAnim_PopupAnim)
		{
			return;
		}

		NGUITools.SetActive(mAnim_PopupAnim.gameObject, false);
	}
}
