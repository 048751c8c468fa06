/*
 * One row of the favor friends list. The parent dialog's row callback fills it with a row index
 * and a friend, and its checkbox reports the (row index, uID) pair through the SelectFavorRequest
 * event. It also listens for the broadcast select-all check, and its info button requests that
 * friend's profile.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpCareerMode_FavorDialogContents : ZpGeneralContents
{
    public UITexture m_TextureProfile;
    public UILabel m_LabelNickName;

	#region Private Variable
	private long m_uID = 0;
	#endregion
	public long GetUID { get { return m_uID; } }

    void Awake()
    {
		ZpEventListener.AddListener("CheckFavorDialogContentsCheckButton", this);
    }

	/// <summary>
	/// Needs at least (index, friend). The index is always stored, but the uID, name and photo are
	/// set only when the global GUI exists.
	/// </summary>
	public override void Initialize(ZpParameter parms)
	{
		if (parms == null || parms.Length() < 2)
			return;

        m_nIndex = (int)parms[0];
		ZpPlayerManager.FriendProfileInfo friendInfo = parms[1] as ZpPlayerManager.FriendProfileInfo;
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            m_uID = friendInfo.uID;
            m_LabelNickName.text = friendInfo.strNickName;
            ZpGlobals.GlobalGUI.SetProfilePhoto(friendInfo.strProfileImgURL, friendInfo.nProfileImgIndex, ref m_TextureProfile);
        }
	}    

    #region Event Method
    void PressCheckButton_SelectFavorGive(bool _bCheck)
    {
        ZpEventListener.Broadcast("SelectFavorRequest", _bCheck, new KeyValuePair<int, long>(m_nIndex, m_uID));
    }

    /// <summary>
    /// The forced path sets isForceChecked and is used when rows are redrawn; the select-all
    /// broadcast passes false and sets isChecked instead.
    /// </summary>
    public void CheckFavorDialogContentsCheckButton(bool _bCheck, bool _bForced)
    {
        ZpUICheckbox checkButton = GetComponentInChildren<ZpUICheckbox>();
        if (checkButton != null)
        {
            if (_bForced)
            {
                checkButton.isForceChecked = _bCheck;
            }
            else
            {
                checkButton.isChecked = _bCheck;
            }
        }
    }

    void PressButton_FriendInfo()
    {
        if (ZpGlobals.UsingNetwork)
        {
            ZpGlobals.Network.SendTCP_GetUserProfileInfo(m_uID);
        }
    }
    #endregion
}
