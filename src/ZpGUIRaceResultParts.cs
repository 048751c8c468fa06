/*
 * Shows the three equipped parts (body, wing and wheel) on the race result screen. Awake sets the
 * heading text, and each setter takes an item ID. A positive ID loads the icon from the item
 * resource path plus the item's icon name and shows its name. Zero or a negative ID shows the
 * no-item text and disables the texture.
 */
using UnityEngine;

public class ZpGUIRaceResultParts : MonoBehaviour 
{	
	//==========================================================================
	// 필드
	//==========================================================================
	// 아이템 이미지
	public UITexture m_TextureBody;
	public UITexture m_TextureWing;
	public UITexture m_TextureWheel;

	public UILabel	m_LabelEquipItem;
	public UILabel	m_LabelBody;
	public UILabel	m_LabelWing;
	public UILabel	m_LabelWheel;

	//==========================================================================
	// 메소드 (event function)
	//==========================================================================
	void Awake() 
	{
		m_LabelEquipItem.text = ZpGlobalText.Instance.GetString("RaceResultPartsDesc1");
	}

	//==========================================================================
	// 메소드 (public)
	//==========================================================================
	public void SetPartsResourcesBody(int InItemID)
	{
		// IDs of 0 or below mean nothing is equipped in this slot.
		if (InItemID > 0)
		{
			string PathTexture = ZpItemUtil.GetItemResourcePath(InItemID);
			// The icon path is the item's resource folder followed by the icon name from the item
			// database.
			PathTexture += (string)ZpGlobals.s_ScriptItemDB.GetItemDB(InItemID, KEY_ITEMDB.s_Icon.ToString());
			
			m_TextureBody.mainTexture = ZpGlobals.AssetM.LoadIconTexture(PathTexture);
			
			m_LabelBody.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(InItemID, KEY_ITEMDB.s_Name.ToString());
		}
		else
		{
			m_LabelBody.text = ZpGlobalText.Instance.GetString("Result_NoItem");
			// These setters only ever set enabled to false, so reusing the panel with a real item
			// after an empty one leaves this texture hidden.
			m_TextureBody.enabled = false;
		}
	}

	public void SetPartsResourcesWing(int InItemID)
	{
		if (InItemID > 0)
		{
			string PathTexture = ZpItemUtil.GetItemResourcePath(InItemID);
			PathTexture += (string)ZpGlobals.s_ScriptItemDB.GetItemDB(InItemID, KEY_ITEMDB.s_Icon.ToString());
			
			m_TextureWing.mainTexture = ZpGlobals.AssetM.LoadIconTexture(PathTexture);

			m_LabelWing.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(InItemID, KEY_ITEMDB.s_Name.ToString());
		}
		else
		{
			m_LabelWing.text = ZpGlobalText.Instance.GetString("Result_NoItem");
			m_TextureWing.enabled = false;
		}
	}

	public void SetPartsResourcesWheel(int InItemID)
	{
		if (InItemID > 0)
		{
			string PathTexture = ZpItemUtil.GetItemResourcePath(InItemID);
			PathTexture += (string)ZpGlobals.s_ScriptItemDB.GetItemDB(InItemID, KEY_ITEMDB.s_Icon.ToString());
			
			m_TextureWheel.mainTexture = ZpGlobals.AssetM.LoadIconTexture(PathTexture);

			m_LabelWheel.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(InItemID, KEY_ITEMDB.s_Name.ToString());
		}
		else
		{
			m_LabelWheel.text = ZpGlobalText.Instance.GetString("Result_NoItem");
			m_TextureWheel.enabled = false;
		}
	}
}
