/*
 * Simulates server replies on the client. OnReceivePacket takes a packet code and its body, logs
 * the code and stops the global waiting circle. It then calls the method of this class whose name
 * equals the code's name, passing the body. Most handlers are empty, so they only swallow the
 * packet. The others broadcast ZpEventListener events, write career race results to ZpPlayerPrefs,
 * clear wait flags on the game master, replay item use, change scene or open a dialog. The quit
 * dialog is kept in one field so that repeated triggers show only one, and Awake keeps the object
 * alive across scene loads.
 */
using System;
using UnityEngine;

public class ZpDummyGameServer : ZpSingleton<ZpDummyGameServer>
{
	/// <summary>
	/// Holds the quit dialog while it exists. A destroyed Unity object compares equal to null, so
	/// once the dialog is gone the next trigger builds a new one.
	/// </summary>
	private GameObject m_objQuitPopup;

	/// <summary>
	/// Opens the connection-failed message box, whose button quits the application, only when none
	/// is held. Both career reward handlers call this, so several such packets still leave a single
	/// dialog.
	/// </summary>
	private void CreateQuitApplicationMessageBox()
	{
		if (m_objQuitPopup == null)
		{
			m_objQuitPopup = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit, ZpGlobalText.Instance.GetString("ConnectFaileGame"), ZpGlobalText.Instance.GetString("Notice"), string.Empty);
		}
	}

	/// <summary>
	/// Empty handlers like this one exist so that the name lookup in OnReceivePacket finds a target
	/// for this code. The packet is dropped after the waiting circle stops. Removing such a method
	/// makes dispatch of its code throw.
	/// </summary>
	private void CMD_PacketCSRqUserInfo(object body)
	{
	}

	private void CMD_PacketCSRqProfileImgChange(object body)
	{
	}

	private void CMD_PacketCSRqNoticeChange(object body)
	{
	}

	private void CMD_PacketCSRqGetUserInfo(object body)
	{
	}

	private void CMD_PacketCSRqUpdateNickName(object body)
	{
	}

	private void CMD_PacketCSRqRegistNickName(object body)
	{
	}

	private void CMD_PacketCSRqBuyPeriodItem(object body)
	{
	}

	private void CMD_PacketCSRqUserInventory(object body)
	{
	}

	private void CMD_PacketCSRqBuyItemSilver(object body)
	{
	}

	private void CMD_PacketCSRqBuyItemGold(object body)
	{
	}

	private void CMD_PacketCSRqGachaCarParts(object body)
	{
	}

	private void CMD_PacketCSRqGachaCharacter(object body)
	{
	}

	private void CMD_PacketCSRqBuyPackageItem(object body)
	{
	}

	private void CMD_PacketCSRqReleaseGachaState(object body)
	{
	}

	private void CMD_PacketCSRqEquipItem(object body)
	{
	}

	private void CMD_PacketCSRqResetMagicBoxOpenCount(object body)
	{
	}

	private void CMD_PacketCSRqBuyMagicBox(object body)
	{
	}

	private void CMD_PacketCSRqBuyMagicBoxByGold(object body)
	{
	}

	private void CMD_PacketCSRqBuyMagicBoxBySilver(object body)
	{
	}

	private void CMD_PacketCSRqUpgradeItemBySilver(object body)
	{
	}

	private void CMD_PacketCSRqUpgradeItemByGold(object body)
	{
	}

	private void CMD_PacketCSRqUpgradeConfirm(object body)
	{
	}

	private void CMD_PacketCSRqUpgradeItemImmediately(object body)
	{
	}

	private void CMD_PacketCSRqOpenHiddenSkill(object body)
	{
	}

	private void CMD_PacketCSRqUnLockProperty(object body)
	{
	}

	private void CMD_PacketCSRqUpgradeItem(object body)
	{
	}

	private void CMD_PacketCSRqUpgradeItemClass(object body)
	{
	}

	private void CMD_PacketCSRqUpgradeCharacter(object body)
	{
	}

	private void CMD_PacketCSRqBuyInAppItem(object body)
	{
	}

	private void CMD_PacketCSRqInAppPurchaseTransactionID(object body)
	{
	}

	private void CMD_PacketCSRqInAppGiftPurchaseTransactionID(object body)
	{
	}

	private void CMD_PacketCSRqInAppPurchaseVerify(object body)
	{
	}

	private void CMD_PacketCSRqInAppGiftPurchaseVerify(object body)
	{
	}

	private void CMD_PacketCSRqInAppItemInfo(object body)
	{
	}

	private void CMD_PacketCSRqConfirmBilling(object body)
	{
	}

	private void CMD_PacketCSRqItemSaleEvent(object body)
	{
	}

	private void CMD_PacketCSRqDailyMission(object body)
	{
	}

	private void CMD_PacketCSRqNewPostCheck(object body)
	{
	}

	private void CMD_PacketCSRqNewRequestCheck(object body)
	{
	}

	private void CMD_PacketCSRqCareerNewFavorAskCheck(object body)
	{
	}

	private void CMD_PacketCSRqTotalGacha(object body)
	{
	}

	private void CMD_PacketCSRqTotalGachaTenPull(object body)
	{
	}

	private void CMD_PacketCSRqWithdrawalAccount(object body)
	{
	}

	private void CMD_PacketCSRqRestoreAccount(object body)
	{
	}

	private void CMD_PacketCSRqDailyEvent(object body)
	{
	}

	private void CMD_PacketCSRqSendRefreshFatigueGoods(object body)
	{
	}

	/// <summary>
	/// Public handlers are dispatched by name the same way as the private ones. Being public only
	/// lets other classes call them directly as well.
	/// </summary>
	public void CMD_PacketCSRqChangeOption(object body)
	{
	}

	public void CMD_PacketCSNtSendRetrunRewardPostToFlowerSender(object body)
	{
	}

	public void CMD_PacketRqEchoString(object body)
	{
	}

	public void CMD_PacketCSNtRavenVerify(object body)
	{
	}

	private void CMD_PacketCSRqWeeklyRankUpdate(object body)
	{
	}

	private void CMD_PacketCSRqRankListInfo(object body)
	{
	}

	private void CMD_PacketCSRqSocialRankInfo(object body)
	{
	}

	private void CMD_PacketCSRqSocialItemRaceRank(object body)
	{
	}

	private void CMD_PacketCSRqSocialSpeedRaceRank(object body)
	{
	}

	private void CMD_PacketCSRqFriendPlayerInfo(object body)
	{
	}

	private void CMD_PacketCSRqAppFriendsRankScore(object body)
	{
	}

	private void CMD_PacketCSNtBoastSyncMagicPoint(object body)
	{
	}

	private void CMD_PacketCSRqPrevWeeklyRankInfo(object body)
	{
	}

	private void CMD_PacketCSNtReturnUserReward(object body)
	{
	}

	private void CMD_PacketCSRqCompleteTutorial(object body)
	{
	}

	private void CMD_PacketCSRqCompleteGachaTutorial(object body)
	{
	}

	private void CMD_PacketCSRqStartGame(object body)
	{
	}

	private void CMD_PacketCSRqCreateGameRoom(object body)
	{
	}

	private void CMD_PacketCSRqQuickJoinGameRoom(object body)
	{
	}

	private void CMD_PacketCSRqCreatePracticeGameRoom(object body)
	{
	}

	private void CMD_PacketCSRqLeaveGameRoom(object body)
	{
	}

	private void CMD_PacketCSRqChangeTrack(object body)
	{
	}

	private void CMD_PacketCSRqBuyConsumableGacha(object body)
	{
	}

	private void CMD_PacketCSRqReadyGameRoom(object body)
	{
	}

	private void CMD_PacketCSRqPublicGameRoom(object body)
	{
	}

	private void CMD_PacketCSRqGamePlayID(object body)
	{
	}

	private void CMD_PacketCSRqRoomChat(object body)
	{
	}

	private void CMD_PacketCSRqRoomBroadcastPing(object body)
	{
		// The body is cast with as, so a body of another type yields null and reading slotId then
		// throws.
		PacketCSRqRoomBroadcastPing packetCSRqRoomBroadcastPing = body as PacketCSRqRoomBroadcastPing;
		// Slot and status are widened to int, so listeners receive two int arguments after the
		// event name.
		ZpEventListener.Broadcast(NETEVENT.NET_ROOM_BROADCAST_PING.ToString(), (int)packetCSRqRoomBroadcastPing.slotId, (int)packetCSRqRoomBroadcastPing.status);
	}

	private void CMD_PacketCSRqTeamChange(object body)
	{
	}

	private void CMD_PacketCSCnInviteFriendInGameRoom(object body)
	{
	}

	private void CMD_PacketCSRqResponseInviteFriend(object body)
	{
	}

	private void CMD_PacketCSRqJoinGameRoom(object body)
	{
	}

	private void CMD_PacketCSRqEnterWaitRoom(object body)
	{
	}

	private void CMD_PacketCSRqWinningStreakGuardTicket(object body)
	{
	}

	private void CMD_PacketCSRqRoomBan(object body)
	{
	}

	private void CMD_PacketCSRqLoadPostBox(object body)
	{
	}

	private void CMD_PacketCSRqPostGetAttachment(object body)
	{
	}

	private void CMD_PacketCSRqAcceptAllPostFlower(object body)
	{
	}

	private void CMD_PacketCSRqAcceptAllPost(object body)
	{
	}

	public void CMD_PacketCSRqKakaoInviteFriend(object body)
	{
	}

	public void CMD_PacketCSRqMoveOutBeforeGameServer(object body)
	{
	}

	public void CMD_PacketCSRqMoveInGameServer(object body)
	{
	}

	public void CMD_PacketCSNtAttacheUserSocialInfo(object body)
	{
	}

	public void CMD_PacketCSRqKakaoMsgVerifyAppMsg(object body)
	{
	}

	public void CMD_PacketCSRqKakaoMsgConfirmAppMsg(object body)
	{
	}

	public void CMD_PacketCSNtGameReview(object body)
	{
	}

	public void CMD_PacketCSRqGameRewardEvent(object body)
	{
	}

	public void CMD_PacketCSNtPushMessage(object body)
	{
	}

	public void CMD_PacketCSRqEnterPaintShop(object body)
	{
	}

	public void CMD_PacketCSRqBuyPaint(object body)
	{
	}

	public void CMD_PacketCSRqGachaPaint(object body)
	{
	}

	public void CMD_PacketCSRqBuyRecommandItem(object body)
	{
	}

	public void CMD_PacketCSRqAPKCertToken(object body)
	{
	}

	public void CMD_PacketCSRqAPKCertVerify(object body)
	{
	}

	public void CMD_PacketCSRqStarFriendShip(object body)
	{
	}

	public void CMD_PacketCSRqFriendListInfo(object body)
	{
	}

	public void CMD_PacketCSRqKakaoFriendList(object body)
	{
	}

	public void CMD_PacketCSRqFriendList(object body)
	{
	}

	public void CMD_PacketCSRqFriendRequestList(object body)
	{
	}

	public void CMD_PacketCSRqFriendResponseList(object body)
	{
	}

	public void CMD_PacketCSRqRecommendFriendList(object body)
	{
	}

	public void CMD_PacketCSRqSearchFriend(object body)
	{
	}

	public void CMD_PacketCSRqResponseFriend(object body)
	{
	}

	public void CMD_PacketCSRqRemoveRequestFriend(object body)
	{
	}

	public void CMD_PacketCSRqAddFriend(object body)
	{
	}

	public void CMD_PacketCSRqRemoveFriend(object body)
	{
	}

	public void CMD_PacketCSRqSetFriendRequest(object body)
	{
	}

	public void CMD_PacketCSRqRoomChatMessage(object body)
	{
	}

	public void CMD_PacketCSRqAchievementList(object body)
	{
	}

	public void CMD_PacketCSRqChannelPlayRewardChoice(object body)
	{
	}

	public void CMD_PacketCSRqChannelPlayRewardMoreChoiceUseCash(object body)
	{
	}

	public void CMD_PacketCSRqMakeProduct(object body)
	{
	}

	public void CMD_PacketCSRqDecomposeItem(object body)
	{
	}

	public void CMD_PacketCSRqBuyEnterTicket(object body)
	{
	}

	public void CMD_PacketCSRqUserVIPShopInfo(object body)
	{
	}

	public void CMD_PacketCSRqRefreshTime(object body)
	{
	}

	public void CMD_PacketCSRqItemBookList(object body)
	{
	}

	public void CMD_PacketCSRqOpenItemBook(object body)
	{
	}

	public void CMD_PacketCSRqGMCommand(object body)
	{
	}

	public void CMD_PacketCSRqSetProfileImageOption(object body)
	{
	}

	/// <summary>
	/// This handler and the four after it answer at once by broadcasting an event, without reading
	/// the packet body.
	/// </summary>
	private void CMD_PacketCSRqCareerEpisodeMap(object body)
	{
		ZpEventListener.Broadcast(NETEVENT.NET_CAREER_ENTER_WORLDMAP.ToString());
	}

	private void CMD_PacketCSRqCareerRaceStart(object body)
	{
		ZpEventListener.Broadcast(NETEVENT.NET_ROOM_START_GAME.ToString(), true);
	}

	private void CMD_PacketCSRqCareerFriendsStageInfo(object body)
	{
		// Sends null as the friends' stage info, so listeners of this event must accept a missing
		// payload.
		ZpEventListener.Broadcast(NETEVENT.NET_CAREER_FRIENDS_STAGE_INFO.ToString(), null);
	}

	private void CMD_PacketCSRqLeaveCareerMap(object body)
	{
		ZpEventListener.Broadcast(NETEVENT.NET_CAREER_LEAVE_LOBBY.ToString());
	}

	private void CMD_PacketCSRqCareerReRaceStart(object body)
	{
		// Raises the same raw event name as CMD_PacketCSRqReStartGame rather than a NETEVENT
		// value, so both retry paths reach the same listeners.
		ZpEventListener.Broadcast("RetryGameStart");
	}

	/// <summary>
	/// Saves a finished career race to player prefs and then announces reward info. It does so only
	/// when the result is valid and at least one completion flag is set.
	/// </summary>
	private void CMD_PacketCSRqCareerRaceEnd(object body)
	{
		PacketCSRqCareerRaceEnd packetCSRqCareerRaceEnd = body as PacketCSRqCareerRaceEnd;
		// A ranking of byte.MaxValue (255) or a race time of 0 marks a race with no result, and
		// nothing at all is stored.
		if (packetCSRqCareerRaceEnd.RaceRanking == byte.MaxValue || packetCSRqCareerRaceEnd.RaceTime == 0)
		{
			return;
		}
		ZpPlayerPrefs.SetInt("LastPlayCareerMode", 1);
		ZpPlayerPrefs.SetInt64("CareerModePlayUserID", ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID);
		ZpPlayerPrefs.SetInt("CareerModeEpisodStage", packetCSRqCareerRaceEnd.stageNumber);
		ZpPlayerPrefs.SetInt("CareerModeRaceRank", packetCSRqCareerRaceEnd.RaceRanking);
		ZpPlayerPrefs.SetInt("CareerModeRaceTimeRecord", packetCSRqCareerRaceEnd.RaceTime);
		// Stores the flag count so that readers know how many numbered CareerModeCompleted keys
		// follow.
		ZpPlayerPrefs.SetInt("CareerModeCompletedLength", packetCSRqCareerRaceEnd.Complete.Length);
		ZpSingleton<ZpCareerManager>.instance.GetOpenedStageInfo.SetLastPlayedEpisodStage(packetCSRqCareerRaceEnd.stageNumber);
		string key = string.Empty;
		bool anyCompleted = false;
		// Keys are numbered from 1. Complete = [true, false, true] writes CareerModeCompleted1 =
		// 1, CareerModeCompleted2 = 0 and CareerModeCompleted3 = 1, and sets anyCompleted.
		for (int i = 0; i < packetCSRqCareerRaceEnd.Complete.Length; i++)
		{
			key = "CareerModeCompleted" + (i + 1);
			if (packetCSRqCareerRaceEnd.Complete[i])
			{
				ZpPlayerPrefs.SetInt(key, 1);
				anyCompleted = true;
			}
			else
			{
				ZpPlayerPrefs.SetInt(key, 0);
			}
		}
		// With no flag set, the method returns after the prefs and the last played stage have been
		// set but before Save. No reward info event is raised in that case.
		if (!anyCompleted)
		{
			return;
		}
		ZpPlayerPrefs.Save();
		Debug.Log("CMD_PacketCSRqCareerRaceEnd complete");
		ZpEventListener.Broadcast(NETEVENT.NET_CAREER_RECEIVE_REWARDINFO.ToString());
	}

	/// <summary>
	/// Both career reward handlers respond only by opening the quit-application dialog.
	/// </summary>
	private void CMD_PacketCSRqCareerPlayRewardChoice(object body)
	{
		CreateQuitApplicationMessageBox();
	}

	private void CMD_PacketCSRqCareerPlayRewardMoreUseCash(object body)
	{
		CreateQuitApplicationMessageBox();
	}

	private void CMD_PacketCSRqCareerFavorOpenTime(object body)
	{
	}

	private void CMD_PacketC2SReqPickUpPuzzleItem(object body)
	{
	}

	private void CMD_PacketCSNtLoadDone(object body)
	{
		// Unity's bool test is false when the game master is missing or destroyed. If it exists,
		// its load-done wait is stopped and the flag cleared.
		if ((bool)ZpGameGlobals.m_ScriptGM)
		{
			ZpGameGlobals.m_ScriptGM.StopPacketLoadDone();
			ZpGameGlobals.m_ScriptGM.m_OnWaitLoadDone = false;
		}
		else
		{
			// Without a game master, a dialog with no close button sends the player back to the
			// title.
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.ReturnTo_Title, ZpGlobalText.Instance.GetString("GameStartFailOnLoadTrack"), ZpGlobalText.Instance.GetString("Notice"), string.Empty);
		}
	}

	private void CMD_PacketCSNtWaitCountdown(object body)
	{
		// Clears the game master's countdown wait flag. The game master is read without a test
		// here, so it must already exist.
		ZpGameGlobals.m_ScriptGM.m_OnWaitCountDown = false;
	}

	private void CMD_PacketUseItem(object body)
	{
		PacketUseItem packetUseItem = body as PacketUseItem;
		// Unpacks the item packet and replays it through Process_DoUseItem, with the sender and
		// target as vehicle keys.
		Process_DoUseItem(packetUseItem.m_ItemType, packetUseItem.m_Upgraded, packetUseItem.AddPercentValue, packetUseItem.m_From, packetUseItem.m_To);
	}

	/// <summary>
	/// Both vehicles are looked up before the switch, so InFrom and InTo must be valid keys of
	/// m_dicVehicles for every item type. Only PAINT has a case; any other type does nothing after
	/// the lookups.
	/// </summary>
	public void Process_DoUseItem(int InItemType, bool IsUpgraded, float BuilupValue, int InFrom, int InTo)
	{
		BMItemType bMItemType = (BMItemType)InItemType;
		ZpVehicleBase zpVehicleBase = ZpGameGlobals.m_ScriptGM.m_dicVehicles[InFrom];
		ZpVehicleBase pDstVehicle = ZpGameGlobals.m_ScriptGM.m_dicVehicles[InTo];
		switch (bMItemType)
		{
		case BMItemType.PAINT:
		{
			// The paint item is created from the shared item pool with the sender as owner. It
			// then runs against the target vehicle with the upgrade flag.
			ZpItemPaint zpItemPaint = ZpGameGlobals.m_ScriptItemPool.Create(bMItemType, zpVehicleBase) as ZpItemPaint;
			zpItemPaint.ExecuteByNetwork(zpVehicleBase, pDstVehicle, IsUpgraded);
			break;
		}
		}
	}

	private void CMD_PacketUseWarp(object body)
	{
	}

	private void CMD_PacketWarpMoveTo(object body)
	{
	}

	private void CMD_PacketSpawnIcefiled(object body)
	{
	}

	private void CMD_PacketUseBalloon(object body)
	{
	}

	private void CMD_PacketCSRqPing(object body)
	{
	}

	private void CMD_PacketCSRsPing(object body)
	{
	}

	private void CMD_PacketCSRqMultiLapTime(object body)
	{
	}

	/// <summary>
	/// Broadcasts the retry event, then turns on multiplay for every mode except CAREER. Career
	/// retries keep whatever multiplay flag was set before. GetRoomData must return a room here,
	/// since its mode is read directly.
	/// </summary>
	private void CMD_PacketCSRqReStartGame(object body)
	{
		ZpRoomData roomData = ZpGlobals.PlayerM.GetRoomData();
		ZpRoomPlayer roomPlayerLocal = ZpGlobals.PlayerM.GetRoomPlayerLocal();
		ZpEventListener.Broadcast("RetryGameStart");
		if (roomData.m_GameMode != SolleNixMode.CAREER)
		{
			ZpGameGlobals.SetMultiPlay(true);
		}
	}

	private void CMD_PacketCSNtRewardDone(object body)
	{
	}

	private void CMD_PacketCSNtPause(object body)
	{
	}

	private void CMD_PacketCSNtResume(object body)
	{
	}

	private void CMD_PacketCSNtExitRace(object body)
	{
		// Ends the race through the game master's offline result processing.
		ZpGameGlobals.m_ScriptGM.OffLineResultProcess();
	}

	private void CMD_PacketCSRqReturnLobby(object body)
	{
		// The room is cleared first. The main loading scene is entered only when a scene manager
		// is registered.
		ZpGlobals.PlayerM.ClearRoom();
		if ((bool)ZpGlobals.SceneM)
		{
			ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.LOAD_MAIN);
		}
	}

	/// <summary>
	/// Dispatches by name: code.ToString() must equal the name of a method here that takes one
	/// object argument, or CreateDelegate throws ArgumentException before any handler runs. For
	/// example, CMD_PacketCSRqCareerRaceEnd binds to the method of that name and receives body.
	/// </summary>
	public void OnReceivePacket(C2SPacketEnum code, object body)
	{
		ZpLog.Normal(ZpLog.E_Category.Packet, "[Dummy] - " + code);
		// The waiting circle stops before dispatch, so it is already gone even when binding or the
		// handler throws.
		ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_MAX, false);
		DelegateDummyReceive delegateDummyReceive = Delegate.CreateDelegate(typeof(DelegateDummyReceive), this, code.ToString()) as DelegateDummyReceive;
		delegateDummyReceive(body);
	}

	private void Awake()
	{
		// Keeps this singleton's object alive across scene loads, so packets still have a receiver
		// after a scene change.
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	/// <summary>
	/// The signature that every handler must match for the name-based binding in OnReceivePacket.
	/// </summary>
	private delegate void DelegateDummyReceive(object body);
}
