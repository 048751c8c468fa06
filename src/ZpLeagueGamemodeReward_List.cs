/*
 * Fills a league reward panel for a single class and tier. Initialize reads a league info and an
 * is-mine flag from the parameter, sets the translated headings and title, and hides the
 * day-reward button. It then calls SetSprite, which resolves the class label, the class icon, the
 * week rewards and the current reward from league CSV data. SetSprite depends on m_ListClassText,
 * m_class and m_tier, so it only works after Initialize has filled them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpLeagueGamemodeReward_List : ZpGeneralContents 
{
	public UILabel m_LabeTitle;
	List<string> m_ListClassText;
	public UILabel	m_LabelClass;
	public UITexture	m_TextureClass;

	public UILabel[]  m_LabelGlobalTable;

	public UITexture	m_TextureDayReward;
	public UITexture[]	m_TextureWeekReward;
	public UILabel		m_LabelDayReward;
	public UILabel[]	m_LabelWeekReward;
	public GameObject	m_BtnDayReward;
		
	private ZpCSVLeague Ifcsv {get{return ZpCSVDataPool.Instance.IfLeague;}}
	private void NGUI_ObjActive(GameObject obj,bool Is)
	{
		NGUITools.SetActiveSelf(obj,Is);
	}
	
	private void NGUI_LabelResize(UILabel Label,string msg)
	{
		ZpUIHelper.AutoUILabelResize(Label,msg);
	}
	
	readonly string IMGClass_ROOT_PATH = ZpItemUtil.GetLeagueTexturePath();
	
	private int m_class;  // 1.2.3.4.5.6
	private int m_tier;   // 1~5
	
	private bool m_IsMy;
	
	string [] m_textGlobal = new string[]{"GameMode_League_FirstReward","GameMode_League_WeekReward"};
	Color color = new Color(0.5176471f, 0.26666668f, 0F);
	
	public override void Initialize(ZpParameter _parms)
	{
		if( _parms == null || _parms.Length()<1 ){
			return;
		}
		
		ZpGameModeLeague.LeagueInfo NowInfo = (ZpGameModeLeague.LeagueInfo)_parms[0];
		
		m_class = NowInfo.Class;
		m_tier = NowInfo.Tier;
		
		m_IsMy = (bool)_parms[1];
				
		m_ListClassText = Ifcsv.GetTextIndexDataClass();
		// Label i gets the text for key i in m_textGlobal, so the first label shows the
		// first-reward heading and the second shows the week-reward heading.
		for(int info = 0; info < m_LabelGlobalTable.Length;info++)
		{
			ZpUIHelper.AutoUILabelResize(m_LabelGlobalTable[info],ZpGlobalText.Instance.GetString(m_textGlobal[info]));	
		}
		
		if(m_IsMy){
			ZpUIHelper.AutoUILabelResize(m_LabeTitle,ZpGlobalText.Instance.GetString("Compensation_League_ClassTitle"));
		}else{
			ZpUIHelper.AutoUILabelResize(m_LabeTitle,ZpGlobalText.Instance.GetString("Compensation_League_NextClassTitle"));
		}
		
		NGUITools.SetActiveSelf(m_BtnDayReward.gameObject,false);

		SetSprite();
	}
	
	void SetSprite()
	{
		KMLeagueClass eTier;
		// Class 0 is displayed with class 1's name, and tier 0 is displayed as 5. For class 0 and
		// tier 0 the label shows m_ListClassText[1] + "5", but the icon lookup below still
		// receives the raw 0 and 0.
		if(m_class == 0)
		{
			eTier = (KMLeagueClass)(byte)1;
		}else{
			eTier = (KMLeagueClass)(byte)m_class;
		}
		int IndexTier = m_tier == 0 ? 5 : m_tier;

		string str;
		string strTier;
		
		// Classes 6 and above get no tier suffix. For class 6 and tier 3, the label shows only the
		// class text.
		if((byte)eTier >= 6 || (byte)eTier == 0)
		{
			strTier = string.Empty;
		}else{
			strTier = string.Empty + IndexTier;
		}

		string nameClass = Ifcsv.GetSystemIconName(m_class , m_tier);
		
		ZpUIHelper.AutoUILabelResize(m_LabelClass, m_ListClassText[(byte)eTier] + strTier);
		
		str = string.Format("{0}{1}", IMGClass_ROOT_PATH, nameClass);
		m_TextureClass.mainTexture = ZpGlobals.AssetM.LoadIconTexture((str));

		int nWeekReward = 0;
		int [] inReward = Ifcsv.GetLeagueWeekReward(m_class, m_tier);
		// Each week reward id fills the texture and label slot with the same index, and only the
		// first ItemUIInfo of each reward is shown.
		for(int i =0; i< inReward.Length; i++)
		{
			ItemUIInfo[] ifnRewardInfo;

			ifnRewardInfo = ZpItemUtil.GetItemUIInfoWithReward(inReward[i]);
			m_TextureWeekReward[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture((ifnRewardInfo[0].iconPath));
				
			NGUI_LabelResize(m_LabelWeekReward[i],ifnRewardInfo[0].name );
			m_LabelWeekReward[i].color = color;
		}

		// nWeekReward is reused for the current reward id, which is shown in the day-reward
		// texture and label.
		nWeekReward = Ifcsv.GetNowRewardID(m_class ,  m_tier);
		ItemUIInfo[] ifn2RewardInfo;
		ifn2RewardInfo = ZpItemUtil.GetItemUIInfoWithReward(nWeekReward);
		m_TextureDayReward.mainTexture  = ZpGlobals.AssetM.LoadIconTexture((ifn2RewardInfo[0].iconPath));
		NGUI_LabelResize(m_LabelDayReward,ifn2RewardInfo[0].name);
		m_LabelDayReward.color = color;
	}
}
