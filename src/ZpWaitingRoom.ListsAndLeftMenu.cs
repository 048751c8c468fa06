/*
 * Builds three pieces of the waiting-room UI: a friend row that sends room invites and counts down
 * the wait for an answer, a track carousel with its items, and a left menu that slides in. The
 * friend row reads invite counters held by the waiting room's friend list. While a counter runs,
 * it shows the remaining whole seconds; when the counter stops, it resets itself and removes the
 * counter. Network and dialog results come back through named event listeners that the row adds
 * and removes itself. The track list rebuilds its items from the room data, scrolls to the
 * selected track, and turns a newly centered track into a track-change request to the waiting
 * room.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using AldaRo;

/// <summary>
/// One row per friend; Initialize must run with the friend info as its first parameter before the
/// button and event handlers use m_friendInfo.
/// </summary>
public class ZpWaitingRoom_FriendListItem : ZpGeneralContents
{
	/// <summary>
	/// Set in Awake from the scene's waiting room; the invite counters live there, so rebuilt rows
	/// find counters started by earlier rows.
	/// </summary>
	private ZpWaitingRoom_FriendList FriendListM = null;

	public UITexture m_UserTexture;
	public GameObject m_BtnInvite;
	public UILabel m_LabelWatingCount;
	public UILabel m_UserName;
	
	private ZpPlayerManager.FriendProfileInfo m_friendInfo = null;

	private Color m_colorLabelNormal;

	void Awake()
	{
		FriendListM = ZpGlobals.SceneM.WaitingRoom.FriendList;
		// Saved before any code recolors the label, so ShowInviteButton can bring back the normal
		// color after a red state.
		m_colorLabelNormal = m_LabelWatingCount.color;
	}

	void OnDestroy()
	{
		// Stops the countdown and drops every listener this row registered, so no callback reaches
		// a destroyed row.
		StopInviteWaitingTimer();
		ZpEventListener.RemoveListener(this);
	}

	public override void Initialize(ZpParameter parms)
	{
		// With no parameter, the previous friend (or null) is kept and nothing is refreshed.
		if (null == parms || 1 > parms.Length())
			return;

		m_friendInfo = (ZpPlayerManager.FriendProfileInfo)parms[0];

		m_UserName.text = m_friendInfo.strNickName;

		// Runs before the photo request so a rebuilt row resumes any countdown already running for
		// this friend.
		SetInviteState();

		// 프로필 이미지 URL로 텍스처 할당
		if (false == ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.SetProfilePhoto(m_friendInfo.strProfileImgURL, m_friendInfo.nProfileImgIndex, ref m_UserTexture);
	}

	private void SetInviteState()
	{
		ZpWaitingRoom_FriendList.InviteFriendCounter inviterData = FriendListM.GetFriendsInviteCounter(m_friendInfo.uID);
		// A running counter means an invite is still waiting for an answer, so the countdown
		// resumes instead of the button being offered again.
		if( null != inviterData && inviterData.counter.IsRun() == true )
		{
			// 이미 초대를 한 상태이다.
			InitInviteButton();
			StartInviteWaitingTimer();
		}
		else
		{
			// 초대를 할 수 있는 상태
			if( m_friendInfo.IsGamePlaying() )
			{
				// For a friend who is in a game, the button is disabled and the label turns red
				// and wide; the lines below set the text and repeat the color and width.
				StopInviteWaitingTimer();
				ShowInviteButton( false, true, false );
				m_LabelWatingCount.text = ZpGlobalText.Instance.GetString( "Friend_Ingame" );
				m_LabelWatingCount.color = Color.red;
				m_LabelWatingCount.lineWidth = 200;
			}
			else
			{
				StopInviteWaitingTimer();
				InitInviteButton();
				ShowInviteButton( true, false, true );
			}
		}
	}

	public void SetEnableInviteButton()
	{
		if( FriendListM != null && m_friendInfo != null )
		{
			// Only enables or disables the button; the label is untouched because isSetLabel
			// defaults to false.
			ShowInviteButton( FriendListM.IsAbleInviteSocialFriend( m_friendInfo.uID ) );
		}
	}

	/// <summary>
	/// When isSetLabel is true, isSetCount picks the normal color with width 100, or red with width
	/// 200.
	/// </summary>
	private void ShowInviteButton(bool isShow, bool isSetLabel = false, bool isSetCount = true)
	{
		m_BtnInvite.GetComponent<UIButton>().isEnabled = isShow;
		if( isSetLabel )
		{
			m_LabelWatingCount.color = ( true == isSetCount ) ? m_colorLabelNormal : Color.red;
			m_LabelWatingCount.lineWidth = ( true == isSetCount ) ? 100 : 200;
		}
	}

	private void StartInviteWaitingTimer()
	{
		// Stopping first keeps at most one countdown coroutine per row, even when this method is
		// called twice.
		StopInviteWaitingTimer();

		// Started by name so that StopCoroutine with the same string can end it.
		StartCoroutine("CoroutineInviteWatingTimer");
	}

	private void StopInviteWaitingTimer()
	{
		StopCoroutine("CoroutineInviteWatingTimer");
	}

	/// <summary>
	/// Shows the remaining seconds under the inviting text until the shared counter stops. It then
	/// restores the button, removes the counter and shows a no-answer tweet. If
	/// StopInviteWaitingTimer ends the coroutine first, none of that cleanup runs here.
	/// </summary>
	IEnumerator CoroutineInviteWatingTimer()
	{
		ZpWaitingRoom_FriendList.InviteFriendCounter inviteCounter = FriendListM.GetFriendsInviteCounter(m_friendInfo.uID);
		if (null == inviteCounter || null == inviteCounter.counter)
			yield break;

		CCounter counter = inviteCounter.counter;

		// The upper bound of the shown number depends on the invite kind: the social-message wait
		// time or the in-game invite wait time.
		int nMaxCount = ( true == inviteCounter.bInvitedSocialMessage ) ? ZpGlobals.PlayerM.GetWaitingTimeInviteKaKaoFriendTotheWaitingRoom() : ZpWaitingRoom_FriendList.GetWaitingTimeInviteFriendTotheWaitingRoom();

		float fCount = counter.GetCounter();
		// Seconds are rounded up and clamped, so 7.2 shows 8 and 0.3 shows 1; zero is never shown.
		int nCount = Mathf.Clamp(Mathf.CeilToInt(fCount), 1, nMaxCount);
		string Invite = ZpGlobalText.Instance.GetString("BasicInviting");
		StringBuilder strBuilder = new StringBuilder(Invite);
		strBuilder.Append("\n");
		strBuilder.Append(nCount);
		m_LabelWatingCount.text = strBuilder.ToString();

		// The button is disabled only while time remains and the friend is logged in.
		if (0f < fCount && true == m_friendInfo.IsLogin())
			ShowInviteButton(false, false, true);

		while (counter.IsRun()) {
			yield return new WaitForEndOfFrame();

			fCount = counter.GetCounter();
			// Compared against the first nCount, which the loop never changes. With nCount 8, the
			// first redraw happens once fCount drops below 7, and each frame after that rebuilds
			// the text.
			if (nCount - 1 > fCount)
			{
				// Clears and refills the same builder instead of allocating a new one.
				strBuilder.Remove(0, strBuilder.Length);
				strBuilder.Append(Invite);
				strBuilder.Append("\n");
				strBuilder.Append(Mathf.Clamp(Mathf.CeilToInt(fCount), 1, nMaxCount));
				m_LabelWatingCount.text = strBuilder.ToString();
			}
		}

		// Reached only when the counter stops running on its own.
		InitInviteButton();
		ShowInviteButton(true, false, true);
		// Removing the shared counter lets SetInviteState offer the invite again in any row built
		// later.
		FriendListM.RemoveFriendsInviteCounter(m_friendInfo.uID);

		ZpGlobals.GlobalGUI.CreateTweetBox(string.Format(ZpGlobalText.Instance.GetString("Room_InviteNoAnswer"), m_friendInfo.strNickName), 3f);
	}

	private void InviteMessageSendFailed()
	{
		ZpGlobals.GlobalGUI.CreateTweetBox(string.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString("InvateFail_InstanceMsg"), m_friendInfo.strNickName ), 3.0f);

		// Reloads the friend list after the failure tweet.
		FriendListM.RefreshFriendsList( true );
	}

	// EVENT_WAITINGROOM_INVITE_SEND_RESULT	
	void EVENT_WAITINGROOM_INVITE_SEND_RESULT(bool _bSendSuccessInvite)
	{
		if (null != FriendListM && null != m_friendInfo)
		{
			// The listener is dropped before handling. On success, the cancel listener stays so a
			// cancel can still stop the countdown; on failure, both listeners are removed.
			ZpEventListener.RemoveListener("EVENT_WAITINGROOM_INVITE_SEND_RESULT", this);

			if (_bSendSuccessInvite)
			{
				// Passing false marks the invite as in-game, so the countdown's maximum comes from
				// GetWaitingTimeInviteFriendTotheWaitingRoom.
				FriendListM.AddFriendsInviteCounter(m_friendInfo.uID, m_friendInfo.strNickName, ZpWaitingRoom_FriendList.GetWaitingTimeInviteFriendTotheWaitingRoom(), false, m_friendInfo.GetAccessState());
				StartInviteWaitingTimer();
			}
			else
			{
				ZpEventListener.RemoveListener("EVENT_WAITINGROOM_INVITE_COUNT_CANCEL", this);
				InviteMessageSendFailed();
			}
		}
	}

	// EVENT_WAITINGROOM_INVITE_COUNT_CANCEL
	void EVENT_WAITINGROOM_INVITE_COUNT_CANCEL(string _strName)
	{
		// Matched by nickname because the event carries only a name; every listening row with that
		// nickname reacts.
		if (null != FriendListM && null != m_friendInfo && m_friendInfo.strNickName == _strName)
		{
			FriendListM.RemoveFriendsInviteCounter(m_friendInfo.uID);
			ShowInviteButton(true, false, true);
			// Stopped before the coroutine can run its own cleanup, so no no-answer tweet appears
			// on a cancel.
			StopInviteWaitingTimer();
			InitInviteButton();

			ZpEventListener.RemoveListener("EVENT_WAITINGROOM_INVITE_SEND_RESULT", this);
			ZpEventListener.RemoveListener("EVENT_WAITINGROOM_INVITE_COUNT_CANCEL", this);
		}
	}

	public void InitInviteButton()
	{
		// Puts the plain invite text back on the label and resizes the label to fit.
		ZpUIHelper.AutoUILabelResize(m_LabelWatingCount, ZpGlobalText.Instance.GetString("BasicInvite"), true);
	}

	private void ConfirmSendInviteKaKaoMessage()
	{
		// Both dialog listeners are dropped whichever button answers, since the dialog fires only
		// one of them.
		ZpEventListener.RemoveListener( "ConfirmSendInviteKaKaoMessage", this );
		ZpEventListener.RemoveListener( "CancelSendInviteKaKaoMessage", this );

		// The message is sent only if the friend accepts messages; otherwise the dialog closes and
		// nothing is sent.
		if( true == m_friendInfo.bReceiveMessage )
			ZpUtility.SendKakaoMessage( true, m_friendInfo.m_strPlatformID, "kakao_boong3_invite_room_template_id", new NMKakao.SendMessageDelegate( OnSendMessage ) );
	}

	private void CancelSendInviteKaKaoMessage()
	{
		ZpEventListener.RemoveListener( "ConfirmSendInviteKaKaoMessage", this );
		ZpEventListener.RemoveListener( "CancelSendInviteKaKaoMessage", this );
	}

	private void OnSendMessage( NMResult _result )
	{
		// On failure an error box appears and no counter is made; on success the counter is
		// recorded and the countdown starts.
		if( false == ZpUtility.OnKakaoMessageResult( _result ) )
			ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpUtility.GetKakaoSendMsgResultErrorMsg( _result ), ZpGlobalText.Instance.GetString( "Invite_Room_popup_Title" ), string.Empty );
		else
		{
			FriendListM.AddSocialFriendInviteCount( m_friendInfo );

			StartInviteWaitingTimer();
		}
	}

	private void PressButton_InviteFriend()
	{
		if (null == m_friendInfo)
			return;

		ZpLog.Normal(ZpLog.E_Category.Friends, "[[[ KaKao receive message ]]] : " + m_friendInfo.bReceiveMessage.ToString());

		// A logged-out non-game friend who accepts social messages gets a confirmation dialog if
		// the cooldown allows. A logged-out game friend, or an online friend who can't be invited
		// to the room, gets the failure message. An online friend who can be invited gets a TCP
		// invite if the room has space.
		if (false == m_friendInfo.IsLogin())
		{
			if( false == m_friendInfo.bGameFriend )
			{
				if( true == m_friendInfo.IsReceiveSocialMessage() )
				{
					if( false == FriendListM.IsAbleInviteSocialFriend( m_friendInfo.uID ) )
						ZpGlobals.GlobalGUI.CreateTweetBox( ZpGlobals.s_ScriptCSVGlobalText.GetString( "Invite_Room_Time_Limited" ), 2.0f );
					else
					{
						ZpEventListener.AddListener( "ConfirmSendInviteKaKaoMessage", this );
						ZpEventListener.AddListener( "CancelSendInviteKaKaoMessage", this );

						ZpPopupDialogBase.m_bForceStartClickPos = true;
						ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "ConfirmSendInviteKaKaoMessage", "CancelSendInviteKaKaoMessage", string.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString( "Invite_Room_popup_Msg" ), m_friendInfo.strNickName), ZpGlobals.s_ScriptCSVGlobalText.GetString( "Invite_Room_popup_Title" ), null );
					}
				}
				else
				{
					ZpGlobals.GlobalGUI.CreateTweetBox(string.Format(ZpGlobalText.Instance.GetString("KaKaotalk_Unsubscribe"), m_friendInfo.strNickName), 2.0f);
				}
			}
			else
			{
				InviteMessageSendFailed();
			}
		}
		else
		{
			if( true == m_friendInfo.IsEnableInviteGameRoom() )
			{
				// Players already in the room plus pending in-game invites: with 5 players and 2
				// pending, nPlayer is 7, and the invite is sent only if MAX_PLAYER exceeds 7. A
				// full room does nothing and shows no message.
				int nPlayer = ZpGlobals.PlayerM.GetCountPlayer() + FriendListM.GetGameFriendInviteListCount();
				if (nPlayer < ZpWaitingRoom.MAX_PLAYER)
				{
					// Listeners are registered before the send, so the result event has a receiver
					// as soon as it arrives.
					ZpEventListener.AddListener("EVENT_WAITINGROOM_INVITE_COUNT_CANCEL", this);
					ZpEventListener.AddListener("EVENT_WAITINGROOM_INVITE_SEND_RESULT", this);
					ZpGlobals.Network.SendTCP_WaitingRoom_InviteFriendInGameRoom(m_friendInfo.uID);
				}
			}
			else
			{
				InviteMessageSendFailed();
			}
		}
	}
}
/// <summary>
/// Carousel whose children are track item prefabs; a UICenterOnChild component decides which one is
/// selected.
/// </summary>
public class ZpWaitingRoom_GridTrackList : MonoBehaviour 
{
	/// <summary>
	/// This track ID gets no item in TIMEATTACK mode.
	/// </summary>
	private const int m_cRandomTrackID = 89999999;
	public float delta;
	public ZpWaitingRoom WaitingRoom;
	public UIDraggablePanel DraggablePanel;
	public UILabel TrackLabel;

	private List<ZpWaitingRoom_GridTrackListItem> ListGridItem = new List<ZpWaitingRoom_GridTrackListItem>();

	/// <summary>
	/// Sentinel that never matches a room track, so the first Initialize always builds the list.
	/// </summary>
	private static readonly int CHECKED_ITTEM_ID_NULL = -1;

	private int SelectTrackID = CHECKED_ITTEM_ID_NULL;

	/// <summary>
	/// Cleared by DragMove before it recenters, so OnFinish_CenterOnChild skips the click sound and
	/// turns dragging back on.
	/// </summary>
	private bool m_bUseDrag = true;
	
	public string m_strGridTrackListItemName
	{
		get
		{
			return "prefabSelectTrackItem";			
		}
	}

	/// <summary>
	/// GrigNow is the index of the selected item; GrigMaxCount is the last index, filled in by
	/// DragMove on first use.
	/// </summary>
	int GrigNow = 0;
	int GrigMaxCount = 0;

	public int getSelectTrackID
	{
		get
		{
			return SelectTrackID;
		}
	}

	public void ClearGridItem()
	{
		ListGridItem.Clear();

		// Children are gathered and detached before Destroy because Destroy is deferred; detaching
		// keeps a Reposition later in the same frame from seeing them.
		int ChildCount = gameObject.transform.childCount;
		Transform[] children = new Transform[ChildCount];
		for (int i = 0; i < ChildCount; i++) {
			children[i] = gameObject.transform.GetChild (i);
		}
		gameObject.transform.DetachChildren ();

		foreach (Transform child in children)
		{
			Destroy(child.gameObject);
		}
	}

	public void AddGridItem(int TrackID)
	{
		GameObject go = zpPrefabLoadUtil.PrefabLoad( gameObject, zpPrefabLoadUtil.kPathGridContents + m_strGridTrackListItemName );
		ZpWaitingRoom_GridTrackListItem item = go.GetComponent<ZpWaitingRoom_GridTrackListItem>();
		if(item)
			item.Initialize(TrackID);

		ListGridItem.Add(item);
	}

	public List<int> GetRoomTrackList()
	{
		List<int> trackIDs = new List<int>();

		// IDs in room-data order; this order becomes the grid order and the ListGridItem order.
		KMTrackInfo[] TrackInfoArray = ZpGlobals.PlayerM.GetRoomData().m_TrackInfoArray;
		int count = TrackInfoArray.Length;
		for (int i = 0; i < count; i++) {
			trackIDs.Add(TrackInfoArray[i].TrackID);
		}

		return trackIDs;
	}

	/// <summary>
	/// Called when centering finishes. It returns early when the centered track is already
	/// selected; otherwise it updates the selection flags, the label and GrigNow, then requests the
	/// track change.
	/// </summary>
	void OnFinish_CenterOnChild()
	{
		int Index = 0;

		UICenterOnChild Center = GetComponent<UICenterOnChild>();
		GameObject CenteredObj = Center.centeredObject;
		if (null == CenteredObj)
			return;

		ZpWaitingRoom_GridTrackListItem item = CenteredObj.GetComponent<ZpWaitingRoom_GridTrackListItem> ();
		if (SelectTrackID == item.getTrackID)
			return;

		SelectTrackID = item.getTrackID;

		foreach (ZpWaitingRoom_GridTrackListItem child in ListGridItem) {
			if (item == child)
			{
				SetTrackLabel(child.MapName);
				child.IsSelect = true;
				GrigNow = Index;
			}
			else
			{
				child.IsSelect = false;
			}
			Index++;
		}

		// A user drag plays the click sound; after DragMove, this re-enables the drag components
		// that DragMove turned off.
		if (m_bUseDrag)
			ZpSoundControlManager.PlaySoundOnShot("MENU_BTN_PRESS_1");
		else
		{
			m_bUseDrag = true;
			UIDragPanelContents dragContents = WaitingRoom.LeftMenuUI.m_TrackListManager.GetComponent<UIDragPanelContents>();
			if( null != dragContents )
				dragContents.enabled = true;

			UIDragPanelContents[] arrayDragContents = DraggablePanel.GetComponentsInChildren<UIDragPanelContents>();
			for( int i = 0; i < arrayDragContents.Length; i++ )
			{
				arrayDragContents[i].enabled = true;
			}
		}

		WaitingRoom.REQ_ChangeTrack(SelectTrackID);
	}

	IEnumerator OnDragAmount(float value)
	{
		// Waits one frame so the grid Reposition and panel Refresh in Initialize take effect
		// before the scroll amount is set.
		yield return new WaitForEndOfFrame();
		DraggablePanel.SetDragAmount(value, 0.0f, false);
		DraggablePanel.Press(false);
	}

	public void Initialize()
	{
		int nowID = ZpGlobals.PlayerM.GetRoomData().m_SelectedTrackID;
		// The list is rebuilt only when the room's selected track differs from the one shown.
		if (SelectTrackID == nowID)
			return;

		Debug.Log("ZpWaitingRoom_GridTrackList:" + nowID);

		List<int> list = GetRoomTrackList();

		ClearGridItem();

		int Index = 0;
		int SelectIndex = 0;

		foreach (int TrackID in list) 
		{
			// Skipped without incrementing Index, so Index stays aligned with ListGridItem.
			if( TrackID == m_cRandomTrackID && WaitingRoom.GameMode == SolleNixMode.TIMEATTACK )
			{
				continue;
			}
			
			AddGridItem(TrackID);

			if (nowID == TrackID)
				SelectIndex = Index;

			Index++;
		}

		UIGrid Grid = GetComponent<UIGrid>();
		Grid.Reposition();

		float value = 0;
		// Scroll fraction from 0 to 1: with 5 items and index 3 selected, value is 3/4 = 0.75; a
		// single item gives 0. If nowID is absent, SelectIndex stays 0 and the first item is
		// selected.
		if (Index > 1)
			value = (float)SelectIndex / (float)(Index - 1);

		ZpLog.Normal(ZpLog.E_Category.None, value.ToString());

		StartCoroutine("OnDragAmount", value);

		UIPanel panel = DraggablePanel.GetComponent<UIPanel>();
        panel.Refresh();

		// ListGridItem must hold at least one item here.
		ZpWaitingRoom_GridTrackListItem item = ListGridItem[SelectIndex];
		// Set directly, so the centering that follows on this same item returns early and sends no
		// track-change request.
		SelectTrackID = item.getTrackID;
		GrigNow = SelectIndex;

		ZpLog.Normal(ZpLog.E_Category.None, SelectTrackID.ToString());

		foreach (ZpWaitingRoom_GridTrackListItem child in ListGridItem) 
		{
			if (item == child)
			{
				SetTrackLabel(child.MapName);
				child.IsSelect = true;
			}
			else
			{
				child.IsSelect = false;
			}
		}
	}

	public void SetTrackLabel(string name)
	{
		TrackLabel.text = name;	
	}

	void Start()
	{
		UICenterOnChild Center = GetComponent<UICenterOnChild>();
		// Hooked in Start; OnFinish_CenterOnChild runs every time centering finishes.
		Center.onFinished = OnFinish_CenterOnChild;
	}

	public bool IsDragMove = false;

	/// <summary>
	/// Moves the carousel one cell: a negative _nMoveIndex goes to the next item and a positive one
	/// to the previous, stopping at either end. A 0.2 s tween drives the panel movement, and a
	/// recenter at the end triggers the track change.
	/// </summary>
	public IEnumerator DragMove(int _nMoveIndex)
	{
		Vector2 nowVec = Vector2.zero;
		if (0 == GrigMaxCount)
		{
			// Computed on the first call; a one-item list leaves it 0, so it is recomputed on each
			// call.
			GrigMaxCount = ListGridItem.Count - 1;
		}

		if (0 > _nMoveIndex)
		{
			if (GrigNow >= GrigMaxCount)
				yield break;
		}
		else
		{
			if (0 >= GrigNow)
				yield break;
		}
		
		// Takes the index from the item currently flagged as selected.
		for (int n = 0; n < ListGridItem.Count; n++)
		{
			if (ListGridItem[n].IsSelect)
			{
				GrigNow = n;
				break;
			}
		}

		if (0 > _nMoveIndex)
		{
			GrigNow += 1;
		}
		else
		{
			GrigNow -= 1;
		}
		
		// Drag input is off during the tween so a user drag can't fight MoveRelative;
		// OnFinish_CenterOnChild turns it back on.
		UIDragPanelContents dragContents = WaitingRoom.LeftMenuUI.m_TrackListManager.GetComponent<UIDragPanelContents>();
		if( null != dragContents )
			dragContents.enabled = false;

		UIDragPanelContents[] arrayDragContents = DraggablePanel.GetComponentsInChildren<UIDragPanelContents>();
		for( int i = 0; i < arrayDragContents.Length; i++ )
		{
			arrayDragContents[i].enabled = false;
		}
		
		UIGrid m_Grid = GetComponent<UIGrid>();
		Vector3 TargetVec = new Vector3(_nMoveIndex * m_Grid.cellWidth + nowVec.x, _nMoveIndex * m_Grid.cellHeight + nowVec.x, 0.0f);

				
		// Arrangement value 0 moves along x; any other value moves along y.
		float fFrom = ((int)(m_Grid.arrangement) == 0) ? nowVec.x : nowVec.y; 
		float fTo = ((int)(m_Grid.arrangement) == 0) ? TargetVec.x : TargetVec.y; 
		TweenFactor tweener = TweenFactor.Begin(gameObject, 0.2f, fFrom, fTo, UITweener.Method.EaseInOut);

		IsDragMove = true;

		while (tweener.enabled)
		{
			yield return null;
			
			Vector2 vNext = new Vector2(((int)(m_Grid.arrangement) == 0) ? tweener.factor : 0.0f, (m_Grid.arrangement == UIGrid.Arrangement.Vertical) ? tweener.factor : 0.0f);
			// Moving by the change since the last frame makes the total movement equal the tweened
			// factor.
			DraggablePanel.MoveRelative(vNext - nowVec);
			nowVec = vNext;
		}


		IsDragMove = false;

		for (int n = 0; n < ListGridItem.Count; n++)
		{
			if (n == GrigNow)
			{
				ListGridItem[GrigNow].IsSelect = true;
			}
			else
			{
				ListGridItem[n].IsSelect = false;
			}
		}
		// Cleared just before Recenter so the finish callback knows the move came from here.
		m_bUseDrag = false;
		UICenterOnChild child = GetComponent<UICenterOnChild> ();
		child.Recenter ();

		yield break;
	}
}



public class ZpWaitingRoom_GridTrackListItem : MonoBehaviour 
{
	public UITexture MapItemImg;
	public UILabel MapNameLabel;
	public string MapName;

	private int TrackID = -1;

	private bool RandomTrack = false;

	public int getTrackID
	{
		get
		{
			return TrackID;
		}
	}

	/// <summary>
	/// Starts true so that Initialize's IsSelect = false passes the equality check and unchecks the
	/// checkbox.
	/// </summary>
	private bool mSelect = true;

	public bool IsSelect
	{
		get
		{
			return mSelect;
		}
		set
		{
			// The checkbox is written only when the value changes.
			if( mSelect == value )
				return;
			
			mSelect = value;
			m_checkBox.isChecked = mSelect;
		}
	}

	public GameObject go_RankIcon;
	public ZpUICheckbox m_checkBox;

	public void Initialize(int trackID)
	{
		TrackID = trackID;
		MapName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(trackID, KEY_ITEMDB.s_Name.ToString());
		MapNameLabel.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(trackID, KEY_ITEMDB.s_Name.ToString());
        ZpUIHelper.AutoUILabelResize(MapNameLabel, MapNameLabel.text, true);

		string ImgName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(trackID, KEY_ITEMDB.s_Icon.ToString());
		string ImgPath = "Icon/MapImage/";
		// Same value as m_cRandomTrackID; this track's image is read from a sub-folder named by
		// GetLocalDefinePath.
		if (89999999 == TrackID)
		{
			ImgPath = ImgPath + ZpLocalResource.GetLocalDefinePath();
		}

		string FullPath = ImgPath + ImgName;
		Texture texture = ZpGlobals.AssetM.LoadIconTexture(FullPath);

		MapItemImg.mainTexture = texture;

		// The database value 1 marks the track; any other value leaves RandomTrack false.
		RandomTrack = ((int)ZpGlobals.s_ScriptItemDB.GetItemDB(trackID, KEY_ITEMDB.i_Random.ToString()) == 1) ? true : false;

		IsSelect = false;

		SolleNixMode eGameMode = ZpGlobals.PlayerM.GetGameMode();

		go_RankIcon.SetActive( false );
		// The rank icon shows only in SPEED or LEAGUE_SPEED, and only when the ranking reward info
		// has an entry for this track.
		if( eGameMode == SolleNixMode.SPEED || eGameMode == SolleNixMode.LEAGUE_SPEED )
		{
			if( true == ZpGlobals.PlayerM.RankingBaseInfo.dicTrackRewardInfo.ContainsKey( trackID ) )
				go_RankIcon.SetActive( true );
		}
	}

	void PressButton_Track()
	{
		// A press writes the stored state back to the checkbox, so clicking doesn't change the
		// selection; only centering does.
		m_checkBox.isChecked = mSelect;
	}
}

public class ZpWaitingRoom_LeftMenuUI : ZpMoveMenuUI 
{
	public ZpWaitingRoom_ConsumableShop m_ConsumableShop;
	public ZpWaitingRoom_TrackListManager m_TrackListManager;
	public ZpWaitingRoom_UserInfo m_TimeAttack_UserInfo;
	public ZpWaitingRoom_UserInfo m_MyInfo;
	public GameObject m_objRandomItemRoot;

	public UIButton	m_btnShowManual;

	void Awake()
	{
		// The position in the scene is the shown position; the menu starts hidden at x = -800.
		m_ShowPos = transform.localPosition;
		m_HidePos = new Vector3(-800, m_ShowPos.y, m_ShowPos.z);
		
		transform.localPosition = m_HidePos;
	}
		
	public new void Show(bool _bShow, float _fDuration, float _fDelay)
	{
		// The finish callback is passed only when showing; both Show overloads call
		// SetButtonEnable(false) after base.Show.
		base.Show(_bShow, _fDuration, _fDelay, this.gameObject, this.gameObject, (_bShow == true) ? m_strShowFinishedCallFunction : null);
		SetButtonEnable( false );
	}

	public void Initialize(SolleNixMode _InGameMode, bool _bHost)
	{
		m_ConsumableShop.Initialize(_InGameMode);

		m_TrackListManager.Initialize(_bHost);

		m_MyInfo.Initialize(null, 0);

		// Time attack hides the random-item root and fills the second user info; other modes show
		// the root and hide that info.
		if (SolleNixMode.TIMEATTACK == _InGameMode)
		{
			NGUITools.SetActive( m_objRandomItemRoot, false );
			m_TimeAttack_UserInfo.Initialize(null, 0);
		}
		else
		{
			NGUITools.SetActive( m_objRandomItemRoot, true );
			m_TimeAttack_UserInfo.HideInfo();
		}
	}

	public override void Show(bool _bShow, float _fDuration, float _fDelay, GameObject _Target = null, GameObject _Recieve = null, string _Function = null)
	{
		base.Show(_bShow, _fDuration, _fDelay, _Target, _Recieve, _Function);
		SetButtonEnable( false );
	}

	private void PressButton_ShowManual()
	{
		// END is kept for any mode not listed, and it is then passed to StartTutorial_Manual.
		eTutorial_ManualType eType = eTutorial_ManualType.END;
		switch( ZpGlobals.SceneM.WaitingRoom.GameMode )
		{
		case SolleNixMode.ITEM:
		case SolleNixMode.LEAGUE_ITEM:
			eType = eTutorial_ManualType.MANUAL_WAITINGROOM_ITEM;
			break;	
		case SolleNixMode.SPEED:
		case SolleNixMode.LEAGUE_SPEED:
			eType = eTutorial_ManualType.MANUAL_WAITINGROOM_SPEED;
			break;
		case SolleNixMode.TIMEATTACK:
			eType = eTutorial_ManualType.MANUAL_WAITINGROOM_TIMEATTACK;
			break;
		}

		ZpGlobals.TutorialSystem.StartTutorial_Manual( eType, true );
	}
}
