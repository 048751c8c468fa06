/*
 * Fills a player profile panel from the player info and social user passed to Initialize, then
 * activates it; Button_Close destroys the panel.
 */
using UnityEngine;

public class ZpMyInfo : MonoBehaviour {
	
	public UITexture m_Thumbnail;
	
	public UILabel m_UserName;
	public UILabel m_Score;
	public UILabel m_Level;
	public UISlider m_ExpProgress;
	public UILabel m_LevelPercent;
	public UILabel m_MaxPoint;
	public UILabel m_TotalScore;
	public UILabel m_WinPercent;
	public UILabel m_TotalPlay;
	public UILabel m_TotalGold;
	
	public UILabel LabelSchoolName;

	public void Initialize(AldaRo.KMMyPlayerInfo kmmyinfo, ZpPlayerManager.ZpSocialUser kuser)
	{
		// 이번 학기 점수
		if (kmmyinfo.currScore > 0)
		{
			// A score of 0 or below shows the localized no-score text.
			m_Score.text = ZpUtility.ScoreIntToString(kmmyinfo.currScore);
		}
		else
		{
			m_Score.text = ZpGlobalText.Instance.GetString("Weekly_NoScore");
		}
		
		// 레벨
		ZpCSVLevelExpInfo levelExpInfo = ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo;
		int iLevel = levelExpInfo.CalculateLevel(kmmyinfo.exp);
		m_Level.text = ZpGlobalText.Instance.GetString("Level") + " " + iLevel.ToString();
		
		// 만렙을 찍으면 경험치값이 0이 되어서, 지울수 없는 자연수를 나누는 일이 발생한다.
		int iNeedTotal = levelExpInfo.GetExpTotal(iLevel);
		float fNeedDelta = levelExpInfo.GetExpDelta(kmmyinfo.exp);
		// Example: a delta of 30 against a total of 120 gives a slider value of 0.25.
		m_ExpProgress.sliderValue = Mathf.Clamp((iNeedTotal == 0) ? 0 : fNeedDelta / iNeedTotal, 0.0f, 1.0f);
		m_LevelPercent.text = fNeedDelta.ToString() + " / " + iNeedTotal.ToString();
		
		
		// 닉네임
		m_UserName.text = kuser.m_UserInfo.m_NickName;
		// Nicknames longer than 10 characters are cut to 10 plus "...", so a 12-character name
		// becomes 13 characters.
		if (10 < m_UserName.text.Length)
		{
			m_UserName.text = m_UserName.text.Substring(0, 10);
			m_UserName.text += "...";
		}
		
		// 학교
		LabelSchoolName.text = ZpGlobals.s_ScriptCSVDataPool.IfSchoolInfo.GetSchoolName(ZpGlobals.PlayerM.SchoolCompetitionInfo.clanCode);
		
		// 이전까지 최고점
		m_MaxPoint.text = ZpUtility.ScoreIntToString(kmmyinfo.highScore);
		
		m_TotalScore.text = ZpUtility.ScoreLongToString(kmmyinfo.totalScore);
		
		// Example: 7 wins in 9 plays gives 77.77, floored to one decimal as 77.7.
		float fWinPercent = Mathf.Clamp((float)kmmyinfo.winCount / (float)kmmyinfo.playCount * 100.0f, 0.0f, 100.0f);
		fWinPercent = Mathf.Floor(fWinPercent * 10.0f) / 10.0f;
		// Zero plays always shows "0", whatever the division produced.
		m_WinPercent.text = (kmmyinfo.playCount == 0) ? "0" : fWinPercent.ToString();
		
		m_TotalPlay.text = ZpUtility.ScoreIntToString(kmmyinfo.playCount);
		
		m_TotalGold.text = ZpUtility.ScoreIntToString(kmmyinfo.totalGold);
		
		// The thumbnail is filled by the download manager from the profile URL.
		ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload(kuser.m_ProfileInfo.m_ProfileURL, m_Thumbnail);
		
		// The panel is shown only after every label is filled.
		NGUITools.SetActive(this.gameObject, true);
	}
	
	void Button_Close()
	{
		Destroy(this.gameObject);
	}
}
