/*
 * Shows a popup listing users' favor requests, lets the player check rows one by one or all at
 * once, and sends the checked user UIDs to the server in a single accept call.
 * InitializeAcceptListList fills two dictionaries from the profile array: m_dicFavor maps row
 * position to the profile, and m_dicFavorRequest maps user UID to its check state. The draggable
 * panel takes its row count from the UID map and fills each row from the position map. Row
 * checkbox changes arrive as the "SelectFavorGive" event and are kept in m_listSelectedFavorGive
 * as (position, UID) pairs. When the refresh-request-list network event arrives, the accepted
 * entries are removed, positions are renumbered from zero and the list is rebuilt.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using AldaRo;

public class ZpCareerMode_FavorGiveDialog : ZpPopupDialogBase {
	public ZpUIDraggablePanelEx m_dragPanel;
	/// <summary>
	/// Check state per requesting user UID; its count sets how many rows the panel creates.
	/// </summary>
	private	Dictionary<long, bool> m_dicFavorRequest;
	/// <summary>
	/// Row position to a parameter wrapping the profile; keys must stay 0..n-1 because
	/// SetFriendsListContents reads m_dicFavor[index] directly.
	/// </summary>
	private Dictionary<int, ZpParameter> m_dicFavor;

	public UILabel m_labelSelectAllBtn;
	public UILabel m_labelCloseBtn;
	public UILabel m_labelSendGiveBtn;

	private bool m_bAllSelect;
	/// <summary>
	/// (row position, user UID) pairs the player has checked; only the UIDs are sent.
	/// </summary>
	private List<KeyValuePair<int, long>> m_listSelectedFavorGive = new List<KeyValuePair<int, long>>();

	#region ## Unity Func ##
	private void Awake () {
		// 팝업 윈도우 공통
		base.Initialize(true);
	
		// The two event names match the handler methods of the same names below.
		ZpEventListener.AddListener(NETEVENT.NET_CAREER_FAVOR_REFRESH_REQUESTLIST.ToString(), this);
		ZpEventListener.AddListener("SelectFavorGive", this);

		m_LabelTitle.text								= ZpGlobals.s_ScriptCSVGlobalText.GetString("Title_Accept_Requst_Favor");
		m_labelSelectAllBtn.text						= ZpGlobals.s_ScriptCSVGlobalText.GetString("Favor_Allchoice_Button");
		m_labelCloseBtn.text							= ZpGlobals.s_ScriptCSVGlobalText.GetString("Popup_Btn_Cancel");
		m_labelSendGiveBtn.text							= ZpGlobals.s_ScriptCSVGlobalText.GetString("Favor_Accept_Button");
		
		ZpEventListener.Broadcast(NETEVENT.NET_CAREER_NEWREQUEST_FAVOR_NOTICE.ToString(),false,true);
	}
	protected override void Close() {
		// Records whether any requests remain so the career manager's request-exist notice matches
		// the list.
		if(m_dicFavor != null)
			ZpCareerManager.SetCareerFavorRequestExistNoti(m_dicFavor.Count > 0);

		base.Close();
	}
	#endregion

	#region ## Initialize ##
	/// <summary>
	/// Returns without changing state when the global GUI is missing; a null or empty array leaves
	/// the panel untouched. Dictionaries are created on first use and then kept.
	/// </summary>
	public void InitializeAcceptListList (KMCareerFriendProfileInfo[] _arrayProfileInfo) {
		if(ZpGlobals.GlobalGUIIsNull())
			return;

		if(m_dicFavorRequest == null)
			m_dicFavorRequest = new Dictionary<long, bool>();

		if(m_dicFavor == null)
			m_dicFavor = new Dictionary<int, ZpParameter>();

		if(_arrayProfileInfo != null && _arrayProfileInfo.Length > 0) {
			for(int i=0; i<_arrayProfileInfo.Length; i++) {
				KMCareerFriendProfileInfo info = _arrayProfileInfo[i];

				ZpParameter param = new ZpParameter(info);
				m_dicFavor.Add(i, param);

				if(m_dicFavorRequest.ContainsKey(info.lUserUID) == false)
					m_dicFavorRequest.Add(info.lUserUID, false);
			}

			AddListContents();
		}
	}
	private void AddListContents () {
		// The panel creates one row per UID entry and calls SetFriendsListContents to fill each
		// one.
		m_dragPanel.Initialize(m_dicFavorRequest.Count, SetFriendsListContents);
	}
	private void SetFriendsListContents (ZpUIDraggablePanelEx.GridContents _Contents, int index) {
		if(m_dicFavorRequest != null && m_dicFavorRequest.Count > 0) {
			
			_Contents.index = index;
			
			if(_Contents.contents) {
				
				ZpCareerMode_FavorGiveDialogContents friend = _Contents.contents as ZpCareerMode_FavorGiveDialogContents;
				
				// Builds a new (index, profile) parameter because the row's Initialize reads the
				// index from slot 0 and the profile from slot 1, while the stored parameter holds
				// the profile in slot 0.
				ZpParameter param									= new ZpParameter(index, m_dicFavor[index][0] as KMCareerFriendProfileInfo);
				friend.Initialize(param);

				bool bCheck = false;
				// Restores the row's saved check state so a refilled row shows the current
				// selection; a UID with no entry shows unchecked.
				m_dicFavorRequest.TryGetValue(friend.GetUID, out bCheck);
				friend.CheckFavorDialogContentsCheckButton(bCheck, true);
			}
		}
	}
	#endregion

	#region ## Network ##
	/// <summary>
	/// Renumbers m_dicFavor after removals, e.g. keys {0,2,3} become {0,1,2}, so lookups by row
	/// index work again.
	/// </summary>
	private void RefreshFavorList () {
		ZpParameter[] arrayParms = new ZpParameter[m_dicFavor.Count];
		m_dicFavor.Values.CopyTo(arrayParms, 0);

		if(arrayParms != null && arrayParms.Length > 0) {
			m_dicFavor.Clear();
			for(int i=0; i<arrayParms.Length; i++)
				m_dicFavor.Add(i, arrayParms[i]);
		}
	}
	/// <summary>
	/// Does nothing when offline or when nothing is checked; the selection list is cleared later by
	/// the refresh handler, not here.
	/// </summary>
	private void SendFavorGiveList () {
		if(ZpGlobals.UsingNetwork && m_listSelectedFavorGive != null && m_listSelectedFavorGive.Count > 0 ) {
		
			ZpLog.Normal(ZpLog.E_Category.Careeer, "## SendFavorGiveList : "+m_listSelectedFavorGive.Count);
			long[] arrayUIDs = new long[m_listSelectedFavorGive.Count];
			for(int i=0; i<m_listSelectedFavorGive.Count; i++)
				arrayUIDs[i] = m_listSelectedFavorGive[i].Value;
		
			ZpGlobals.Network.SendTCP_CareerModeAcceptFavor(arrayUIDs);
		}
	}
	/// <summary>
	/// Requests forced opening of stage 1 of the episode after the last open one.
	/// </summary>
	private void SendPayOpenNextEpisod () {
		
		if(ZpGlobals.UsingNetwork){
			ZpGlobals.Network.SendTCP_CareerModeStageForcedOpen(
				ZpCareerManager.GetEpisodStageWithIndex(ZpSingleton<ZpCareerManager>.instance.LastOpenEpisod+1, 1));
		}
	}
	private void NET_CAREER_FAVOR_REFRESH_REQUESTLIST () {
		if(m_listSelectedFavorGive != null && m_listSelectedFavorGive.Count > 0 && m_dicFavorRequest != null && m_dicFavorRequest.Count > 0) {
			for(int i=0; i<m_listSelectedFavorGive.Count; i++) {
				if(m_dicFavorRequest.ContainsKey(m_listSelectedFavorGive[i].Value)) {
					// Removes the accepted UID's check state and its row by the position stored
					// when it was checked, which refers to the numbering before this refresh.
					m_dicFavorRequest.Remove(m_listSelectedFavorGive[i].Value);

					if(m_dicFavor.ContainsKey(m_listSelectedFavorGive[i].Key))
						m_dicFavor.Remove(m_listSelectedFavorGive[i].Key);
				}
			}

			RefreshFavorList();
			AddListContents();
			m_dragPanel.ResetPosition();

			m_listSelectedFavorGive.Clear();

			// With no requests left, broadcasts false to both the new-request notice and the favor
			// button events.
			if(m_dicFavorRequest.Count == 0) {
				ZpEventListener.Broadcast(NETEVENT.NET_CAREER_NEWREQUEST_FAVOR_NOTICE.ToString(),false,true);
				ZpEventListener.Broadcast("SetActiveFavorBtn",false);
			}
		}
	}
	#endregion

	#region ## ZpCareerMode_FavorGiveDialogContents Callback ##
	/// <summary>
	/// Removing before adding keeps at most one copy of a pair, and unchecking only removes it.
	/// Pairs compare by both position and UID.
	/// </summary>
	private void SelectFavorGive (bool _bCheck, KeyValuePair<int, long> _info) {
		if(m_dicFavorRequest.ContainsKey(_info.Value))
			m_dicFavorRequest[_info.Value] = _bCheck;

		m_listSelectedFavorGive.Remove(_info);
		if(_bCheck) 
			m_listSelectedFavorGive.Add(_info);
	}
	#endregion

	#region ## ButtonCallback ##
	/// <summary>
	/// Toggles between select-all and clear-all. Rows receive the state through a non-forced
	/// broadcast, and each UID is recorded with its position in the UID map's key enumeration.
	/// </summary>
	private void PressButton_AllSelect () {
		m_bAllSelect = !m_bAllSelect;
		ZpEventListener.Broadcast("CheckFavorDialogContentsCheckButton",m_bAllSelect,false);
	
		long[] arrayKeys = new long[m_dicFavorRequest.Count];
		m_dicFavorRequest.Keys.CopyTo(arrayKeys, 0);

		for(int i=0; i<arrayKeys.Length; i++)
			SelectFavorGive(m_bAllSelect, new KeyValuePair<int, long>(i, arrayKeys[i]));
	}
	private void PressButton_SendGiveFavor() {
		SendFavorGiveList();
	}

	public override bool PressButton_Close() {
		if(base.PressButton_Close()) {
			// After a successful close, the favor button stays active only while requests remain.
			ZpEventListener.Broadcast("SetActiveFavorBtn",(m_dicFavor != null && m_dicFavor.Count > 0));
			return true;
		}

		return false;
	}
	#endregion
}
