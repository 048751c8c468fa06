/*
 * Shows the result of a skill draw: the skill name, a highlighted description and the big icon for
 * the given affect ID. The item UID and gacha flag are kept until OK is pressed. OK broadcasts the
 * open-hidden-skill-result event with those two values, but only if the dialog actually closed.
 */
using UnityEngine;

public class ZpMessageBoxExpertSkillGacha : ZpPopupDialogBase 
{
	public UITexture	tex_icon;
	public UILabel		txt_desc;
	public UILabel		txt_skill_name;

	long	Item_UID;

	bool	m_bGacha;

	void Awake()
	{
		Initialize(true);

		SetIsStartCenterPosition(true);
		m_LabelTitle.text = ZpGlobalText.Instance.GetString("SkillGachaComplateTitle");
	}

	public void Initialize(int AffectID, long itemUID, bool bGacha)
	{
		string sSkillName	= ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectItemNameForID(AffectID);
		string sSkillValue	= sSkillName + ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectValueNotiForID(AffectID);

		// In NGUI markup the bracketed hex code colors the skill value text, and [-] restores the
		// previous color before the fixed completion text.
		string str_desc = "[34B4FE]" + sSkillValue + "[-] " + ZpGlobalText.Instance.GetString("SKillGachaComplate");
		
		txt_skill_name.text = sSkillName;
		txt_desc.text	= str_desc;

		Item_UID	= itemUID;
		m_bGacha	= bGacha;

		int AffectType		= (int)ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectTypeFromAffectID(AffectID);
		string dir			= "Icon/ExpertSkill/";
		// The icon path is the directory plus the big icon name of the affect type that the affect
		// ID maps to.
		string fileName		= ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.GetBigIconNameForAffectType(AffectType);
		tex_icon.mainTexture	= ZpGlobals.AssetM.LoadIconTexture(dir + fileName);
	}

	void PressButton_OK()
	{
		// A close that is refused sends no result event.
		if(PressButton_Close())
		{
			ZpEventListener.Broadcast(NETEVENT.NET_OPEN_HIDDEN_SKILL_RESULT.ToString(), new ZpParameter(Item_UID, m_bGacha));
		}
	}	
	
	public override bool PressButton_Close()
	{		
		// When closing is allowed, the dialog plays its close alpha and scale tween toward the
		// hide position and returns true; otherwise it returns false and stays open.
		if(IsClosePossible())
		{
			CloseStartAction();
			
			CloseTweenAlphaScale(GetHidePos());
			
			return true;
		}
		
		return false;
	}	
}
