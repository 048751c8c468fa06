/*
 * Builds the friend tab lists and their sorting. Each row gets a tagSortStandardData holding
 * logout ticks and nickname, stored in a sort list keyed by uID. ZpFriendTabMenuBasis picks the
 * social or game friend dictionary by tab type, rotates the arrow of the chosen sort button,
 * orders rows by access time in place or by nickname into a new list, and rebuilds the list when
 * the sort changes. ZpFriendTabMenu_GameFriends registers its network listeners in Awake setup and
 * fills rows through AddGameFriendsList. It also rebuilds the tab on each game-friend list event,
 * reports failed energy sends and applies the next-send times returned after a send-to-all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using AldaRo;
using LitJson;

// 친구 탭메뉴들 정렬
public struct tagSortStandardData
{
	/// <summary>
	/// Sort key for one friend row: logout ticks for the access-time order and nickname for the
	/// name order.
	/// </summary>
	public tagSortStandardData(long _accessTime, string _strNickName)
	{
		accessTime = _accessTime;
		strNickName = _strNickName;
	}

	public long accessTime;
	public string strNickName;
}
public abstract class ZpFriendTabMenuBasis : ZpUITabMenu_Contents
{
	protected enum eSortStandard
	{
		ACCESS_TIME = 0,
		NICK_NAME,
		END,
	}
	public GameObject[] m_arraySortBtnArrow;

	/// <summary>
	/// 각 Awake 함수 안에서 각각의 정보를 넣어 준다. 상속형식
	/// </summary>
	protected override void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();

		m_strTabStateChangeListener = "InitializeFriendsTabMenu";
	}

	// 각탭에 친구 목록 불러오기
	protected List<ZpPlayerManager.FriendProfileInfo> GetFriendsList()
	{
		List<ZpPlayerManager.FriendProfileInfo> contentsList = null;

		// Any tab type other than GameFriends falls back to social friends. Each branch copies the
		// dictionary values into a new list, so callers can reorder that list without touching the
		// dictionary.
		switch ((ZpFriendsListDialog.eFriendTabMenuType)(m_nTabMenuType))
		{
			// 소셜 친구 받기
			case ZpFriendsListDialog.eFriendTabMenuType.SocialFriends:
			default:
			{
				contentsList = new List<ZpPlayerManager.FriendProfileInfo>(ZpGlobals.PlayerM.SocialFriendsList.Values);
			}
			break;

			// 게임 친구 불러오기
			case ZpFriendsListDialog.eFriendTabMenuType.GameFriends:
			{
				contentsList = new List<ZpPlayerManager.FriendProfileInfo>(ZpGlobals.PlayerM.GameFriendsList.Values);
			}
			break;
		}
		return contentsList;
	}

	// enum SORT_BTN_TYPE 버튼을 누르면 해당 버튼의 화살표 애니메이션을 동기화 해준다.
	protected override bool SetSortStandardCheckBtn(int _nSortStandard, bool _bCheck)
	{
		// 각각 흘러나오는 분류 버튼을 누르면 처리.		
		if (false == base.SetSortStandardCheckBtn(_nSortStandard, _bCheck))
		{
			return false;
		}

		// Returns true only when the base accepted the change and an arrow exists for that sort
		// index.
		if (m_arraySortBtnArrow != null)
		{			
			GameObject goArrowNew = GetSortBtnArrow(_nSortStandard);
			if (goArrowNew != null)
			{
				SetSortButtonArrowRot(goArrowNew.transform, _bCheck);
				return true;
			}
		}
		return false;
	}
	// 정렬을 위한 도우미 함수
	private GameObject GetSortBtnArrow(int _nSortStandard)
	{		
		// An out-of-range index gives null, for example END (2) with two arrows, and callers then
		// skip the rotation.
		if (m_arraySortBtnArrow != null && _nSortStandard >= 0 && _nSortStandard < m_arraySortBtnArrow.Length)
		{
			return m_arraySortBtnArrow[_nSortStandard];
		}
		return null;
	}

	// 미리 정렬되어 있는 것이 있다면 이 함수를 활용하여 정렬할 수 있다.
	protected override int CompareItem(
		KeyValuePair<object, object> _lValue
		, KeyValuePair<object, object> _rValue)
	{		
		// 접속시간 비교
		return ZpUtility.CompareItemAccessTimeStandard(((tagSortStandardData)(_lValue.Value)).accessTime, ((tagSortStandardData)(_rValue.Value)).accessTime, GetSortStandardIsAscending());
	}
	
	protected override int GetMaxCountContentsList()
	{
		// The game-friend limit is read from the constant table and cast to int.
		return (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("GameFriends_Max_Count");
	}

	// 기본 정렬일때..
	protected void SortDefaultStandard(List<KeyValuePair<object, object>> _sortList)
	{
		// Sorts in place by access time, and only when the default standard is current; empty and
		// single-item lists are left alone.
		if (null == _sortList || _sortList.Count <= 1 || CurrentSortStandard != DefaultSortStandard)
		{
			return;
		}
		_sortList.Sort(CompareItem);
	}
	// 이름순으로 정리
	protected List<KeyValuePair<object, object>> SortNameStandard(List<KeyValuePair<object, object>> _sortList)
	{
		// Unlike SortDefaultStandard, this returns a new ordered list, so callers must use the
		// return value; for any other standard, the input list comes back unchanged.
		if (null == _sortList || _sortList.Count <= 1 || CurrentSortStandard != (int)(eSortStandard.NICK_NAME))
		{
			return _sortList;
		}
		if (GetSortStandardIsAscending())
		{
			IEnumerable<KeyValuePair<object, object>> sortedList = from info in _sortList
							orderby ((tagSortStandardData)(info.Value)).strNickName
							select info;
			return sortedList.ToList();
		}
		else
		{
			IEnumerable<KeyValuePair<object, object>> sortedList = from info in _sortList
							orderby ((tagSortStandardData)(info.Value)).strNickName descending
							select info;
			return sortedList.ToList();
		}
	}

	#region Functions.
	// 셋팅된 것을 누르면..
	protected void SetSortButtonArrowRot(Transform _trans, bool _bAscending)
	{
		if (_trans != null)
		{
			// Points the arrow by z rotation: 90 degrees for ascending and 270 for descending.
			_trans.localEulerAngles = new Vector3(0.0f, 0.0f, _bAscending ? 90.0f : 270.0f);
		}
	}
	#endregion

	protected override bool SetSortStandardState(int _nSortStandard, bool _bCheck)
	{
		// 탭메뉴 분류 버튼을 눌러주고., 화살표 정리까지 해준다.
		if (IsInitializeTab() == false
			|| false == base.SetSortStandardState(_nSortStandard, _bCheck))
		{
			return false;
		}

		// The arrow follows CurrentSortStandard after the base has applied the new index.
		GameObject goArrowNew = GetSortBtnArrow(CurrentSortStandard);
		if (goArrowNew != null)
		{
			SetSortButtonArrowRot(goArrowNew.transform, _bCheck);
		}

		// 리스트 정리
		if (this.GetContentsCount() > 0)
		{
			// The list is rebuilt only when rows exist, so an empty tab returns false even though
			// its arrow has already turned.
			SetContentsList<ZpPlayerManager.FriendProfileInfo>(GetFriendsList());
			return true;
		}
		return false;
	}

}

public class ZpFriendTabMenu_GameFriends : ZpFriendTabMenuBasis
{
	//UI 모음
	public UILabel m_labelEnergyAllSendBtn;
	public UILabel m_LabelDesc;
	public UILabel m_LabelFriendsListTabCount;
	public UILabel m_LabelFriendsNone;	// 친구 없을경우 출력 Label

	private bool m_bSendAllEnergy;

	protected override void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();
		// These event names match the handler methods further down.
		ZpEventListener.AddListener(NETEVENT.NET_RECEIVE_GAMEFRIENDSLIST.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_SEND_ENERGY_RESULT_FAILED.ToString(), this);
		ZpEventListener.AddListener("SendAllFriendEnergy", this);
		// 리스트 컨텐츠 정의
		m_nTabMenuType = (int)ZpFriendsListDialog.eFriendTabMenuType.GameFriends;

		// 텍스트 정리
		SetTabMenuTitle(ZpGlobalText.Instance.GetString("FriendGame_List"));
		SetLabelTextWithKey(m_labelEnergyAllSendBtn, "Send_Energy_ReplyAll_Title");
		SetLabelTextWithKey(m_LabelDesc, "FriendsLimitedMessage");

		// 에너지 보내기 초기화

		m_bSendAllEnergy = false;
		

		// 정리

		var sortDatabase = new KeyValuePair<bool, string>[(int)eSortStandard.END];
		string strKeyFormat;
		// One enabled entry per eSortStandard value; the value's name, such as ACCESS_TIME, is
		// substituted into SORT_BTN_STRING_KEY.
		for (int i = 0; i < (int)eSortStandard.END; ++i)
		{
			strKeyFormat = string.Format(SORT_BTN_STRING_KEY, (eSortStandard)i);
			sortDatabase[i] = new KeyValuePair<bool, string>(true, strKeyFormat);
		}

		// 기본 초기화
		SetSortStandardList(sortDatabase);
	}

	public override bool InitializeTabMenu<T>(List<T> _contentsList)
	{
		// 분류 정리
		CurrentSortStandard = DefaultSortStandard;

		// The sort is reset to the default standard before the base builds the rows, so every
		// rebuild, including the one on each list event, starts from the default order.
		bool bInit = base.InitializeTabMenu<T>(_contentsList);
		
		//초기화를 위한 친구숫자 출력
		ZpEventListener.Broadcast( "OnSetFriendsGamesCount" , GetContentsCount() );

		return bInit;
	}

	protected override DelegateAddContentsList GetDelegateAddContentsList(int _nContentsIndex)
	{
		return AddGameFriendsList;
	}
	

	//컨텐츠별, 그리고 첫컨텐츠부터 불러오도록 Add모음
	#region AddContents
	void AddGameFriendsList(ArrayList _contentsList, ref Dictionary<object, ZpParameter> _dicContents, ref List<KeyValuePair<object, object>> _sortList, int _nContentsIndex)
	{
		// _sortList is passed by ref, so the new list that SortNameStandard returns at the end
		// replaces the caller's list.
		if (null == _contentsList || null == _dicContents)
		{
			return;
		}

		// An empty list shows the no-friends label; otherwise the label is hidden.
		if (_contentsList.Count == 0)
		{
			NGUITools.SetActiveSelf(m_LabelFriendsNone.gameObject, true);
			SetLabelTextWithKey( m_LabelFriendsNone , "Friend_GameFriend_Nobody" );
		}
		else
		{
			NGUITools.SetActiveSelf(m_LabelFriendsNone.gameObject, false);
		}
		for (int i = 0; i < _contentsList.Count; ++i)
		{
			// Entries that are not FriendProfileInfo are skipped, and a uID already in the
			// dictionary is ignored, so for a duplicated friend the first entry wins.
			ZpPlayerManager.FriendProfileInfo _info = (_contentsList[i] as ZpPlayerManager.FriendProfileInfo);
			if (null == _info)
			{
				continue;
			}
			ZpParameter param = new ZpParameter(_info);
			if (_info != null && false == _dicContents.ContainsKey(_info.uID))
			{
				_dicContents.Add(_info.uID, param);
				if (_sortList != null)
				{
					_sortList.Add(new KeyValuePair<object,object>(_info.uID
						, new tagSortStandardData(_info.GetLogoutTicks, _info.strNickName)));
				}
			}
		}
		// 기본 정렬 시행(마지막 접속 시간순)
		SortDefaultStandard(_sortList);		
		// 이름순 정렬.
		_sortList = SortNameStandard(_sortList);
	}
	#endregion

	protected override void UpdateTabInfo(int _nContentsIndex = 0, int _nCheckedChildTabIndex = 0)
	{
		// Only the contents index is used; the child tab index is ignored.
		SetCountInLabel(GetContentsCount(_nContentsIndex));
	}
	
	/// <summary>
	/// Whatever label is passed in, the count always goes to m_LabelFriendsListTabCount.
	/// </summary>
	public override void SetCountInLabel(int _nCount, int _nMaxCount = -1, UILabel _label = null)
	{
		// 멀티탭이 아니므로 강제로 탭 Count Label을 지정해줌.
		base.SetCountInLabel(_nCount, _nMaxCount, m_LabelFriendsListTabCount);
	}

	public void UpdateFriendsList(int _nFriendsListCount, long _requestUID, KMSocialProfile _info)
	{
		if (null == _info)
		{
			return;
		}

		// 게임 친구가 삭제 되었을 때
		if (ZpGlobals.PlayerM.GameFriendsList.Count > _nFriendsListCount)
		{
			// The local count is compared with the server's count. For example, 10 held and 9
			// reported removes _requestUID, 10 held and 11 reported adds _info, and equal counts
			// change nothing.
			ZpGlobals.PlayerM.RemoveGameFriend(_requestUID);
		}
		// 게임 친구가 추가 되었을 때
		else if (null != _info && ZpGlobals.PlayerM.GameFriendsList.Count < _nFriendsListCount)
		{
			ZpGlobals.PlayerM.AddGameFriend(_info);
		}
	}

	public void DeleteFriend(long _requestUID)
	{
		// 리스트를 다시 불러온다 하더라도 해당 친구의 정보는 삭제해 준다.
		if (true == RemoveContentsAndRefreshDragPanelGridContents(_requestUID))
		{
			// The player manager entry is removed only when the row was found and removed.
			ZpGlobals.PlayerM.RemoveGameFriend(_requestUID);
		}
	}
	// 셋팅된 것을 누르면..
	private void SetSortButtonArrowRot(Transform _trans, bool _bAscending)
	{
		if (_trans != null)
		{
			_trans.localEulerAngles = new Vector3(0.0f, 0.0f, _bAscending ? 90.0f : 270.0f);
		}
	}
	/// <summary>
	/// Rebuilds the whole tab from the current GameFriendsList values, which also resets the sort
	/// through InitializeTabMenu.
	/// </summary>
	private void NET_RECEIVE_GAMEFRIENDSLIST()
	{
        // 리스트 변동될 때마다, 다시 친구 리스트를 불러온다
        this.InitializeTabMenu(new List<ZpPlayerManager.FriendProfileInfo>(ZpGlobals.PlayerM.GameFriendsList.Values));
	}
	private void NET_SEND_ENERGY_RESULT_FAILED(long _userUid, int nCount)
	{
		// Zero failures shows nothing. One failure shows a message with the name, and more
		// failures show a message with the name and the count. The friend must have a row in this
		// tab.
		if (nCount == 0)
			return;
		
		ZpParameter content;
		if (!GetContents(_userUid, out content))
			return;
		ZpPlayerManager.FriendProfileInfo _info = content[0] as ZpPlayerManager.FriendProfileInfo;
		if (_info == null)
			return;

		string strTemp = string.Empty;
		if(nCount == 1)
			strTemp = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Send_Energy_Send_Failed"), _info.strNickName);
		else
			strTemp = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Network_Fail_Send_Energy_desc"), _info.strNickName, nCount);

		ZpGlobals.GlobalGUI.CreateTweetBox(strTemp, 3.0f);
	}
	// 모든 친구에게 에너지 선물하기
	private void PressButton_SendEnergyToAllFriends()
	{
		if(GetContentsCount(0) > 0 && ZpGlobals.UsingNetwork == true)
		{
			ZpGlobals.GlobalGUI.ShowSendEnergyConfirmPopup(ZpGlobals.PlayerM.GetEnergyReplyListInGameFriendsUID().ToArray(),
				false, false, true, string.Empty);
			// The flag is set after the popup opens, so SendAllFriendEnergy acts only on a result
			// that follows a send-to-all press.
			m_bSendAllEnergy = true;
		}
	}
	private void SendAllFriendEnergy(PacketCSRsSendRefreshFatigueGoods APacket)
	{
		if(m_bSendAllEnergy)
		{
			// The flag is cleared first, so each press applies only one packet. UserUIDArray and
			// SendToNextTimeArray are matched by index, and uIDs without a row or indexes past the
			// end of the time array are skipped.
			m_bSendAllEnergy = false;
			for(int i=0 ; i<APacket.UserUIDArray.Length ; ++i)
			{
				ZpParameter content;
				if (!GetContents(APacket.UserUIDArray[i], out content))
					continue;

				ZpPlayerManager.FriendProfileInfo _info = content[0] as ZpPlayerManager.FriendProfileInfo;

				if (_info != null)
				{
					if (i < APacket.SendToNextTimeArray.Length)
					{
						_info.sendEnergyRefreshTime = APacket.SendToNextTimeArray[i];
					}
				}
			}
		}
	}
}
