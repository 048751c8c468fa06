/*
 * ZpLeagueHelper is a popup base that gives league dialogs shared enums, colours, image paths and
 * shortcut accessors to global league data. ZpLeagueInfo fills one game mode's league summary row
 * with the mode name, class and tier text, class icon, rating points and win rate. The row is
 * filled from a KMLeagueInfo.
 */
using UnityEngine;

public class ZpLeagueHelper : ZpPopupDialogBase
{

	/// <summary>
	/// LEAGUE_ITEM and LEAGUE_SPEED are fixed at 7 and 8, so END takes the implicit value 9.
	/// </summary>
	public enum eLeagueDialogTab : byte
	{
		NONE		= 0,
		LEAGUE_ITEM	= 7,
		LEAGUE_SPEED = 8,
		END			,
	};
	/// <summary>
	/// Sun through Sat are numbered 1 to 7, one higher than System.DayOfWeek, where Sunday is 0.
	/// </summary>
	public enum eLeagueWeek : byte
	{
		NONE = 0,
		Sun,
		Mon,
		Tue,
		Wed,
		Thu,
		Fri,
		Sat,
		END,
	};

	
	public enum eLeagueList : byte
	{
		None = 0,
		Mine,
		Ranker,
		End
	};

	public enum eReward : byte
	{
		None = 0,
		Active,
		Finish,
	};

	public enum eDiglogMine : byte
	{
		None =0,
		Mine,
		Double
	};



	protected readonly Color colorsa = new Color(0.5176471f, 0.26666668f, 0F);
	protected readonly Color colorsu = new Color(0.36862746f, 0.44705883f, 0.0f);
	protected readonly Color bcolorsa = new Color(0.7058824f, 0.30588236f, 0.0f);
	protected readonly Color bcolorsu = new Color(0.38431373f, 0.4627451f, 0.0f);

	protected readonly Color acolorsa = new Color(0.31764707f, 0.39607844f, 0.0f);
	protected readonly Color acolorsu = new Color(0.24705882f, 0.31764707f, 0.0f);

	protected readonly string IMG_ROOT_PATH =  ZpItemUtil.GetTexturePath(TexturePath.PROFILE) + "icon_photo_0";
	protected readonly string IMGClass_ROOT_PATH = ZpItemUtil.GetLeagueTexturePath();
	
	protected ZpNetwork Ifnet {get{return ZpGlobals.Network;}}
	
	/// <summary>
	/// The value is re-read from ZpRealTime on every access, so each read gives the current time
	/// and none is cached.
	/// </summary>
	protected System.DateTime IfnowTime { get{ return ZpRealTime.NowRealTime();} } 	
	protected ZpCSVLeague Ifcsv {get{return ZpCSVDataPool.Instance.IfLeague;}}
	/// <summary>
	/// These accessors go through ZpGlobals on every read, so they always reflect the player
	/// manager's current objects.
	/// </summary>
	protected ZpPlayerManager.LeagueInfo    IfPlayerM           { get { return ZpGlobals.PlayerM.LeagueInfos; } }
    protected ZpPlayerManager.ZpSocialUser  IfSocialEquipInfo     { get { return ZpGlobals.PlayerM.SocialUser; } }
	protected ZpGlobalGUI IfGUI { get { return ZpGlobals.GlobalGUI; } }
	
    protected void NGUI_ObjActive(GameObject obj,bool Is)
	{
		NGUITools.SetActiveSelf(obj,Is);
	}
	
	protected void NGUI_LabelResize(UILabel Label,string msg)
	{
		ZpUIHelper.AutoUILabelResize(Label,msg);
	}
	
}

public class ZpLeagueInfo : MonoBehaviour 
{
	#region Define
	private readonly string ImgPath_LeagueIcon = ZpItemUtil.GetLeagueTexturePath();
	#endregion
	
	#region Member
	public UILabel mLabel_Mode;
	public UILabel mLabel_Tier;
	public UILabel mLabel_Point;
	public UILabel mLabel_WinningRate;
	public UILabel mLabel_RecordNone;
	
	public UITexture mTex_Tier;
	#endregion

	/// <summary>
	/// Sets the no-record placeholder and clears the tier label before any SetLeagueInfo call.
	/// </summary>
	void Awake()
	{
		mLabel_RecordNone.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("League_Class_None");
		mLabel_Tier.text = string.Empty;
	}
	
	public void SetLeagueInfo(SolleNixMode _GameMode ,AldaRo.KMLeagueInfo _LeagueInfo)
	{
		if(null == _LeagueInfo) { return; }
		// Class 0 with tier 0 means no league record, so the placeholder is shown and the icon
		// hidden. Execution continues: mode, points and win rate are still written, and SetTier
		// returns early because the class is 0.
		if(0 == _LeagueInfo.CurrentClass && 0 == _LeagueInfo.CurrentTier)
		{
			NGUITools.SetActive(mLabel_RecordNone.gameObject,true);
			NGUITools.SetActive(mTex_Tier.gameObject,false);
			
		}
		SetGameMode(_GameMode);
		SetTier(_LeagueInfo.CurrentClass,_LeagueInfo.CurrentTier);
		SetPoint(_LeagueInfo.RatingPoint);
		SetWinRate(_LeagueInfo.WinCount,_LeagueInfo.LoseCount);
	}
	
	void SetGameMode(SolleNixMode _GameMode)
	{
		string strGameMode = string.Empty;
		
		// Any mode other than the two league modes leaves the label empty.
		switch(_GameMode)
		{
		case SolleNixMode.LEAGUE_ITEM:
		{
			strGameMode = ZpGlobals.s_ScriptCSVGlobalText.GetString("League_Main2_Item");	
		}break;
		case SolleNixMode.LEAGUE_SPEED:
		{
			strGameMode = ZpGlobals.s_ScriptCSVGlobalText.GetString("League_Main2_Speed");	
		}break;
		}
		
		mLabel_Mode.text = strGameMode;
	}
	
	void SetTier(int _nClass ,int _nTier)
	{
		if(0 == _nClass) {return;}

		KMLeagueClass eTier = (KMLeagueClass)(byte)_nClass;
		// The class's enum member name is used directly as the text key.
		string strClass = ZpGlobals.s_ScriptCSVGlobalText.GetString(((KMLeagueClass)(byte)_nClass).ToString());
		string strTier = _nTier.ToString();
		string GradeStr = ZpGlobals.s_ScriptCSVGlobalText.GetString("League_Tier");

		string strText;
		// Master and challenger show only the class name. Other classes show "class tier grade",
		// for example the class text + " 3 " + the League_Tier text.
		switch(eTier)
		{
		case KMLeagueClass.MASTER_CLASS:
		case KMLeagueClass.CHALLENGER_CLASS:
			strText = strClass;
			break;
		default:
			strText = strClass + " " + strTier +" " + GradeStr;
			break;
		}
		mLabel_Tier.text = strText;
		
		string nameClass = ZpGlobals.s_ScriptCSVDataPool.IfLeague.GetSystemIconName(_nClass, _nTier);
		// When GetSystemIconName returns the "ERROR" sentinel, the method returns before loading,
		// so the texture keeps whatever it had before.
		if("ERROR" == nameClass){return;}
		string path = ImgPath_LeagueIcon + nameClass;
		mTex_Tier.mainTexture = ZpGlobals.AssetM.LoadIconTexture((path));
	}
	
	void SetPoint(int _nPoint)
	{
		string strPoint = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("League_Info_Point"), _nPoint);
		mLabel_Point.text = strPoint;
	}
	void SetWinRate(int _nWinCount,int _nLoseCount)
	{
		// 7 wins and 3 losses give 0.7, which displays as 70. The int cast truncates, so 2 wins
		// out of 3 games show 66. With no games, the rate stays 0.
		int nGameCount = _nWinCount + _nLoseCount;
		float fWinRate = 0f;
		if(0 < nGameCount)
		{
			fWinRate = ((float)_nWinCount / (float)nGameCount);
		}
		float fResult = 100.0f * fWinRate;
		
		string strWinRate = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("League_Info_WinRate"), (int)fResult);
		mLabel_WinningRate.text = strWinRate;
	}
}
