/*
 * Mailbox tab for energy (FLOWER) posts. It fills its grid from the energy list and removes posts
 * as the server reports acceptance or deletion. After acceptances it offers to send energy back to
 * the senders through Yes/No dialogs, whose answers come back as named events. Its listeners are
 * registered in OnEnable and removed in OnDisable, so it reacts only while the tab is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpPostTab_Energy : ZpPostTab_Basis
{
    private const string kNameEnergyReply = "prefabEnergyReplyToAll";

    private ZpEnergyReplyToAll m_EnergyReply = null;

    #region ================================================================ COMMON FUNCTION [ override ]

	private void Awake()
	{
        ZpUIHelper.AutoUILabelResize(m_checkBtnTab.nameLabel, ZpGlobalText.Instance.GetString("MailBox_TabName_Energy"));
	}

    /// <summary>
    /// Activating the object first also registers the listeners through OnEnable.
    /// </summary>
    public override void Initialize()
    {
        ZpLog.Normal(ZpLog.E_Category.sjYoon, "Energy Init");

        // 활성화 하고
        this.gameObject.SetActive(true);

        // 스크롤 뷰 갱신
        SetPostList(ZpPostDataManager.GetEnergyPostList());

        // 우편 갯수 표시
        SetPostCount(m_contentsList.Count);
    }

    /// <summary>
    /// Clears the contents before deactivating; since SetPostList appends, skipping the clear would
    /// duplicate posts on the next Initialize. Deactivation also removes every listener of this
    /// object.
    /// </summary>
    public override void Release()
    {
        if (m_EnergyReply != null)
            Destroy(m_EnergyReply.gameObject);

        // 모두 지우고
        m_contentsList.Clear();
        m_DragPanelEx.RemoveAll();

        // 비활성화 시킨다
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends nothing when the tab holds no posts.
    /// </summary>
    public override void AcceptPostAll()
    {
        // 전체 수락
        if (m_contentsList.Count > 0)
            ZpGlobals.Network.SendTCP_Post_AcceptAllPostEnergy();
    }

    public void DeletePost(long postUid)
    {
        if (this.gameObject.activeInHierarchy)
            RemovePost(postUid);

    }

    private void NET_POST_ACCEPT_ALL_ENERGY(ZpParameter parms)
    {
        if (!this.gameObject.activeInHierarchy)
            return;

        AldaRo.KMUserPostGoods[] arrayPostData = (AldaRo.KMUserPostGoods[])parms[0];

        if (arrayPostData == null)
            return;

        // Offers replies before anything is removed, because RequestEnergyReplyAll finds senders
        // with FindPost in m_contentsList, which the removals below empty.
        RequestEnergyReplyAll(arrayPostData);

        // Sums the quantities of accepted posts that are still found, so two posts of 1 energy
        // each report 2. A post that is not found adds nothing and is ignored by RemovePost.
        int nTotalEnergy = 0;

        // protocol로 되돌아온 값을 수락
        foreach (AldaRo.KMUserPostGoods data in arrayPostData)
        {
            AldaRo.KMPost post = FindPost(data.postUid);
            if (post != null)
                nTotalEnergy += post.quantity;

            RemovePost(data.postUid, false);
        }

        if (nTotalEnergy > 0)
            ZpGlobals.PlayerM.ViewPostGetMessageAll((byte)KMGoodsType.ENERGY, nTotalEnergy);

        // Refreshes once after the whole batch instead of once per post.
        RefreshGridPanel();
    }

    private void NET_POST_ACCEPT_ENERGY(long postUid)
    {
        if (!this.gameObject.activeInHierarchy)
            return;

        // Only FLOWER posts from a real sender (fromUserUid above zero) get a reply offer. The
        // name is looked up among game friends first, then social friends. If neither has it, the
        // method logs and offers nothing.
        AldaRo.KMPost post = FindPost(postUid);

        if (post != null && post.type == (int)KMPostType.FLOWER && post.fromUserUid > 0)
        {
            string nickName = ZpGlobals.PlayerM.GetGameFriendName(post.fromUserUid);

            if (string.IsNullOrEmpty(nickName))
            {
                nickName = ZpGlobals.PlayerM.GetSocialFriendName(post.fromUserUid);

                if (string.IsNullOrEmpty(nickName))
                {
                    ZpLog.Error(ZpLog.E_Category.Friends, "## Can not find friend ##");
                    return;
                }
            }

            RequestEnergyReply(nickName, post.fromUserUid);
        }
    }

    private void NET_POST_DELETE(long postUid)
    {
        if (this.gameObject.activeInHierarchy)
            RemovePost(postUid);
    }

    private void RequestEnergyReply(string nickName, long userUid)
    {
        Debug.LogWarning("Name : " + nickName + "        UID : " + userUid);

        // No dialog is shown when this friend cannot receive energy yet. For social friends, the
        // message gets one of two extra lines depending on IsReceiveSocialMessage.
        if (ZpGlobals.PlayerM.IsReadySendEnergyFriends(userUid))
        {
            string message = string.Format(ZpGlobalText.Instance.GetString("Friend_Game_confirm01"), nickName);

			ZpPlayerManager.FriendProfileInfo friend = ZpGlobals.PlayerM.GetSocialFriendInfo(userUid);
			if (friend != null) 
				message += friend.IsReceiveSocialMessage() ? ZpGlobals.s_ScriptCSVGlobalText.GetString("Friennd_Kakao_confirm01") : ZpGlobals.s_ScriptCSVGlobalText.GetString("Friennd_Kakao_confirm02");

            ZpPopupDialogBase.m_bForceStartClickPos = true;
            // "OnSendEnergyReply" names the event raised on Yes, which OnEnable registers. The
            // user id travels as the dialog parameter.
            ZpGlobals.GlobalGUI.CreateDialog(
                ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
                "OnSendEnergyReply",
                string.Empty,
                message,
                ZpGlobalText.Instance.GetString("Send_Energy_Reply_Title"),
                new ZpParameter(userUid));
        }
    }

    private void OnSendEnergyReply(ZpParameter parms)
    {
        if (ZpGlobals.UsingNetwork)
            ZpGlobals.Network.SendTCP_SendEnergy((long)parms[0]);
    }

    /// <summary>
    /// Collects the senders of the accepted posts who can receive energy now and asks once for all
    /// of them; with no such sender no dialog appears. A sender with several posts is added once
    /// per post.
    /// </summary>
    private void RequestEnergyReplyAll(AldaRo.KMUserPostGoods[] _arrayEnergyPost)
    {
        List<long> listUserID = new List<long>();

        for (int i = 0; i < _arrayEnergyPost.Length; ++ i)
        {
            AldaRo.KMPost post = FindPost(_arrayEnergyPost[i].postUid);
            if (post != null && post.fromUserUid > 0 &&
                ZpGlobals.PlayerM.IsReadySendEnergyFriends(post.fromUserUid))
            {
                listUserID.Add(post.fromUserUid);
            }
        }

        if (listUserID.Count > 0)
        {
            ZpPopupDialogBase.m_bForceStartClickPos = true;
            ZpGlobals.GlobalGUI.CreateDialog(
                ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
                "OnSendEnergyReplyAll",
                string.Empty,
                ZpGlobalText.Instance.GetString("Send_Energy_ReplyAll_Request"),
                ZpGlobalText.Instance.GetString("Send_Energy_Reply_Title"),
                new ZpParameter(listUserID.ToArray()));
        }
    }

    private void OnSendEnergyReplyAll(ZpParameter parms)
    {
        if (ZpGlobals.UsingNetwork)
            ZpGlobals.Network.SendTCP_SendEnergy((long[])parms[0]);
    }

    // 성공하면 kakao 메시지를 보냅니다.
    private void NET_SEND_ENERGY_RESULT(long _userUid, long _remainTick, bool _bSuccess)
    {
        // Sends the Kakao message only after a successful send, and only to a social friend who
        // accepts social messages.
        if (_bSuccess == false)
            return;

        ZpPlayerManager.FriendProfileInfo profileInfo = ZpGlobals.PlayerM.GetSocialFriendInfo(_userUid);

        if (profileInfo == null || profileInfo.IsReceiveSocialMessage() == false)
            return;

        ZpUtility.SendKakaoMessage(false, profileInfo.m_strPlatformID, "kakao_boong3_send_energy_template_id");
    }


    #endregion
    #region

    /// <summary>
    /// Dialog answers and server results arrive as named events, so these registrations must exist
    /// while the tab is visible.
    /// </summary>
    private void OnEnable()
    {
        ZpEventListener.AddListener("OnSendEnergyReply", this);
        ZpEventListener.AddListener("OnSendEnergyReplyAll", this);
        ZpEventListener.AddListener(NETEVENT.NET_SEND_ENERGY_RESULT.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_POST_ACCEPT_ALL_ENERGY.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_POST_ACCEPT_ENERGY.ToString(), this);
    }

    private void OnDisable()
    {
        ZpEventListener.RemoveListener(this);
    }

    #endregion
}
