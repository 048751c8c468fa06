/*
 * Shows one accepted game friend's row. Initialize gets a FriendProfileInfo through the base class
 * and fills the nickname, level, photo, VIP icon, last-access text and energy button. Button
 * presses start the energy, removal or profile flows. A profile request registers for
 * "UpdateProfileInfo", and the reply rewrites only the fields that changed for this friend's uID.
 * The NET_SEND_ENERGY_RESULT listener registered in Awake refreshes the energy cooldown after a
 * successful send, and OnDestroy drops every registration this object holds.
 */
using AldaRo;
using UnityEngine;

/**
 * \ingroup ClientProject
 * \class ZpContentsFriendGame
 * \brief 게임에 등록한 수락한 친구의 정보를 출력하는 클래스
 * 
 * \date 2014/05/20
 */
public class ZpContentsFriendGame : ZpContentsFriendBase<ZpPlayerManager.FriendProfileInfo>
{
	public UILabel m_LabelLastAccess;
	public UILabel m_LabelLastAccessTime;

	public GameObject m_ButtonEnergyRoot;
	public ZpUIButton m_buttonEnergy;
	public UILabel m_LabelEnergyTime;

	public UISprite m_SpriteSendImg;
	public UILabel m_LabelDelete;
	
	/// <summary>
	/// Cached in Awake and passed to SetAccessTime, so Awake has to run before Initialize or the
	/// description is null.
	/// </summary>
	string str_LastAccess;

	void Awake()
	{
		ZpEventListener.AddListener(NETEVENT.NET_SEND_ENERGY_RESULT.ToString(), this);
		
		m_LabelLastAccess.text = ZpGlobalText.Instance.GetString("Friend_LastAccess");
		m_LabelLastAccessTime.text = string.Empty;
		str_LastAccess = ZpGlobalText.Instance.GetString("Friend_LastAccess");
		m_LabelDelete.text = ZpGlobalText.Instance.GetString("Friend_Delete");
	}
	
	void OnDestroy()
	{
		// Removes all of this object's listeners at once, including an "UpdateProfileInfo"
		// registration still waiting for a reply.
		ZpEventListener.RemoveListener(this);
	}

	public override void Initialize( ZpParameter _parms )
	{
		base.Initialize(_parms);
		// Covers a missing or empty parameter, where the base leaves m_friendInfo unset.
		if( m_friendInfo == null )
			return; // 에러
		
		SetNickName(m_friendInfo.strNickName);
		SetLevel(m_friendInfo.nLevel);
		SetProfileImg(m_friendInfo.strProfileImgURL, m_friendInfo.nProfileImgIndex);
		SetVIP(m_friendInfo.eVIPGrade);
		// Per the base method, -1 ticks shows in-game and 0 shows online. Any other value shows
		// the time since logout, rounded up to at least one minute.
		SetAccessTime(m_LabelLastAccessTime, m_friendInfo.GetLogoutTicks, str_LastAccess);

		SetEnergyButton(m_friendInfo.sendEnergyRefreshTime);
	}
	/**	에너지 보내기 버튼 표시 갱신 */
	private void SetEnergyButton(long nextTick)
	{
		bool bEnable = ZpUtility.CheckSendEnergyTime(nextTick);
		// Disabling the collider, not just recoloring the button, keeps it from receiving presses
		// while the cooldown runs.
		m_buttonEnergy.collider.enabled = bEnable;
		m_buttonEnergy.UpdateColor(bEnable, true);

		// 시간을 표시한다.
		if(bEnable == false)
		{
			string lastTimeStr = ZpUtility.CheckSendDelayEnergyTime(nextTick);
			ZpUIHelper.AutoUILabelResize(m_LabelEnergyTime, lastTimeStr, true);

			m_SpriteSendImg.spriteName = "send_energy_off";
		}
		else
		{
			m_SpriteSendImg.spriteName = "send_energy_on";
		}

		// The countdown label is visible only while the cooldown runs.
		m_LabelEnergyTime.gameObject.SetActive(bEnable == false);
	}

	/** 상대의 정보를 받아왔다. */
	protected override void UpdateProfileInfo( long _uID, 
		string _strName,
		int _nLevel,
		VIP_GRADE _eVIP,
		int _nImgIndex,
		string _strImgURL )
	{
		// A reply for another user changes nothing here, but it still reaches the base, which
		// unregisters this listener.
		if(m_friendInfo != null && m_friendInfo.uID == _uID)
		{
			if(m_friendInfo.nLevel != _nLevel )
			{
				m_friendInfo.nLevel = _nLevel;
				
				SetLevel(m_friendInfo.nLevel);
			}
			
			if(m_friendInfo.strNickName != _strName)
			{
				m_friendInfo.strNickName = _strName;
				SetNickName(m_friendInfo.strNickName);
			}
			
			if(m_friendInfo.nProfileImgIndex != _nImgIndex ||
			   m_friendInfo.strProfileImgURL != _strImgURL)
			{
				m_friendInfo.nProfileImgIndex = _nImgIndex;
				m_friendInfo.strProfileImgURL = _strImgURL;
				SetProfileImg(m_friendInfo.strProfileImgURL, m_friendInfo.nProfileImgIndex);
			}
			
			if(m_friendInfo.eVIPGrade != _eVIP)
			{
				m_friendInfo.eVIPGrade = _eVIP;
				SetVIP(m_friendInfo.eVIPGrade);
			}
		}
		
		base.UpdateProfileInfo (_uID, _strName, _nLevel, _eVIP, _nImgIndex, _strImgURL);
	}


	/**	에너지 보내기 결과 */
	private void NET_SEND_ENERGY_RESULT(long _userUid, long _remainTick, bool _bSuccess)
	{
		if(_bSuccess && m_friendInfo != null && m_friendInfo.uID == _userUid)
		{
			// Storing the server's tick keeps the check in PressButton_SendEnergy in step with the
			// button state.
			m_friendInfo.sendEnergyRefreshTime = _remainTick;
			SetEnergyButton(_remainTick);
		}
	}

	/**	프로필 정보를 표시한다. */
	void PressButton_FriendInfo()
	{
		ZpEventListener.Broadcast("SetRequestUID", m_friendInfo.uID);

		// 프로필 보기를 요청한다.
	    SendRequestFriendInfo (m_friendInfo.uID);
	}
	/**	에너지를 보냈다. */
	void PressButton_SendEnergy()
	{
		if(ZpUtility.CheckSendEnergyTime(m_friendInfo.sendEnergyRefreshTime))
		{
			// 에너지 보내기를 선택했습니다.
			ZpGlobals.GlobalGUI.ShowSendEnergyConfirmPopup(m_friendInfo.uID, 
			                                               false, 
			                                               m_friendInfo.bReceiveMessage,
			                                               false, 
			                                               m_friendInfo.strNickName );
		}
	}	
	/** 상대와 친구를 철회하고자 한다. */
	void PressButton_RequestRemoveFriend()
	{
		ZpGlobals.GlobalGUI.ShowRemoveFriendPopup(m_friendInfo.uID, m_friendInfo.strNickName);
	}
}
