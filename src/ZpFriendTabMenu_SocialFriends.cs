/*
 * Shows the player's social-network friends as one tab of the friends dialog, built on the shared
 * tab base class. Setup at Awake registers for the social friends list network event, localizes
 * the sort buttons and installs two sort standards. Each time the list arrives, the event handler
 * gathers friends from the player manager and calls InitializeTabMenu, which resets sorting and
 * hands the list to the base class. The base class then calls back AddSocialFriendsList to turn
 * each entry into a keyed content item and a sort record. Release puts the per-session flags back
 * to their starting values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 소셜 기능 친구 표시
/// </summary>
public class ZpFriendTabMenu_SocialFriends : ZpFriendTabMenuBasis
{
	[SerializeField] public UILabel m_labelNameSortBtn;
	[SerializeField] public UILabel m_labelAccessTimeSortBtn;
    [SerializeField] public UILabel m_labelDesc;

    [SerializeField] public UILabel m_LabelFriendsNone;
	

    // Data
    private bool m_bUpdateEnd;
    private bool m_bReceivePacket = true;      //  첫 진입시 Packet 수신 설정
  

    //
    // public
    //
    public bool SetReceivePacket	{ set { m_bReceivePacket = value; } }

    //
    // protected
    //
    protected override void InitTabBaseInfoWithAwake()
    {
        base.InitTabBaseInfoWithAwake();

        ZpEventListener.AddListener(NETEVENT.NET_RECEIVE_SOCIALFRIENDSLIST.ToString(), this);

        SetLabelTextWithKey(m_labelAccessTimeSortBtn, "SORT_STANDARD_ACCESS_TIME");
        SetLabelTextWithKey(m_labelNameSortBtn, "SORT_STANDARD_NICK_NAME");
 		SetLabelTextWithKey(m_labelDesc, "FriendsSendEnergy");

        m_nTabMenuType = (int)ZpFriendsListDialog.eFriendTabMenuType.SocialFriends;

        // 정렬 초기화
        var standardList = new KeyValuePair<bool, string>[2];
        for (int i = 0; i < 2; ++i)
        {
            // Each entry is enabled, and its label key is SORT_BTN_STRING_KEY formatted with
            // eSortStandard 0 and 1; index 0 is the initial selection.
            standardList[i] = new KeyValuePair<bool, string>(true, string.Format(SORT_BTN_STRING_KEY, (eSortStandard)i));
        }

        SetSortStandardList(standardList, 0);
    }

    //
    // public
    //

    public void SetSocialInfo(SOCIAL_TYPE _type)
    {
        SetTabMenuTitle(ZpGlobalText.Instance.GetString("FriendGame_List_" + ZpGlobals.SocialM.GetSocialName(_type)));

        // Only for Kakao, with the player's Kakao friend-tab flag off, are both the tab's check
        // button and the tab itself hidden.
        if ( _type == SOCIAL_TYPE.KAKAO &&
            ZpGlobals.PlayerM.isFriendTapFriendKakao == false)
        {
            m_checkBtn.gameObject.SetActive(false);

            gameObject.SetActive(false);
        }
    }
    

    public override void Release()
    {
        base.Release();
 
        m_bUpdateEnd = false;
        m_bReceivePacket = true;
    }

    public override bool InitializeTabMenu<T>(List<T> _contentsList)
    {
        // 마지막 패킷 수신 확인 여부
        m_bUpdateEnd = IsListUpdateEnd();

        // 정렬 기준
        CurrentSortStandard = DefaultSortStandard;

        // The update-end flag and sort standard are set before the base call so they are in place
        // when it builds the list.
        return base.InitializeTabMenu<T>(_contentsList);
    }

    protected override DelegateAddContentsList GetDelegateAddContentsList(int _nContentsIndex)
    {
        return AddSocialFriendsList;
    }

    private void AddSocialFriendsList(System.Collections.ArrayList _contentsList, ref Dictionary<System.Object, ZpParameter> _dicContents, ref List<KeyValuePair<System.Object, System.Object>> _sortList, int _nContentsIndex)
    {
        if (_contentsList == null || _dicContents == null)
        {
            return;
        }


        // Empty input shows the no-friends label; any entries hide it, even if every one of them
        // is skipped below.
        if (_contentsList.Count == 0)
        {
            NGUITools.SetActiveSelf(m_LabelFriendsNone.gameObject, true);
            SetLabelTextWithKey(m_LabelFriendsNone, "Friend_KaKaoFriend_Nobody");
        }
        else
        {
            NGUITools.SetActiveSelf(m_LabelFriendsNone.gameObject, false);
        }

        for (int i = 0; i < _contentsList.Count; ++i)
        {
            ZpPlayerManager.FriendProfileInfo profileInfo = _contentsList[i] as ZpPlayerManager.FriendProfileInfo;

            if (profileInfo == null)
            {
                continue;
            }

            ZpParameter dataInfo = new ZpParameter(profileInfo);

            // Duplicate uIDs are skipped, so the first entry with a given uID wins; entries that
            // are not FriendProfileInfo were already dropped above.
            if (_dicContents.ContainsKey(profileInfo.uID))
            {
                continue;
            }

            _dicContents.Add(profileInfo.uID, dataInfo);

            if (_sortList != null)
            {
                _sortList.Add(new KeyValuePair<System.Object, System.Object>(profileInfo.uID, new tagSortStandardData(profileInfo.GetLogoutTicks, profileInfo.strNickName)));
            }
        }

        // The default sort runs first, then the name sort's result replaces the caller's list
        // through the ref parameter.
        SortDefaultStandard(_sortList);
        _sortList = SortNameStandard(_sortList);
    }

    private bool IsListUpdateEnd()
    {
        // True when the content count is not a multiple of the maximum list count: with 50 per
        // list, 120 items leaves 20, so the list is treated as complete; 100 items, or 0, leaves 0
        // and reads as not yet complete.
        return (GetContentsCount(0) % GetMaxCountContentsList() != 0);
    }

    public List<ZpPlayerManager.FriendProfileInfo> GetSocialFriendsList()
    {
        List<ZpPlayerManager.FriendProfileInfo> listFriends = new List<ZpPlayerManager.FriendProfileInfo>(ZpGlobals.PlayerM.SocialFriendsList.Values);

        // Entries returned by MakeSeasonOneFriend are appended after the dictionary's own values,
        // so the result is a new list holding both.
        List<ZpPlayerManager.FriendProfileInfo> listDeleteFriends = ZpGlobals.PlayerM.MakeSeasonOneFriend(listFriends);
        for (int i = 0; i < listDeleteFriends.Count; ++i)
        {
            listFriends.Add(listDeleteFriends[i]);
        }

        return listFriends;
    }

    void NET_RECEIVE_SOCIALFRIENDSLIST()
    {
        // Handler for the registered event of the same name; rebuilds the whole tab from the
        // player manager's current data.
        InitializeTabMenu<ZpPlayerManager.FriendProfileInfo>( GetSocialFriendsList() );
    }
}
