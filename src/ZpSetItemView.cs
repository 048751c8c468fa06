/*
 * Extends the package view for an item set. After the base view fills the slots, it shows the
 * set's bonus effect name, description, value and icon, and marks which items of the set the
 * player already owns. Its show coroutine repeats the base one and then also pops in the set-bonus
 * panel.
 */
using System.Collections;
using UnityEngine;

public class ZpSetItemView : ZpItemPackageView
{
	public UITexture			TextureIcon;

	public UILabel				LabelSkillName;
	public UILabel				LabelSkillNameBG;
	public UILabel				LabelSkillDesc;
	public UILabel				LabelSkillChance;
	public UILabel				LabelSkillChance2;

	public GameObject			SetSkillResult;
	public GameObject[]			CheckingObj;

	void Awake()
	{
		Initialize(true);
		m_LabelTitle.text = ZpGlobalText.Instance.GetString("SetItem_Title") + " " + ZpGlobalText.Instance.GetString("Item_Title");
	}

	public override void Show(int[] _arrayItemID)	// 세트 아이템인 경우에 이쪽 로직으로
	{
		// The set info is read from the first ID only, so _arrayItemID must contain at least one
		// ID.
		base.Show(_arrayItemID);

		tagSetItemInfo infoItemSet;
		if (true == ZpItemUtil.GetSetItemInfo(_arrayItemID[0], out infoItemSet, false))
		{
			tagAffect infoAffect;
			tagAffectInfo infoAffectInfo;

			// The labels and icon are filled only when both the affect and its type info are
			// found; otherwise they keep their previous content.
			if (true == ZpGlobals.s_ScriptCSVDataPool.IfAffect.TryGetAffect(infoItemSet.affectID, out infoAffect) &&
				true == ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.TryGetValue(infoAffect.AffectType, out infoAffectInfo))
			{
				float fValue = ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectValue(infoItemSet.affectID);

				LabelSkillName.text = infoAffectInfo.Name;
				LabelSkillNameBG.text = infoAffectInfo.Name;
				LabelSkillDesc.text = infoAffectInfo.Text;
				// Percent2StringSet receives the skill name and the value followed by
				// infoAffect.Notify. LabelSkillChance2 instead always appends a percent sign.
				LabelSkillChance.text = string.Format(ZpGlobalText.Instance.GetString("Percent2StringSet"), LabelSkillName.text, 
					ZpUtility.ConvertToString(fValue) + infoAffect.Notify);
				LabelSkillChance2.text = ZpUtility.ConvertToString(fValue) + "%\n" + ZpGlobalText.Instance.GetString("Increase");

				SetSKillIcon(infoAffectInfo.IconName_big, TextureIcon);
			}
		}

		// CheckingObj needs one entry per item ID plus an entry at index 3 for the all-owned
		// marker. Ownership is checked against the inventory by each item's parts type.
		int ChkNum = 0;
		for (int nIndex = 0; nIndex < _arrayItemID.Length; ++nIndex)
		{
			if (true == ZpGlobals.s_ScriptInventoryM.IsContainsVehiclePartsItem(ZpItemUtil.GetPartsType(_arrayItemID[nIndex]), _arrayItemID[nIndex]))
			{
				NGUITools.SetActive(CheckingObj[nIndex], true);
				++ChkNum;
			}
			else
			{
				NGUITools.SetActive(CheckingObj[nIndex], false);
			}
		}

		// The all-owned marker lights only when exactly three items are owned.
		if (ChkNum == 3)
		{
			NGUITools.SetActive(CheckingObj[3], true);
		}
		else
		{
			NGUITools.SetActive(CheckingObj[3], false);
		}
	}

	protected override IEnumerator CoroutineShowItems()
	{
		yield return new WaitForSeconds(0.1f);
		Vector3 _vTo = new Vector3(1.0f, 1.0f, 1.0f);	// Flat 생성 후 1이 아닌 값으로 변경해야 애니메이션이 나온다.

		for (int i = 0; i < m_EquipItems.Length; )
		{
			if (ZpUtility.GetActive(m_EquipItems[i]))
			{
				SetShowItemTween(m_EquipItems[i], _vTo);
				yield return new WaitForSeconds(0.05f);
			}
			++i;
		}

		// SetSkillResult needs a TweenScale component. Its tween starts after the last slot's
		// delay.
		SetShowItemTween(SetSkillResult, _vTo);
	}

	private void SetSKillIcon(string _strIcon, UITexture texture)
	{
		// The texture is replaced only when the icon loads; otherwise the previous texture stays.
		string path = "Icon/ExpertSkill/" + _strIcon;
		Texture2D _texSkillIcon = ZpGlobals.AssetM.LoadIconTexture(path);
		if (_texSkillIcon)
		{
			texture.mainTexture = _texSkillIcon;
		}
	}
}
