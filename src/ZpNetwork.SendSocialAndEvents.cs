/*
 * Builds client-to-server requests for tutorials, rankings, friends, mail, rooms, options, events,
 * paint gacha, school and league features, and sends each one through SendTCP. Most methods follow
 * the same order: they start a waiting circle keyed by the command they are about to send, then
 * build a packet from their arguments and pass the command and packet to SendTCP. Commands that
 * carry no body are sent with a null packet. Nothing is stored by these methods. The only shared
 * data they read is the app-friend dictionary and the invite counters on ZpGlobals.PlayerM.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRo;
public partial class ZpNetwork : MonoBehaviour
{
    #region TutorialComplete
    public void SendTCP_REQ_TutorialComplete(KMTutorialType _eTutorialType, bool _bSkiped)
	{
        // The waiting circle is started directly, without the GlobalGUIIsNull check that most
        // senders below use, so ZpGlobals.GlobalGUI must already exist when a tutorial is
        // completed.
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCompleteTutorial, 2.0f, 15.0f, 0.0f, true);

		// The tutorial type enum is narrowed to a byte, and the skip flag is inverted into the
		// packet: a skipped tutorial goes out as 0 and a finished one as 1, so (type, _bSkiped =
		// true) sends (type, 0).
		PacketCSRqCompleteTutorial _MsgData = new PacketCSRqCompleteTutorial((byte)_eTutorialType, (byte)(_bSkiped ? 0 : 1));
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCompleteTutorial, _MsgData);
	}
    public void SendTCP_RqCompleteGachaTutorial()
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCompleteGachaTutorial, 2.0f, 15.0f, 0.0f, true);
        // A null packet means this command travels with no body. Only the command itself tells the
        // server which tutorial was completed.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqCompleteGachaTutorial, null);
    }
    public void SendTCP_RqCompleteUpgradeTutorial(long _upgradeItemUID, KMProductItem _ingredientItem)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUpgradeItemByGold, 2.0f, 15.0f, 0.0f, true);

        // The packet carries the UID of the item being upgraded together with the ingredient item
        // object exactly as the caller passed it, with no check on either value.
        PacketCSRqCompleteUpgradeTutorial _MsgData = new PacketCSRqCompleteUpgradeTutorial(_upgradeItemUID, _ingredientItem);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqCompleteUpgradeTutorial, _MsgData);
    }
    //[튜닝페인트]
    public void SendTCP_RqCompletePaintTutorial()
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCompletePaintTutorial, 2.0f, 15.0f, 0.0f, true);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqCompletePaintTutorial, null);
    }
    //[조각분해]
    public void SendTCP_RqCompleteDecomposeItem()
    {
        // Like the other tutorial completions, this sends no body and calls the GUI without a null
        // guard.
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCompleteDecomposeTutorial, 2.0f, 15.0f, 0.0f, true);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqCompleteDecomposeTutorial, null);
    }
    //[2013-10-04 고물상 부품 만들기를 모드 튜토리얼 처리로 변경]
    public void SendTCP_RsCompleteMakePartsTutorial()
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCompleteMakePartsTutorial, 2.0f, 15.0f, 0.0f, true);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqCompleteMakePartsTutorial, null);
    }


    #endregion

    #region Weekly Ranking
    public void SendTCP_REQ_DailyReward()
    {
        // This also skips the GlobalGUIIsNull guard, so it relies on the global GUI being present.
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqDailyEvent, 2.0f, 15.0f, 0.0f, true);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqDailyEvent, null);
    }
    public void SendTCP_WeeklyRankUpdate()
    {
        // From here on most senders start the circle only when the global GUI exists, so they can
        // be called before the GUI is set up without throwing.
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqWeeklyRankUpdate, 2.0f, 15.0f, 0.0f, true);
        }
        // A fresh list is collected on every call from the current app-friend dictionary, so the
        // request reflects whatever friends are loaded at that moment.
        List<long> _AppFriends = new List<long>();
        foreach (KeyValuePair<string, KMAppFriendInfo> _DicAppFriend in ZpGlobals.PlayerM.KMAppFriends)
        {
            // Friends whose userUID is 0 are left out. With entries holding UIDs 0, 12 and 34, the
            // packet gets [12, 34]. An empty dictionary still sends the request, with an empty
            // array.
            if (_DicAppFriend.Value.userUID != 0)
            {
                _AppFriends.Add(_DicAppFriend.Value.userUID);
            }
        }
        PacketCSRqWeeklyRankUpdate _MsgData = new PacketCSRqWeeklyRankUpdate(_AppFriends.ToArray());
        SendTCP(C2SPacketEnum.CMD_PacketCSRqWeeklyRankUpdate, _MsgData);
    }
    public void SendTCP_Req_Rank_List(int p_middleRanking, int p_rankPeriod, int p_rankType, byte p_SearchType, bool showBG)
    {

        // showBG lets a caller refresh the ranking list without the waiting circle. Passing false
        // skips the circle, but the request is still sent.
        if (showBG)
        {
            if (ZpGlobals.GlobalGUIIsNull() == false)
            {
                ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqRankListInfo, 2.0f, 15.0f, 0.0f, true);
            }
        }
        // The four values go into the packet in the same order they are received, with no range
        // checks.
        PacketCSRqRankListInfo _MsgData = new PacketCSRqRankListInfo(p_middleRanking, p_rankPeriod, p_rankType, p_SearchType);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqRankListInfo, _MsgData);
    }
    #endregion

    #region Rank
    //// 랭킹 트랙 리스트 + Reward 정보
    public void SendTCP_RqRankingTrackListWithRewardInfo()
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqSocialRankInfo, 2.0f, 15.0f, 0.0f, true);
        }
        // The track list and reward information are requested with no body, so the server decides
        // the content from the session alone.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqSocialRankInfo, null);
    }

    /// <summary>
    /// 친구 모드별 순위 리스트 요청
    /// </summary>
    /// <param name="_eGameMode">게임 모드</param>
    /// <param name="_nStandardRank">순위 리스트의 기준이 될 개인 순위</param>
    /// <param name="_nTrackID">스피드전일때 요청하는 트랙아이디</param>
    public void SendTCP_RqFriendsRankingList(SolleNixMode _eGameMode, int _nStandardRank, int _nTrackID = 0)
    {
        // The log line is written before the mode is checked, so a call with an unhandled mode
        // still appears in the log even though nothing is sent.
        ZpLog.Normal(ZpLog.E_Category.Friends, "SendTCP_RqFriendsRankingList focus rank - " + _nStandardRank);

        // Only ITEM and SPEED build a request. Any other SolleNixMode value starts no circle and
        // sends nothing, and the call returns silently.
        if (_eGameMode == SolleNixMode.ITEM)
        {
            // 아이템전 
            if (ZpGlobals.GlobalGUIIsNull() == false)
            {
                ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqSocialItemRaceRank, 2.0f, 15.0f, 0.0f, true);
            }
            PacketCSRqSocialItemRaceRank PacketCSRqSocialItemRaceRank = new PacketCSRqSocialItemRaceRank(_nStandardRank);
            SendTCP(C2SPacketEnum.CMD_PacketCSRqSocialItemRaceRank, PacketCSRqSocialItemRaceRank);
        }
        else if (_eGameMode == SolleNixMode.SPEED)
        {
            // 스피드전
            if (ZpGlobals.GlobalGUIIsNull() == false)
            {
                ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqSocialSpeedRaceRank, 2.0f, 15.0f, 0.0f, true);
            }
            // Only the speed request carries the track ID. When the caller omits it, the default
            // of 0 is sent.
            PacketCSRqSocialSpeedRaceRank PacketCSRqSocialSpeedRaceRank = new PacketCSRqSocialSpeedRaceRank(_nStandardRank, _nTrackID);
            SendTCP(C2SPacketEnum.CMD_PacketCSRqSocialSpeedRaceRank, PacketCSRqSocialSpeedRaceRank);
        }
    }

    /// <summary>
    /// 친구 상세 정보 요청
    /// </summary>
    public void SendTCP_Info_FriendPlayerInfo(long p_friendUserUID)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqFriendPlayerInfo, 2.0f, 15.0f, 0.0f, true);
        }
        // The friend's UID is forwarded unchanged. There is no check for 0 or negative values.
        PacketCSRqFriendPlayerInfo _MyMsgData = new PacketCSRqFriendPlayerInfo(p_friendUserUID);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqFriendPlayerInfo, _MyMsgData);
    }

    /// <summary>
    /// 친구 주차별 오조선점 정보 가져오기
    /// </summary>
    public void SendTCP_Weekly_AppFriendsRankScore(long[] p_userPIDs)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqAppFriendsRankScore, 2.0f, 15.0f, 0.0f, true);
        }
        // The array is passed as given. Unlike SendTCP_SendEnergy, there is no empty-array check
        // here, so an empty request is still sent.
        PacketCSRqAppFriendsRankScore _MsgData = new PacketCSRqAppFriendsRankScore(p_userPIDs);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqAppFriendsRankScore, _MsgData);
    }
    /// <summary>
    /// 자랑하기 보상 요청
    /// </summary>
    public void SendTCP_Weekly_Boast_Reward()
    {
        // No waiting circle and no body are used, so nothing on the client blocks while this
        // notification is outstanding.
        SendTCP(C2SPacketEnum.CMD_PacketCSNtBoastSyncMagicPoint, null);
    }
    //지난주 순위 결과 보기
    public void SendTCP_Show_LastWeeky_Ranking()
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqPrevWeeklyRankInfo, 2.0f, 15.0f, 0.0f, true);
        }
        // Previous-week results are requested with no arguments and are identified only by the
        // command.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqPrevWeeklyRankInfo, null);
    }
    /// <summary>
    /// 휴면 유저 보상
    /// </summary>
    public void SendTCP_NtReturnUserReward(int sleepDay)
    {
        // sleepDay is packed as received, with no range check, and no waiting circle is shown for
        // this notification.
        PacketCSNtReturnUserReward MyMsgData = new PacketCSNtReturnUserReward(sleepDay);
        SendTCP(C2SPacketEnum.CMD_PacketCSNtReturnUserReward, MyMsgData);
    }
    #endregion

    #region Network - Waiting Room
    public void SendTCP_WaitingRoom_InviteFriendInGameRoom(long userUIDs)
    {
        // Only one UID is sent per call, and no waiting circle is started.
        PacketCSCnInviteFriendInGameRoom _msgData = new PacketCSCnInviteFriendInGameRoom(userUIDs);
        SendTCP(C2SPacketEnum.CMD_PacketCSCnInviteFriendInGameRoom, _msgData);
    }


    public void SendTCP_WaitingRoom_InviteFriendResponse(long _UserUID, ulong _nRoomID, bool _bAccept)
    {
        // The order in the packet is user UID, room ID, then the accept flag, which matches the
        // parameter order.
        PacketCSRqResponseInviteFriend _msgData = new PacketCSRqResponseInviteFriend(_UserUID, (int)_nRoomID, _bAccept);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqResponseInviteFriend, _msgData);
    }

    /// <summary>
    /// 타인의 방 참여를 요청합니다.
    /// </summary>
    public void SendTCP_WaitingRoom_JoinGameRoom(ushort p_gameServerId, int p_channelId, ulong p_roomId)
    {
        // The server, channel and room identifiers are packed in that order. No circle is shown,
        // so the caller's UI stays responsive while the join is pending.
        PacketCSRqJoinGameRoom packet = new PacketCSRqJoinGameRoom(p_gameServerId, p_channelId, p_roomId); 
        SendTCP(C2SPacketEnum.CMD_PacketCSRqJoinGameRoom, packet);
    }

    public void SendTCP_WaitingRoom_EnterGameRoom()
    {
        // This always sends the same constant byte argument, so every call produces an identical
        // request.
        PacketCSRqEnterWaitRoom packet = new PacketCSRqEnterWaitRoom((byte)0);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqEnterWaitRoom, packet);
    }

    //연승이벤트 - 연승방패!!
    /// <summary>
    /// 연승 방어 최초 이벤트 요청
    /// </summary>
    public void SendTCP_WaitingRoom_DefenceWinStrait()
    {
        // The guard-ticket request carries no body and shows no waiting circle.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqWinningStreakGuardTicket, null);
    }

    public void SendTCP_WaitingRoom_Benned(byte slot_id)
    {
        // The room slot number is the only content of the ban request.
        PacketCSRqRoomBan packet = new PacketCSRqRoomBan(slot_id);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqRoomBan, packet);
    }

   #endregion

    #region sendEnergy
    /// <summary>
    /// 친구들에게 에너지를 직접 보냅니다
    /// </summary>
    /// <param name="_uID">유저UID</param>
    public void SendTCP_SendEnergy(long _uID)
    {
        // Only positive UIDs are forwarded. A UID of 0 or -5 is dropped without a log line or a
        // packet.
        if (_uID > 0)
        {
            // The UID is wrapped in a one-element array so that both overloads share the array
            // path below.
            SendTCP_SendEnergy(new long[] { _uID });
        } 
    }

    /// <summary>
    /// 친구들에게 에너지를 직접 보냅니다
    /// </summary>
    /// <param name="_arrayUID">유저UIDArray</param>
    public void SendTCP_SendEnergy(long[] _arrayUID)
    {
        // An empty array sends nothing and starts no circle. The array must be non-null, because
        // its Length is read before anything else.
        if (_arrayUID.Length > 0)
        {
            if (ZpGlobals.GlobalGUIIsNull() == false)
            {
                ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqSendRefreshFatigueGoods, 2.0f, 15.0f, 0.0f, true);
            }
            PacketCSRqSendRefreshFatigueGoods _msgData = new PacketCSRqSendRefreshFatigueGoods(_arrayUID);
            SendTCP(C2SPacketEnum.CMD_PacketCSRqSendRefreshFatigueGoods, _msgData);
        } 
        // The count is logged whether or not a packet went out. An empty array logs "Send energy
        // count : 0".
        ZpLog.Normal(ZpLog.E_Category.Friends, "Send energy count : " + _arrayUID.Length);
    }
    #endregion

   #region Post Functions
    public void SendTCP_Post_LoadPostBox()
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqLoadPostBox, 2.0f, 15.0f, 0.0f, true);
        }
        
        // A null variable of the packet type is the same as passing null, so the post box load is
        // sent with no body.
        PacketCSRqLoadPostBox _msgData = null;
        SendTCP(C2SPacketEnum.CMD_PacketCSRqLoadPostBox, _msgData);
    }
    public void SendTCP_Post_Accept(long postUID)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqPostGetAttachment, 2.0f, 15.0f, 0.0f, true);
        }
        // The attachment request names a single post by its UID.
        PacketCSRqPostGetAttachment _msgData = new PacketCSRqPostGetAttachment(postUID);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqPostGetAttachment, _msgData);
    }
    
    
    
    public void SendTCP_Post_AcceptAllPostEnergy()
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqAcceptAllPostFlower, 2.0f, 15.0f, 0.0f, true);
        }
        // This accepts every energy-type post at once and sends no body.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqAcceptAllPostFlower, null);
    }
    
    #region 새로운 우편함에서 받기
    /// <summary>
    /// [2013-10-02 새로운 우편함] 의도적으로 빈함수 구현. AcceptAllPostType 으로 대체.
    /// </summary>
    public void SendTCP_Post_AcceptAllPostRest() //기타선물 모두받기를 다시 요청
    {
        // This only writes a warning. No packet is sent and no waiting circle is started.
        Debug.LogWarning("Not Use Funtion SendTCP_Post_AcceptAllPostRest");
    }

    public void SendTCP_Post_AcceptAllPostType(C2SPacketEnum packetenum)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            // The caller's command both keys the waiting circle and is the command sent. It goes
            // out with a null body, so it must be a command the server accepts without a payload.
            ZpGlobals.GlobalGUI.StartWaitingCircle(packetenum, 2.0f, 15.0f, 0.0f, true);
        }
        SendTCP(packetenum, null);
    }

    /// <summary>
    /// [2013-10-02 새로운 우편함] 의도적으로 빈함수 구현. 호출되지 않아야 함
    /// </summary>
    public void SendTCP_Post_NewCheck() //최초 포스트체크
    {
        // This only logs a warning and sends nothing.
        Debug.LogWarning("Not Use Funtion SendTCP_Post_NewCheck");
    }
    /// <summary>
    /// [2013-10-02 새로운 우편함] 의도적으로 빈함수 구현. 호출되지 않아야 함
    /// </summary>
    public void SendTCP_Post_CheckPostBoxTab(byte posttap) //해당버튼이 new인지 체크
    {
        // The tab argument is ignored, and only a warning is logged.
        Debug.LogWarning("Not Use Funtion SendTCP_Post_NewCheck");
    }
    #endregion 
   #endregion



    #region Invite Link
    public void SendTCP_Invite_Noti_SendMsgResult()
    {
        // Both counters are read from ZpGlobals.PlayerM at the moment of the call, so they must be
        // updated before this is sent to report the latest totals.
        PacketCSRqKakaoInviteFriend packet = new PacketCSRqKakaoInviteFriend(ZpGlobals.PlayerM.TotalInviteCount, ZpGlobals.PlayerM.OneDayTotalInviteCount);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqKakaoInviteFriend, packet);
    }
    #endregion

    #region MoveInServer
    /// <summary>
    /// TCP - 인비 응답 - 서버 퇴장
    /// </summary>
    public void SendTCP_Invite_LeaveFrom_Server()
    {
        // The leave request has no body and no waiting circle.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqMoveOutBeforeGameServer, null);
    }

    /// <summary>
    /// TCP - 인비 응답 - 서버 입장
    /// </summary>
    public void SendTCP_Reconnect_Server(long InTicket, ulong LoginChannelUID, KMDeviceInfo _deviceInfo)
    {
        // The ticket, login channel UID and device info are packed as received to enter the game
        // server.
        PacketCSRqMoveInGameServer packet = new PacketCSRqMoveInGameServer(InTicket, LoginChannelUID, _deviceInfo);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqMoveInGameServer, packet);
    }
    /// <summary>
    /// TCP - 인비 응답 - 서버 입장 - 유저 소셜 정보
    /// </summary>
    public void SendTCP_Invite_UserInfo_OnReconnect(KMSocialPlayerData AUserSocialInfo)
    {
        // The social player data object is attached to the packet as passed, with no null check
        // here.
        PacketCSNtAttacheUserSocialInfo packet = new PacketCSNtAttacheUserSocialInfo(AUserSocialInfo);
        SendTCP(C2SPacketEnum.CMD_PacketCSNtAttacheUserSocialInfo, packet);
    }
    #endregion

    #region Option

    public void SendTCP_Option_ChangeReq(GameOption optionFlag, bool isEnable)
    {
        // When networking is turned off, the method returns before building anything. No packet is
        // sent and nothing is logged, so the option change stays local.
        if (ZpGlobals.UsingNetwork == false)
        {
            return;
        }

        // The GameOption flag is sent as its int value, together with the on or off state for that
        // single option.
        PacketCSRqChangeOption packet = new PacketCSRqChangeOption((int)optionFlag, isEnable);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqChangeOption, packet);

        // The log line is written only after the send, so it never appears for the early-return
        // path.
        ZpLog.Normal(ZpLog.E_Category.ixbeTor, "[Option] Send Change");
    }
    #endregion

    #region Kakao Message
    public void Send_TCP_Kakao_MsgVerifyApp(long friendUID, byte msgType)
    {
        // The friend UID and message type are forwarded in the order received.
        PacketCSRqKakaoMsgVerifyAppMsg packet = new PacketCSRqKakaoMsgVerifyAppMsg(friendUID, msgType);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqKakaoMsgVerifyAppMsg, packet);
    }

    public void Send_TCP_Kakao_MsgConfirmApp(byte type, long p_transactionID, long p_foreginID)
    {
        // The type, transaction ID and foreign ID go into the packet in parameter order.
        PacketCSRqKakaoMsgConfirmAppMsg packet = new PacketCSRqKakaoMsgConfirmAppMsg(type, p_transactionID, p_foreginID);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqKakaoMsgConfirmAppMsg, packet);
    }
    #endregion

    #region Reward & Review
    public void SendTCP_Reward_Done()
    {
        // The reward-done notification has no body.
        SendTCP(C2SPacketEnum.CMD_PacketCSNtRewardDone, null);
    }

    public void SendTCP_Review_Done(bool bReview)
    {
        // The review flag is the only content of the review notification.
        PacketCSNtGameReview packet = new PacketCSNtGameReview(bReview);
        SendTCP(C2SPacketEnum.CMD_PacketCSNtGameReview, packet);
    }
    #endregion

    #region Event
    public void SendTCP_RqItemSaleEvent()
    {
        // Both event queries carry no body and show no waiting circle.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqItemSaleEvent, null);
    }

    public void SendTCP_RqGameRewardEvent()
    {
        // This is the same pattern as the item sale event: a command only.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqGameRewardEvent, null);
    }
    #endregion


    #region Push Message

    /// <summary>
    /// 푸시 메시지 클릭 컨펌.
    /// </summary>
    /// <param name="platformID">iOS : (디바이스 id), Google : (regID캐리)</param>
    /// <param name="msgIndex">(1,2,3) : 푸시 메세지 인덱스 번호.</param>
    public void SendTCP_Push_Message(string platformID, int msgIndex)
    {
        // The packet constructor takes the message index first and the platform ID second, which
        // is the reverse of this method's parameter order.
        PacketCSNtPushMessage MyMsgData = new PacketCSNtPushMessage(msgIndex, platformID);

        SendTCP(C2SPacketEnum.CMD_PacketCSNtPushMessage, MyMsgData);
    }

    #endregion



	#region Gacha Guage
	public void SendTCP_Tuning_EnterPaintGacha()
	{
		if (ZpGlobals.GlobalGUIIsNull() == false)
		{
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqEnterPaintShop, 2.0f, 15.0f, 0.0f, true);
		}

		// Entering the paint shop is requested with no body. The circle is keyed by the same
		// command.
		SendTCP(C2SPacketEnum.CMD_PacketCSRqEnterPaintShop, null);
	}



    /// <summary>
    /// When place is omitted, default(PurchasingPlace) is the enum's zero value, so 0 is sent as
    /// the place.
    /// </summary>
    public void SendTCP_Tuning_BuyPaint( int saleID, int itemid, AldaRo.PurchasingPlace place = default(AldaRo.PurchasingPlace))
	{
		if (ZpGlobals.GlobalGUIIsNull() == false)
		{
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqBuyPaint, 2.0f, 15.0f, 0.0f, true);
		}

		// The purchasing place enum is sent as its int value, after the sale ID and item ID.
		PacketCSRqBuyPaint _msgData = new PacketCSRqBuyPaint(saleID, itemid, (int)place);

		SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyPaint, _msgData);
	}

	/// <summary>
	/// A paint gacha draw for the equipped body: the paint's kind, the goods it is paid in and the
	/// coupon used (0: none).
	/// </summary>
	public void SendTCP_Tuning_GachaPaint(byte paintType, byte billType, int couponID = 0)
	{
		if (ZpGlobals.GlobalGUIIsNull() == false)
		{
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqGachaPaint, 2.0f, 15.0f, 0.0f, true);
		}

		// The paint type, bill type and coupon ID are packed in parameter order, and the packet is
		// built inline in the SendTCP call.
		SendTCP(C2SPacketEnum.CMD_PacketCSRqGachaPaint, new PacketCSRqGachaPaint(paintType, billType, couponID));
	}

	public void SendTCP_GachaGuagePoint()
	{
		if (ZpGlobals.GlobalGUIIsNull() == false)
		{
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCsRqGachaGuagePoint, 2.0f, 15.0f, 0.0f, true);
		}

		// The gauge point query has no body.
		SendTCP(C2SPacketEnum.CMD_PacketCsRqGachaGuagePoint, null);
	}
	public void SendTCP_GachaGuageBonus(byte GachaGaugeType)
	{
		if (ZpGlobals.GlobalGUIIsNull() == false)
		{
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqGachaGuageBonus, 2.0f, 15.0f, 0.0f, true);
		}
		// The packet is created empty, and its one field is set afterward.
		PacketCSRqGachaGuageBonus MyMsgData = new PacketCSRqGachaGuageBonus();
		// The gauge type argument is stored in the packet's BillType field.
		MyMsgData.BillType = GachaGaugeType;
		
		SendTCP(C2SPacketEnum.CMD_PacketCSRqGachaGuageBonus, MyMsgData);
	}
	#endregion

    #region School Competition
    /// <summary>
    /// 학교대결 입학하기
    /// </summary>
    /// <param name="clanCode">학교 ClanCode</param>
    public void SendTCP_SchoolCompetition_Admission(int clanCode)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqSchoolAdmission, 2.0f, 15.0f, 0.0f, true);
        }
        // The int clan code is narrowed to a short before it is packed.
        PacketCSRqSchoolAdmission packet = new PacketCSRqSchoolAdmission((short)clanCode);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqSchoolAdmission, packet);
    }

    /// <summary>
    /// 학교대결 전학하기
    /// </summary>
    /// <param name="clanCode">학교 ClanCode</param>
    public void SendTCP_SchoolCompetition_Transfer(int clanCode)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqSchoolTransfer, 2.0f, 15.0f, 0.0f, true);
        }
        // The transfer request narrows the clan code to a short in the same way as admission.
        PacketCSRqSchoolTransfer packet = new PacketCSRqSchoolTransfer((short)clanCode);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqSchoolTransfer, packet); 
    }

    /// <summary>
    /// 학교대결 전학이 진행중인지 체크
    /// </summary>
    public void SendTCP_SchoolCompetition_Transfer_Progress()
    {
        // Whether a transfer is in progress is asked with no body and no waiting circle.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqRequestSchoolTransfer, null);
    }

    /// <summary>
    /// 학교대결 : 보상을 수령하면서, 입학 전학 쿨타임 초기화
    /// </summary>
    public void SendTCP_SchoolReward_Complate()
    {
        // Completing the school reward sends no body and shows no circle.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqSchoolRewardComplete, null);
    }

    #endregion

    #region Item Effect
    /// <summary>
    /// 아이템전 아이템효과 구매
    /// </summary>
    public void SendTCP_Buy_Recommend(byte productID)
    {
		// The product ID is assigned to the packet after construction. No waiting circle is shown
		// for this purchase.
		PacketCSRqBuyRecommandItem MyMsgData = new PacketCSRqBuyRecommandItem();
        MyMsgData.productID = productID;
        SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyRecommandItem, MyMsgData);
    }
    #endregion

    #region APP Certification
    /// <summary>
    /// 인증수행 : 인증토큰을 요청함.
    /// </summary>
    public void SendTCP_TokenCertification()
    {
        // The token request has no body, and its reply is what a later SendTCP_CheckCertification
        // call follows up on.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqAPKCertToken, null);
    }

	/// <summary>
    /// 인증수행 : MD5값으로 인증 체크를 요청.
    /// </summary>
    public void SendTCP_CheckCertification(string InMD5)
    {
        // The MD5 string is sent exactly as given, without any formatting or validation here.
        PacketCSRqAPKCertVerify packet = new PacketCSRqAPKCertVerify(InMD5);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqAPKCertVerify, packet);
    }
    #endregion

    #region StarFriendShip
    /// <summary>
    /// 별영구칭호 상대방이랑 맺기
    /// </summary>
    /// <param name="p_transactionID">인비테이션의 트랜잭션아이디</param>
    /// <param name="p_friendUserUid">프렌드유저아이디</param>
    /// <param name="p_isFriendShi">수락여부</param>
    public void SendTCP_StarFriendShip(string p_transactionID, long p_friendUserUid, bool p_isFriendShi)
    {
		if (ZpGlobals.GlobalGUIIsNull() == false)
		{
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqStarFriendShip, 2.0f, 15.0f, 0.0f, true);
		}
        // The transaction ID string, the friend's UID and the accept flag are packed in parameter
        // order.
        PacketCSRqStarFriendShip packet = new PacketCSRqStarFriendShip(p_transactionID, p_friendUserUid, p_isFriendShi);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqStarFriendShip, packet);
    }

    /// <summary>
    /// 귀향보상 - 보상우편을 꽃보낸 사람에게 돌려보냄.
    /// </summary>
    /// <param name="p_friendUserUid">꽃을 보낸 친구 유저UID</param>
    public void SendTCP_ReturnRewardPostToFlowerSender(long p_friendUserUid)
    {
        // The friend UID is the only content, and no waiting circle is shown.
        PacketCSNtSendRetrunRewardPostToFlowerSender MyMsgData = new PacketCSNtSendRetrunRewardPostToFlowerSender(p_friendUserUid);
        SendTCP(C2SPacketEnum.CMD_PacketCSNtSendRetrunRewardPostToFlowerSender, MyMsgData);
    }
    #endregion

    #region EchoPacket Request
    /// <summary>
    /// PING PING 용으로 사용되는 EchoPacket 을 요청합니다.
    /// </summary>
    public void SendTCP_EchoString(string str)
    {
        // Even the echo request starts a waiting circle when the GUI exists, so the UI blocks
        // until the echo returns or the circle ends.
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
         ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketRqEchoString, 2.0f, 15.0f, 0.0f, true);
    }

        // The string is echoed as given.
        PacketRqEchoString packet = new PacketRqEchoString(str);
        SendTCP(C2SPacketEnum.CMD_PacketRqEchoString, packet);
    }
    #endregion

    #region RAVEN - iOS
    /// <summary>
    /// 레이븐 : 레이븐 완료 후 우편 보내기
    /// </summary>
    public void SendTcp_AddReward_postToSender()
    {
        // The notification sends no body.
        SendTCP(C2SPacketEnum.CMD_PacketCSNtRavenVerify, null);
    }
    #endregion

    #region League Send TCP
    /// <summary>
    /// 리그 일일 보상 받기
    /// </summary>
    public void SendTCP_UserLeagueReward()
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqTakeDailyLeagueReward, 2.0f, 15.0f, 0.0f, true);
        }
        // Taking the daily league reward sends no body. The server decides the reward from the
        // session.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqTakeDailyLeagueReward, null);
    }

    /// <summary>
    /// 유저 리그 정보 받아오기
    /// </summary>
    public void SendTCP_UserLeagueFriendsInfo(long UID)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUserLeagueInfo, 2.0f, 15.0f, 0.0f, true);
        }
        PacketCSRqUserLeagueInfo packet = new PacketCSRqUserLeagueInfo(UID);
        // The UID chooses whose league information is returned.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqUserLeagueInfo, packet);
    }


    /// <summary>
    /// 유저 리그 Dialog 받아오기.
    /// </summary>
    public void SendTCP_UserLeagueDialogInfo()
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqMyLeagueInfo, 2.0f, 15.0f, 0.0f, true);
        }
        // The player's own league dialog data is requested with no body.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqMyLeagueInfo, null);
    }

    
    /// <summary>
    /// 리그 보유 친구 리스트 보기
    /// </summary>
    public void SendTCP_LeagueUserList(byte Mode,byte _class, byte tear)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqLeagueUserList, 2.0f, 15.0f, 0.0f, true);
        }
        // The mode, class and tier bytes are packed in parameter order.
        PacketCSRqLeagueUserList packet = new PacketCSRqLeagueUserList(Mode, _class, tear);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqLeagueUserList, packet);
    }
    #endregion

    #region AppFriendsPopup

    /// <summary>
    /// 게임친구 팝업 정보 갱신
    /// </summary>
    public void SendTCP_ShowFriendsPopup(Action _callbackEvent)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
         ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqFriendListInfo, 2.0f, 15.0f, 0.0f, true);
        }
        // The friend list is refreshed with no body, and only the circle is tied to this call.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqFriendListInfo, null);
	}

    /// <summary>
    /// 카카오에 가입되어있는 친구 목록을 받아옵니다 이때에 GMS에 이미 등록되어있는 유저들은 친구추가가 우선적으로 되며 아닌 친구는
    /// GMS로 요청보내게 됩니다
    /// </summary>
    /// <param name="_bRefresh">카카오 API를 통해 갱신 여부</param>
    public void SendTCP_GetSocialFriendsList(bool _bRefresh,Action _callbackEvent = null)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
         ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqKakaoFriendList, 2.0f, 15.0f, 0.0f, true);
        }
        // The refresh flag is the only content. It asks the server whether to fetch the friend
        // list from the platform again.
        PacketCSRqKakaoFriendList packet = new PacketCSRqKakaoFriendList(_bRefresh);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqKakaoFriendList, packet);
    }

    /// <summary>
    /// 게임에 가입되어있는 친구 목록을 받아옵니다 소셜정보는 _bRefresh일때만 가지고 오게 되며 그외에는 받지
    /// 않습니다
    /// </summary>
    /// <param name="_bRefresh">소셜 정보 포함 여부</param>
    public void SendTCP_GetGameFriendsList(bool _bRefresh)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqFriendList, 2.0f, 15.0f, 0.0f, true);
        }
        // The same refresh flag decides whether social details come back with the game friend
        // list.
        PacketCSRqFriendList packet = new PacketCSRqFriendList(_bRefresh);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqFriendList, packet);
    }

    /// <summary>
    /// 게임 요청리스트 갱신을 위해.
    /// </summary>
    public void SendTCP_GetFriendsRequestList(bool _bRefresh)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
           ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqFriendRequestList, 2.0f, 15.0f, 0.0f, true);
        }
        // The received-request list is refreshed with the caller's flag as its only content.
        PacketCSRqFriendRequestList packet = new PacketCSRqFriendRequestList(_bRefresh);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqFriendRequestList, packet);
    }

    /// <summary>
    /// 보낸 요청리스트 갱신을 위해.
    /// </summary>
    public void SendTCP_GetFriendsSendRequestWaitingList(bool _bRefresh)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
           ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqFriendResponseList, 2.0f, 15.0f, 0.0f, true);
        }
        // The sent-request list uses its own command but follows the same single-flag pattern.
        PacketCSRqFriendResponseList packet = new PacketCSRqFriendResponseList(_bRefresh);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqFriendResponseList, packet);
    }
    /// <summary>
    /// 추천 게임친구 리스트
    /// </summary>
    public void SendTCP_GetRecommendFriendsRequestList()
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
         ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqRecommendFriendList, 2.0f, 15.0f, 0.0f, true);
        }
        // Recommended friends are requested with no body.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqRecommendFriendList, null);
    }

    /// <summary>
    /// 검색 게임친구 리스트
    /// </summary>
    public void SendTCP_SearchFriend(string _strNick)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqSearchFriend, 2.0f, 15.0f, 0.0f, true);
        }
        // The nickname is sent as given. Empty or whitespace strings are not filtered out here.
        PacketCSRqSearchFriend packet = new PacketCSRqSearchFriend(_strNick);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqSearchFriend, packet);
    }

    /// <summary>
    /// 친구 요청 응답
    /// </summary>
    public void SendTCP_ResponseFriend(bool _bAccept, long _UID)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqResponseFriend, 2.0f, 15.0f, 0.0f, true);
        }
        // The constructor takes the UID first and the accept flag second, which is the reverse of
        // this method's parameter order.
        PacketCSRqResponseFriend packet = new PacketCSRqResponseFriend(_UID, _bAccept);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqResponseFriend, packet);
    }

    /// <summary>
    /// 친구 요청 취소
    /// </summary>
    public void SendTCP_CancelRequestFriend(long _UID)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqRemoveRequestFriend, 2.0f, 15.0f, 0.0f, true);
        }
        // Cancelling a request sends only the target UID.
        PacketCSRqRemoveRequestFriend packet = new PacketCSRqRemoveRequestFriend(_UID);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqRemoveRequestFriend, packet);
    }

    
    /// <summary>
    /// 게임에 접속중이며 게임 친구 옵션을 On으로 설정한 사용자에게 게임 친구를 요청합니다.
    /// 요청했다는 것을 수신하는 유저에게 알림
    /// </summary>
    public void SendTCP_RequestAddFriend(long _UID)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqAddFriend, 2.0f, 15.0f, 0.0f, true);
        }
        // The add-friend request carries only the target UID. Whether it is delivered depends on
        // the server.
        PacketCSRqAddFriend packet = new PacketCSRqAddFriend(_UID);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqAddFriend, packet);
    }

    /// <summary>
    /// 게임 친구를 삭제합니다.
    /// </summary>
    public void SendTCP_RemoveFriend(long _UID)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqRemoveFriend, 2.0f, 15.0f, 0.0f, true);
        }
        // Removing a friend sends only that friend's UID.
        PacketCSRqRemoveFriend packet = new PacketCSRqRemoveFriend(_UID);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqRemoveFriend, packet);
    }

    /// <summary>
    /// 타인으로 부터 게임 친구 신청(참가)을 받는 여부 Option
    /// true:받아들임, false:받아들이지 않음
    /// </summary>
    public void SendTCP_SetIsAcceptAddFriendOption(bool _bSet, Action _CallBack = null)
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqSetFriendRequest, 2.0f, 15.0f, 0.0f, true);
        }
        // The bool is the only content of the option packet.
        PacketCSRqSetFriendRequest _data = new PacketCSRqSetFriendRequest(_bSet);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqSetFriendRequest, _data);
    }

    /// <summary>
    /// 타인에게게임 친구 신청(참가)을 요청 하였을때에 동의 유무를 확인하고
    /// 클라이언트에 등록 할 새로운 게임 친구 정보를 받아옴 
    /// </summary>
    public void SendTCP_NewFriendRequestCheck()
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqNewRequestCheck, 2.0f, 15.0f, 0.0f, true);
        }
        // The new-request check has no body.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqNewRequestCheck, null);
    }
    #endregion

  #region TextChatting
    public void SendTCP_Room_RequestTextChatting(byte InSlot, string text)
    {
        // The slot number and chat text are packed as given, and no waiting circle is shown, so
        // chat never blocks the UI.
        PacketCSRqRoomChatMessage packet = new PacketCSRqRoomChatMessage(InSlot, text);
        SendTCP(C2SPacketEnum.CMD_PacketCSRqRoomChatMessage, packet);
    }
    #endregion

    #region CareerMode
    public void SendTCP_CareerModeWorldMapStart()
    {
        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            // The circle is started before the request so the UI waits for the episode map.
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerEpisodeMap, 2.0f, 15.0f, 0.0f, true);
        }

        // The episode map is requested with no body.
        SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerEpisodeMap, null);
    }
    #endregion
}
