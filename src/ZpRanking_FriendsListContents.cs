/*
 * One row in a friends ranking list. Initialize reads a ranking profile and the viewer's own index
 * from a parameter list, then fills rank, score, nickname, level, photo, VIP icon and a "me"
 * marker. Ranks 1 to 3 replace the numeric label with a medal sprite. Pressing the user-info
 * button subscribes the row to "UpdateProfileInfo" and requests the profile over TCP. The handler
 * refreshes only the changed fields and then unsubscribes, so each subscription serves a single
 * reply.
 */
using UnityEngine;

public class ZpRanking_FriendsListContents : ZpGeneralContents
{
   public	UILabel		m_LabelRank;
	public	UILabel		m_LabelID;
	public	UILabel		m_LabelLevel;
	public	UILabel		m_LabePointlValue;

	public	UITexture	m_TextureProfile;
	public	UISprite	m_spriteVIP;

	public	UISprite	m_SpriteRankBG;

	public	UnityEngine.GameObject	m_objMyRankRoot;
    public UILabel      m_labelMyRank;

    /// <summary>
    /// Set by a successful Initialize; UpdateProfileInfo and PressButton_UserInfo read its uID, so
    /// both rely on Initialize having run first.
    /// </summary>
    private ZpPlayerManager.FriendProfileInfo m_profileInfo = null;

	public ZpRanking_FriendsListContents() { }


    public override void Initialize(ZpParameter _parms)
    {
        // _parms[0] must be a tagRankingProfileInfo and _parms[1] the viewer's index as an int;
        // with no parameters or a null profile the row is left as it was.
        if (_parms == null || _parms.Length() < 1)
            return;

        tagRankingProfileInfo profileInfo = (tagRankingProfileInfo)_parms[0];

        if (profileInfo.profileInfo == null)
            return;

        m_profileInfo = profileInfo.profileInfo;

        int myIndex = (int)_parms[1];

        // A ranking of 0 means unranked, shown as "-" with the no-score text.
        if (profileInfo.rankingInfo.nRanking == 0)
        {
            ZpUIHelper.AutoUILabelResize(m_LabelRank, "-");
            ZpUIHelper.AutoUILabelResize(m_LabePointlValue, ZpGlobals.s_ScriptCSVGlobalText.GetString("RankPoint_NoScore"));
        }
        else
        {
            ZpUIHelper.AutoUINumberResize(m_LabelRank, profileInfo.rankingInfo.nRanking);

            bool isTime = profileInfo.rankingInfo.rankPoint.GetType() == typeof(float);

            // This overwrites the type check above: a positive rankPoint is shown as a record
            // time, otherwise the formatted win count with the localized count suffix, e.g.
            // rankPoint 0 and WinCount 12 shows the count 12.
            if (profileInfo.rankingInfo.rankPoint > 0) isTime = true;
            else isTime = false;

            ZpUIHelper.AutoUILabelResize(m_LabePointlValue, isTime ? ZpUtility.RecordTimeToString(profileInfo.rankingInfo.rankPoint) : ZpUIHelper.GetValueToCommaNumber(profileInfo.rankingInfo.WinCount) + ZpGlobals.s_ScriptCSVGlobalText.GetString("Count"));
        }

        VIP_GRADE vipGrade = m_profileInfo.eVIPGrade;
        int nLevel = m_profileInfo.nLevel;

        SetNickName(m_profileInfo.strNickName);

        // The viewer's own row is found by comparing the passed index with the profile's index,
        // not by user ID.
        if (myIndex == profileInfo.nIndex)
        {
            if(null != m_labelMyRank)
            {
                m_labelMyRank.text = ZpGlobalText.Instance.GetString("Rank_Me");
            }
            NGUITools.SetActive(m_objMyRankRoot, true);
        }
        else
            NGUITools.SetActive(m_objMyRankRoot, false);

		SetProfileImg(m_profileInfo.strProfileImgURL, m_profileInfo.nProfileImgIndex);

		SetVIP(vipGrade);
		SetLevel(nLevel);

        // An unranked row (ranking 0) takes the default case, so its "-" label stays visible.
        switch (profileInfo.rankingInfo.nRanking)
        {
            case 1:
                m_SpriteRankBG.spriteName = "Ranking_Icon_1st";
                NGUITools.SetActive(m_SpriteRankBG.gameObject, true);
                NGUITools.SetActive(m_LabelRank.gameObject, false);
                break;

            case 2:
                m_SpriteRankBG.spriteName = "Ranking_Icon_2nd";
                NGUITools.SetActive(m_SpriteRankBG.gameObject, true);
                NGUITools.SetActive(m_LabelRank.gameObject, false);
                break;

            case 3:
                m_SpriteRankBG.spriteName = "Ranking_Icon_3rd";
                NGUITools.SetActive(m_SpriteRankBG.gameObject, true);
                NGUITools.SetActive(m_LabelRank.gameObject, false);
                break;

            default:
                NGUITools.SetActive(m_SpriteRankBG.gameObject, false);
                NGUITools.SetActive(m_LabelRank.gameObject, true);
                break;
        }
	}

	
	void SetNickName(string _strNnickName)
	{
		ZpUIHelper.AutoUILabelResize(m_LabelID, _strNnickName, false);
	}


	void SetLevel(int _nLevel)
	{
		ZpItemUtil.SetLabelForLevelInfo(ref m_LabelLevel, _nLevel, string.Empty);
	}


	void SetProfileImg(string _strProfileURL, int _nProfileIndex)
	{
		if (!ZpGlobals.GlobalGUIIsNull())
		{
			ZpGlobals.GlobalGUI.SetProfilePhoto(_strProfileURL, _nProfileIndex, ref m_TextureProfile);
		}
	}


	void SetVIP(VIP_GRADE _eVIP)
	{
        if (m_spriteVIP != null)
		{
			m_spriteVIP.spriteName = ZpItemUtil.GetVIPIconName(_eVIP);

            // When the VIP sprite name resolves to no texture, the whole icon object is hidden.
            if (m_spriteVIP.mainTexture == null)
            {
                m_spriteVIP.gameObject.SetActive(false);
            }
		}
	}

    /// <summary>
    /// Handler for the "UpdateProfileInfo" event. Replies for other users are ignored by the uID
    /// check, but the listener is removed in either case.
    /// </summary>
    void UpdateProfileInfo(long _uID, string _strName, int _nLevel, VIP_GRADE _eVIP, int _nImgIndex, string _strImgURL)
    {
        if (m_profileInfo.uID == _uID)
        {
            // level
            if (m_profileInfo.nLevel != (byte)_nLevel)
            {
                m_profileInfo.nLevel = (byte)_nLevel;
                SetLevel(_nLevel);
            }

            // nick name
            if (m_profileInfo.strNickName != _strName)
            {
                m_profileInfo.strNickName = _strName;
                SetNickName(_strName);
            }

            // profile img index
            // profile img url
            if (m_profileInfo.nProfileImgIndex != _nImgIndex || m_profileInfo.strProfileImgURL != _strImgURL)
            {
                m_profileInfo.nProfileImgIndex = _nImgIndex;
                m_profileInfo.strProfileImgURL = _strImgURL;
                SetProfileImg(m_profileInfo.strProfileImgURL, m_profileInfo.nProfileImgIndex);
            }

            // vipgrade
            if (m_profileInfo.eVIPGrade != _eVIP)
            {
                m_profileInfo.eVIPGrade = _eVIP;
                SetVIP(_eVIP);
            }
        }

        ZpEventListener.RemoveListener("UpdateProfileInfo", this);
    }


    void PressButton_UserInfo()
    {
	    // Sends the request only when networking is on and the row has a nonzero uID; uID 0 is
	    // treated as no user.
	    if (ZpGlobals.UsingNetwork && m_profileInfo.uID != 0)
	    {
            ZpEventListener.AddListener("UpdateProfileInfo", this);
            ZpGlobals.Network.SendTCP_GetUserProfileInfo(m_profileInfo.uID);
	    }
    }
}
