using AldaRo;
using System;
using UnityEngine;


/**
 * \ingroup ClientProject
 * \class ZpContentsFriendBase
 * \brief 기본 친구 정보를 표시하는 컨텐츠 클래스
 * 
 * 상속받은 파생 클래스에서 프로필 정보를 요청하고 처리하는 루틴을 구현한다
 * 
 * \date 2014/05/20
 */
public class ZpContentsFriendBase< T > : ZpGeneralContents
{
	public UITexture m_TextureProfile;
	public UILabel m_labelNickName;
	public UILabel m_labelLevel;
	public UISprite m_spriteLevelT;
	public UISprite m_spriteVIP;
	public UILabel m_LabelState;

	/**	친구 정보를 가지는 오브젝트 */
	protected T m_friendInfo;

	/// <summary>
	/// Parameter 0 must be a T or the cast throws. With null or no parameters, m_friendInfo keeps
	/// its previous value.
	/// </summary>
	public override void Initialize( ZpParameter _parms )
	{
		if (_parms == null || _parms.Length() < 1)
			return;

		m_friendInfo = (T)_parms[0];
	}

	/// <summary>
	/// 프로필 정보가 갱신되었을때 UI 항목을 갱신한다
	/// </summary>
	/// <param name="_uID">갱신된 정보를 가지는 UID</param>
	/// <param name="_strName">닉네임</param>
	/// <param name="_nLevel">레벨</param>
	/// <param name="_eVIP">VIP 정보</param>
	/// <param name="_nImgIndex">프로필 이미지 인덱스</param>
	/// <param name="_strImgURL">프로필 이미지 URL</param>
	protected virtual void UpdateProfileInfo( long _uID, 
		string _strName, int _nLevel, VIP_GRADE _eVIP,
		int _nImgIndex, string _strImgURL )
	{		
		// 이벤트 리스너에서 제거한다
		ZpEventListener.RemoveListener("UpdateProfileInfo", this);
	}

	/**	상태 갱신 */
	protected void SetState(long _logoutTick, CLIENT_PLAYER_STATE _eState)
	{
		string str_State = string.Empty;
		// PLAYING and WAITING show as online and LOGOUT as elapsed time. Any other state leaves
		// the label text empty.
		switch(_eState)
		{
		case CLIENT_PLAYER_STATE.PLAYING:
		case CLIENT_PLAYER_STATE.WAITING:
			{
				str_State = ZpGlobalText.Instance.GetString("Friend_OnLine");
				m_LabelState.color = new Color(0.19607843f, 0.78431374f, 0.54901963f);
			}
			break;
		case CLIENT_PLAYER_STATE.LOGOUT:
			{
				// _logoutTick is in DateTime ticks (100 ns units).
				DateTime dto = new DateTime(_logoutTick);
				TimeSpan pasttime = ZpRealTime.NowRealTime().Subtract( dto );
				// Anything under a full minute, including a logout time ahead of now, is shown as
				// one minute. For example, 40 seconds reads as 1 minute.
				if(0 >= pasttime.Days && 0 >= pasttime.Hours && 0 >= pasttime.Minutes)
					pasttime = new TimeSpan(0, 1, 0);
								
				// 출력 방식을 변경
				str_State = string.Format("{0} [{2}]{1}", 
					ZpGlobalText.Instance.GetString("Friend_LastAccess"), 
					ZpUtility.TickToPastTimeString(pasttime.Ticks) + ZpGlobalText.Instance.GetString("PastTimeEndString"), "6a8100");
				// The NGUI [6a8100] tag placed before the elapsed time colors that part separately
				// from the label color.
				m_LabelState.color = new Color(0.5058824f, 0.6156863f, 0.0f);
			}							
			break;
		}

		if(m_LabelState != null)
		{
			// 리사이징
			ZpUIHelper.AutoUILabelResize( m_LabelState, str_State, false);	
		}
	}

	/**	닉네임 갱신 */
	protected void SetNickName(string nickName)
	{
		if(m_labelNickName != null)
		{
			// 리사이징
			ZpUIHelper.AutoUILabelResize( m_labelNickName, nickName, false);	
		}
	}

	/**	레벨 정보 갱신 */
	protected void SetLevel(int level)
	{
		if (m_labelLevel != null)
		{
			ZpItemUtil.SetLabelForLevelInfo(ref m_labelLevel, level, string.Empty);
		}

		if( !ZpGlobals.GlobalGUIIsNull() && (m_spriteLevelT != null) )
		{
			m_spriteLevelT.spriteName = "icon_userlevel_" + ZpGlobals.GlobalGUI.GetSpriteNameLevelT(level);
		}
	}

	/**	프로필 이미지 갱신 */
	protected void SetProfileImg(string profileURL, int profileIndex)
	{
		if( !ZpGlobals.GlobalGUIIsNull() && (m_TextureProfile != null) )
		{
			ZpGlobals.GlobalGUI.SetProfilePhoto(profileURL, profileIndex, ref m_TextureProfile);
		}
	}

	/**	VIP Icon 표시 갱신 */
	protected void SetVIP(VIP_GRADE _eVIP)
	{
		// The icon is hidden again at the end whatever the grade, so this view never shows it.
		if( m_spriteVIP != null )
		{
			m_spriteVIP.spriteName = ZpItemUtil.GetVIPIconName(_eVIP);
			if(m_spriteVIP.mainTexture == null)
			{
				m_spriteVIP.gameObject.SetActive(false);
			}
		}

		// 뷰에선 출력 항목이 없어 보인다.
		m_spriteVIP.gameObject.SetActive(false);
	}

	/**	상대의 접속 여부를 갱신한다. */
	protected void SetAccessTime(UILabel _label, long logoutTicks, string _strDesc )
	{
		// -1 means in game and 0 means online. Any other value is the logout time in DateTime
		// ticks.
		if (logoutTicks == -1) //게임중인 친구.
		{
			_label.text = ZpGlobalText.Instance.GetString("Friend_Ingame");
			_label.color = new Color( 1.0f, 0.34509805F, 0.1254902F );
		}
		else if(logoutTicks == 0) //접속중인 친구.
		{
			_label.text = ZpGlobalText.Instance.GetString("Friend_OnLine");
			_label.color = new Color(0.19607843F, 0.78431374f, 0.54901963f);
		}
		else
		{
			DateTime dt = new DateTime(ZpRealTime.NowRealTime().Ticks);
			DateTime dto = new DateTime(logoutTicks);
			TimeSpan pasttime = dt.Subtract( dto );
			
			// Same one-minute floor as in SetState.
			if(0 >= pasttime.Days && 0 >= pasttime.Hours && 0 >= pasttime.Minutes)
				pasttime = new TimeSpan(0, 1, 0);
			
			string str_LastLoginTime = string.Format("{0} [{3}]{1}",
				_strDesc, 
				ZpUtility.TickToPastTimeString(pasttime.Ticks) + ZpGlobalText.Instance.GetString("PastTimeEndString"), 
				_strDesc, "6a8100" );
			
			_label.text = str_LastLoginTime;
			_label.color = new Color( 0.5058824F, 0.6156863F, 0.0F );
		}
	}

	/**	여러군데에서 호출하므로 요청하는 방식을 
	 * 	리스너에 등록하는 방식으로 바꾼다. */ 
	protected void SendRequestFriendInfo(long _uID)
	{
		// The listener is added before the request is sent so the reply reaches UpdateProfileInfo.
		// The base UpdateProfileInfo removes it again, so overrides must call base to keep it
		// one-shot.
		if (ZpGlobals.UsingNetwork)
		{
			// UpdateProfileInfo 이벤트 핸들러를 추가 
			ZpEventListener.AddListener("UpdateProfileInfo", this);
			ZpGlobals.Network.SendTCP_GetUserProfileInfo(_uID);
		}
	}
}
