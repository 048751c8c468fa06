using AldaRo;
using UnityEngine;

/**
 * \ingroup ClientProject
 * \class ZpContentsFriendInviteSocial
 * \brief 게임에 초대할 소셜의 프로필을 보여주는 클래스
 * 
 * \date 2014/05/20
 */
public class ZpContentsFriendInviteSocial : ZpContentsFriendBase<ZpPlayerManager.SocialFriendInfo>
{
	public GameObject m_ButtonInviteRoot; //Legacy

	public override void Initialize( ZpParameter _parms )
	{
		base.Initialize(_parms);
		
		if( m_friendInfo == null )
			return; // 에러

		//	최소 8글자로 두 단어 이상이 들어오는 경우는 한단어로 만든다.
		string friendNickname = ZpGlobals.GlobalGUI.TrimString(m_friendInfo.m_strNickName, true);	
		// Names longer than 8 characters are cut to 8 plus "...", so a 12-character name becomes
		// 11 characters.
		if (friendNickname.Length > 8)
		{
			friendNickname = friendNickname.Substring(0, 8);
			friendNickname = friendNickname.Insert(8, "...");
		}
		SetNickName(friendNickname);
		// Social profiles always use the KAKAO profile index together with the social image URL.
		SetProfileImg(m_friendInfo.m_strProfileImgURL, (int)ZpLobby_Profile.PROFILE_DEFAULT_IMG_TYPE.KAKAO);
	}

	/**	친구를 초대한다. */
	void PressButton_Invite()
	{
		//Social 친구 & Game 미가입 유저의 경우 예외처리
		if (m_friendInfo == null)
			return;

		// 하루 초대 횟수 제한 초과시 처리
		long nDayLimit = 0;
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue ("invatefriend_daylimit", out nDayLimit);
		// Invites are refused once today's count reaches the "invatefriend_daylimit" constant.
		if( ZpGlobals.PlayerM.OneDayTotalInviteCount >= (int)nDayLimit )
		{
			ZpPopupDialogBase.m_bForceStartClickPos = true;

			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
			                                 ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
			                                 ZpGlobalText.Instance.GetString("InvateFriend_Fail_Message"),
			                                 ZpGlobalText.Instance.GetString("Send_Invite_Title"),
			                                 string.Empty );
			return;
		}

		// 메시지 차단 여부를 검사한다.
		Debug.Log ("[AppInvite] - PressButton_Invite : " + m_labelNickName.text);

		// Users who block messages get a failure dialog instead of the invite popup.
		if(m_friendInfo.m_bMessageBlock == false)
		{
			ZpGlobals.GlobalGUI.ShowInviteSocialFriendPopup(m_friendInfo.m_strNickName, m_friendInfo);
		}
		else
		{
			ZpPopupDialogBase.m_bForceStartClickPos = true;
			
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
											ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
											ZpGlobalText.Instance.GetString("Send_Invite_Send_Failed_NotMessage"),
											ZpGlobalText.Instance.GetString("Send_Invite_Title"),
											string.Empty );
		}
	}
}
