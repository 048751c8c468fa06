using AldaRo;
using UnityEngine;

/**
 * \ingroup ClientProject
 * \class ZpContentsFriendRequestGame
 * \brief 친구 요청이 들어온 유저의 프로필을 출력하는 클래스
 * 
 * \date 2014/05/20
 */
public class ZpContentsFriendRequestGame : ZpContentsFriendBase<AldaRo.KMSocialProfile>
{
	public GameObject m_objAcceptBtn;
	public UILabel m_LabelAccept;
	public UILabel m_LabelRefuse;

	/** 리스트에서 정보를 획득했는지 */
	bool m_bReceiveRequestList = false;

	void Awake()
	{
		m_LabelAccept.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Friend_ApplyList_Accept");
		m_LabelRefuse.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Send_Energy_ReplyAll_Cancel");
	}
	
	public override void Initialize( ZpParameter _parms )
	{
		base.Initialize(_parms);
		if( m_friendInfo == null )
		{
			return; // 에러
		}
		
		// Parameter 1 must be a bool and is read without a length check, so a call with one
		// parameter throws. Accept is shown only when it is true.
		m_bReceiveRequestList = (bool)_parms[1];
		//GameDataManager에서 받은 데이터에서만 수락 버튼이 나온다.
		NGUITools.SetActiveSelf(m_objAcceptBtn, m_bReceiveRequestList);

		//KMMailInfo, ZpPlayerManager.FriendProfileInfo 의 데이터들이 다름.
		SetNickName (m_friendInfo.name);	// 닉네임 
		SetLevel(m_friendInfo.level);		// 레벨 표시

		SetProfileImg(m_friendInfo.profileImgURL, 
			m_friendInfo.profileImgIndex);	// 프로필 이미지 표시

		SetVIP ((VIP_GRADE)m_friendInfo.VIPGrade);	// VIP 표시	
	}

	/** 상대의 정보를 받아왔다. */
	protected override void UpdateProfileInfo( long _uID, 
		string _strName,
		int _nLevel,
		VIP_GRADE _eVIP,
		int _nImgIndex,
		string _strImgURL )
	{
		// Only fields that differ are rewritten, and only for this entry's uid. Base always
		// removes the profile listener.
		if(m_friendInfo != null && m_friendInfo.UserUID == _uID)
		{
			// 닉네임이 변경됨
			if(m_friendInfo.name != _strName )
			{
				m_friendInfo.name = _strName;
				
				// 닉네임 설정
				SetNickName(m_friendInfo.name);
			}
			
			//레벨 변경
			if(m_friendInfo.level != _nLevel )
			{
				// level and VIPGrade are stored as bytes, so values above 255 wrap.
				m_friendInfo.level = (byte)_nLevel;
				
				// 레벨 표시 설정
				SetLevel(m_friendInfo.level);
			}
			
			// 사진 URL이 변경됨
			if(m_friendInfo.profileImgIndex != _nImgIndex ||
				m_friendInfo.profileImgURL != _strImgURL)
			{
				m_friendInfo.profileImgIndex = _nImgIndex;
				m_friendInfo.profileImgURL = _strImgURL;
				
				// 프로필 이미지 반영
				SetProfileImg(m_friendInfo.profileImgURL, 
					m_friendInfo.profileImgIndex);
			}
			
			// VIP 등급이 변경됨
			if(m_friendInfo.VIPGrade != (int)_eVIP)
			{
				m_friendInfo.VIPGrade = (byte)_eVIP;
				
				// VIP 정보 갱신
				SetVIP(_eVIP);
			}
		}
		
		base.UpdateProfileInfo (_uID, _strName, _nLevel, _eVIP, _nImgIndex, _strImgURL);
	}

	/**	프로필 정보를 얻어온다 */
	void PressButton_Profile()
	{ 
		ZpEventListener.Broadcast("SetRequestUID", m_friendInfo.UserUID);
		// 프로필 보기를 요청한다.
		if (ZpGlobals.UsingNetwork)
		{
			// UpdateProfileInfo 이벤트 핸들러를 추가 
			ZpEventListener.AddListener("UpdateProfileInfo", this);
			ZpGlobals.Network.SendTCP_GetUserProfileInfo(m_friendInfo.UserUID);
		}
	}

	/**	친구 신청을 수락한다 */
	void PressButton_Accept()
	{
		// Accept passes only the uid and name to the popup.
		ZpGlobals.GlobalGUI.ShowAcceptRequestFriendPopup(m_friendInfo.UserUID, m_friendInfo.name);
	}

	/**	친구신청을 거절한다 */
	void PressButton_Refuse()
	{
		ZpEventListener.Broadcast("SetRequestUID", m_friendInfo.UserUID);

		// For received requests the refuse popup is shown. Otherwise the cancel popup is shown
		// with the same uid and name.
		if(m_bReceiveRequestList)
			ZpGlobals.GlobalGUI.ShowRefuseRequestFriendPopup(m_friendInfo.UserUID, m_friendInfo.name);
		else
			ZpGlobals.GlobalGUI.ShowCancelRequestFriendPopup(m_friendInfo.UserUID, m_friendInfo.name);
	}
}
