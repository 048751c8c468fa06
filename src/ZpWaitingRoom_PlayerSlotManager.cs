/*
 * Drives the waiting-room panel of player slots: one slot for the local player and an array of
 * slots for the others, each paired with an empty-slot placeholder at the same index.
 * Refresh_PlayerSlot rebuilds every slot from the room data held by ZpGlobals.PlayerM, and the
 * slot-numbered overload updates a single entry after a join or team change. Both overloads switch
 * buttons and slot layouts between time-attack and multi-player modes. Events such as kicks, photo
 * changes and time-attack records arrive through names registered with ZpEventListener in Awake.
 * For time attack, a coroutine waits until the panel can be active, tweens the empty slots out,
 * and brings them back with the new records.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpWaitingRoom_PlayerSlotManager : ZpMoveMenuUI 
{
	public UILabel m_LabelPlayerSlotTitle;

    // Player for self
	public ZpWaitingRoom_PlayerSlot SelfSlot;

    // The remaining players are sorted by slot number.
	public ZpWaitingRoom_PlayerSlot[] OtherSlot;
	/// <summary>
	/// Indexed in parallel with OtherSlot: every loop over OtherSlot also indexes this array with
	/// the same index, so it needs at least as many entries.
	/// </summary>
	public ZpWaitingRoom_PlayerEmptySlot[] OtherSlot_Empty;

	public GameObject m_ButtonTeamChange;

	public GameObject m_PublicRoomBtn;
	public GameObject m_RentBtn;
	public GameObject m_TimeAttackTop10Btn;

	public GameObject m_objEmptySlotRoot;
	public UILabel mLabel_RandomMatching = null;

	/// <summary>
	/// Set when the top-10 ranking button is pressed. CoroutineShowTimeRecord reads it to open the
	/// ranking popup and to skip re-tweening unchanged records, then clears it.
	/// </summary>
	private bool m_bShowTimeAttackRecordRanking;

	#region Engine
	void Awake()
	{
		ZpEventListener.AddListener("SetWaitingRoomTimeAttackInfo", this);
		ZpEventListener.AddListener("UserKick", this);
		ZpEventListener.AddListener("LeagueChangePhoto", this);

		// The panel slides sideways: the position set in the scene is the shown position, and the
		// hidden position keeps the same height at x = 650.
		m_ShowPos = transform.localPosition;
		m_HidePos = new Vector3(650f, m_ShowPos.y, m_ShowPos.z);
        
		// set start position & scale.
		transform.localPosition = m_HidePos;
		m_LabelPlayerSlotTitle.text =  ZpGlobalText.Instance.GetString("WaitingRoom_PlayerSlot_Title");

		if(null != mLabel_RandomMatching)
		{
			mLabel_RandomMatching.text =  ZpGlobalText.Instance.GetString("WaitingRoom_RandomMatching");
		}

        // Gives each remote slot a default slot number one above its index (index 0 → 1), matching
        // what Refresh_PlayerSlot passes to the empty placeholders. A full refresh overwrites it
        // with the occupant's real room slot.
        for (int Index = 0; Index < OtherSlot.Length; ++Index)
        {
            OtherSlot[Index].m_nSetSlotNum = (Index + 1);
        }
	}
	#endregion
	#region callback

	void LeagueChangePhoto()
	{
		// Copies the new profile index from the social user onto the local room player so later
		// refreshes draw the same photo, then redraws the self slot's photo.
		ZpRoomPlayer roomPlayer = ZpGlobals.PlayerM.GetRoomPlayerLocal();
		
		roomPlayer.m_ProfileImgIndex = ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileIndex;
		ZpGlobals.GlobalGUI.SetProfilePhoto(roomPlayer.m_Thumbnail, roomPlayer.m_ProfileImgIndex, ref SelfSlot.SpritePhoto);								
	}
	
	public void ChatEmoticonMine(int InEmoticon)
	{	
		// The balloon is hidden first so chat text and emoticon never show together;
		// ShowTextBalloon does the reverse.
		SelfSlot.textballoon_.HideTextBalloon();
		SelfSlot.ShowEmoticon(InEmoticon);
	}



	public void ChatEmoticon(int InEmoticon, int InUISlot)
	{
		// InUISlot is an index into OtherSlot, not a room slot; values at or beyond the array
		// length are ignored.
		if(InUISlot < OtherSlot.Length) {
			OtherSlot[InUISlot].textballoon_.HideTextBalloon();
			OtherSlot[InUISlot].ShowEmoticon(InEmoticon);
		}
	}
	#endregion
	#region SlotManagement
    /// <summary>
    /// WaitingRoomCreationSuccess call.
    /// </summary>
	public void Initialize()
	{
		// Draws all slots first, then queues the kick tooltip for a guest only. Stopping the
		// coroutine before starting it keeps just one tooltip pending.
		Refresh_PlayerSlot();

		// Play tooltip
		ZpRoomPlayer playerSlot = ZpGlobals.PlayerM.GetRoomPlayerLocal();
		bool bIsHost = ZpGlobals.PlayerM.IsHostSlot(playerSlot.m_Slot);
		if (!bIsHost)
		{
			string strTip = ZpGlobalText.Instance.GetString("WaitingRoom_Description_Kick");
			StopCoroutine("CoroutineShowTooltip");
			StartCoroutine("CoroutineShowTooltip", strTip);
		}
	}

    /// <summary>
    /// CallBack from ZpWaitingRoom.ChangetoPublicSlot (change to public slot name)
    /// </summary>
	public void ChangetoPublicSlot()
	{
		Refresh_PlayerSlot();
	}

	public void setProfileTextureWithIndex(int index, UITexture target)
	{
		// The index is appended after a fixed prefix, so index 3 gives a name ending in
		// "icon_photo_03" while 12 gives one ending in "icon_photo_012".
		string texture_path = ZpItemUtil.GetTexturePath(TexturePath.PROFILE) + "icon_photo_0" + index.ToString();
		
		Texture2D texture2D = ZpGlobals.AssetM.LoadIconTexture( texture_path );
		
		// The Unity object test is false when loading failed, and the target then keeps its
		// previous texture.
		if( texture2D )
			target.mainTexture = texture2D;
		else
			Debug.Log( "setProfileTextureWithIndex :: index(" + index.ToString() + ") texture is null" );
	}

    /// <summary>
    /// Intialize, Attach & Detach player call
    /// </summary>
	public void Refresh_PlayerSlot()
	{
		// Full rebuild: sets up the self slot and mode buttons, hides every remote slot while
		// resetting its placeholder, then shows one remote slot per occupied non-local room slot
		// in ascending slot order.
		ZpRoomData roomData = ZpGlobals.PlayerM.GetRoomData();
		KMCreateMode eCreateMode = roomData.m_CreateMode;
		SolleNixMode eGameMode = roomData.m_GameMode;

		ZpRoomPlayer LocalPlayer = ZpGlobals.PlayerM.GetRoomPlayerLocal();
		bool bIsHostSlot = ZpGlobals.PlayerM.IsHostSlot(LocalPlayer.m_Slot);
			// Time attack uses a single-player layout: team, public-room and rent buttons are
			// hidden, only the top-10 button shows, and the self slot turns on its record collider
			// instead of the multi-player layout.
			if (eGameMode == SolleNixMode.TIMEATTACK)
			{
				NGUITools.SetActiveSelf(m_ButtonTeamChange, false);
				NGUITools.SetActiveSelf(m_PublicRoomBtn, false);
				NGUITools.SetActiveSelf(m_RentBtn, false);
				NGUITools.SetActiveSelf(m_TimeAttackTop10Btn, true);
				SelfSlot.SetName = LocalPlayer.m_Nick;
				SelfSlot.SetMultiMode(false);
				SelfSlot.SetEnableTimeAttackRecordCollider(true);
			}
			else
			{
				NGUITools.SetActiveSelf(m_RentBtn, false);
				NGUITools.SetActiveSelf(m_TimeAttackTop10Btn, false);

				SelfSlot.SetMultiMode(true);
				SelfSlot.SetName = LocalPlayer.m_Nick;
				SelfSlot.SetVehicleTexture(LocalPlayer.m_ArrayVehicleParts[0]);
				SelfSlot.SetWinStrait(LocalPlayer.m_WinStrait);
				SelfSlot.SetTeamColor(LocalPlayer.m_Team, true);
				// The local player's own host flag decides which state label the self slot gets.
				SetSlotState(ref SelfSlot, LocalPlayer.m_State, bIsHostSlot);
				
				SetWaitingRoomStateButton(eCreateMode, bIsHostSlot, eGameMode);
				SelfSlot.SetEnableTimeAttackRecordCollider(false);
			}

			ZpGlobals.GlobalGUI.SetProfilePhoto(LocalPlayer.m_Thumbnail, LocalPlayer.m_ProfileImgIndex, ref SelfSlot.SpritePhoto);

		SetTooltip(eGameMode == SolleNixMode.TIMEATTACK);

		// Each placeholder gets slot number j + 1 (index 0 → 1), the same default Awake gives the
		// remote slots.
		for (int j = 0; j < OtherSlot.Length; ++j)
		{
			NGUITools.SetActiveSelf(OtherSlot[j].gameObject, false);
			OtherSlot_Empty[j].Refresh(eGameMode, eCreateMode, bIsHostSlot, j + 1);
		}

		List<ZpRoomPlayer> listRoomPlayers = new List<ZpRoomPlayer>();
		// Room slots 0 to 7 are scanned, and null means the slot is empty. With the local player
		// in slot 2 and others in slots 0 and 5, OtherSlot[0] shows slot 0 and OtherSlot[1] shows
		// slot 5. The number of remote players must not exceed OtherSlot.Length.
		for(int Index = 0; Index < 8; ++Index)
		{
            ZpRoomPlayer playerData = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(Index);
		
			if(playerData == null)
			{
				continue;
			}
		
			if(playerData.m_Slot != ZpGlobals.PlayerM.GetRoomPlayerLocal().m_Slot)
				listRoomPlayers.Add(playerData);
		}
	
		for(int Index = 0; Index < listRoomPlayers.Count; ++Index)
		{
			ZpRoomPlayer playerInfo = listRoomPlayers[Index];
			
			NGUITools.SetActiveSelf(OtherSlot_Empty[Index].gameObject, false);
			NGUITools.SetActiveSelf(OtherSlot[Index].gameObject, true);
			
			OtherSlot[Index].SetMultiMode(true);
			OtherSlot[Index].SetName = playerInfo.m_Nick;
			OtherSlot[Index].SetVehicleTexture(playerInfo.m_ArrayVehicleParts[0]);			

			OtherSlot[Index].SetTeamColor(playerInfo.m_Team, false);
			// set count
			OtherSlot[Index].m_nSetSlotNum = playerInfo.m_Slot;			

			playerInfo.SetPlayerPhoto(ref OtherSlot[Index].SpritePhoto);
		
			int slotNum = playerInfo.m_Slot;
			// bIsHostSlot is reused for the remote player's own slot; the local flag is no longer
			// read after the first loop.
			bIsHostSlot = ZpGlobals.PlayerM.IsHostSlot(slotNum);
			SetSlotState(ref OtherSlot[Index], playerInfo.m_State, bIsHostSlot);
		}
	} // End of Refresh_PlayerSlot


    /// <summary>
    /// Refresh the slot of the specified user
    /// OnEventData_RoomJoin
    /// OnEventData_RoomTeamChange
    /// </summary>
    /// <param name="_nSlot">_n slot.</param>
	public void Refresh_PlayerSlot(int _nSlot)
	{
        // Updates only room slot _nSlot. If that slot is now empty, the remote slot whose stored
        // slot number matches is hidden, its placeholder is shown, and the method returns before
        // buttons or tooltip are touched.
        ZpRoomData roomData = ZpGlobals.PlayerM.GetRoomData();
        KMCreateMode eCreateMode = roomData.m_CreateMode;
        SolleNixMode eGameMode = roomData.m_GameMode;

        ZpRoomPlayer goalRoomPlayer = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(_nSlot);
        ZpRoomPlayer LocalPlayer = ZpGlobals.PlayerM.GetRoomPlayerLocal();
		bool bIsHostSlot = ZpGlobals.PlayerM.IsHostSlot(LocalPlayer.m_Slot);
        ZpWaitingRoom_PlayerSlot TargetSlot = null;
		ZpWaitingRoom_PlayerEmptySlot TargetEmptySlot = null;

        if (goalRoomPlayer == null)
        {
            for (int Index = 0; Index < OtherSlot.Length; ++Index)
            {
                if (OtherSlot[Index].m_nSetSlotNum == _nSlot)
                {
                    NGUITools.SetActiveSelf(OtherSlot[Index].gameObject, false);
				    NGUITools.SetActiveSelf(OtherSlot_Empty[Index].gameObject, true);
                    break;
                }
            }
            return;
        }

        if( goalRoomPlayer.m_PlayerType == BMPlayerType.LOCAL )
        {
            TargetSlot = SelfSlot;
        }
        else
        {
            // Counts occupied non-local slots up to and including _nSlot to find the UI index, in
            // the same order the full refresh uses. With the local player in slot 2 and others in
            // slots 0, 3 and 5, _nSlot = 3 gives index 1.
            int nRemotePlayerIndex = -1;
            for (int Index = 0; Index < 8; ++Index)
            {

                ZpRoomPlayer playerData = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(Index);
                if (playerData == null)
                {
                    continue;
                }

                if (roomData.m_SlotLocal != playerData.m_Slot)
                {
                    ++nRemotePlayerIndex;
                }

                if (playerData.m_Slot == _nSlot)
                {
                    break;
                }
            }

            // The index stays -1 when no remote player precedes or matches _nSlot, and then only
            // the tooltip is refreshed.
            if (-1 < nRemotePlayerIndex)
            {
                TargetSlot = OtherSlot[nRemotePlayerIndex];
                TargetEmptySlot = OtherSlot_Empty[nRemotePlayerIndex];
            }
        }

        if (TargetSlot != null)
        {
			if (eGameMode == SolleNixMode.TIMEATTACK)
			{
				NGUITools.SetActiveSelf(m_ButtonTeamChange, false);
				NGUITools.SetActiveSelf(m_PublicRoomBtn, false);
				NGUITools.SetActiveSelf(m_RentBtn, false);
				NGUITools.SetActiveSelf(m_TimeAttackTop10Btn, true);
				TargetSlot.SetName = goalRoomPlayer.m_Nick;
				TargetSlot.SetMultiMode(false);
				TargetSlot.SetEnableTimeAttackRecordCollider(true);			
			}
			else
			{
				// Every placeholder whose index, read as a room slot, is empty gets refreshed,
				// with that index as its slot number and the room's own host flag.
				for (int Index = 0; Index < OtherSlot.Length; ++Index)
				{
					int SetIndex = Index;			
                    ZpRoomPlayer playerData = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(SetIndex);
					if ( ((roomData.m_SlotLocal == SetIndex) && (playerData == null)) ||
						 (playerData == null))
					{
						OtherSlot_Empty[Index].Refresh(eGameMode, eCreateMode, roomData.IsLocalHost(), SetIndex);
					}
				}

				if (TargetEmptySlot != null)
                {
					NGUITools.SetActiveSelf(TargetEmptySlot.gameObject, false);
                }				

                NGUITools.SetActiveSelf(TargetSlot.gameObject, true);
                NGUITools.SetActiveSelf(m_RentBtn, false);
				NGUITools.SetActiveSelf(m_TimeAttackTop10Btn, false);			

				TargetSlot.SetMultiMode(true);
				TargetSlot.SetName = goalRoomPlayer.m_Nick;
				TargetSlot.SetVehicleTexture(goalRoomPlayer.m_ArrayVehicleParts[0]);			
				TargetSlot.SetTeamColor(goalRoomPlayer.m_Team, true);			
	
				// Only the self slot shows a win streak. A remote slot instead stores its room
				// slot, so a later leave can be matched.
				if( goalRoomPlayer.m_PlayerType == BMPlayerType.LOCAL )
					TargetSlot.SetWinStrait(goalRoomPlayer.m_WinStrait);
				else
					TargetSlot.m_nSetSlotNum = goalRoomPlayer.m_Slot;

				// The state label uses the host flag of the target's slot, while the buttons use
				// the local player's host flag.
				SetSlotState(ref TargetSlot, goalRoomPlayer.m_State, ZpGlobals.PlayerM.IsHostSlot(_nSlot));
				SetWaitingRoomStateButton(eCreateMode, bIsHostSlot, eGameMode);

				TargetSlot.SetEnableTimeAttackRecordCollider(false);
			}

            // The photo is drawn in both modes whenever a target slot was found.
            ZpGlobals.GlobalGUI.SetPlayerProfilePhoto(goalRoomPlayer.m_PlayerType, goalRoomPlayer.m_CharacterTopID, goalRoomPlayer.m_ProfileImgIndex, goalRoomPlayer.m_Thumbnail, ref TargetSlot.SpritePhoto);
        }
        
		SetTooltip(eGameMode == SolleNixMode.TIMEATTACK);
	} // End of Refresh_PlayerSlot


	/// <summary>
	/// A tooltip is shown here only in time attack, and an empty or missing text skips it.
	/// Restarting the coroutine lets a newer tip replace one still waiting.
	/// </summary>
	public void SetTooltip(bool _bTimeAttack)
	{
		if (!_bTimeAttack)
		{
			return;
		}
		
		string strTip = ZpGlobalText.Instance.GetString("WaitingRoom_TimeAttack_Description");
		if (!string.IsNullOrEmpty(strTip))
		{
			StopCoroutine("CoroutineShowTooltip");
			StartCoroutine("CoroutineShowTooltip", strTip);
		}
	}

	#endregion
	
	#region Function

    /// <summary>
    /// Update user status
    /// </summary>
    private void SetSlotState(ref ZpWaitingRoom_PlayerSlot _PlayerSlot, AldaRo.PlayerState _PlayerState, bool _bIsHost)
    {
        // If host, the result is 'Real Host FONT'.
        if (_bIsHost)
        {
            // The host label is set first and kept. For a host, NOT_READY and READY leave it as
            // is, but IN_STORE overwrites it with the shop label. Any other state leaves the
            // slot's previous label.
            _PlayerSlot.SetSlotState = ZpWaitingRoom_PlayerSlot.SlotState.Multi_Slot_RoomHost_Font;
        }

        switch (_PlayerState)
        {
            case AldaRo.PlayerState.NOT_READY:
                if (!_bIsHost)
                {
                    _PlayerSlot.SetSlotState = ZpWaitingRoom_PlayerSlot.SlotState.WB_Text_Chating;
                }
                break;
            case AldaRo.PlayerState.READY:
                if (!_bIsHost)
                {
                    _PlayerSlot.SetSlotState = ZpWaitingRoom_PlayerSlot.SlotState.Multi_Slot_Ready_Font;
                }
                break;
            case AldaRo.PlayerState.IN_STORE:
                _PlayerSlot.SetSlotState = ZpWaitingRoom_PlayerSlot.SlotState.WB_Text_UseShop;
                break;
        }

        NGUITools.SetActive(SelfSlot.SpriteSlotState.gameObject, true);
    }

    private IEnumerator CoroutineShowTooltip(string _strTip)
    {
        // Checks once per frame until the menu reports it can be active, then creates the tweet
        // box with the tip.
        while (!IsPossibleActive())
        {
            yield return new WaitForEndOfFrame();
        }

        ZpGlobals.GlobalGUI.CreateTweetBox(_strTip, 3.0f);
    }

	public void ShowTextBalloon(int slotid, string Text, bool is_self = false)
	{
      // slotid indexes OtherSlot directly and is read only when is_self is false.
      if (is_self == true)
      {
         SelfSlot.HideEmoticon();
         SelfSlot.textballoon_.ShowText(Text);
      }
      else
      {
          OtherSlot[slotid].HideEmoticon();
		 OtherSlot[slotid].textballoon_.ShowText(Text);
      }
	}		
		
	public override void Show(bool _bShow, float _fDuration, float _fDelay, GameObject _Target = null, GameObject _Recieve = null, string _Function = null)
    {
        // The caller's target, receiver and callback are ignored: the panel always moves itself,
        // and only a show, not a hide, reports its end through m_strShowFinishedCallFunction.
        // Colliders stay off during the move.
        base.Show(_bShow, _fDuration, _fDelay, gameObject, gameObject, (_bShow ? m_strShowFinishedCallFunction : null));
        SetButtonEnable(false);
    }	

	public override void SetButtonEnable(bool _bEnable)
	{
		// init collider list
		if (ZpMoveMenuUI.m_sColliderList == null)
		{
			ZpMoveMenuUI.m_sColliderList = new List<Collider>();
		}

		if (_bEnable)
		{
			if (ZpMoveMenuUI.m_sColliderList.Count > 0)
			{
				ZpMoveMenuUI.m_sColliderList.Clear();
			}
		}

		GameObject objTarget = (m_objMove == null) ? gameObject : m_objMove;
		// Inactive children are included, so hidden colliders are switched too.
		Collider[] ColliderList = objTarget.GetComponentsInChildren<Collider>(true);
		foreach (Collider Iter in ColliderList)
		{
            Iter.enabled = _bEnable;
			if (!_bEnable)
			{
				// all deactive
				ZpMoveMenuUI.m_sColliderList.Add(Iter);
			}
			
        }

		// Time attack
        if (ZpGlobals.UsingNetwork && ZpGlobals.Network.GetNetState() != ZpNetworkManager.NetState.STATE_OFFLINE)
        { 
			ZpRoomData m_RoomData = ZpGlobals.PlayerM.GetRoomData();
			if (m_RoomData.m_GameMode == SolleNixMode.TIMEATTACK)
			{
				SelfSlot.SetEnableTimeAttackRecordButton();

				foreach (ZpWaitingRoom_PlayerEmptySlot Iter in OtherSlot_Empty)
				{
					Iter.SetEnableTimeAttackRecordButton();
				}
			}
        }
	}

    public void UserKick(ZpParameter param)
    {
		// Sends a kick for the slot given as the first event parameter, cast to a byte.
		ZpGlobals.Network.SendTCP_WaitingRoom_Benned((byte)param[0]);
	}
	#endregion

	#region About button events
    public void SetSlotBtnIsEnable(bool _bEnable)
    {
		// Only the kick colliders of remote slots change; the self slot is left alone.
		foreach (ZpWaitingRoom_PlayerSlot Iter in OtherSlot)
        {
            Iter.SetKickColliderEnable(_bEnable);
        }
    }

    public void SetWaitingRoomStateButton(KMCreateMode InCreateMode, bool isHost, SolleNixMode InGameMode)
    {
		// Public-room visibility comes from the in-game table. The team-change button is shown
		// only to a guest in an ITEMTEAM friend room and hidden for friend-room hosts and together
		// rooms. In every other case it keeps its current state.
		NGUITools.SetActiveSelf(m_PublicRoomBtn, GetPublicRoomBtnActive(InGameMode, InCreateMode));

        switch( InCreateMode )
        {
			case KMCreateMode.WITH_FRIEND:
			{
				if( isHost )
				{
					if( InGameMode == SolleNixMode.ITEM ||
						InGameMode == SolleNixMode.SPEED )
					{
						NGUITools.SetActive(m_ButtonTeamChange, false);				// Team change Button
					}
					else
					{
						NGUITools.SetActive(m_ButtonTeamChange, false);				// Team change Button
					}
				}
				else
				{
					// Team change Button
					if( InGameMode == SolleNixMode.ITEMTEAM )
					{
						NGUITools.SetActive(m_ButtonTeamChange, true);
					}
				}
			} break;
			case KMCreateMode.WITH_TOGETHER:
			{
				NGUITools.SetActiveSelf(m_ButtonTeamChange, false);				// Team change Button
			} break;
        }
    }

	int GetButtonActiveValue(SolleNixMode _mode)
	{
		// Maps a mode to its row in the matching-button table, and 0 means the mode has no
		// public-room button. Row 7 is read separately for together rooms.
		switch (_mode)
		{
			case SolleNixMode.ITEM:
			{
				return 1;
			}
			case SolleNixMode.SPEED:
			{
				return 2;
			}
			case SolleNixMode.ITEMTEAM:
			{
				return 3;
			}
			case SolleNixMode.LEAGUE_ITEM:
			{
				return 5;
			}
			case SolleNixMode.LEAGUE_SPEED:
			{
				return 6;
			}
		}
		return 0;
	}

	bool GetPublicRoomBtnActive(SolleNixMode _mode, KMCreateMode _createmode=KMCreateMode.NONE)
	{
		int nBtnValue = 0;
		// For together rooms row 7 decides, whatever the mode. Otherwise the mode's row decides,
		// and unmapped modes return false without a table read. A stored 0 hides the button and
		// any other value shows it.
		if( _createmode== KMCreateMode.WITH_TOGETHER )
			nBtnValue = (int)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_WaitingRoomMatchingButton, 7, ZpUtility.ConvertToString(KEY_INGAMEDB.i_bool));
		else
		{
			nBtnValue = GetButtonActiveValue(_mode);
			if (nBtnValue == 0)
				return false;
			nBtnValue = (int)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_WaitingRoomMatchingButton, nBtnValue, ZpUtility.ConvertToString(KEY_INGAMEDB.i_bool));
		}

		if (nBtnValue == 0)
			return false;
		
		return true;
	}

    #endregion

    #region Message
    protected override void ShowEnd()
    {
      // After the slide-in, colliders come back here only outside time attack; in time attack
      // CoroutineShowTimeRecord turns them back on after its tweens. Kick colliders are switched
      // off in every mode.
      SolleNixMode eMode = ZpGlobals.PlayerM.GetRoomData().m_GameMode;

      if (eMode != SolleNixMode.TIMEATTACK)
          SetButtonEnable(true);

      if ( ( eMode == SolleNixMode.TIMEATTACK )
          ||
          ( eMode == SolleNixMode.PRACTICE )
          )
          SetSlotBtnIsEnable(false);
      else
          SetSlotBtnIsEnable(false);
	}
	#endregion

	void SetWaitingRoomTimeAttackInfo(ZpParameter _Param)
	{ 
		// Runs on incoming time-attack records. It does nothing outside time attack or for a
		// missing or empty parameter, and a newer array stops any display still running.
		ZpRoomData roomData = ZpGlobals.PlayerM.GetRoomData();
        if (roomData.m_GameMode == SolleNixMode.TIMEATTACK && _Param != null)
		{
			if (_Param.Length() > 0)
			{ 
                AldaRo.KMTimeAttackRecord[] arrayRecordTimeInfo = (AldaRo.KMTimeAttackRecord[])_Param[0];
				if (arrayRecordTimeInfo != null)
				{
					StopCoroutine("CoroutineShowTimeRecord");
					StartCoroutine("CoroutineShowTimeRecord", arrayRecordTimeInfo);
				}
			}
		}
    }
	
	void SetTimeAttackMyRecordInfo(float _fTime, ZpPlayerManager.SocialEquipInfo _EqipInfo)
	{ 
		SelfSlot.SetTimeAttackRecordInfo(_fTime, _EqipInfo);
	}

    private void SetTimeAttackRecordRankInfo(AldaRo.KMTimeAttackResult[] _arrayRecordTimeInfo, ZpPlayerManager.SocialEquipInfo[] _arrayEquipInfo)
	{ 
        // Entry n goes to empty slot n, so both arrays need at least OtherSlot_Empty.Length
        // entries.
        for (int nIndex = 0; nIndex < OtherSlot_Empty.Length; ++nIndex)
		{
            OtherSlot_Empty[nIndex].SetTimeAttackRecordInfo(_arrayRecordTimeInfo[nIndex].NickName, _arrayRecordTimeInfo[nIndex].RaceRecordTime, _arrayEquipInfo[nIndex]);
		}
	}

	IEnumerator CoroutineShowTimeRecord(AldaRo.KMTimeAttackRecord[] _arrayTimeAttackInfo)
	{
		// Pads to 11 records and 4 equipment entries, filling missing ones with a default record
		// or null. Entry 0 is the local player's own record and entries 1 to 10 are the ranking.
		List<AldaRo.KMTimeAttackResult> recordInfoList = new List<AldaRo.KMTimeAttackResult>();
        List<ZpPlayerManager.SocialEquipInfo> equipInfoList = new List<ZpPlayerManager.SocialEquipInfo>();
        for (int nIndex = 0; nIndex < 11; ++nIndex)
        {
            recordInfoList.Add(_arrayTimeAttackInfo.Length > nIndex ? _arrayTimeAttackInfo[nIndex].TimeAttackInfo : new AldaRo.KMTimeAttackResult());
			if (nIndex < 4)
			{
                equipInfoList.Add(_arrayTimeAttackInfo.Length > nIndex ? new ZpPlayerManager.SocialEquipInfo(_arrayTimeAttackInfo[nIndex].EquipInfo) : null);
			}
        }

		if (m_bShowTimeAttackRecordRanking)
		{
			// In ranking mode entries 1 to 10 go to the popup. If a popup is already open or
			// cannot load, the coroutine ends without touching slots or colliders.
			if (LoadTimeAttackRecordRanking(recordInfoList.GetRange(1, 10).ToArray()) == false)
			{
				yield break;
			}
		}
		
		while (IsPossibleActive() == false)
		{
			yield return new WaitForEndOfFrame();
		}

		float fDuration = 0.1f;
		List<int> showIndexList = new List<int>();
		for (int nIndex = 0; nIndex < OtherSlot_Empty.Length; ++nIndex)
		{
			// Empty slot n shows record n + 1. In ranking mode only slots whose nick or time
			// changed are tweened out; otherwise every slot is, 0.05 s apart. Their indices are
			// kept for the tween back in.
			int nShowIndex = nIndex + 1;
			string strNick = (nShowIndex < recordInfoList.Count) ? recordInfoList[nShowIndex].NickName : string.Empty;
			float fTime = (nShowIndex < recordInfoList.Count) ? recordInfoList[nShowIndex].RaceRecordTime : 0.0f;
			if (!m_bShowTimeAttackRecordRanking || !OtherSlot_Empty[nIndex].IsSameTimeAttackInfo(strNick, fTime))
			{
				showIndexList.Add(nIndex);

				OtherSlot_Empty[nIndex].ShowTweenTimeRecord(false, fDuration);

				yield return new WaitForSeconds(0.05f);
			}
		}

		// The self record is redrawn only for a normal update, not when the ranking popup opens.
		if (m_bShowTimeAttackRecordRanking == false)
		{
			SelfSlot.ShowTweenTimeRecord(false, fDuration);

			yield return new WaitForSeconds(0.1f);
			SelfSlot.LabelTimeAttackRecordTime.enabled = false;
			SetTimeAttackMyRecordInfo(recordInfoList[0].RaceRecordTime, equipInfoList[0]);
			SelfSlot.ShowTweenTimeRecord(true, 0.2f);
		}
		// The flag is cleared so the next update is a normal one. Removing entry 0 lines the
		// remaining records and equipment up with the empty-slot indices.
		m_bShowTimeAttackRecordRanking = false;
		recordInfoList.Remove(recordInfoList[0]);
		equipInfoList.Remove(equipInfoList[0]);
		SetTimeAttackRecordRankInfo(recordInfoList.ToArray(), equipInfoList.ToArray());

		fDuration = 0.3f;
		for (int nIndex = 0; nIndex < showIndexList.Count; ++nIndex)
		{
			yield return new WaitForSeconds(0.1f);
			OtherSlot_Empty[showIndexList[nIndex]].ShowTweenTimeRecord(true, fDuration);
		}
		yield return new WaitForSeconds(0.1f);

		// Colliders come back only if the waiting-room scene is still active; the tutorial manual
		// is enabled either way.
		if (ZpGlobals.SceneM.WaitingRoom.IsActive)
		{
			SetButtonEnable(true);
		}
		ZpGlobals.TutorialSystem.SetEnableStartManual = true;
	}

	private void PressButton_TimeAttackRecordRanking()
	{
		// Requests the current track again with 1 as the second argument and sets the flag, so the
		// next run of CoroutineShowTimeRecord opens the ranking popup.
		ZpGlobals.Network.SendTCP_Room_ChangeTrack(ZpGlobals.PlayerM.GetRoomData().m_TrackID, 1);
		
		m_bShowTimeAttackRecordRanking = true;
	}

	bool LoadTimeAttackRecordRanking(AldaRo.KMTimeAttackResult[] _recordList)
	{
		// Only one popup at a time: an existing m_CurrentPopUp makes this return false. Success
		// means the prefab loaded, even if it lacks the ranking component.
		if (m_CurrentPopUp != null)
		{
			return false;
		}

		m_CurrentPopUp = zpPrefabLoadUtil.PrefabLoad (null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabTimeAttack_RecordRanking");
		if (m_CurrentPopUp != null)
		{
			ZpWaitingRoom_TimeAttackRecordRanking Popup = m_CurrentPopUp.GetComponent<ZpWaitingRoom_TimeAttackRecordRanking>();
			if (Popup != null)
			{
				// The popup starts its animation from the top-10 button's position.
				Popup.SetPopupStartPosition(m_TimeAttackTop10Btn);
				Popup.Initialize(_recordList);
			}
			return true;
		}
		return false;
	}



}
