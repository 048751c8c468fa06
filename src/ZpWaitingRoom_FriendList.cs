/*
 * Shows a slide-in waiting-room panel that lists social or game friends who can be invited, and
 * keeps a countdown for each pending invite. Friend-list network events reset or keep the shown
 * rows, then feed SetFriendList, which filters, sorts and stores the rows and hands their count to
 * the draggable panel; SetupContents then fills each row by index from m_sortList. Countdowns live
 * in m_dicFriendsInviteTimeCounter, and Update advances them and removes the finished ones. Show
 * sets m_IsEnable, which gates Initialize, RefreshContents and RefreshFriendsList, so the panel
 * must be shown before those calls do anything.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class ZpWaitingRoom_FriendList : ZpMoveMenuUI
{
	#region [- Custom Class -]
	/// <summary>
	/// One pending invite: who was invited, how the invite was sent, the friend's access state, and
	/// a countdown that starts on construction and stops itself at zero.
	/// </summary>
	public class InviteFriendCounter
	{
		public long uID;
		public string strNickName;
		public bool bInvitedSocialMessage;
		public eFriendAccessState eAccessState;
		public CCounter counter;

		public InviteFriendCounter( long _uID, string _strNickName, bool _bInvitedSocialMessage, eFriendAccessState _eAccessState, float _fCount )
		{
			this.uID = _uID;
			this.strNickName = _strNickName;
			this.bInvitedSocialMessage = _bInvitedSocialMessage;
			this.eAccessState = _eAccessState;

			counter = new CCounter();
			counter.Start( _fCount );
			counter.SetAutoStop( true );
		}
	}
	#endregion

	#region [- instance field -]
	/// <summary>
	/// Page size for social friends; SetFriendList reads at most this many new rows per call, and
	/// IsListUpdateEnd uses it to detect a short last page.
	/// </summary>
	const int m_constFriendsListCountMax = 50;

	/*************** 에디터에연결해주는 부분(customized in editor) ****************/
 	public ZpUIDraggablePanelEx m_DraggablePanelEx;
	public UILabel m_LabelTitle;
	public ZpUICheckbox m_socialFriendsTabBtn;
	public ZpUICheckbox m_gameFriendsTabBtn;

	/*********************** 사용될 변수르들 (etc) *******************************/
	bool m_bShowSocialFriendsTab = false;
	/// <summary>
	/// Set only on the social tab, from IsListUpdateEnd, and cleared by ResetFriendsInfo.
	/// </summary>
	bool m_bUpdateEnd = false;
	bool m_IsEnable = false;
	/// <summary>
	/// Set by RefreshFriendsList before it sends a request and cleared after each list event; while
	/// set, the next social list event clears the rows instead of appending a page.
	/// </summary>
	bool m_bRefreshed = false;
	bool m_bReceivePacket = true;
	/// <summary>
	/// Number of social rows consumed so far across pages; it only goes back to 0 in
	/// ResetFriendsInfo.
	/// </summary>
	int m_iSocialReadCount = 0;


	/// <summary>
	/// Keyed by friend uid; at most one counter per friend, because AddFriendsInviteCounter removes
	/// any old one first.
	/// </summary>
	Dictionary< long, InviteFriendCounter > m_dicFriendsInviteTimeCounter = new Dictionary<long,InviteFriendCounter>();
	/// <summary>
	/// Scratch list for Update, which removes finished counters only after enumeration has ended.
	/// </summary>
	List< long > m_removeList = new List<long>();

	/// <summary>
	/// uid to row data, written by key so a repeated uid overwrites its row; its Count sets the
	/// panel size, while SetupContents reads rows from m_sortList, which only ResetFriendsInfo
	/// clears.
	/// </summary>
	private Dictionary< long, ZpParameter > m_friendsList = new Dictionary< long, ZpParameter >();
	// Key - uid, Value - Sortvalue
	private List< KeyValuePair< KeyValuePair< long, ZpParameter>, KeyValuePair< long, float>>> m_sortList = new List<KeyValuePair<KeyValuePair<long, ZpParameter>, KeyValuePair<long, float>>>();
	#endregion

	#region [- unityo -]
	/// <summary>
	/// Registers for three network events whose handler methods below share their names, records
	/// the shown and hidden positions, sets the tab labels, then parks the panel hidden and
	/// inactive.
	/// </summary>
	private void Awake()
	{
		ZpEventListener.AddListener( NETEVENT.NET_RECEIVE_GAMEFRIENDSLIST.ToString(), this );
		ZpEventListener.AddListener( NETEVENT.NET_RECEIVE_SOCIALFRIENDSLIST.ToString(), this );
		ZpEventListener.AddListener( NETEVENT.NET_ROOM_INVITE_FRIEND_DENIAL.ToString(), this );

		m_ShowPos = transform.localPosition;
		m_HidePos = new Vector3( -85, m_ShowPos.y,	m_ShowPos.z );

		m_LabelTitle.text = ZpGlobalText.Instance.GetString( "WaitingRoom_InviteFriend" );

		// kakao 지원
		SOCIAL_TYPE type = SOCIAL_TYPE.NONE;
		// The social label key is built from the Kakao social name, so the tab always reads as the
		// Kakao list.
		type = SOCIAL_TYPE.KAKAO;

		// 친구 선택하기 체크박스 텍스트 변경
		ZpUIHelper.AutoUILabelResize( m_socialFriendsTabBtn.nameLabel, ZpGlobalText.Instance.GetString("FriendGame_List_"+ZpGlobals.SocialM.GetSocialName( type )), true);
		// 게임 또한 친구 선택하기 체크박시 텍스트 변경
		ZpUIHelper.AutoUILabelResize( m_gameFriendsTabBtn.nameLabel, ZpGlobalText.Instance.GetString("FriendGame_List"), true );

		transform.localPosition = m_HidePos;
		NGUITools.SetActive( gameObject, false );
	}
	#endregion

	#region [- method -]
	/// <summary>
	/// Invite friend into the waiting room. 
	/// </summary>
	/// <returns>Waiting time(Sec)</returns>
	public static int GetWaitingTimeInviteFriendTotheWaitingRoom()
	{
		return ( int ) ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue( "WaitingTime_Invite_Friend_Tothe_WaitingRoom" );
	}

	#region [- social, game 친구 목록 셋팅 -]
	/// <summary>
	/// Builds the rows for the active tab and updates invite counters along the way: friends
	/// already in the room are excluded and their counters cancelled, then the rows are sorted and
	/// written into m_friendsList.
	/// </summary>
	private void SetFriendList( List< ZpPlayerManager.FriendProfileInfo > _FriendsList )
	{
		if( _FriendsList == null ) return;

		long currentUID = 0;
		// 현재 룸안에 있는 다른 플레이어들 초대 카운터 취소
		Dictionary< long, ZpRoomPlayer > _Dic1 = new Dictionary< long, ZpRoomPlayer>();
		// Scans all 8 room slots except the local player's, cancels any invite matching that
		// player's nickname, and records the uid so the friend loops below skip that player.
		for( int i = 0; i < 8; ++i )
		{
			ZpRoomPlayer player = ZpGlobals.PlayerM.GetRoomPlayerFromSlot( i );
			if( player == null ) continue;
			if( player.m_Slot == ZpGlobals.PlayerM.GetRoomPlayerLocal().m_Slot ) continue;

			currentUID = player.m_UID;
			// 해당 닉네임으로 캔슬
			CancelInveite( player.m_Nick );
			if( !_Dic1.ContainsKey( currentUID ) )
				_Dic1.Add( currentUID, player );
		}

		// 카카오 친구선택
		if( this.m_socialFriendsTabBtn.isChecked )
		{
			// Social friends arrive in pages. Reading starts after the rows already read and takes
			// at most 50 more. Example: 50 read and 120 received gives indices 50 to 99.
			int iStartIndex = m_iSocialReadCount;
			int iEnd = Mathf.Min( iStartIndex + m_constFriendsListCountMax, _FriendsList.Count );
			// Max keeps the read count from moving backward: with 50 already read and a list of
			// 30, iEnd is 30, the count stays 50, and the loop does not run.
			m_iSocialReadCount = Mathf.Max( iStartIndex, iEnd );
			for( int i = iStartIndex; i < iEnd; ++i )
			{
				ZpPlayerManager.FriendProfileInfo _FriendProfileInfo = _FriendsList[ i ];
				currentUID = _FriendProfileInfo.uID;
				// 친구가 시즌1 하거나 게임을 진행중일때는 그릴 필요가 없음.
				if( ( _FriendProfileInfo.SeasonOne || _FriendProfileInfo.IsGamePlaying() == true ) || _Dic1.ContainsKey( currentUID ) == true )
				{
					// 해당 키를 지워준다. 게임 접속시 빨간 버튼시 발생.
					this.RemoveFriendsInviteCounter( currentUID );
					continue;
				}

				InviteFriendCounter friendInviteCounter = this.GetFriendsInviteCounter( currentUID );
				// Sort key: logout ticks for the tiebreak and the remaining countdown, or 0 when
				// the friend has no counter.
				m_sortList.Add( new KeyValuePair< KeyValuePair<long, ZpParameter >, KeyValuePair<long, float>>(
					new KeyValuePair<long, ZpParameter>( currentUID, new ZpParameter( _FriendProfileInfo ) ),
					new KeyValuePair<long, float>( _FriendProfileInfo.GetLogoutTicks, friendInviteCounter != null ? friendInviteCounter.counter.GetCounter() : 0 ) ) );

				float fTime = 0;
				// 로그인 상태가 아니라면
				if( _FriendProfileInfo.IsLogin() == false )
				{
					// 원래 있었던 메세지 받았던적이 없다면
					if( GetFriendsInviteCounter( currentUID ) == null || this.GetFriendsInviteCounter( currentUID ).counter.IsRun() == false )
					{
						// 초대 대기 시간 중이면 카운터 추가
						if( !ZpGlobals.PlayerM.IsAbleInviteSocialFriend( _FriendProfileInfo.uID, ref fTime ) )
						{
							// 추가
							AddFriendsInviteCounter( _FriendProfileInfo.uID, _FriendProfileInfo.strNickName, fTime, !_FriendProfileInfo.IsEnableInviteGameRoom(), _FriendProfileInfo.GetAccessState() );
							ZpLog.Normal( ZpLog.E_Category.Friends, "[[+ Add social friend invite count +]] : " + _FriendProfileInfo.strNickName );
						}
					}
				}
				else
				{
					// When the friend is online, a counter is dropped only if it was created with
					// bInvitedSocialMessage set.
					if( GetFriendsInviteCounter( currentUID ) != null )
					{
						if( GetFriendsInviteCounter( currentUID ).bInvitedSocialMessage == true )
						{
							RemoveFriendsInviteCounter( currentUID );
							ZpLog.Normal( ZpLog.E_Category.Friends, "[[- Remove social friend invite count -]] : " + _FriendProfileInfo.strNickName );
						}
					}
				}
			}
		}
		else // 게임친구 선택
		{
			foreach( ZpPlayerManager.FriendProfileInfo _friendProfile in _FriendsList )
			{
				currentUID = _friendProfile.uID;
				// The game tab reads the whole list without paging and keeps only friends who can
				// be invited to a game room and are not already in the room.
				if( _friendProfile.IsEnableInviteGameRoom() == false || _Dic1.ContainsKey( currentUID ) == true )
				{
					this.RemoveFriendsInviteCounter( currentUID );
					continue;
				}

				InviteFriendCounter friendInviteCounter = this.GetFriendsInviteCounter( _friendProfile.uID );
				m_sortList.Add( new KeyValuePair< KeyValuePair<long, ZpParameter >, KeyValuePair<long, float>>(
					new KeyValuePair<long, ZpParameter>( currentUID, new ZpParameter( _friendProfile ) ),
					new KeyValuePair<long, float>( _friendProfile.GetLogoutTicks, friendInviteCounter != null ? friendInviteCounter.counter.GetCounter() : 0 ) ) );
			}
		}

		// 랭킹순 횟수 순으로 정렬
		m_sortList.Sort( CompareItem );

		// m_friendList에 셋팅
		foreach( KeyValuePair<KeyValuePair<long, ZpParameter>, KeyValuePair<long, float>> _list in m_sortList )
		{
			// Rows are written in sorted order, keyed by uid.
			m_friendsList[ _list.Key.Key ] = _list.Key.Value;
		}

		// 친구 리스트를 다 받았는지
		if( this.m_socialFriendsTabBtn.isChecked )
		{
			// Example: pages of 50, 50 and 20 give a read count of 120, and 120 % 50 is 20, so the
			// list counts as finished.
			this.m_bUpdateEnd = IsListUpdateEnd();
		}
	}
	#endregion

	#region [- initialize -]
	/// <summary>
	/// Ignored until Show(true) has run; rebuilds the panel from the top row, index 0.
	/// </summary>
	public void Initialize( List< ZpPlayerManager.FriendProfileInfo > _FriendsList )
	{
		if( !m_IsEnable ) return;

		SetFriendList( _FriendsList );
		m_DraggablePanelEx.Initialize( m_friendsList.Count, SetupContents, 0 );
	}
	#endregion

	#region [- refresh contents -]
	/// <summary>
	/// With no list given, copies the social or game list held by the player manager, chosen by the
	/// last tab that received data.
	/// </summary>
	public void RefreshContents( List< ZpPlayerManager.FriendProfileInfo > _FriendsList = null )
	{
		if( !m_IsEnable ) return;

		List< ZpPlayerManager.FriendProfileInfo > _Contents = _FriendsList;
		if( _Contents == null )
		{
			_Contents = m_bShowSocialFriendsTab ? new List<ZpPlayerManager.FriendProfileInfo>( ZpGlobals.PlayerM.SocialFriendsList.Values ) :
				new List<ZpPlayerManager.FriendProfileInfo>( ZpGlobals.PlayerM.GameFriendsList.Values );
		}

		// On the social tab, the start index is the last existing row, taken before the next page
		// is appended; with no rows it is -1.
		int iStart = m_socialFriendsTabBtn.isChecked == true ? m_friendsList.Count - 1 : 0;
		SetFriendList( _Contents );
		m_DraggablePanelEx.Initialize( m_friendsList.Count, SetupContents, iStart );

		// 방에 꽉차면 창을 닫는다.
		if( ZpWaitingRoom.MAX_PLAYER <= ZpGlobals.PlayerM.GetCountPlayer() )
		{
			StopCoroutine( "Corutine_CloseDelayTime" );
			// Restarting by name keeps only one pending close, and the coroutine checks again
			// after 0.5 s that the room is still full.
			StartCoroutine( "Corutine_CloseDelayTime", 0.5f );
		}
	}
	#endregion

	#region [- refresh friends list -]
	public void RefreshFriendsList( bool _bRefresh )
	{
		if( m_IsEnable && ZpGlobals.UsingNetwork )
		{
			m_bRefreshed = true;

			if( m_bShowSocialFriendsTab )
			{
				// A forced refresh always sends true; otherwise the manager's own update-end flag
				// is passed through.
				ZpGlobals.Network.SendTCP_GetSocialFriendsList( _bRefresh == false ? ZpGlobals.PlayerM.IsSocialFriendsListUpdateEnd : true, null );
			}
			else
			{
				ZpGlobals.Network.SendTCP_GetGameFriendsList( true );
			}
		}
	}
	#endregion

	#region [- contents setup(index로 정렬 목록 조회) -]
	private void SetupContents( ZpUIDraggablePanelEx.GridContents _Contents, int index )
	{
		_Contents.index = index;

		// Rows are read from m_sortList by the panel's index.
		if( _Contents.contents != null && m_friendsList.Count > 0 && m_sortList.Count > 0 && _Contents.contents != null )
		{
			_Contents.contents.Initialize( m_sortList[ index ].Key.Value );
		}
	}
	#endregion

	#region [- override view -]
	/// <summary>
	/// Sets m_IsEnable before animating; the hide-finished callback is passed only when isDisable
	/// is true, and buttons are disabled after every show or hide.
	/// </summary>
	public void Show( bool isShow, bool isDisable = false )
	{
		m_IsEnable = isShow;
		if( isShow )
		{
			base.Show( isShow, 0.4f, 0.4f, gameObject, base.gameObject, m_strShowFinishedCallFunction );
		}
		else
		{
			base.Show( isShow, 0.4f, 0, gameObject, base.gameObject, isDisable ? m_strHideFinishedCallFunction : null );
		}
		// 버튼 액션 비활성화
		SetButtonEnable( false );
	}
	#endregion

	#region [- ZpMoveMenuUI에서 override -]
	/// <summary>
	/// Toggles input under m_objMove, or under this object when m_objMove is unset. Plain colliders
	/// are switched on or off and recorded when disabled, and UIButtons are switched through
	/// isEnabled instead; enabling clears the recorded list.
	/// </summary>
	public override void SetButtonEnable( bool _bEnable )
	{
		if( m_sColliderList == null )
			m_sColliderList = new List<Collider>();

		if( _bEnable && m_sColliderList.Count > 0 ) m_sColliderList.Clear();

		UIButton _UIButton;
		GameObject _gameObject = ( m_objMove == null ) ? gameObject : m_objMove;
		Collider[] _Colliders = _gameObject.GetComponentsInChildren<Collider>( true );
		foreach( Collider _Collider in _Colliders )
		{
			if( _Collider != null )
			{
				_UIButton = _Collider.GetComponent< UIButton > ();
				if( _UIButton == null )
				{
					_Collider.enabled = _bEnable;
					if( !_bEnable ) m_sColliderList.Add( _Collider );
				}
				// uibutton
				else
				{
					_UIButton.isEnabled = _bEnable;
				}
			}
		}
	}
	#endregion

	#region [- corutine -]
	
	private IEnumerator Corutine_CloseDelayTime( float DelyTime )
	{
		yield return new WaitForSeconds( DelyTime );

		// The room may have changed during the delay, so fullness is checked again before the
		// waiting room is asked to close the list.
		if( ZpWaitingRoom.MAX_PLAYER <= ZpGlobals.PlayerM.GetCountPlayer() && !ZpGlobals.GlobalGUIIsNull() )
		{
			ZpGlobals.SceneM.WaitingRoom.Show_FriendList( null );
		}
	}
	#endregion

	#region [- sorting / event -]
	/// <summary>
	/// Orders rows by remaining countdown, largest first, and breaks ties by logout ticks through
	/// ZpUtility. Example: counts of 5 and 0 return -1, so the friend with 5 left sorts first.
	/// </summary>
	public int CompareItem( KeyValuePair<KeyValuePair<long, ZpParameter>, KeyValuePair<long, float>> _lValue, KeyValuePair<KeyValuePair<long, ZpParameter>, KeyValuePair<long, float>> _rValue )
	{
		KeyValuePair<long, float> _lCounter = _lValue.Value;
		KeyValuePair<long, float> _rCounter = _rValue.Value;
		if( _lCounter.Value < _rCounter.Value )
			return 1;
		else if( _lCounter.Value > _rCounter.Value )
			return -1;
		else
		{
			return ZpUtility.CompareItemAccessTimeStandard( _lCounter.Key, _rCounter.Key, true );
		}
	}
	#endregion

	#region [- 초대 카운터(friends invite time counter) -]
	public InviteFriendCounter GetFriendsInviteCounter( long userUid )
	{
		if( m_dicFriendsInviteTimeCounter.ContainsKey( userUid ) )
			return m_dicFriendsInviteTimeCounter[ userUid ];

		return null;
	}

	public float GetFriendsInviteCount( long userUid )
	{
		if( m_dicFriendsInviteTimeCounter.ContainsKey( userUid ) )
			return m_dicFriendsInviteTimeCounter[ userUid ].counter.GetCounter();

		// -1 means no counter, which keeps it apart from a counter that has reached 0.
		return -1;
	}

	public void AddFriendsInviteCounter( long _userUid, string _strNickName, float _fCount, bool _bInvitedSocialMessage, eFriendAccessState _eAccessState )
	{
		// Removing first stops any running counter for this uid and also clears the player
		// manager's social invite record before the new counter is stored.
		RemoveFriendsInviteCounter( _userUid );
		if( !m_dicFriendsInviteTimeCounter.ContainsKey( _userUid ) )
		{
			m_dicFriendsInviteTimeCounter.Add( _userUid, new InviteFriendCounter( _userUid, _strNickName, _bInvitedSocialMessage, _eAccessState, _fCount ) );
		}
		else
		{
			m_dicFriendsInviteTimeCounter[ _userUid ] = new InviteFriendCounter( _userUid, _strNickName, _bInvitedSocialMessage, _eAccessState, _fCount );			
		}

		ZpLog.Normal( ZpLog.E_Category.Friends, "[[[ Invite friend in room - UID ]]] : " + _userUid );
		ZpLog.Normal( ZpLog.E_Category.Friends, "[[[ Invite friend in room - count ]]] : " + _fCount );
	}

	public void RemoveFriendsInviteCounter( long userUid )
	{
		if( m_dicFriendsInviteTimeCounter.ContainsKey( userUid ) )
		{
			InviteFriendCounter _inviteFriend = m_dicFriendsInviteTimeCounter[ userUid ];
			if( _inviteFriend != null )
			{
				_inviteFriend.counter.Stop();
			}
			m_dicFriendsInviteTimeCounter.Remove( userUid );
		}

		// Runs even when no local counter exists, so the manager's record is always cleared.
		ZpGlobals.PlayerM.RemoveSocialFriendInvite( userUid );
	}

	public int GetGameFriendInviteListCount()
	{
		// Counts every pending counter, social invites included.
		return m_dicFriendsInviteTimeCounter.Count;
	}

	public void AddSocialFriendInviteCount( ZpPlayerManager.FriendProfileInfo _friendInfo )
	{
		// Ignored unless the social tab was the last list shown. The manager stores the invite
		// time, and the counter length is the manager's Kakao invite wait.
		if( m_bShowSocialFriendsTab == false ) return;

		// 추가
		ZpGlobals.PlayerM.AddSocialFriendInviteTime( _friendInfo.uID );
		AddFriendsInviteCounter( _friendInfo.uID, _friendInfo.strNickName, ZpGlobals.PlayerM.GetWaitingTimeInviteKaKaoFriendTotheWaitingRoom(), !_friendInfo.IsEnableInviteGameRoom(), _friendInfo.GetAccessState() );
	}

	public bool IsAbleInviteSocialFriend( long _uID )
	{
		float fTime = 0;
		return ZpGlobals.PlayerM.IsAbleInviteSocialFriend( _uID, ref fTime );
	}
	#endregion

	#region [- private methods -]
	private bool IsListUpdateEnd()
	{
		// True only when the read count is not a multiple of 50; a list of exactly 100 friends
		// therefore never reports an end.
		return(( m_iSocialReadCount % m_constFriendsListCountMax ) != 0);
	}

	/// <summary>
	/// Must run before a fresh list is loaded, because SetFriendList appends to m_sortList and the
	/// social paging resumes from m_iSocialReadCount.
	/// </summary>
	private void ResetFriendsInfo()
	{
		if( m_friendsList != null )
			m_friendsList.Clear();
		if( m_sortList != null )
			m_sortList.Clear();
		m_DraggablePanelEx.RemoveAll();

		m_bReceivePacket = true;
		m_bUpdateEnd = false;
		m_bRefreshed = false;
		m_iSocialReadCount = 0;
	}

	/// <summary>
	/// Broadcasts the cancel event, then removes the first counter whose nickname matches; the
	/// break is needed because removing from the dictionary inside foreach would make the
	/// enumerator throw on its next step.
	/// </summary>
	private void CancelInveite( string _strName )
	{
		ZpEventListener.Broadcast( "EVENT_WAITINGROOM_INVITE_COUNT_CANCEL", _strName );

		foreach( KeyValuePair< long, InviteFriendCounter > _countData in m_dicFriendsInviteTimeCounter )
		{
			InviteFriendCounter _data = _countData.Value;
			if( _data != null && _data.strNickName.CompareTo( _strName ) == 0 )
			{
				RemoveFriendsInviteCounter( _countData.Key );
				break;
			}
		}
	}

	/// <summary>
	/// Forwards pause and resume only to counters that are still running.
	/// </summary>
	public void OnApplicationPause( bool _bPause )
	{
		CCounter _counter;
		foreach( KeyValuePair< long, InviteFriendCounter > pair in this.m_dicFriendsInviteTimeCounter )
		{
			if( pair.Value == null ) continue;
			_counter = pair.Value.counter;
			if( _counter == null || _counter.IsRun() == false ) continue;

			_counter.ApplicationPause( _bPause );
		}
	}

	/// <summary>
	/// Advances running counters by the frame time and collects stopped ones in m_removeList, which
	/// are removed after the loop so the dictionary is not changed while it is enumerated.
	/// </summary>
	private void Update()
	{
		if( m_dicFriendsInviteTimeCounter.Count < 1 )
			return;

		CCounter _counter;
		foreach( KeyValuePair< long, InviteFriendCounter > pair in m_dicFriendsInviteTimeCounter)
		{
			if( pair.Value == null ) continue;
			_counter = pair.Value.counter;
			if( _counter == null ) continue;

			if( _counter.IsRun() )
			{
				_counter.Update(Time.deltaTime);
			}
			else
			{
				m_removeList.Add( pair.Key );
			}
		}

		for( int index = 0 ; index < m_removeList.Count; ++index )
		{
			// 마지막 key일경우 튜토메세지
			long key = m_removeList[ index ];
			// For the last collected key only, the counter is still present because removal
			// happens after this check, so a no-answer message can name the friend.
			if( index == m_removeList.Count - 1 )
			{
				InviteFriendCounter inviteFriendCounter = GetFriendsInviteCounter( key );
				if( inviteFriendCounter != null )
				{
					// The message is shown when the invite was not sent as a social message or the
					// access state is NONE.
					if( inviteFriendCounter.bInvitedSocialMessage == false || inviteFriendCounter.eAccessState == eFriendAccessState.NONE )
					{
						ZpGlobals.GlobalGUI.CreateTweetBox( string.Format( ZpGlobalText.Instance.GetString( "Room_InviteNoAnswer" ), inviteFriendCounter.strNickName ), 3.0f );
					}
				}

				m_removeList.Clear();
			}

			RemoveFriendsInviteCounter( key );
		}
	}
	#endregion
	#region [- NETWORKEVENT(소셜 게임친구 리스트 두번왔을때 강제 갱신되도록 변경) -]
	// 소셜 친구 목록
	private void NET_RECEIVE_SOCIALFRIENDSLIST()
	{
		// If the panel is hidden, it switches to the social tab, shows the panel and loads the
		// list from a clean state. If it is already showing, rows are cleared only when coming
		// from the game tab or after an explicit refresh; otherwise the new page is appended.
		if( !IsShowState() )
		{
			m_socialFriendsTabBtn.isChecked = true;
			Show( true );
			ResetFriendsInfo();
			Initialize( new List<ZpPlayerManager.FriendProfileInfo>( ZpGlobals.PlayerM.SocialFriendsList.Values ) );
			if( !ZpGlobals.SceneManagerIsNull() )
				ZpGlobals.SceneM.WaitingRoom.HideLeftMenuUI();
		}
		else
		{
			if( m_bShowSocialFriendsTab == false || m_bRefreshed == true )
			{
				ResetFriendsInfo();
			}
			else
			{
				m_bReceivePacket = true;
			}
			RefreshContents( new List<ZpPlayerManager.FriendProfileInfo>( ZpGlobals.PlayerM.SocialFriendsList.Values ) );
		}

		m_bShowSocialFriendsTab = true;
		m_bRefreshed = false;
	}

	// 게임 친구 목록
	private void NET_RECEIVE_GAMEFRIENDSLIST()
	{
		// Game lists have no paging, so the rows are always cleared before loading.
		ResetFriendsInfo();
		RefreshContents( new List<ZpPlayerManager.FriendProfileInfo>( ZpGlobals.PlayerM.GameFriendsList.Values ) );
		if( !ZpGlobals.SceneManagerIsNull() )
			ZpGlobals.SceneM.WaitingRoom.HideLeftMenuUI();

		m_bShowSocialFriendsTab = false;
		m_bRefreshed = false;
	}

	private void NET_ROOM_INVITE_FRIEND_DENIAL( string _strName )
	{
		// Cancels the pending counter by nickname, then shows the refusal message for 2 seconds.
		CancelInveite( _strName );

		if( !ZpGlobals.GlobalGUIIsNull() )
		{
			ZpGlobals.GlobalGUI.CreateTweetBox( string.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString( "Room_InviteRefuse" ), _strName ), 2 );
		}
	}
	#endregion

	#region [- UI event -]
	private void PressButton_RefreshFriendsList()
	{
		RefreshFriendsList( false );
	}

	/// <summary>
	/// Checking the social tab while the panel is enabled requests the list; while it is disabled
	/// it hides the panel, passing the disable callback in single-game mode.
	/// </summary>
	private void PressCheckBtn_SocialFriendsTab( bool _bCheck )
	{
		if( _bCheck == true )
		{
			if( m_IsEnable )
			{
				if( ZpGlobals.UsingNetwork )
					ZpGlobals.Network.SendTCP_GetSocialFriendsList( ZpGlobals.PlayerM.IsSocialFriendsListUpdateEnd, null );
			}
			else
			{
				Show( false, ZpPlayerManager.IsSingleGameMode( ZpGlobals.SceneM.WaitingRoom.GameMode ) );
			}
		}
	}

	private void PressCheckBtn_GameFriendsTab( bool _bCheck )
	{
		if( _bCheck == true )
		{
			// Requesting the game list leads to NET_RECEIVE_GAMEFRIENDSLIST, which rebuilds the
			// rows.
			if( ZpGlobals.UsingNetwork )
				ZpGlobals.Network.SendTCP_GetGameFriendsList( true );
		}
	}
	#endregion
	#endregion
}
