/*
 * Drives one row of the social friends list, bound to the FriendProfileInfo that the base
 * Initialize supplies. Season-one friends get an invite button whose one-day wait is saved in
 * PlayerPrefs under the friend's platform ID. Other friends show level, VIP grade, last access and
 * an energy-send button whose wait comes from sendEnergyRefreshTime. Each button press adds named
 * listeners before opening a popup, and the matching handler further down removes them once an
 * answer arrives. A successful send may be followed by a Kakao message, and a successful
 * season-one message also notifies the server.
 */
using UnityEngine;
using static NMKakao;
using AldaRo;

public class ZpContentsFriendSocial : ZpContentsFriendBase<ZpPlayerManager.FriendProfileInfo>
{
	public UILabel m_LabelLastAccess;
	public UILabel m_LabelLastAccessTime;
	public GameObject m_ButtonEnergyRoot;
	public ZpUIButton m_buttonEnergy;
	public ZpUIButton m_buttonFriendSeason;
	/// <summary>
	/// Localized last-access prefix with a trailing space, built once in Awake and passed to
	/// SetAccessTime so it appears in front of the time text.
	/// </summary>
	private string str_LastAccess;
	public UILabel m_LabelEnergyTime;
	public UISprite m_SpriteSendImg;
	public BoxCollider m_BoxCollider;	

	public UILabel mlbl_SendSeason;
	public UISprite mspr_SeasonImg;
	public UILabel mlbl_SeasonTime;

	public GameObject m_ObjLevel;

	public UILabel m_LabelSeason1String;

	/// <summary>
	/// PlayerPrefs key for the season-one invite wait; it holds the friend's platform ID, so each
	/// friend has a separate wait on this device. It is set only in InitSeasonOne, so the other
	/// season-one methods depend on that call having run first.
	/// </summary>
	private string playerKey;

	void Awake()
	{
		str_LastAccess = string.Format("{0} ", ZpGlobalText.Instance.GetString("Friend_LastAccess"));
		m_LabelLastAccessTime.text = string.Empty;
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	public override void Initialize(ZpParameter _parms)
	{
		base.Initialize(_parms);
		// m_friendInfo comes from the base initialization; when it is null, the row's objects are
		// left in whatever state they already had.
		if( null == m_friendInfo )
			return;

		//시즌원
		if( true == m_friendInfo.SeasonOne )
		{
			InitSeasonOne();
		}
		else
		{
			m_ObjLevel.SetActive(true);

			m_buttonEnergy.gameObject.SetActive(true);
			m_buttonFriendSeason.gameObject.SetActive(false);
			m_LabelLastAccessTime.gameObject.SetActive(true);
			m_LabelSeason1String.gameObject.SetActive(false);

			this.SetNickName(m_friendInfo.strNickName);

			this.SetLevel(m_friendInfo.nLevel);

			this.SetProfileImg(m_friendInfo.strProfileImgURL, m_friendInfo.nProfileImgIndex);

			this.SetVIP(m_friendInfo.eVIPGrade);

			// 마지막 접속 일자 				
			this.SetAccessTime(m_LabelLastAccessTime, m_friendInfo.GetLogoutTicks, str_LastAccess);

			// 에너지 보내기 잔여 시간
			this.SetEnergyButton(m_friendInfo.sendEnergyRefreshTime);

			ZpLog.Normal(ZpLog.E_Category.Friends, "[[[ KaKao receive message ]]] : " + m_friendInfo.bReceiveMessage.ToString());
		}
	}

	/// <summary>
	/// 시즌원 타입 생성
	/// </summary>
	private void InitSeasonOne()
	{
		m_ObjLevel.SetActive(false);
		
		m_buttonEnergy.gameObject.SetActive(false);
		m_buttonFriendSeason.gameObject.SetActive(true);
		m_LabelLastAccessTime.gameObject.SetActive(false);
		m_LabelSeason1String.gameObject.SetActive(true);

		// Must be set before CheckTickSendSeaconOne below, because that method reads this key.
		playerKey = m_friendInfo.m_strPlatformID;

		string trimName = ZpGlobals.GlobalGUI.TrimString(m_friendInfo.strNickName, true);
		this.SetNickName(trimName);

		// Uses a fixed image index rather than the friend's nProfileImgIndex.
		this.SetProfileImg( m_friendInfo.strProfileImgURL, 4);

		CheckTickSendSeaconOne();
	}

	private void SetSeasonMessageBtn(long nextTick)
	{
		// When sending is allowed, the invite text is shown; otherwise that text is hidden and the
		// remaining-time text from CheckSendDelayEnergyTime is shown in its place.
		bool sendCheck = ZpUtility.CheckSendEnergyTime(nextTick);
		if( true == sendCheck)
		{
			mlbl_SendSeason.gameObject.SetActive(true);
			mlbl_SendSeason.text = ZpGlobalText.Instance.GetString("kakao_friend_season1Message");
			mspr_SeasonImg.spriteName = "send_invite_on";
			mlbl_SeasonTime.gameObject.SetActive(false);

		}
		else
		{
			mlbl_SendSeason.gameObject.SetActive(false);
			mspr_SeasonImg.spriteName = "send_invite_off";

			mlbl_SeasonTime.gameObject.SetActive(true);
			mlbl_SeasonTime.text = ZpUtility.CheckSendDelayEnergyTime(nextTick);
		}
	}

	private void SetEnergyButton(long nextTick)
	{
		bool sendCheck = ZpUtility.CheckSendEnergyTime(nextTick);
		// Disabling the collider blocks taps while sending is not allowed, and UpdateColor gets
		// the same flag so the button's look matches its state.
		m_buttonEnergy.collider.enabled	= sendCheck;
		m_buttonEnergy.UpdateColor(sendCheck);

		if( false == sendCheck)
		{
			string checkStr = ZpUtility.CheckSendDelayEnergyTime(nextTick);
			ZpUIHelper.AutoUILabelResize(m_LabelEnergyTime, checkStr);
			m_SpriteSendImg.spriteName = "send_energy_off";
		}
		else
		{
			m_SpriteSendImg.spriteName = "send_energy_on";
		}

		// The remaining-time label is visible only while sending is blocked.
		m_LabelEnergyTime.gameObject.SetActive(!sendCheck);
	}
	
	protected override void UpdateProfileInfo(
		  long _uID
		, string _strName
		, int _nLevel
		, VIP_GRADE _eVIP
		, int _nImgIndex
		, string _strImgURL)
	{
		// Only the row whose friend uID matches is changed, and each field is reassigned and
		// redrawn only when it differs, so an unchanged profile causes no redraw; the base call
		// runs in every case.
		if( m_friendInfo != null )
		{
			if( m_friendInfo.uID == _uID )
			{
				if( m_friendInfo.nLevel != _nLevel )
				{
					m_friendInfo.nLevel = _nLevel;
					                     this.SetLevel(m_friendInfo.nLevel);
				}
				if( m_friendInfo.strNickName != _strName )
				{
					m_friendInfo.strNickName = _strName;
					this.SetNickName(m_friendInfo.strNickName);
				}
				if( m_friendInfo.nProfileImgIndex != _nImgIndex ||
					m_friendInfo.strProfileImgURL != _strImgURL )
				{
					m_friendInfo.nProfileImgIndex = _nImgIndex;
					m_friendInfo.strProfileImgURL = _strImgURL;
					this.SetProfileImg(m_friendInfo.strProfileImgURL, m_friendInfo.nProfileImgIndex);
				}
				if( m_friendInfo.eVIPGrade != _eVIP )
				{
					m_friendInfo.eVIPGrade = _eVIP;
					this.SetVIP(m_friendInfo.eVIPGrade);
				}
			}
		}
		base.UpdateProfileInfo(_uID, _strName, _nLevel, _eVIP, _nImgIndex, _strImgURL);
	}

	#region Function - Message Function

	private void OnSendMessageSeason1(NMResult _result)
	{
		// On success the server is told which platform ID was invited; on failure a message box
		// shows the error text for this result under the invite title.
		if (ZpUtility.OnKakaoMessageResult(_result))
		{
			// 시즌원 친구 확인 -> 시즌원 유저에게 보내기 ( 서버에 시즌원 친구 확인 -> 시즌원 유저에게 보내기 체크를 한다 )
			ZpGlobals.Network.SendTCP_NotifySeason1Friend(m_friendInfo.m_strPlatformID);
		}
		else
		{
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpUtility.GetKakaoSendMsgResultErrorMsg(_result)
				, ZpGlobalText.Instance.GetString("Send_Invite_Title"), string.Empty);
		}
	}

	// 에너지 2배
	private void OnSendMessageSeason2(NMResult _result)
	{
		if (ZpUtility.OnKakaoMessageResult(_result) == false)
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpUtility.GetKakaoSendMsgResultErrorMsg(_result)
				, ZpGlobalText.Instance.GetString("Send_Flower_Title"), string.Empty);
	}

	// 에너지 보내기 취소
	private void CancelSendEnergy()
	{
		ZpEventListener.RemoveListener(NETEVENT.NET_SEND_ENERGY_RESULT.ToString(), this);
		ZpEventListener.RemoveListener("CancelSendEnergy", this);
	}

	// 에너지 보내기 성공 
	private void NET_SEND_ENERGY_RESULT(long _userUid, long _remainTick, bool _bSuccess)
	{
		// The uID check makes each row ignore results meant for other friends. The new refresh
		// tick is stored and redrawn so the button enters its wait, and a Kakao message goes only
		// to friends who accept social messages.
		if (_bSuccess == true
			&& m_friendInfo != null && m_friendInfo.uID == _userUid)
		{
			m_friendInfo.sendEnergyRefreshTime = _remainTick;
			this.SetEnergyButton(_remainTick);

			if (m_friendInfo.IsReceiveSocialMessage() == true)
			{
				ZpUtility.SendKakaoMessage(false,
					m_friendInfo.m_strPlatformID, "kakao_boong3_send_energy_template_id",
					new SendMessageDelegate(OnSendMessageSeason2));
			}
		}
		// Runs whatever the result, so each press handles at most one result event.
		ZpEventListener.RemoveListener(NETEVENT.NET_SEND_ENERGY_RESULT.ToString(), this);
	}

    #endregion
	#region PressButton_

	// 상세 정보 보기	
	private void PreeButton_Profile()
	{
		// Season-one friends have no profile to load, so a one-second tweet is shown instead of a
		// request.
		if( true == m_friendInfo.SeasonOne)
		{
			// 현재 시즌원 정보입니다. 불러올 수 없습니다.
			string str = ZpGlobalText.Instance.GetString("kakao_friend_season1Warring");
			ZpGlobals.GlobalGUI.CreateTweetBox(str, 1.0f);
		}
		else
		{
			// The dialog flag is set before the broadcast and the request; it is skipped when no
			// friends dialog exists.
			if( null != ZpGlobals.SceneM.MainMenuScene.FriendsDialog )
				ZpGlobals.SceneM.MainMenuScene.FriendsDialog.KaKAoFriendMode = true;

			ZpEventListener.Broadcast("SetRequestUID", m_friendInfo.uID);
			SendRequestFriendInfo(m_friendInfo.uID);
		}
	}

	// 에너지 쿠폰 보내기
	private void PressButton_SendEnergy()
	{
		// Nothing happens while sending is blocked. The listeners are added before the popup
		// opens, so a result or a cancel coming from the popup reaches this row.
		if (ZpUtility.CheckSendEnergyTime(m_friendInfo.sendEnergyRefreshTime) == true)
		{
			ZpEventListener.AddListener(NETEVENT.NET_SEND_ENERGY_RESULT.ToString(), this);
			ZpEventListener.AddListener("CancelSendEnergy", this);
			// 메세지 창
			ZpGlobals.GlobalGUI.ShowSendEnergyConfirmPopup(m_friendInfo.uID,
				true, m_friendInfo.IsReceiveSocialMessage(), false, m_friendInfo.strNickName);
		}
	}

	/// <summary>
	/// 시즌원 카카오친구 초대 하기
	/// </summary>
	private void CheckTickSendSeaconOne()
	{
		// Restores the saved wait when the row is built; with no saved key, 0 is passed as the
		// next tick.
		bool playerSave = PlayerPrefs.HasKey(playerKey);
		if( true == playerSave)
		{
			float saveTimer = PlayerPrefs.GetFloat(playerKey);
			SetSeasonMessageBtn( (long)saveTimer );
		}
		else
		{
			SetSeasonMessageBtn(0);
		}
	}

	/// <summary>
	/// 시즌원 초대하기
	/// </summary>
	private void PressButton_SendSeasonOne()
	{
		// A missing key reads as 0 here, the same value CheckTickSendSeaconOne passes when nothing
		// is saved.
		float saveTimer = PlayerPrefs.GetFloat(playerKey);
		bool sendCheck = ZpUtility.CheckSendEnergyTime((long)saveTimer);
		
		if( false == sendCheck)
		{
			return;
		}

		// 나에게 이 친구가 보냈는지 체크
		if( true == ZpGlobals.PlayerM.AppFriends.ContainsKey(m_friendInfo.m_strPlatformID) )
		{
			Debug.Log("@@@@@ : ContainsKey");
			if( ZpGlobals.PlayerM.AppFriends[m_friendInfo.m_strPlatformID].m_strPlatformID == m_friendInfo.m_strPlatformID )
			{
				Debug.Log("@@@@@ : ======");
				if( true == ZpGlobals.PlayerM.AppFriends[m_friendInfo.m_strPlatformID].m_bMessageBlock )
				{
					// 이벤트 체크
					string strBody = ZpGlobalText.Instance.GetString("KaKaotalk_Unsubscribe");
					string strHeader = ZpGlobalText.Instance.GetString("kakao_friend_season1Title");

					strBody = string.Format(strBody, m_labelNickName.text);
					ZpPopupDialogBase.m_bForceStartClickPos = true;
					ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox
						, string.Empty, string.Empty, strBody, strHeader);
					return;
				}
			}
		}

						
		// The friend's energy wait also gates the invite, so both the saved invite tick and
		// sendEnergyRefreshTime must allow sending before the yes/no dialog opens.
		bool sendAble = ZpUtility.CheckSendEnergyTime(m_friendInfo.sendEnergyRefreshTime);
		if( true == sendAble)
		{			
			// 시즌원 버튼 초대
			ZpEventListener.AddListener("SendSeasonBtnFution", this);
			ZpEventListener.AddListener("CancelSeasonBtnFution", this);
			string strBody = ZpGlobalText.Instance.GetString("kakao_friend_season1Message2");
			string strHeader = ZpGlobalText.Instance.GetString("kakao_friend_season1Title");
			strBody = string.Format(strBody, m_labelNickName.text);
			ZpPopupDialogBase.m_bForceStartClickPos = true;
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo
				, "SendSeasonBtnFution", "CancelSeasonBtnFution", strBody, strHeader);
		}		
	}

	private void SendSeasonBtnFution()
	{
		// Both listeners are removed first, so one dialog answer is handled only once.
		ZpEventListener.RemoveListener("SendSeasonBtnFution", this);
		ZpEventListener.RemoveListener("CancelSeasonBtnFution", this);

		bool playerSave = PlayerPrefs.HasKey(playerKey);
		if( true == playerSave)
		{
			// The next allowed tick is one day after ZpRealTime's current time, so an invite sent
			// now unlocks at the same time tomorrow. It is drawn and saved before any message goes
			// out, so the wait applies even to friends who do not accept social messages.
			long nextTick = ZpRealTime.NowRealTime().AddDays(1).Ticks;
			this.SetSeasonMessageBtn(nextTick);
			PlayerPrefs.SetFloat(playerKey, nextTick);
		}
		else
		{
			long nextTick = ZpRealTime.NowRealTime().AddDays(1).Ticks;
			this.SetSeasonMessageBtn(nextTick);
			PlayerPrefs.SetFloat(playerKey, nextTick);
		}			
		
		if( null != m_friendInfo )
		{
			if (m_friendInfo.IsReceiveSocialMessage() == true)
			{
				ZpUtility.SendKakaoMessage(false,
					m_friendInfo.m_strPlatformID, "kakao_boong3_send_energy_dormancy_template_id",
					new SendMessageDelegate(OnSendMessageSeason1));
			}
		}
	}

	private void CancelSeasonBtnFution()
	{
		// Declining only removes the listeners; no wait is saved.
		ZpEventListener.RemoveListener("SendSeasonBtnFution", this);
		ZpEventListener.RemoveListener("CancelSeasonBtnFution", this);
	}
    #endregion
}
