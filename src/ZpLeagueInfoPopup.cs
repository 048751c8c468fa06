/*
 * Shows a player's league profile popup: nickname, level, profile photo, and two ZpLeagueInfo
 * rows. SetLeagueInfo expects an array whose element 0 is item-mode data and element 1 is
 * speed-mode data.
 */
using UnityEngine;

public class ZpLeagueInfoPopup : ZpPopupDialogBase
{
	#region Define
	#endregion

	#region Member
	public UILabel mLabel_NickName;
	public UILabel mLabel_LvTitle;
	public UILabel mLabel_Lv;
	public UITexture mTex_Photo;
	public ZpLeagueInfo m_ItemModeInfo;
	public ZpLeagueInfo m_SpeedModeInfo;
	public UIButton mBtn_Close;
	#endregion
	
	void Awake()
	{
		// The base Initialize runs first, then the inherited m_LabelTitle gets the popup title.
		Initialize();
		m_LabelTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("League_Info_Title");
	}
	
	public void SetLeagueInfo(string _strNickName ,byte _Level , string _strProfileImgURL , int _nProfileIndex ,AldaRo.KMLeagueInfo[] _LeagueInfo)
	{
		SetNickName(_strNickName);
		SetLevel(_Level);
		SetPhoto(_strProfileImgURL,_nProfileIndex);
		SetLeagueInfo_ItemMode(_LeagueInfo[0]);
		SetLeagueInfo_SpeedMode(_LeagueInfo[1]);
	}
	
	void SetNickName(string _strNickName)
	{
		mLabel_NickName.text = _strNickName;
	}
	
	void SetLevel(byte _Level)
	{
		mLabel_LvTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("InfoLabelLevel");
		mLabel_Lv.text = _Level.ToString();
	}
	
	void SetPhoto(string _strPhotoURL,int _nPhotoIndex)
	{
		ZpGlobals.GlobalGUI.SetProfilePhoto(_strPhotoURL,_nPhotoIndex,ref mTex_Photo);
	}
	
	void SetLeagueInfo_ItemMode(AldaRo.KMLeagueInfo _IMLeagueInfo)
	{
		// If no row is assigned, this mode is skipped silently.
		if( null == m_ItemModeInfo) { return; }
		m_ItemModeInfo.SetLeagueInfo(SolleNixMode.LEAGUE_ITEM,_IMLeagueInfo);
	}
	
	void SetLeagueInfo_SpeedMode(AldaRo.KMLeagueInfo _SMLeagueInfo)
	{
		if(null == m_SpeedModeInfo) { return; }
		m_SpeedModeInfo.SetLeagueInfo(SolleNixMode.LEAGUE_SPEED,_SMLeagueInfo);
	}

	public override bool PressButton_Close()
	{

		return base.PressButton_Close();
	}


}
