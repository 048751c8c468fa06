using AldaRo;
using UnityEngine;

/**
 * \ingroup ClientProject
 * \class ZpContentsFriendRecommended
 * \brief 추천인 리스트 정보를 표시하는 컨텐츠
 * 
 * \date 2014/05/20
 */
public class ZpContentsFriendRecommended : ZpContentsFriendBase<AldaRo.KMRecommendPlayerInfo>
{
	public UILabel m_LabelRequest;

	void Awake()
	{
		m_LabelRequest.text = ZpGlobalText.Instance.GetString("Friend_Request");
	}
	public override void Initialize( ZpParameter _parms )
	{
		base.Initialize(_parms);
		if( m_friendInfo == null )
			return; // 에러
		
		SetNickName(m_friendInfo.Nickname);							// 닉네임
		// CurrentState is cast to CLIENT_PLAYER_STATE. Values outside the handled states leave the
		// state text empty.
		SetState(m_friendInfo.LogoutTick, (CLIENT_PLAYER_STATE)m_friendInfo.CurrentState);	// 상태 설정
		SetLevel(m_friendInfo.Level);								// 레벨 표시	
		SetProfileImg(m_friendInfo.ProfileImageURL, 
			m_friendInfo.ProfileImageIndex);	// 프로필 이미지 표시
		
		// 출력 항목이 추천인에는  없다.
		m_spriteVIP.gameObject.SetActive(false);
	}

	/** 상대의 정보를 받아왔다. */
	protected override void UpdateProfileInfo( long _uID, 
		string _strName,
		int _nLevel,
		VIP_GRADE _eVIP,
		int _nImgIndex,
		string _strImgURL )
	{
		// Only this entry's uid is updated. Base is still called, so the listener is removed for
		// any reply.
		if(m_friendInfo != null && m_friendInfo.UserUID == _uID)
		{
			// 닉네임이 변경됨
			if(m_friendInfo.Nickname != _strName )
			{
				m_friendInfo.Nickname = _strName;
				
				// 닉네임 설정
				SetNickName(m_friendInfo.Nickname);
			}
			
			// 레벨이 변경됨
			if(m_friendInfo.Level != _nLevel )
			{
				// Level and image index are stored as bytes, so values above 255 wrap.
				m_friendInfo.Level = (byte)_nLevel;
				
				// 레벨 표시 설정
				SetLevel(m_friendInfo.Level);
			}
			
			// 사진 URL이 변경됨
			if(m_friendInfo.ProfileImageIndex != _nImgIndex ||
				m_friendInfo.ProfileImageURL != _strImgURL)
			{
				m_friendInfo.ProfileImageIndex = (byte)_nImgIndex;
				m_friendInfo.ProfileImageURL = _strImgURL;
				
				// 프로필 이미지 반영
				SetProfileImg(m_friendInfo.ProfileImageURL, 
					m_friendInfo.ProfileImageIndex);
			}
		}
		
		base.UpdateProfileInfo (_uID, _strName, _nLevel, _eVIP, _nImgIndex, _strImgURL);
	}

	/**	사진을 눌러 프로필을 출력한다. */
	void PreeButton_Profile()
	{
		// Registers for UpdateProfileInfo before sending so the reply reaches this entry. Without
		// network nothing is requested.
		ZpEventListener.Broadcast("SetRequestUID", m_friendInfo.UserUID);
		// 프로필 보기를 요청한다.
		if (ZpGlobals.UsingNetwork)
		{
			// UpdateProfileInfo 이벤트 핸들러를 추가 
			ZpEventListener.AddListener("UpdateProfileInfo", this);
			ZpGlobals.Network.SendTCP_GetUserProfileInfo(m_friendInfo.UserUID);
		}
	}

	/**	상대에게 친구 요청을 보낸다 */
	void PressButton_Request()
	{
		ZpLog.Normal(ZpLog.E_Category.Friends, "[QuickInvite] - PressButton_Request : " + m_labelNickName.text);	

		// The request popup gets a profile built from this entry's fields. The remaining arguments
		// are fixed at 0, null and false.
		ZpGlobals.GlobalGUI.ShowRequestAddFriendPopup( 
			new KMSocialProfile(m_friendInfo.UserUID,
			                    m_friendInfo.Nickname,
			                    m_friendInfo.ProfileImageURL,
			                    (int)m_friendInfo.ProfileImageIndex,
			                    m_friendInfo.Level,
			                    0,
		                   		m_friendInfo.LogoutTick,
			                    0, null, false) );
	}
	
}
