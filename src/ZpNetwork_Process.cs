/*
 * Turns each decoded server reply into client state and screen events. ProcessPacketTCP records
 * the code and offers it to the feature areas in a fixed order, and the first area that claims it
 * ends the walk. Each area writes the reply's data into the shared player manager or inventory
 * from ZpGlobals before it broadcasts, so listeners read the updated values. Most request replies
 * first end the waiting circle their request opened and then check retCode; the helpers at the end
 * of the class pair those two steps. The inventory pages are the only state kept between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRo;

/// <summary>
/// The reply dispatcher: ReceiveTCP hands each decoded reply to ProcessPacketTCP, which offers it
/// to each area in turn; the in-race replies go on to ProcessGamePacketTCP. An area stores what a
/// reply carries where the screens read it, stops the waiting circle its request started, and
/// raises the event its screen waits for. A failed retCode shows the server's error and takes the
/// failure branch of that screen. Each area method returns false for a code it does not handle.
/// </summary>
public partial class ZpNetwork : MonoBehaviour
{
	// The inventory comes in pages of general items; the last page (IsEnd) loads them all at once.
	private List<KMUserItem> m_ReceivedUserItems = new List<KMUserItem>();

	/// <summary>
	/// Entry point for every reply. The order of the calls below decides ownership: if two areas
	/// both handled the same code, only the earlier one would ever see it. Garage, store, room and
	/// career come after the shared areas, and a code that no area claims ends in
	/// ProcessGamePacketTCP.
	/// </summary>
	private void ProcessPacketTCP(int InPacketCode, object InPacketBody)
	{
		C2SPacketEnum code = (C2SPacketEnum)InPacketCode;
		// Recorded before dispatch, so it holds the current code even while a handler is running.
		m_RecentPacketReceive = code;

		if (ProcessLoginPacket(code, InPacketBody)) return;
		if (ProcessLobbyPacket(code, InPacketBody)) return;
		if (ProcessSocialPacket(code, InPacketBody)) return;
		if (ProcessPostPacket(code, InPacketBody)) return;
		if (ProcessRankingPacket(code, InPacketBody)) return;
		if (ProcessMissionPacket(code, InPacketBody)) return;
		if (ProcessGaragePacket(code, InPacketBody)) return;
		if (ProcessStorePacket(code, InPacketBody)) return;
		if (ProcessRoomPacket(code, InPacketBody)) return;
		if (ProcessCareerPacket(code, InPacketBody)) return;

		// Reached only when every area above returned false, so no handler above may claim an
		// in-race code.
		ProcessGamePacketTCP(code, InPacketBody);
	}

	#region Login
	private bool ProcessLoginPacket(C2SPacketEnum InCode, object InBody)
	{
		// Fetched once so that every case writes into the same player instance.
		ZpPlayerManager player = ZpGlobals.PlayerM;
		switch (InCode)
		{
		case C2SPacketEnum.CMD_PacketCSRsPing:
			// The waiting room shows its round trip; the race's ping test only needs the answer.
			ZpEventListener.Broadcast("OnNETClientPing_WaitingRoom", (InBody as PacketCSRsPing).time);
			ZpEventListener.Broadcast("OnNETClientPingTest");
			break;

		case C2SPacketEnum.CMD_PacketSCNtCommonError:
			// The error stands for the reply of the last request, so its waiting circle ends too.
			StopReplyWaiting(m_RecentPacketSend);
			CheckAndHandleErrorMessage((InBody as PacketSCNtCommonError).errorCode);
			break;

		case C2SPacketEnum.CMD_PacketCSCnGmCommand:
			Process_CNGMCommand(InBody as PacketCSCnGmCommand);
			break;

		case C2SPacketEnum.CMD_PacketCSNtOverlappedLogin:
			// The account signed in elsewhere: this client is told to close.
			ShutdownAppFromServer(ZpGlobalText.Instance.GetString("GmCmdUserOverlap"));
			break;

		case C2SPacketEnum.CMD_PacketCSRsGMCommand:
			{
				// The console tells a success by SUCCESS, the reply by ERROR_NORMAL.
				PacketCSRsGMCommand packet = InBody as PacketCSRsGMCommand;
				bool isSuccess = CheckReply(C2SPacketEnum.CMD_PacketCSRqGMCommand, packet.retCode);
				// A failed retCode is passed on unchanged, so the console can show the actual
				// error number and not a plain failure flag.
				ZpEventListener.Broadcast("CheatSucces", isSuccess ? (short)ClientErrorMessage.SUCCESS : packet.retCode);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtAnnouncement:
			ZpEventListener.Broadcast("AddWholeNoticeMessage", InBody as PacketCSNtAnnouncement);
			break;

		case C2SPacketEnum.CMD_PacketCSRsClientVersionCheck:
			// The raw versionType is cast to VersionType, so listeners switch on the enum and not
			// on a number.
			ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_VERSION_RESULT.ToString(), (VersionType)(InBody as PacketCSRsClientVersionCheck).versionType);
			break;

		case C2SPacketEnum.CMD_PacketCSRsAPKCertToken:
			ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_CERTIFICATION_TOKEN_RESULT.ToString(), (InBody as PacketCSRsAPKCertToken).token);
			break;

		case C2SPacketEnum.CMD_PacketCSRsAPKCertVerify:
			{
				bool isVerify = (InBody as PacketCSRsAPKCertVerify).IsVerify;
				// Stored before the broadcast, so a listener that reads player.IsCertification
				// already sees the new flag.
				player.IsCertification = isVerify;
				ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_CERTIFICATION_RESULT.ToString(), isVerify);
			}
			break;

		// The platform login replies carry the ticket; the game server it opens is asked for next.
		case C2SPacketEnum.CMD_PacketCSRsLoginZipi:
			// All five platform replies lead into the same path. Only the packet type differs, and
			// each passes its retCode and authTicket as they arrive.
			ReceivePlatformLogin((InBody as PacketCSRsLoginZipi).retCode, (InBody as PacketCSRsLoginZipi).authTicket);
			break;
		case C2SPacketEnum.CMD_PacketCSRsLoginKakao:
			ReceivePlatformLogin((InBody as PacketCSRsLoginKakao).retCode, (InBody as PacketCSRsLoginKakao).authTicket);
			break;
		case C2SPacketEnum.CMD_PacketCSRsLoginPW:
			ReceivePlatformLogin((InBody as PacketCSRsLoginPW).retCode, (InBody as PacketCSRsLoginPW).authTicket);
			break;
		case C2SPacketEnum.CMD_PacketCSRsLoginRalletix:
			ReceivePlatformLogin((InBody as PacketCSRsLoginRalletix).retCode, (InBody as PacketCSRsLoginRalletix).authTicket);
			break;
		case C2SPacketEnum.CMD_PacketCSRsLoginKakaoGuest:
			ReceivePlatformLogin((InBody as PacketCSRsLoginKakaoGuest).retCode, (InBody as PacketCSRsLoginKakaoGuest).authTicket);
			break;

		case C2SPacketEnum.CMD_PacketS2CResPossibleLoginGameServerInfo:
			{
				PacketS2CResPossibleLoginGameServerInfo packet = InBody as PacketS2CResPossibleLoginGameServerInfo;
				// On failure the error has already been shown, and neither the channel nor the
				// connection changes.
				if (!CheckAndHandleErrorMessage(packet.retCode))
					break;
				// The channel UID is stored before the connect call, so it is already set by the
				// time the game server login starts.
				player.LoginChannelUID = packet.uidChannel;
				ConnecToGameServer(packet.strServerIP, packet.nServerPort);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsGameServerInfo:
			{
				PacketCSRsGameServerInfo packet = InBody as PacketCSRsGameServerInfo;
				// Connects only when retCode succeeds. A failed reply shows its error and does
				// nothing else.
				if (CheckAndHandleErrorMessage(packet.retCode))
					ConnecToGameServer(packet.gameServerIp, packet.gameServerPort);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsLoginGameServerInfo:
			// No retCode is read in this case. The address and port go straight to the connect
			// call.
			ConnecToGameServer((InBody as PacketCSRsLoginGameServerInfo).gameServerIp, (InBody as PacketCSRsLoginGameServerInfo).gameServerPort);
			break;

		case C2SPacketEnum.CMD_PacketCSRsLoginGameServer:
			{
				PacketCSRsLoginGameServer packet = InBody as PacketCSRsLoginGameServer;
				// The result is broadcast on both paths, so the login screen takes its failure
				// branch when isSuccess is false.
				bool isSuccess = CheckAndHandleErrorMessage(packet.retCode);
				if (isSuccess)
				{
					// The user UID and the new-post flag come from the login reply, before the
					// state moves to LOBBY.
					player.SocialUser.m_UserInfo.m_UserUID = packet.userUid;
					player.NewPostNoti = packet.giftFlag;
					SetNetState(NET_STATE.LOBBY);
					// The game server keeps the link while the client pings it.
					StopCoroutine("CoroutineCheckSocketError");
					StartCoroutine("CoroutineCheckSocketError");
				}
				ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_GAMESERVER_RESULT.ToString(), isSuccess);
			}
			break;

		case C2SPacketEnum.CMD_PacketSCNtMoveGameServer:
			{
				// The room to join is on another game server. The invite being answered, if any,
				// learns where to go; the GUI leaves this server and logs in there.
				PacketSCNtMoveGameServer packet = InBody as PacketSCNtMoveGameServer;
				ZpInviteGameInfo moveInfo = ZpInviteGameInfo.GetInviteInfo();
				// When no invite info exists, a new object is made so the move data still reaches
				// the listener. In both cases the four server fields are overwritten.
				if (!moveInfo)
					moveInfo = new ZpInviteGameInfo();
				moveInfo.m_ServerIP = packet.serverIP;
				moveInfo.m_ServerPort = packet.serverPort;
				moveInfo.m_ChannelUID = packet.uidChannel;
				moveInfo.m_MoveingTicket = packet.moveingTicket;
				ZpEventListener.Broadcast("NET_MOVE_ROOM_INFO", moveInfo);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsMoveOutBeforeGameServer:
			// The bool from the error check is the event argument, so listeners get false on a
			// failed leave or move and can stay put.
			ZpEventListener.Broadcast(NETEVENT.NET_ROOM_INVITE_LEAVE_SERVER_RESULT.ToString(), CheckAndHandleErrorMessage((InBody as PacketCSRsMoveOutBeforeGameServer).retCode));
			break;
		case C2SPacketEnum.CMD_PacketCSRsMoveInGameserver:
			ZpEventListener.Broadcast(NETEVENT.NET_ROOM_INVITE_MOVE_SERVER_RESULT.ToString(), CheckAndHandleErrorMessage((InBody as PacketCSRsMoveInGameserver).retCode));
			break;

		case C2SPacketEnum.CMD_PacketCSRsEnterGameServer:
			// Only success raises the event. A failed enter shows its error and no event follows.
			if (CheckAndHandleErrorMessage((InBody as PacketCSRsEnterGameServer).retCode))
				ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_ENTER_GAMESERVER_RESULT.ToString());
			break;

		case C2SPacketEnum.CMD_PacketCSRsUserInfo:
			{
				PacketCSRsUserInfo packet = InBody as PacketCSRsUserInfo;
				if (!CheckAndHandleErrorMessage(packet.retCode))
					break;
				// Fills player and inventory fields before the tutorial state and the broadcast,
				// so the login screen reads complete user data.
				SetUserInfo(packet.userInfo);
				player.SetTutorialStateFromPacketData(packet.TutorialInfo);
				// League class and tier are updated only when both modes are present. Otherwise
				// the values from the previous reply stay.
				if (packet.ItemMode != null && packet.SpeedMode != null)
				{
					player.LeagueInfos.LItemClass = packet.ItemMode.CurrentClass;
					player.LeagueInfos.LItemTier = packet.ItemMode.CurrentTier;
					player.LeagueInfos.LSpeedClass = packet.SpeedMode.CurrentClass;
					player.LeagueInfos.LSpeedTier = packet.SpeedMode.CurrentTier;
				}
				ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_USER_INFO_RESULT.ToString());
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUserSocialInfo:
			{
				PacketCSRsUserSocialInfo packet = InBody as PacketCSRsUserSocialInfo;
				if (!CheckAndHandleErrorMessage(packet.retCode))
					break;
				player.SocialUser.setSocialUserWithPacket(packet.socialInfo);
				// The true argument marks the full social info. The app friend batch below raises
				// the same event with false, and that flag is how listeners tell the two apart.
				ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_USER_SOCIAL_INFO_RESULT.ToString(), true);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsKakaoAppFriendInfo:
			// One batch of app friends is known; the login scene sends the next one.
			CheckAndHandleErrorMessage((InBody as PacketCSRsKakaoAppFriendInfo).retCode);
			ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_USER_SOCIAL_INFO_RESULT.ToString(), false);
			break;

		case C2SPacketEnum.CMD_PacketCSRsDummyKakaoAppFriendInfo:
			{
				// A null array leaves the known app friends as they are.
				KMAppFriendInfo[] appFriends = (InBody as PacketCSRsDummyKakaoAppFriendInfo).appFriendInfo;
				if (appFriends == null)
					break;
				foreach (KMAppFriendInfo appFriend in appFriends)
					player.KMAppFriends[appFriend.platformID] = appFriend;
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsSchoolCompetitionInfo:
			// No retCode is read. The info is stored as it comes, and the event follows.
			player.SchoolCompetitionInfo = (InBody as PacketCSRsSchoolCompetitionInfo).schoolCompetitionInfo;
			ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_SCHOOL_COMPETITION_INFO_RESULT.ToString());
			break;

		case C2SPacketEnum.CMD_PacketCSRsRequestInfo:
			{
				PacketCSRsRequestInfo packet = InBody as PacketCSRsRequestInfo;
				if (!CheckAndHandleErrorMessage(packet.retCode))
					break;
				// The server's to-do list for the lobby: weekly rank, school transfer, return event.
				player.RequestInfoList = new List<short>(packet.requestInfo ?? new short[0]);
				ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_REQUEST_INFO_RESULT.ToString());
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsRegistNickName:
			{
				PacketCSRsRegistNickName packet = InBody as PacketCSRsRegistNickName;
				// The circle stops before the check, so it ends whether the nickname was accepted
				// or refused.
				StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqRegistNickName);
				// The nickname errors tell the input box themselves.
				if (CheckAndHandleErrorMessage(packet.retCode))
					ZpEventListener.Broadcast("SetNickName", new ZpParameter(packet.NickName, true));
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsUpdateNickName:
			{
				PacketCSRsUpdateNickName packet = InBody as PacketCSRsUpdateNickName;
				StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqUpdateNickName);
				if (!CheckAndHandleErrorMessage(packet.retCode))
					break;
				// The remaining gold becomes CashStar, the same mapping SetUserInfo uses. The task
				// bars are then refreshed before the new name is announced.
				player.CashStar = packet.remainGold;
				RefreshGoodsUI();
				ZpEventListener.Broadcast("SetNickName", new ZpParameter(packet.NickName, true));
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsRestoreAccount:
			// The circle stops before the check, so a failed restore does not leave the circle
			// spinning.
			StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqRestoreAccount);
			if (CheckAndHandleErrorMessage((InBody as PacketCSRsRestoreAccount).retCode))
				ZpEventListener.Broadcast(NETEVENT.NET_ACCOUNT_RESTORE_RESULT.ToString());
			break;

		case C2SPacketEnum.CMD_PacketCSRsWithdrawalAccount:
			// The option window stops the waiting circle itself.
			ZpEventListener.Broadcast(NETEVENT.NET_ACCOUNT_WITHDRAWAL.ToString(), CheckAndHandleErrorMessage((InBody as PacketCSRsWithdrawalAccount).retCode));
			break;

		case C2SPacketEnum.CMD_PacketCSNtSeason1User:
			ZpEventListener.Broadcast("Season1UserPopup");
			break;
		case C2SPacketEnum.CMD_PacketCSRsMoveToSeason2:
			StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqMoveToSeason2);
			// Only the circle and a possible error are handled. Success raises no event here.
			CheckAndHandleErrorMessage((InBody as PacketCSRsMoveToSeason2).retCode);
			break;

		default:
			// Returning false passes the code on to the next area in ProcessPacketTCP.
			return false;
		}
		return true;
	}

	/// <summary>
	/// A platform login answered: with its ticket the client asks which game server to log in to.
	/// </summary>
	private void ReceivePlatformLogin(int InRetCode, long InAuthTicket)
	{
		// On a failed login the ticket is neither stored nor used, and the error has already been
		// shown.
		if (!CheckAndHandleErrorMessage(InRetCode))
			return;

		// The ticket is stored before the server info request goes out, so it is already set when
		// that reply comes back.
		ZpGlobals.PlayerM.SetAuthTicket(InAuthTicket);
		SendTCP_LoginPossibleLoginGameServerInfo(InAuthTicket);
	}

	/// <summary>
	/// The account record: levels, goods, energy and counters go to the player, the chosen
	/// character to the inventory. silver is the game money, gold the cash.
	/// </summary>
	private void SetUserInfo(KMUserInfo InInfo)
	{
		ZpPlayerManager player = ZpGlobals.PlayerM;
		ZpInventory inventory = ZpGlobals.s_ScriptInventoryM;

		// Both the original and the current avatar take the selected character, so the inventory
		// starts with no pending change of character.
		inventory.setSelectOriginalAvatarType = (BMAvatarClass)InInfo.selectedCharacter;
		inventory.setCurrentAvatarType = (BMAvatarClass)InInfo.selectedCharacter;

		player.Level = InInfo.level;
		player.Exp = InInfo.exp;
		player.GameMoneyGold = InInfo.silver;
		player.CashStar = InInfo.gold;
		player.PremiumPoint = InInfo.PremiumPoint;
		player.MagicPoint = InInfo.magicPoint;
		player.Energy = InInfo.energy;
		// energyTick is the time left until the next energy charge.
		player.FlowerChargeTime = ZpRealTime.NowRealTime().AddTicks(InInfo.energyTick);
		player.rioLevel = InInfo.rioLevel;
		player.vanillaLevel = InInfo.vanillaLevel;
		player.totoLevel = InInfo.totoLevel;
		player.PlayCount = InInfo.playCount;
		// totalScore is cast to int before it is stored in Score.
		player.Score = (int)InInfo.totalScore;
		player.IsFirstBuy = InInfo.IsFirstBuy;
		player.IsFirstLogin = InInfo.IsFirstLogin;
		player.TotalInviteCount = InInfo.totalInviteCount;
		player.OneDayTotalInviteCount = InInfo.TodayInviteCount;
		player.CashFixed = InInfo.FixedChargeData;
	}
	#endregion

	#region Lobby / player
	private bool ProcessLobbyPacket(C2SPacketEnum InCode, object InBody)
	{
		ZpPlayerManager player = ZpGlobals.PlayerM;
		// Fetched once for the cases that load or change items.
		ZpInventory inventory = ZpGlobals.s_ScriptInventoryM;
		switch (InCode)
		{
		case C2SPacketEnum.CMD_PacketCSNtUserGeneralItem:
			{
				PacketCSNtUserGeneralItem packet = InBody as PacketCSNtUserGeneralItem;
				// A page with null items adds nothing but is still counted. If it carries IsEnd,
				// the load completes with the items gathered so far.
				if (packet.items != null)
					m_ReceivedUserItems.AddRange(packet.items);
				if (!packet.IsEnd)
					break;
				// Example: a page of 3 items without IsEnd, then a page of 2 with IsEnd.
				// RES_UserInventory receives all 5 at once, and the list is cleared so the next
				// load starts empty.
				inventory.RES_UserInventory(m_ReceivedUserItems.ToArray());
				m_ReceivedUserItems.Clear();
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtUserProductItem:
			{
				KMProductItem[] productItems = (InBody as PacketCSNtUserProductItem).productItems;
				// A null array leaves the product items as they are.
				if (productItems != null)
					inventory.ChangeProductItem(productItems);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtUserCouponItem:
			player.SetCoupon((InBody as PacketCSNtUserCouponItem).couponItems);
			break;

		case C2SPacketEnum.CMD_PacketCSRsUserInventory:
			if (CheckAndHandleErrorMessage((InBody as PacketCSRsUserInventory).retCode))
				ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_USER_INVENTORY_RESULT.ToString(), player.IsFirstLogin);
			break;

		case C2SPacketEnum.CMD_PacketCSSnUserFlower:
			{
				PacketCSSnUserFlower packet = InBody as PacketCSSnUserFlower;
				// Same pattern as SetUserInfo: the count is replaced, and the remaining ticks are
				// turned into an absolute charge time before the task bars refresh.
				player.Energy = packet.flower;
				player.FlowerChargeTime = ZpRealTime.NowRealTime().AddTicks(packet.remainTick);
				RefreshGoodsUI();
			}
			break;
		case C2SPacketEnum.CMD_PacketCSSnUserGold:
			player.GameMoneyGold = (InBody as PacketCSSnUserGold).gold;
			RefreshGoodsUI();
			break;
		case C2SPacketEnum.CMD_PacketCSSnUserStar:
			player.CashStar = (InBody as PacketCSSnUserStar).star;
			RefreshGoodsUI();
			break;
		case C2SPacketEnum.CMD_PacketCSSnUserMagicPoint:
			player.MagicPoint = (InBody as PacketCSSnUserMagicPoint).magicPoint;
			// Magic point has its own refresh event and does not use the task bar refresh.
			ZpEventListener.Broadcast(KMEventIDTable.OnRefreshMagicPoint.ToString());
			break;
		case C2SPacketEnum.CMD_PacketCSNtUserPremiumPoint:
			player.PremiumPoint = (InBody as PacketCSNtUserPremiumPoint).PremiumPoint;
			RefreshGoodsUI();
			break;

		case C2SPacketEnum.CMD_PacketCSNtUpdateUserExpInfo:
			{
				PacketCSNtUpdateUserExpInfo packet = InBody as PacketCSNtUpdateUserExpInfo;
				// Exp and level are stored without any event. Screens see them the next time they
				// read the player.
				player.Exp = packet.Exp;
				player.Level = packet.Level;
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsCompleteTutorial:
			{
				PacketCSRsCompleteTutorial packet = InBody as PacketCSRsCompleteTutorial;
				// The tutorial state changes only on success. The broadcast carries the completed
				// flag in both cases, so a running tutorial can close on failure too.
				bool completed = CheckReply(C2SPacketEnum.CMD_PacketCSRqCompleteTutorial, packet.retCode);
				if (completed)
					player.SetTutorialState((KMTutorialType)packet.TutorialType, false);
				// The running tutorial closes on the result (ZpTutorial_INORDER_PROGRESS).
				ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_COMPLETE_RESULT.ToString(), (eTutorialInorderProgressType)packet.TutorialType, completed);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsChangeOption:
			{
				PacketCSRsChangeOption packet = InBody as PacketCSRsChangeOption;
				if (CheckAndHandleErrorMessage(packet.retCode))
					ZpEventListener.Broadcast("NET_OPTION_CHANGE_FLAG", packet.optionID, packet.enable);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsSetProfileImageOption:
			// These two replies only end their circle and show a possible error. Nothing is stored
			// and no event follows.
			CheckReply(C2SPacketEnum.CMD_PacketCSRqSetProfileImageOption, (InBody as PacketCSRsSetProfileImageOption).retCode);
			break;
		case C2SPacketEnum.CMD_PacketCSRsProfileImgChange:
			CheckReply(C2SPacketEnum.CMD_PacketCSRqProfileImgChange, (InBody as PacketCSRsProfileImgChange).retCode);
			break;
		case C2SPacketEnum.CMD_PacketCSRsNoticeChange:
			// The check result is the event argument, so the profile editor learns of failure as
			// false.
			ZpEventListener.Broadcast(NETEVENT.NET_PROFILE_EDIT_MESSAGE_RESULT.ToString(), CheckReply(C2SPacketEnum.CMD_PacketCSRqNoticeChange, (InBody as PacketCSRsNoticeChange).retCode));
			break;

		case C2SPacketEnum.CMD_PacketCSRsMyPlayerInfo:
			{
				PacketCSRsMyPlayerInfo packet = InBody as PacketCSRsMyPlayerInfo;
				if (CheckAndHandleErrorMessage(packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_WEEKLY_MY_INFO.ToString(), packet.info);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsDailyEvent:
			{
				// The lobby shows the attendance reward from what is kept here for this user.
				PacketCSRsDailyEvent packet = InBody as PacketCSRsDailyEvent;
				// A failed reply leaves the stored reward IDs and the saved day count unchanged.
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqDailyEvent, packet.retCode))
					break;
				player.DailyRewardIDs = packet.RewardIDArray;
				// Each value is preceded by SetUserUIDWithKey on its own key. Keep every pair of
				// calls together and in this order.
				ZpPlayerPrefs.SetUserUIDWithKey(PropertyString._DAILY_REWARD_SHOW_POPUP_DAYCOUNT);
				PlayerPrefs.SetInt(PropertyString._DAILY_REWARD_SHOW_POPUP_DAYCOUNT, packet.day);
				ZpPlayerPrefs.SetUserUIDWithKey(PropertyString._DAILY_REWARD_SHOW_POPUP_REWARDTYPE);
				PlayerPrefs.SetInt(PropertyString._DAILY_REWARD_SHOW_POPUP_REWARDTYPE, packet.UserType);
				// Saving here writes both values to storage at once, so the lobby finds the same
				// pair even after a restart.
				PlayerPrefs.Save();
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtMoveRewardInfo:
			{
				// The rewards of an account brought over from the first season, one popup each.
				PacketCSNtMoveRewardInfo packet = InBody as PacketCSNtMoveRewardInfo;
				// Both fields are set before the two popups are raised, because the popups read
				// them from the player.
				player.trasfer_reward = packet.RewardIDArray;
				player.trasfer_reward_star = packet.StarAmount;
				ZpEventListener.Broadcast(ZpPopUpDialogManager.POPUP_TYPE.TRANSFER_REWARD_1.ToString());
				ZpEventListener.Broadcast(ZpPopUpDialogManager.POPUP_TYPE.TRANSFER_REWARD_2.ToString());
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtSmartPopupInfo:
			// The offer of the smart pop-up, which the lobby opens by the patch's switches.
			player.SmartPopIndex = (eSmartPopUpInfo)(InBody as PacketCSNtSmartPopupInfo).SmartPopupIndex;
			break;

		case C2SPacketEnum.CMD_PacketCSRsItemBookList:
			{
				PacketCSRsItemBookList packet = InBody as PacketCSRsItemBookList;
				// On failure or a null array the previous book list stays whole, because the Clear
				// below runs only after this check.
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqItemBookList, packet.retCode) || packet.ItemBookArray == null)
					break;
				player.IllustrateBookList.Clear();
				foreach (KMItemBook book in packet.ItemBookArray)
				{
					player.IllustrateBookList[book.ItemID] = book;
					// The new flag is only ever set to true here. A list with no new books leaves
					// an earlier true flag in place.
					if (book.IsNew)
						player.isIllustratedBookNew = true;
				}
				ZpEventListener.Broadcast("ActiveIllustratedBookNew");
			}
			break;
		case C2SPacketEnum.CMD_PacketCSNtNewItemBook:
			player.isIllustratedBookNew = true;
			ZpEventListener.Broadcast("ActiveIllustratedBookNew");
			break;

		default:
			return false;
		}
		return true;
	}
	#endregion

	#region Social
	private bool ProcessSocialPacket(C2SPacketEnum InCode, object InBody)
	{
		// Fetched once for the cases that update friend lists or counts.
		ZpPlayerManager player = ZpGlobals.PlayerM;
		switch (InCode)
		{
		case C2SPacketEnum.CMD_PacketCSRsFriendListInfo:
			{
				PacketCSRsFriendListInfo packet = InBody as PacketCSRsFriendListInfo;
				// The circle stops, and the list is used without reading a retCode.
				StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqFriendListInfo);
				player.SocialFriendsListUpdate(packet.KakaoFriendList);
				// The counts are cast to int for the listener, and the new-request flag follows
				// them.
				ZpEventListener.Broadcast(NETEVENT.NET_RECEIVE_SHOW_FRIENDS_POPUP.ToString(), (int)packet.FriendCount, (int)packet.RequestCount, packet.IsNewRequest);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsKakaoFriendList:
			{
				// Each page joins the social friends; the screens append it.
				PacketCSRsKakaoFriendList packet = InBody as PacketCSRsKakaoFriendList;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqKakaoFriendList, packet.retCode))
					break;
				// A null page becomes an empty array, so the update still runs and the event fires
				// with nothing added.
				player.SocialFriendsListUpdate(packet.socialInfoList ?? new KMSocialProfile[0]);
				ZpEventListener.Broadcast(NETEVENT.NET_RECEIVE_SOCIALFRIENDSLIST.ToString());
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsFriendList:
			{
				PacketCSRsFriendList packet = InBody as PacketCSRsFriendList;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqFriendList, packet.retCode))
					break;
				player.GameFriendsListUpdate(packet.socialInfoList ?? new KMSocialProfile[0]);
				// Set only after the game friends list has arrived. This marks the end of the
				// friend list load.
				player.IsSocialFriendsListUpdateEnd = true;
				ZpEventListener.Broadcast(NETEVENT.NET_RECEIVE_GAMEFRIENDSLIST.ToString());
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsFriendRequestList:
			{
				PacketCSRsFriendRequestList packet = InBody as PacketCSRsFriendRequestList;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqFriendRequestList, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_RECEIVE_FRIENDS_REQUESTLIST.ToString(), new ZpParameter(new object[] { packet.socialInfoList ?? new KMSocialProfile[0] }));
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsFriendResponseList:
			{
				PacketCSRsFriendResponseList packet = InBody as PacketCSRsFriendResponseList;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqFriendResponseList, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_RECEIVE_FRIENDS_SENDREQUEST_WAITINGLIST.ToString(), new ZpParameter(new object[] { packet.socialInfoList ?? new KMSocialProfile[0] }));
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsRecommendFriendList:
			{
				PacketCSRsRecommendFriendList packet = InBody as PacketCSRsRecommendFriendList;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqRecommendFriendList, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_RECEIVE_RECOMMEND_FRIEND_REQUESTLIST.ToString(), new ZpParameter(new object[] { packet.RecommendFriendArray ?? new KMRecommendPlayerInfo[0] }));
			}
			break;

		// A profile or a search result: the lobby opens the profile or fills the search list.
		case C2SPacketEnum.CMD_PacketCSRsGetUserInfo:
			{
				PacketCSRsGetUserInfo packet = InBody as PacketCSRsGetUserInfo;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqGetUserInfo, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_REQUEST_USERINFO.ToString(), new ZpPlayerManager.ZpSocialUser(packet.socialInfo));
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsSearchFriend:
			{
				PacketCSRsSearchFriend packet = InBody as PacketCSRsSearchFriend;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqSearchFriend, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_REQUEST_USERINFO.ToString(), new ZpPlayerManager.ZpSocialUser(packet.socialInfo));
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsAddFriend:
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqAddFriend, (InBody as PacketCSRsAddFriend).retCode))
				ZpEventListener.Broadcast(NETEVENT.NET_ADD_FRIEND.ToString());
			break;
		case C2SPacketEnum.CMD_PacketCSRsResponseFriend:
			{
				PacketCSRsResponseFriend packet = InBody as PacketCSRsResponseFriend;
				bool isSuccess = CheckReply(C2SPacketEnum.CMD_PacketCSRqResponseFriend, packet.retCode);
				// FriendCount goes out even when isSuccess is false, next to the flag.
				ZpEventListener.Broadcast(NETEVENT.NET_RESPONSE_FRIEND.ToString(), packet.FriendCount, isSuccess);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsRemoveRequestFriend:
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqRemoveRequestFriend, (InBody as PacketCSRsRemoveRequestFriend).retCode))
				ZpEventListener.Broadcast(NETEVENT.NET_CANCEL_REQUEST_FRIEND.ToString());
			break;
		case C2SPacketEnum.CMD_PacketCSRsRemoveFriend:
			ZpEventListener.Broadcast(NETEVENT.NET_DELETE_FRIEND.ToString(), CheckReply(C2SPacketEnum.CMD_PacketCSRqRemoveFriend, (InBody as PacketCSRsRemoveFriend).retCode));
			break;
		case C2SPacketEnum.CMD_PacketCSRsSetFriendRequest:
			ZpEventListener.Broadcast(NETEVENT.NET_SET_IS_ACCEPT_FRIEND_REQUEST.ToString(), CheckReply(C2SPacketEnum.CMD_PacketCSRqSetFriendRequest, (InBody as PacketCSRsSetFriendRequest).retCode));
			break;
		case C2SPacketEnum.CMD_PacketCSRsNewRequestCheck:
			{
				PacketCSRsNewRequestCheck packet = InBody as PacketCSRsNewRequestCheck;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqNewRequestCheck, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_NEWREQUEST_FRIEND_NOTICE.ToString(), packet.IsNewReqeust, 0);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsSendRefreshFatigueGoods:
			{
				// One result per friend the energy went to, as far as all three arrays reach; the next
				// send time is kept on the friend.
				PacketCSRsSendRefreshFatigueGoods packet = InBody as PacketCSRsSendRefreshFatigueGoods;
				StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqSendRefreshFatigueGoods);
				// No UIDs means no results. Only the circle stops, and no result events fire.
				if (packet.UserUIDArray == null)
					break;
				int failCount = 0;
				long failUserUid = 0;
				// Walks only as far as the shortest of the three arrays. Example: 5 UIDs, 5 times
				// and 4 retCodes give 4 results, and the fifth UID gets no event.
				int results = Math.Min(packet.UserUIDArray.Length, Math.Min(packet.SendToNextTimeArray.Length, packet.retCodeArray.Length));
				for (int i = 0; i < results; i++)
				{
					long userUid = packet.UserUIDArray[i];
					long nextTime = packet.SendToNextTimeArray[i];
					// Success here means ERROR_NORMAL, taken per friend and not from a single
					// retCode. One failed friend does not block the others.
					bool isSuccess = packet.retCodeArray[i] == (short)ClientErrorMessage.ERROR_NORMAL;
					if (isSuccess)
					{
						player.UpdateGameFriendSendEnableEnergyTime(userUid, nextTime);
						player.UpdateSocialFriendSendEnableEnergyTime(userUid, nextTime);
					}
					else
					{
						failCount++;
						// Holds the last failed UID only. With failCount 2 the listener sees the
						// later of the two.
						failUserUid = userUid;
					}
					ZpEventListener.Broadcast(NETEVENT.NET_SEND_ENERGY_RESULT.ToString(), userUid, nextTime, isSuccess);
				}
				// Sent after the loop even with failCount 0, and then the UID is 0.
				ZpEventListener.Broadcast(NETEVENT.NET_SEND_ENERGY_RESULT_FAILED.ToString(), failUserUid, failCount);
				ZpEventListener.Broadcast("SendAllFriendEnergy", packet);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsKakaoInviteFriend:
			{
				PacketCSRsKakaoInviteFriend packet = InBody as PacketCSRsKakaoInviteFriend;
				if (!CheckAndHandleErrorMessage(packet.retCode))
					break;
				// The invite counts change only on success. The listener gets today's count as an
				// int.
				player.OneDayTotalInviteCount = packet.toDayInviteCount;
				player.TotalInviteCount = packet.totalInviteCount;
				ZpEventListener.Broadcast(NETEVENT.NET_FRIEND_APP_INVITE_RESULT.ToString(), (int)packet.toDayInviteCount);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsInviteFacebookFriend:
			{
				PacketCSRsInviteFacebookFriend packet = InBody as PacketCSRsInviteFacebookFriend;
				if (CheckAndHandleErrorMessage(packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_FRIEND_APP_INVITE_RESULT.ToString(), (int)packet.InviteFriendCount);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsKakaoMsgVerifyAppMsg:
			{
				PacketCSRsKakaoMsgVerifyAppMsg packet = InBody as PacketCSRsKakaoMsgVerifyAppMsg;
				// Raised whatever the retCode is, with it cast to ClientErrorMessage, so the
				// listener decides the failure branch itself.
				ZpEventListener.Broadcast("NET_KAKAO_APPMSG_VERIFY_FLOWER", (ClientErrorMessage)packet.retCode, packet.friendUID, packet.transactionID, packet.foreginID);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsKakaoMsgConfirmAppMsg:
			{
				PacketCSRsKakaoMsgConfirmAppMsg packet = InBody as PacketCSRsKakaoMsgConfirmAppMsg;
				if (CheckAndHandleErrorMessage(packet.retCode))
					ZpEventListener.Broadcast("OnSendFlowerComplate");
			}
			break;

		default:
			return false;
		}
		return true;
	}
	#endregion

	#region Post box
	private bool ProcessPostPacket(C2SPacketEnum InCode, object InBody)
	{
		ZpPlayerManager player = ZpGlobals.PlayerM;
		ZpInventory inventory = ZpGlobals.s_ScriptInventoryM;
		switch (InCode)
		{
		case C2SPacketEnum.CMD_PacketCSRsLoadPostBox:
			{
				PacketCSRsLoadPostBox packet = InBody as PacketCSRsLoadPostBox;
				// A null post list becomes an empty array, so the post box can still draw an empty
				// list.
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqLoadPostBox, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_POST_LOAD.ToString(), new ZpParameter(new object[] { packet.posts ?? new KMPost[0] }));
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtAddPost:
			// Set before the event, so a screen opened later still sees the new-post mark.
			player.NewPostNoti = true;
			ZpEventListener.Broadcast(NETEVENT.NET_POST_NEW_CHECK.ToString(), true);
			break;

		// One attachment taken: it joins the goods or the inventory, and the post leaves the list.
		case C2SPacketEnum.CMD_PacketCSNotiPostGetAttachmentGoods:
			{
				PacketCSNotiPostGetAttachmentGoods packet = InBody as PacketCSNotiPostGetAttachmentGoods;
				if (!CheckPostReply(packet.retCode, packet.postUid))
					break;
				// The message shows the gain, so it comes before the new total is set.
				player.ViewPostGetMessage(packet.goodsType, packet.totalAmount);
				player.SetAmountGoods(packet.goodsType, packet.totalAmount);
				// Energy gets an extra event with the post UID before the post is removed from the
				// list.
				if (packet.goodsType == (byte)KMGoodsType.ENERGY)
					ZpEventListener.Broadcast(NETEVENT.NET_POST_ACCEPT_ENERGY.ToString(), packet.postUid);
				ZpEventListener.Broadcast(NETEVENT.NET_POST_DELETE.ToString(), packet.postUid);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSNotiPostGetAttachmentItem:
			{
				PacketCSNotiPostGetAttachmentItem packet = InBody as PacketCSNotiPostGetAttachmentItem;
				if (!CheckPostReply(packet.retCode, packet.postUid))
					break;
				// The item joins the inventory before the message shows its ID, and the post then
				// leaves the list.
				inventory.RES_AddInventoryItem(packet.item);
				player.ViewPostGetMessage(packet.item.itemId);
				ZpEventListener.Broadcast(NETEVENT.NET_POST_DELETE.ToString(), packet.postUid);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSNotiPostGetAttachmentPaint:
			{
				// The paint comes painted on its body, which replaces the one held.
				PacketCSNotiPostGetAttachmentPaint packet = InBody as PacketCSNotiPostGetAttachmentPaint;
				if (!CheckPostReply(packet.retCode, packet.postUid))
					break;
				inventory.ChangeUserItem(packet.item);
				player.ViewPostGetMessage(packet.item.attachItemID);
				ZpEventListener.Broadcast(NETEVENT.NET_POST_DELETE.ToString(), packet.postUid);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSNotiPostGetAttachmentRecipe:
			{
				PacketCSNotiPostGetAttachmentRecipe packet = InBody as PacketCSNotiPostGetAttachmentRecipe;
				if (!CheckPostReply(packet.retCode, packet.postUid))
					break;
				inventory.ChangeProductItem(packet.recipeItem);
				// Recipes use the product item path, the same one the element case below uses.
				player.ViewPostGetMessage(packet.recipeItem.ItemID);
				ZpEventListener.Broadcast(NETEVENT.NET_POST_DELETE.ToString(), packet.postUid);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSNotiPostGetAttachmentElement:
			{
				PacketCSNotiPostGetAttachmentElement packet = InBody as PacketCSNotiPostGetAttachmentElement;
				// On a null element array the post stays in the list and nothing changes.
				if (!CheckPostReply(packet.retCode, packet.postUid) || packet.elementItem == null)
					break;
				inventory.ChangeProductItem(packet.elementItem);
				// Only the first element is named in the message, with its quantity. An empty
				// array shows no message but still removes the post.
				if (packet.elementItem.Length > 0)
					player.ViewPostGetMessage(packet.elementItem[0].ItemID, packet.elementItem[0].Quantity);
				ZpEventListener.Broadcast(NETEVENT.NET_POST_DELETE.ToString(), packet.postUid);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSNotiPostGetAttachmentCoupon:
			{
				PacketCSNotiPostGetAttachmentCoupon packet = InBody as PacketCSNotiPostGetAttachmentCoupon;
				if (!CheckPostReply(packet.retCode, packet.postUid))
					break;
				player.SetCoupon(packet.couponItem);
				// The coupon count screens refresh before the post is removed.
				ZpEventListener.Broadcast(NETEVENT.NET_COUPON_COUNT_UPDATE.ToString());
				ZpEventListener.Broadcast(NETEVENT.NET_POST_DELETE.ToString(), packet.postUid);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsAcceptAllPostFlower:
			{
				PacketCSRsAcceptAllPostFlower packet = InBody as PacketCSRsAcceptAllPostFlower;
				// A failed reply or a null array changes nothing. The posts stay in the list.
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqAcceptAllPostFlower, packet.retCode) || packet.postGoods == null)
					break;
				// The energy tab counts and removes the posts before the total is set.
				ZpEventListener.Broadcast(NETEVENT.NET_POST_ACCEPT_ALL_ENERGY.ToString(), new ZpParameter(new object[] { packet.postGoods }));
				if (packet.postGoods.Length > 0)
					player.SetAmountGoods(packet.postGoods[packet.postGoods.Length - 1].goodsType, packet.postGoods[packet.postGoods.Length - 1].totalAmount);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsAcceptAllGameMoney:
			{
				PacketCSRsAcceptAllGameMoney packet = InBody as PacketCSRsAcceptAllGameMoney;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqAcceptAllGameMoney, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_POST_ACCEPT_ALL_POST.ToString(), packet.RemovePostUIDArray ?? new long[0]);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsAcceptAllCash:
			{
				PacketCSRsAcceptAllCash packet = InBody as PacketCSRsAcceptAllCash;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqAcceptAllCash, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_POST_ACCEPT_ALL_POST.ToString(), packet.RemovePostUIDArray ?? new long[0]);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsPostDelete:
			{
				PacketCSRsPostDelete packet = InBody as PacketCSRsPostDelete;
				// This overload also takes the post UID, and no circle is stopped here.
				if (CheckAndHandleErrorMessage(packet.retCode, packet.postUid))
					ZpEventListener.Broadcast(NETEVENT.NET_POST_DELETE.ToString(), packet.postUid);
			}
			break;

		default:
			return false;
		}
		return true;
	}

	/// <summary>
	/// A post attachment reply: the waiting circle of the take ends, and an error names the post.
	/// </summary>
	private bool CheckPostReply(short InRetCode, long InPostUid)
	{
		// Every attachment type ends the same take request's circle, whatever kind of goods the
		// post held.
		StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqPostGetAttachment);
		return CheckAndHandleErrorMessage(InRetCode, InPostUid);
	}
	#endregion

	#region Ranking / league
	private bool ProcessRankingPacket(C2SPacketEnum InCode, object InBody)
	{
		ZpPlayerManager player = ZpGlobals.PlayerM;
		switch (InCode)
		{
		case C2SPacketEnum.CMD_PacketCSRsWeeklyRankUpdate:
			{
				// Asked by the lobby's popup check, which goes on when this comes back.
				PacketCSRsWeeklyRankUpdate packet = InBody as PacketCSRsWeeklyRankUpdate;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqWeeklyRankUpdate, packet.retCode))
				{
					player.NextWeeklyUpdateDate = packet.nextUpdateDate;
					// The reward popup is queued only when at least one top friend comes back. An
					// empty or null array skips it.
					if (packet.topRankingFriendInfo != null && packet.topRankingFriendInfo.Length > 0)
						ZpEventListener.Broadcast(NETEVENT.NET_POPUPMANAGER_ADD_WEEKLY_RANKING_REWARD.ToString(), new ZpParameter(packet.topRankingFriendInfo, packet.friendCount, packet.score, packet.rank));
				}
				ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_CONTINUE_REQUEST_RESULT.ToString());
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsPrevWeeklyRankInfo:
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqPrevWeeklyRankInfo, (InBody as PacketCSRsPrevWeeklyRankInfo).retCode))
				ZpEventListener.Broadcast(NETEVENT.NET_WEEKLY_SHOW_LASTWEEK_RANKING.ToString());
			break;
		case C2SPacketEnum.CMD_PacketCSRsAppFriendsRankScore:
			{
				// The waiting room asks for its friends' scores a batch at a time, by platform ID.
				PacketCSRsAppFriendsRankScore packet = InBody as PacketCSRsAppFriendsRankScore;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqAppFriendsRankScore, packet.retCode))
					break;
				KMAppFriendInfo appFriend;
				foreach (KMAppFriendRankScoreInfo rankScore in packet.rankScores)
				{
					// The lookup turns the platform ID into a string to match the dictionary's
					// key. Friends not already known are skipped and get no score.
					if (player.KMAppFriends.TryGetValue(rankScore.platformID.ToString(), out appFriend))
						appFriend.score = rankScore.score;
				}
				ZpEventListener.Broadcast(NETEVENT.NET_WEEKLY_FRIENDS_SCOUR.ToString());
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsRankListInfo:
			{
				PacketCSRsRankListInfo packet = InBody as PacketCSRsRankListInfo;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqRankListInfo, packet.retCode))
					break;
				// A null list becomes empty, and the event's length argument is then 0.
				KMRankList[] rankList = packet.rankList ?? new KMRankList[0];
				ZpEventListener.Broadcast(NETEVENT.NET_RANK_LIST.ToString(), rankList, rankList.Length, packet.resetRemainTime, packet.rankingTop, packet.rankingBottom, packet.rankingClass);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsSocialRankInfo:
			{
				PacketCSRsSocialRankInfo packet = InBody as PacketCSRsSocialRankInfo;
				// These ranking replies carry resultCode rather than retCode, and it goes through
				// the same check.
				bool isSuccess = CheckReply(C2SPacketEnum.CMD_PacketCSRqSocialRankInfo, packet.resultCode);
				if (isSuccess)
					player.RankingBaseInfo = new tagRankingBaseInfo(packet.NextRenewalTime, packet.listReward);
				ZpEventListener.Broadcast("SetRankingTrackRewardInfo", isSuccess);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsSocialItemRaceRank:
			{
				PacketCSRsSocialItemRaceRank packet = InBody as PacketCSRsSocialItemRaceRank;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqSocialItemRaceRank, packet.resultCode))
					ZpEventListener.Broadcast(NETEVENT.NET_RANKLIST_ITEMMODE.ToString(), packet);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsSocialSpeedRaceRank:
			{
				PacketCSRsSocialSpeedRaceRank packet = InBody as PacketCSRsSocialSpeedRaceRank;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqSocialSpeedRaceRank, packet.resultCode))
					ZpEventListener.Broadcast(NETEVENT.NET_RANKLIST_SPEEDMODE.ToString(), packet);
			}
			break;

		// The player passed a friend in the ranking: the GUI shows both cards moving.
		case C2SPacketEnum.CMD_PacketCSNtChangeFriendSocialItemRank:
			{
				PacketCSNtChangeFriendSocialItemRank packet = InBody as PacketCSNtChangeFriendSocialItemRank;
				if (!CheckAndHandleErrorMessage(packet.resultCode))
					break;
				// Item mode ranks by WinCount and passes 0f as the record. The speed case below
				// passes 0 wins and uses RaceRecord, so each popup fills only the measure its mode
				// uses.
				ZpGlobals.GlobalGUI.ShowRankingChangePopup(new tagRankingInfo(packet.PastUserRank.WinCount, 0f, packet.PastUserRank.Ranking),
				                                           new tagRankingInfo(packet.UserRank.WinCount, 0f, packet.UserRank.Ranking),
				                                           new tagRankingProfileInfo(player.GetFriendInfo(packet.FriendRank.UserUID), packet.FriendRank.WinCount, 0f, packet.FriendRank.Ranking, 0));
			}
			break;
		case C2SPacketEnum.CMD_PacketCSNtChangeFriendSocialSpeedRank:
			{
				PacketCSNtChangeFriendSocialSpeedRank packet = InBody as PacketCSNtChangeFriendSocialSpeedRank;
				if (!CheckAndHandleErrorMessage(packet.resultCode))
					break;
				ZpGlobals.GlobalGUI.ShowRankingChangePopup(new tagRankingInfo(0, packet.PastUserRank.RaceRecord, packet.PastUserRank.Ranking),
				                                           new tagRankingInfo(0, packet.UserRank.RaceRecord, packet.UserRank.Ranking),
				                                           new tagRankingProfileInfo(player.GetFriendInfo(packet.FriendRank.UserUID), 0, packet.FriendRank.RaceRecord, packet.FriendRank.Ranking, 0));
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsMyLeagueInfo:
			{
				PacketCSRsMyLeagueInfo packet = InBody as PacketCSRsMyLeagueInfo;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqMyLeagueInfo, packet.retCode))
					ZpEventListener.Broadcast("OnShowLeagueDialog", new KMLeagueInfo[] { packet.ItemLeagueInfo, packet.SpeedLeagueInfo }, packet.LeagueRewardState);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsUserLeagueInfo:
			{
				PacketCSRsUserLeagueInfo packet = InBody as PacketCSRsUserLeagueInfo;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqUserLeagueInfo, packet.retCode))
					ZpEventListener.Broadcast("OnShowLeagueFriends", new KMLeagueInfo[] { packet.ItemLeagueInfo, packet.SpeedLeagueInfo }, packet.NickName, packet.ProfileImageURL, packet.ProfileIndex, packet.Level);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsLeagueUserList:
			{
				PacketCSRsLeagueUserList packet = InBody as PacketCSRsLeagueUserList;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqLeagueUserList, packet.retCode))
					player.SetLeagueList(packet.UserList ?? new KMListLeagueInfo[0], packet.LeagueClass, packet.LeagueTier);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsTakeDailyLeagueReward:
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqTakeDailyLeagueReward, (InBody as PacketCSRsTakeDailyLeagueReward).retCode))
				ZpEventListener.Broadcast("OnLeagueRewardRc");
			break;

		case C2SPacketEnum.CMD_PacketCSNtChangeLeagueInfo:
			{
				PacketCSNtChangeLeagueInfo packet = InBody as PacketCSNtChangeLeagueInfo;
				// The mode picks which class and tier pair changes. Any other mode changes
				// neither, but the packet is still broadcast.
				if ((SolleNixMode)packet.GameMode == SolleNixMode.LEAGUE_ITEM)
				{
					player.LeagueInfos.LItemClass = packet.ChangeClass;
					player.LeagueInfos.LItemTier = packet.ChangeTier;
				}
				else if ((SolleNixMode)packet.GameMode == SolleNixMode.LEAGUE_SPEED)
				{
					player.LeagueInfos.LSpeedClass = packet.ChangeClass;
					player.LeagueInfos.LSpeedTier = packet.ChangeTier;
				}
				ZpEventListener.Broadcast("NET_League_Change", packet);
			}
			break;
		case C2SPacketEnum.CMD_PacketCSNtLeaguePenaltyInfo:
			{
				PacketCSNtLeaguePenaltyInfo packet = InBody as PacketCSNtLeaguePenaltyInfo;
				ZpEventListener.Broadcast("OnShowPenaltyPopup", packet.PenaltyPoint, packet.GameMode);
			}
			break;

		// School competition.
		case C2SPacketEnum.CMD_PacketCSRsSchoolAdmission:
			{
				PacketCSRsSchoolAdmission packet = InBody as PacketCSRsSchoolAdmission;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqSchoolAdmission, packet.retCode))
					break;
				player.SchoolCompetitionInfo = packet.schoolCompetitionInfo;
				ZpEventListener.Broadcast("OnAdmissionComplate");
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsSchoolTransfer:
			{
				PacketCSRsSchoolTransfer packet = InBody as PacketCSRsSchoolTransfer;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqSchoolTransfer, packet.retCode))
					player.SchoolCompetitionInfo = packet.schoolCompetitionInfo;
			}
			break;
		case C2SPacketEnum.CMD_PacketCSRsRequestSchoolTransfer:
			{
				// Asked by the lobby's popup check, which goes on when this comes back. The school it
				// names is the one the player has moved to, which the queue's notice tells.
				PacketCSRsRequestSchoolTransfer packet = InBody as PacketCSRsRequestSchoolTransfer;
				// A clanCode of 0 counts as no transfer. The school stays as it is and no popup is
				// queued, but the check below still goes on.
				if (CheckAndHandleErrorMessage(packet.retCode) && packet.clanCode != 0)
				{
					// The clan code is written into the existing school info object rather than a
					// new one.
					player.SchoolCompetitionInfo.clanCode = packet.clanCode;
					ZpEventListener.Broadcast(NETEVENT.NET_POPUPMANAGER_ADD_SCHOOL_TRANSFER_COMPLATE.ToString());
				}
				ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_CONTINUE_REQUEST_RESULT.ToString());
			}
			break;

		default:
			return false;
		}
		return true;
	}
	#endregion

	#region Mission / achievement / events / coupons
	private bool ProcessMissionPacket(C2SPacketEnum InCode, object InBody)
	{
		// Fetched once for the mission, coupon and play event flags.
		ZpPlayerManager player = ZpGlobals.PlayerM;
		switch (InCode)
		{
		case C2SPacketEnum.CMD_PacketCSRsAchievementList:
			{
				PacketCSRsAchievementList packet = InBody as PacketCSRsAchievementList;
				// A failed reply leaves the stored achievements as they are and raises no update.
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqAchievementList, packet.retCode))
					break;
				foreach (KMAchievement achievement in packet.ProgressAchievementArray)
					ZpAchievementDB.Instance.setAchievementInfo(achievement);
				ZpEventListener.Broadcast(NETEVENT.NET_ACHIEVEMENT_UPDATE.ToString());
			}
			break;
		case C2SPacketEnum.CMD_PacketCSNtUpdateAchievementList:
			foreach (KMAchievement achievement in (InBody as PacketCSNtUpdateAchievementList).AchievementInfoList)
				ZpAchievementDB.Instance.setAchievementInfo(achievement);
			break;
		case C2SPacketEnum.CMD_PacketCSNtCompleteAchievement:
			// Only sets the mark. The achievement screen reads it later.
			player.isAchivementNew = true;
			break;
		case C2SPacketEnum.CMD_PacketCSNtAchievementSuccess:
			{
				PacketCSNtAchievementSuccess packet = InBody as PacketCSNtAchievementSuccess;
				// The index is cast to ACHIEVEMENT_TYPE, and the notice shows at once.
				ZpGlobals.GlobalGUI.ShowAchievmentCompletedNotice((ACHIEVEMENT_TYPE)packet.index, packet.paramString);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsMissionList:
			{
				PacketCSRsMissionList packet = InBody as PacketCSRsMissionList;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqMissionList, packet.retCode))
					break;
				// Merges by mission ID, so a mission missing from this list keeps its old entry.
				// The reward table below, by contrast, is rebuilt from scratch.
				SetMissionInfo(packet.MissionInfoArray);
				player.MissionRewardInfoArrayData.Clear();
				// Rewards are keyed by ScheduleID. A null array leaves the table empty after the
				// Clear.
				foreach (KMMissionRewardInfo rewardInfo in packet.MissionRewardInfoArray ?? new KMMissionRewardInfo[0])
					player.MissionRewardInfoArrayData[rewardInfo.ScheduleID] = rewardInfo;
				// A list asked for because the day changed is the new day's list.
				if (player.ChageDay)
				{
					player.ChageDay = false;
					// The day-change mark turns into the new-list mark, so the lobby can tell the
					// list has been replaced.
					player.ChageOneDayMisstionList = true;
				}
				ZpEventListener.Broadcast(NETEVENT.NET_MISSION_UPDATE.ToString());
				// Both arrays are built from the dictionaries' values, so their order follows
				// dictionary enumeration and not the packet.
				ZpEventListener.Broadcast(NETEVENT.NET_DAILYMISSION_SHOW.ToString(), new List<KMMissionInfo>(player.MissionInfoArrayData.Values).ToArray(), new List<KMMissionRewardInfo>(player.MissionRewardInfoArrayData.Values).ToArray());
			}
			break;
		case C2SPacketEnum.CMD_PakcetCSNtUpdateMissionList:
			// The notice merges progress the same way as the full list, but raises no event.
			SetMissionInfo((InBody as PakcetCSNtUpdateMissionList).MissionInfoArray);
			break;
		case C2SPacketEnum.CMD_PacketCSNtCompleteMission:
			player.isMissionNew = true;
			break;
		case C2SPacketEnum.CMD_PacketCSNtNewDailyMission:
			// Unlike the other notices, this can also set the mark to false.
			player.isMissionNew = (InBody as PacketCSNtNewDailyMission).IsNewDailyMission;
			break;
		case C2SPacketEnum.CMD_PacketCSNtCompleteDailyMission:
			// The lobby tells of it when it next shows its popups.
			player.IsDailyComplete = true;
			break;

		case C2SPacketEnum.CMD_PacketCSNtUpdateCouponQuantity:
			player.SetCoupon((InBody as PacketCSNtUpdateCouponQuantity).couponItem);
			ZpEventListener.Broadcast(NETEVENT.NET_COUPON_COUNT_UPDATE.ToString());
			break;

		// The reward rate event of the lobby banner.
		case C2SPacketEnum.CMD_PacketCSRsGameRewardEvent:
			{
				PacketCSRsGameRewardEvent packet = InBody as PacketCSRsGameRewardEvent;
				if (CheckAndHandleErrorMessage(packet.retCode))
					ZpGlobals.GlobalGUI.RewardEvent(packet.tdGameRewardPolicy, true);
			}
			break;
		case C2SPacketEnum.CMD_PacketSCNtEventGameRewardPolicy:
			ZpGlobals.GlobalGUI.RewardEvent((InBody as PacketSCNtEventGameRewardPolicy).tdGameRewardPolicy, true);
			break;
		case C2SPacketEnum.CMD_PacketSCNtEventGameRewardPolicyEnd:
			// Ends the event with this nID.
			ZpGlobals.GlobalGUI.RewardEventEnd((InBody as PacketSCNtEventGameRewardPolicyEnd).nID);
			break;

		// The play event of the lobby button: its goals, then the player's progress.
		case C2SPacketEnum.CMD_PacketNtGuerrillaEventInfo:
			{
				PacketNtGuerrillaEventInfo packet = InBody as PacketNtGuerrillaEventInfo;
				// The ticks make a DateTime, counted in 100-nanosecond steps from the start of
				// year 1.
				player.PlayEventEndTicks = new DateTime(packet.EndEventTicks);
				player.PlayEventInfo = new List<KMGuerrillaEventInfo>(packet.arrEventInfo ?? new KMGuerrillaEventInfo[0]);
				// A new event clears any earlier forced end, so the button can show again.
				player.PlayEventCompulsionEnd = false;
			}
			break;
		case C2SPacketEnum.CMD_PacketNtUpdateGuerrillaUserData:
			// The waiting room shows the goals reached at its next stand-by (the lobby clears it).
			player.UserPlayEventInfo = new List<KMGuerrillaData>((InBody as PacketNtUpdateGuerrillaUserData).arrUpdateData ?? new KMGuerrillaData[0]);
			player.UserPlayEventView = true;
			break;
		case C2SPacketEnum.CMD_PacketNtGuerrillaEventEnd:
			// Only the forced-end flag is set. The goals and progress stay stored.
			player.PlayEventCompulsionEnd = true;
			break;

		default:
			return false;
		}
		return true;
	}

	/// <summary>
	/// Mission progress by mission ID; a mission the list holds is replaced.
	/// </summary>
	private void SetMissionInfo(KMMissionInfo[] InMissionInfos)
	{
		// A null array changes nothing, so a notice without missions is harmless.
		if (InMissionInfos == null)
			return;

		foreach (KMMissionInfo missionInfo in InMissionInfos)
			ZpGlobals.PlayerM.MissionInfoArrayData[missionInfo.MissionID] = missionInfo;
	}
	#endregion

	/// <summary>
	/// The reply has come: the waiting circle its request started stops.
	/// </summary>
	private void StopReplyWaiting(C2SPacketEnum InRequest)
	{
		// Replies can arrive when no GUI exists. Then no circle is stopped, and the rest of the
		// handling still runs.
		if (!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StopWaitingCircle(InRequest, false);
	}

	/// <summary>
	/// Stops the request's waiting circle and shows the server's error; true when it succeeded.
	/// </summary>
	private bool CheckReply(C2SPacketEnum InRequest, int InRetCode)
	{
		// The circle stops first, so an error message is never shown behind a spinning circle.
		StopReplyWaiting(InRequest);
		return CheckAndHandleErrorMessage(InRetCode);
	}

	/// <summary>
	/// The task bars show the goods a reply changed.
	/// </summary>
	private void RefreshGoodsUI()
	{
		// One event refreshes every task bar, so the goods cases only need to set their value and
		// call this.
		ZpEventListener.Broadcast("TaskBar_RefreshUI", false);
	}
}
