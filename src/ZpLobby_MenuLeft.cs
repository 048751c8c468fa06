/*
 * Fills a left-side lobby panel with the player's nickname, level, profile photo and experience
 * bar, and slides the panel off to the left when hidden. Awake stores the shown position and sets
 * the hidden one. InitializeMenu loads the expert-skill view, refreshes the profile and then
 * deactivates that view.
 */
using UnityEngine;

public class ZpLobby_MenuLeft : ZpMoveMenuUI
{
    public UILabel m_labelNickName;
    public UILabel m_labelLevel;

    public UITexture m_textureProfileImg;

    private ZpExpertSkillInfo m_expertSkillInfo = null;

	public UISlider m_UserExp;

    void Awake()
    {
        ZpEventListener.AddListener("UpdateUserLobbyProfileInfo", this);
        m_ShowPos = transform.localPosition;
        // The hidden x is the negative widget width minus 40, so a 300-wide panel hides at x =
        // -340.
        m_HidePos = new Vector3(-NGUIMath.CalculateRelativeWidgetBounds(transform).size.x - 40, m_ShowPos.y, m_ShowPos.z);
        SetIgnoreTimeScale(false);
    }

    public void InitializeMenu()
    {
        m_expertSkillInfo = ZpGlobals.SceneM.MainMenuScene.LoadExpertSkillInfo(gameObject);
        RefreshUI();
        m_expertSkillInfo.gameObject.SetActive(false);
    }

    void RefreshUI()
    {
        SetUserInfo();
        
        if(m_expertSkillInfo != null)
        {        
            m_expertSkillInfo.RefreshOriginalParts((ushort)0);
        }
    }

    void SetUserInfo()
    {
		UpdateUserLobbyProfileInfo();
    }

	void UpdateUserLobbyProfileInfo()
	{
        ZpPlayerManager playerMgr = ZpGlobals.PlayerM;
        ZpPlayerManager.ZpSocialUser myInfo = playerMgr.SocialUser;
        ZpUIHelper.AutoUILabelResize(m_labelNickName, myInfo.m_UserInfo.m_NickName, false);
        ZpUIHelper.AutoUILabelResize(m_labelLevel, playerMgr.Level.ToString(), true);
        ZpGlobals.GlobalGUI.SetProfilePhoto(myInfo.m_ProfileInfo.m_ProfileURL, myInfo.m_ProfileInfo.m_ProfileIndex, ref m_textureProfileImg);

		ZpCSVLevelExpInfo CSVLevelExpInfo = ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo;

		int nNeedTotalExp = CSVLevelExpInfo.GetExpTotal(playerMgr.Level);
		int nNeedDeltaExp = CSVLevelExpInfo.GetExpDelta(playerMgr.Exp);

		// The fill is delta over total as floats, so 30 of 120 gives 0.25. A total of 0 yields
		// Infinity or NaN rather than an exception.
		m_UserExp.sliderValue = ((float)nNeedDeltaExp / (float)nNeedTotalExp);
	}
}
