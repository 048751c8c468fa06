/*
 * Shows the league reward table, with seven day tabs and one week tab. Awake caches the CSV reward
 * rows, class names and fixed texts. Each tab handler sets m_SelectNumber and calls SelectPuzzle,
 * which highlights the tab, refills the seven class rows, and collects reward names into
 * m_ListName and icon paths into m_ListID. SetInfo then turns those collections into the info
 * title, a comma-joined name line and icon slots. m_SelectNumber must be set before SelectPuzzle,
 * because both SelectTab and SetInfo read it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpLeagueRewardPopup : ZpLeagueHelper 
{
	public class LeagueRewardInfo
	{
		public string Name;
		public string Icon;
		
		public LeagueRewardInfo(){}
		public LeagueRewardInfo(string n, string i)
		{
			Name = n;
			Icon = i;
		}
	}
	
	#region Member
	List<string> m_ListWeekstr;
	public UILabel[] m_labelWeekText;
	
	
	/// <summary>
	/// Per-class reward rows whose DayReWard array is indexed by System.DayOfWeek.
	/// </summary>
	List<tagLeagueRewardText> m_ListDay;
	
	List<string> m_ListClassName;
	string m_strWeekRewardNames ;
	string m_strGrade;
	public string m_strClass;

	/// <summary>
	/// Maps a reward name or name part to an icon path. Every insertion first checks that the icon
	/// path is absent, so each path is stored at most once per tab.
	/// </summary>
	Dictionary<string, string> m_ListID = new Dictionary<string, string>();
	List<string> m_ListName = new List<string>();
	
	public UILabel m_Title;
	
	public ZpLeagueRewardPopup_List[]	m_ContatinInfo;

	public UILabel[]	m_UILabelTab;
	public UISprite[]	m_UISpriteTab;
	public UILabel		m_UILabelTitleInfo;
	public UILabel		m_UILabelInfo;
	public UITexture[]	m_UITextureInfo;
	
	/// <summary>
	/// Tab numbers 1 to 7 are Sunday to Saturday and 8 is the week tab; the starting value matches
	/// Sunday.
	/// </summary>
	int m_SelectNumber = 1;
	#endregion


	
	Color colorActive = new Color(1f , 0.8627451f , 0);
	Color colorUnActive = new Color(0.6901961f, 0.6901961f , 0.6901961f);
	private ZpCSVLeague ifleague { get { return ZpCSVDataPool.Instance.IfLeague; } }
	void Awake()
	{
		m_ListDay = ifleague.ListRewardData;
		m_ListClassName = ifleague.GetTextIndexDataClass();

		// Labels shift down by one: with 8 labels, labels 0 to 6 take week strings 1 to 7, so
		// string 0 is skipped, and label 7 gets the week-reward heading.
		if(null == m_ListWeekstr)
		{
			m_ListWeekstr = Ifcsv.GetTextIndexDataWeek();
			for(int i=1;i<m_labelWeekText.Length;i++)
			{
				m_labelWeekText[i-1].text = m_ListWeekstr[i];
			}
			m_labelWeekText[m_labelWeekText.Length - 1].text = ZpGlobalText.Instance.GetString("GameMode_League_WeekReward");
		}
		m_strGrade = ZpGlobalText.Instance.GetString("LeagueRewardWeek_Grade");
		m_strWeekRewardNames = ZpGlobalText.Instance.GetString("LeagueRewardWeekWeek");

		SetLabel();
		Initialize();
	}
	/// <summary>
	/// Rebuilds the Sunday view without touching m_SelectNumber, so the highlight and heading
	/// follow the last selected tab number.
	/// </summary>
	public void Init()
	{
		SelectPuzzle(System.DayOfWeek.Sunday);
	}
	
	
	void SetLabel()
	{
		NGUI_LabelResize(m_Title, Ifcsv.GetTextIndexData("League_Main_RewardTitle"));
	}
	
	
	void SelectPuzzle(System.DayOfWeek dof, bool IsWeek = false)
	{
		SelectTab();
		
		// SelectTab runs before this check, so the tab highlight updates even when there is no
		// reward data.
		if(null == m_ListDay ){ return;}
		
		// The collections are shared across tabs and are emptied so that each rebuild lists only
		// the current tab's rewards.
		m_ListName.Clear();
		m_ListID.Clear();
		
		// info runs over classes 1 to 7. It fills row info-1 and takes the name from
		// m_ListClassName[info], skipping entry 0.
		for( int info = 1; info < 8; info++)
		{
			ZpLeagueRewardPopup_List rewardRow = m_ContatinInfo[info-1];
			rewardRow.m_labelClass.text = m_ListClassName[info];
			NGUI_ObjActive(rewardRow.m_labelWeek.gameObject,IsWeek);
			NGUI_ObjActive(rewardRow.m_textureWeek.gameObject,IsWeek);

			if(IsWeek == false)
			{
				int nR = 0;
				// The first row whose class matches supplies the day's reward id, indexed by
				// DayOfWeek with Sunday as 0. If no row matches, nR stays 0.
				foreach(tagLeagueRewardText rsd in m_ListDay)
				{
					if((byte)rsd.Class == (byte)info)
					{
						nR = rsd.DayReWard[ (int)(dof) ];
						break;
					}
				}
			
				ItemUIInfo[] ifnRewardInfo;
				ifnRewardInfo = ZpItemUtil.GetItemUIInfoWithReward(nR);
				
				if(!m_ListID.ContainsValue(ifnRewardInfo[0].iconPath))
				{
					m_ListID.Add( ifnRewardInfo[0].name, ifnRewardInfo[0].iconPath );
				}
				
				string strName = string.Empty;
				
				// Builds the key from the day name, for example "LeagueRewardWeekMonday" for
				// Monday.
				strName = ZpGlobalText.Instance.GetString("LeagueRewardWeek"+ dof.ToString() );
				if(!m_ListName.Contains(strName))
				{
					m_ListName.Add(strName);
				}
				
				string strA = string.Empty;

				// If the reward name contains the grade text, the part before it is combined with
				// m_strClass and the quantity, as in "X " + m_strClass + " x" + quantity.
				// Otherwise only the quantity is shown.
				if(ifnRewardInfo[0].name.Contains(m_strGrade))
				{
					string [] sds = ifnRewardInfo[0].name.Split(new string[]{m_strGrade},System.StringSplitOptions.RemoveEmptyEntries);	
					strA = sds[0] + " "+ m_strClass+ " x" + ifnRewardInfo[0].quantity;
				}else{
                    strA = ifnRewardInfo[0].quantity.ToString();
        		}
                
				
				rewardRow.m_labelDay.text = strA;

				string[] ArrayColorText = new string[]
				{
					ZpGlobalText.Instance.GetString("LeagueRewardWeek_Body"),
					ZpGlobalText.Instance.GetString("LeagueRewardWeek_Spoiler"),
					ZpGlobalText.Instance.GetString("LeagueRewardWeek_Wheel"),
				};
				// The colour comes from the first matching keyword, checked in the order body,
				// spoiler, wheel, with the fallback green used when none matches.
				if(ifnRewardInfo[0].name.Contains(ArrayColorText[0]))
				{
					rewardRow.m_labelDay.color = new Color(214f/255f,76f/255f,66f/255f);
				}else if(ifnRewardInfo[0].name.Contains(ArrayColorText[1])){
					rewardRow.m_labelDay.color = new Color(79f/255f,126f/255f,169f/255f);
				}else if(ifnRewardInfo[0].name.Contains(ArrayColorText[2])){
					rewardRow.m_labelDay.color = new Color(63f/255f,207f/255f,186f/255f);
				}else{
					rewardRow.m_labelDay.color = new Color(114f/255f,137f/255f,34f/255f);
				}

				rewardRow.m_textureDay.mainTexture = ZpGlobals.AssetM.LoadIconTexture((ifnRewardInfo[0].iconPath));
			
			}else{
				if(!m_ListName.Contains(m_strWeekRewardNames))
				{
					m_ListName.Add(m_strWeekRewardNames);
				}
				// The week tab reads tier 1 for every class. inReward[0] goes in the day slot and
				// inReward[1] in the week slot.
				int [] inReward = Ifcsv.GetLeagueWeekReward(info, 1);
				ItemUIInfo[] ifnRewardInfo;
				ifnRewardInfo = ZpItemUtil.GetItemUIInfoWithReward(inReward[0]);
				rewardRow.m_labelDay.text = ifnRewardInfo[0].quantity.ToString();
				rewardRow.m_labelDay.color = new Color(114f/255f,137f/255f,34f/255f);
				rewardRow.m_textureDay.mainTexture = ZpGlobals.AssetM.LoadIconTexture((ifnRewardInfo[0].iconPath));
				AddListID( ifnRewardInfo);

				ifnRewardInfo = ZpItemUtil.GetItemUIInfoWithReward(inReward[1]);
				rewardRow.m_labelWeek.text = ifnRewardInfo[0].quantity.ToString();
				rewardRow.m_textureWeek.mainTexture = ZpGlobals.AssetM.LoadIconTexture((ifnRewardInfo[0].iconPath));
			
				AddListID( ifnRewardInfo);
			}
		}
		SetInfo();
	}
	/// <summary>
	/// m_strWeekRewardNames is split on commas, and only a name containing one of the parts is added, keyed by that
	/// part. The first matching part wins.
	/// </summary>
	void AddListID(ItemUIInfo[] itemRewardInfo)
	{
		string [] sArray = m_strWeekRewardNames.Split(new char[]{','});
		if(null == sArray || sArray.Length == 0){return;}
		
		for(int i = 0; i < sArray.Length; i++)
		{
			if(itemRewardInfo[0].name.Contains(sArray[i])
				&& !m_ListID.ContainsValue(itemRewardInfo[0].iconPath)
				&& false == m_ListID.ContainsKey(sArray[i]))
			{
				m_ListID.Add(sArray[i], itemRewardInfo[0].iconPath);
				break; 
			}
		}
	}
	void SelectTab()
	{
		for(int info = 0; info < m_UILabelTab.Length;info++)
		{
			// m_SelectNumber is 1-based while tab indices are 0-based, so tab 8 highlights index
			// 7.
			if(m_SelectNumber-1 == info)
			{
				m_UISpriteTab[info].spriteName = "btn_Guide_on";
				m_UILabelTab[info].color = colorActive;
			}else{
				m_UISpriteTab[info].spriteName = "btn_Guide_off";
				m_UILabelTab[info].color = colorUnActive;
			}
		}
	}
	void SetInfo()
	{
		 
		// Numbers 1 to 7 use the matching day string from m_ListWeekstr, and 8 uses the
		// week-reward heading.
		if(m_SelectNumber<=7){
			m_UILabelTitleInfo.text = m_ListWeekstr[m_SelectNumber] + " " + ZpGlobalText.Instance.GetString("ItemGetPosition_2");

		}else{
			m_UILabelTitleInfo.text = ZpGlobalText.Instance.GetString("GameMode_League_WeekReward");
		}

		
		string strName = string.Empty;
		
		// Joins the names with commas and no trailing comma, so ["A","B"] becomes "A,B".
		for(int i =0; i< m_ListName.Count;i++)
		{
			strName += m_ListName[i];
			if(i < m_ListName.Count - 1)
			{
				strName += ",";
			}
		}
		
		m_UILabelInfo.text = strName;
		int info = 0;
		foreach(KeyValuePair<string,string> kkk in m_ListID)
		{
			// Icons beyond the texture slots are dropped. Slots not reached this time are
			// cleared below.
			if(info >= m_UITextureInfo.Length)
				break;

			m_UITextureInfo[info].mainTexture = ZpGlobals.AssetM.LoadIconTexture((kkk.Value));
			
			info ++;
		}
		for(; info < m_UITextureInfo.Length; info++)
		{
			m_UITextureInfo[info].mainTexture = null;
		}
	}

	/// <summary>
	/// Each handler maps its tab number to a DayOfWeek. For OnWeek, dof is not read because IsWeek
	/// takes the other branch.
	/// </summary>
	void OnS()
	{
		m_SelectNumber = 1;
		SelectPuzzle(System.DayOfWeek.Sunday);
	}
	void OnM()
	{
		m_SelectNumber = 2;
		SelectPuzzle(System.DayOfWeek.Monday);
	}
	void OnT()
	{
		m_SelectNumber = 3;
		SelectPuzzle(System.DayOfWeek.Tuesday);
	}
	void OnW()
	{
		m_SelectNumber = 4;
		SelectPuzzle(System.DayOfWeek.Wednesday);
	}
	void OnTH()
	{
		m_SelectNumber = 5;
		SelectPuzzle(System.DayOfWeek.Thursday);
	}
	void OnF()
	{
		m_SelectNumber = 6;
		SelectPuzzle(System.DayOfWeek.Friday);
	}
	void OnSA()
	{
		m_SelectNumber = 7;
		SelectPuzzle(System.DayOfWeek.Saturday);
	}
	void OnWeek()
	{
		m_SelectNumber = 8;
		SelectPuzzle(System.DayOfWeek.Sunday, true);
	}
}
