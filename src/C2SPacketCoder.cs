/// <summary>
/// Converts packets between raw bytes and typed packet objects, using an integer command id as the
/// key. Decode hands a byte array to the matching C2SPacketDecoder method and returns its result as
/// object. Encode casts an object to the type that id expects and hands it to the matching
/// C2SPacketEncoder method, which also reports through isCrypt. Both methods are static and read no
/// fields, so the class keeps no state and needs no call order. An id with no case label, or one
/// whose case returns null, yields null from both methods, and Encode also sets isCrypt to false
/// for such ids.
/// </summary>
public sealed class C2SPacketCoder
{
	/// <summary>
	/// Looks up cmd in a single switch and returns whatever the paired decoder returns, boxed as
	/// object, so the caller must cast it to the concrete packet type it expects for that id. When
	/// an id has no case, or its case returns null, no decoder runs and bodyBuffer is ignored.
	/// Example: Decode(12, buf) returns the result of DecodePacketCSRqLoginZipi(buf), while
	/// Decode(7, buf) matches no label and returns null. No length or null check is made on
	/// bodyBuffer before it is passed on.
	/// </summary>
	public static object Decode(int cmd, byte[] bodyBuffer)
	{
		// The switch compares the raw int with no range check first. Negative ids, zero, and ids
		// in the gaps between listed values (7 to 9, 64 to 99, 109 to 149 and so on) all reach the
		// default branch. A new id must be added both here and in Encode's switch, or the two
		// directions no longer cover the same ids.
		switch (cmd)
		{
			// Id 1 decodes a C2SPacketHeader rather than a body type, through the same dispatch as
			// the bodies. A caller that sends header bytes through Decode with id 1 gets that
			// header object back and casts it to C2SPacketHeader.
			case 1:
				return C2SPacketDecoder.DecodeC2SPacketHeader(bodyBuffer);
			// Ids 2 and 3 call a request (CSRq) decoder and then the response (CSRs) decoder of
			// the same name. That Rq-then-Rs naming recurs through much of the table, but the
			// switch never checks it, and which id is even or odd shifts in places. Read each case
			// before assuming a pairing.
			case 2:
				return C2SPacketDecoder.DecodePacketCSRqPing(bodyBuffer);
			case 3:
				return C2SPacketDecoder.DecodePacketCSRsPing(bodyBuffer);
			case 4:
				return C2SPacketDecoder.DecodePacketCSRqGMCommand(bodyBuffer);
			case 5:
				return C2SPacketDecoder.DecodePacketCSRsGMCommand(bodyBuffer);
			// Id 6 calls a decoder whose name begins with SC rather than CS. The switch only
			// compares cmd, so such a prefix has no effect on which method runs.
			case 6:
				return C2SPacketDecoder.DecodePacketSCNtCommonError(bodyBuffer);
			// Ids 7, 8 and 9 have no label and return null through default. From id 10 the table
			// resumes with Rq/Rs pairs on even/odd ids up to 19.
			case 10:
				return C2SPacketDecoder.DecodePacketCSRqClientVersionCheck(bodyBuffer);
			case 11:
				return C2SPacketDecoder.DecodePacketCSRsClientVersionCheck(bodyBuffer);
			case 12:
				return C2SPacketDecoder.DecodePacketCSRqLoginZipi(bodyBuffer);
			case 13:
				return C2SPacketDecoder.DecodePacketCSRsLoginZipi(bodyBuffer);
			case 14:
				return C2SPacketDecoder.DecodePacketCSRqLoginKakao(bodyBuffer);
			case 15:
				return C2SPacketDecoder.DecodePacketCSRsLoginKakao(bodyBuffer);
			case 16:
				return C2SPacketDecoder.DecodePacketCSRqLoginPW(bodyBuffer);
			case 17:
				return C2SPacketDecoder.DecodePacketCSRsLoginPW(bodyBuffer);
			case 18:
				return C2SPacketDecoder.DecodePacketCSRqLoginRalletix(bodyBuffer);
			case 19:
				return C2SPacketDecoder.DecodePacketCSRsLoginRalletix(bodyBuffer);
			// Id 20 has a label but returns null without calling any decoder, so bodyBuffer is
			// never read. The caller sees the same null as for an unlisted id and cannot tell the
			// two apart from the return value. Its neighbour 21 does decode, so the null belongs
			// to this one id, not to a range.
			case 20:
				return null;
			// Id 21 decodes a CSRs type with no CSRq decoder on the id before it, because 20 is
			// the null case. Ids 22 to 29 then return to Rq on even ids and Rs on odd ids.
			case 21:
				return C2SPacketDecoder.DecodePacketCSRsGameServerInfo(bodyBuffer);
			case 22:
				return C2SPacketDecoder.DecodePacketCSRqLoginKakaoGuest(bodyBuffer);
			case 23:
				return C2SPacketDecoder.DecodePacketCSRsLoginKakaoGuest(bodyBuffer);
			case 24:
				return C2SPacketDecoder.DecodePacketCSRqRestoreAccount(bodyBuffer);
			case 25:
				return C2SPacketDecoder.DecodePacketCSRsRestoreAccount(bodyBuffer);
			case 26:
				return C2SPacketDecoder.DecodePacketCSRqRegistNickName(bodyBuffer);
			case 27:
				return C2SPacketDecoder.DecodePacketCSRsRegistNickName(bodyBuffer);
			case 28:
				return C2SPacketDecoder.DecodePacketCSRqUpdateNickName(bodyBuffer);
			case 29:
				return C2SPacketDecoder.DecodePacketCSRsUpdateNickName(bodyBuffer);
			// Like 20, id 30 returns null directly. Giving it a decoder also calls for an encoder
			// in Encode's case 30, which currently returns null with isCrypt set to false.
			case 30:
				return null;
			case 31:
				return C2SPacketDecoder.DecodePacketCSRsNewRequestCheck(bodyBuffer);
			// Id 32 calls a notification (CSNt) decoder with no request before it, which flips the
			// parity. From 33 the request sits on the odd id and its response on the following
			// even id (33 and 34, 35 and 36, and on to 41 and 42).
			case 32:
				return C2SPacketDecoder.DecodePacketCSNtAddFriend(bodyBuffer);
			case 33:
				return C2SPacketDecoder.DecodePacketCSRqFriendList(bodyBuffer);
			case 34:
				return C2SPacketDecoder.DecodePacketCSRsFriendList(bodyBuffer);
			case 35:
				return C2SPacketDecoder.DecodePacketCSRqFriendResponseList(bodyBuffer);
			case 36:
				return C2SPacketDecoder.DecodePacketCSRsFriendResponseList(bodyBuffer);
			case 37:
				return C2SPacketDecoder.DecodePacketCSRqFriendRequestList(bodyBuffer);
			case 38:
				return C2SPacketDecoder.DecodePacketCSRsFriendRequestList(bodyBuffer);
			case 39:
				return C2SPacketDecoder.DecodePacketCSRqSearchFriend(bodyBuffer);
			case 40:
				return C2SPacketDecoder.DecodePacketCSRsSearchFriend(bodyBuffer);
			case 41:
				return C2SPacketDecoder.DecodePacketCSRqAddFriend(bodyBuffer);
			case 42:
				return C2SPacketDecoder.DecodePacketCSRsAddFriend(bodyBuffer);
			// Ids 43 and 44 both call request decoders back to back. The next response, at 45,
			// carries the ResponseFriend name, so the response pairs with 44 and not with 43.
			case 43:
				return C2SPacketDecoder.DecodePacketCSRqAddFriendPlatformID(bodyBuffer);
			case 44:
				return C2SPacketDecoder.DecodePacketCSRqResponseFriend(bodyBuffer);
			case 45:
				return C2SPacketDecoder.DecodePacketCSRsResponseFriend(bodyBuffer);
			case 46:
				return C2SPacketDecoder.DecodePacketCSRqGetUserInfo(bodyBuffer);
			case 47:
				return C2SPacketDecoder.DecodePacketCSRsGetUserInfo(bodyBuffer);
			case 48:
				return C2SPacketDecoder.DecodePacketCSRqRemoveRequestFriend(bodyBuffer);
			case 49:
				return C2SPacketDecoder.DecodePacketCSRsRemoveRequestFriend(bodyBuffer);
			case 50:
				return C2SPacketDecoder.DecodePacketCSRqRemoveFriend(bodyBuffer);
			case 51:
				return C2SPacketDecoder.DecodePacketCSRsRemoveFriend(bodyBuffer);
			case 52:
				return C2SPacketDecoder.DecodePacketCSRqSetFriendRequest(bodyBuffer);
			case 53:
				return C2SPacketDecoder.DecodePacketCSRsSetFriendRequest(bodyBuffer);
			case 54:
				return C2SPacketDecoder.DecodePacketCSRqResponseInviteFriend(bodyBuffer);
			case 55:
				return C2SPacketDecoder.DecodePacketCSRsResponseInviteFriend(bodyBuffer);
			// Id 56 calls a CSNt decoder sharing its name with the Rq/Rs pair at 54 and 55. The
			// three ids each reach a different method, and each returns its own type.
			case 56:
				return C2SPacketDecoder.DecodePacketCSNtResponseInviteFriend(bodyBuffer);
			// Id 57 returns null, and the next id, 58, decodes a CSRs type. The same pattern
			// repeats at 61 and 62: a null case directly before a response decoder.
			case 57:
				return null;
			case 58:
				return C2SPacketDecoder.DecodePacketCSRsFriendCount(bodyBuffer);
			case 59:
				return C2SPacketDecoder.DecodePacketCSRqKakaoFriendList(bodyBuffer);
			case 60:
				return C2SPacketDecoder.DecodePacketCSRsKakaoFriendList(bodyBuffer);
			case 61:
				return null;
			case 62:
				return C2SPacketDecoder.DecodePacketCSRsFriendListInfo(bodyBuffer);
			// Id 63 is the last label before a gap. Ids 64 to 99 have no case and return null
			// through default.
			case 63:
				return C2SPacketDecoder.DecodePacketCSNtUpdateUserExpInfo(bodyBuffer);
			// Ids 100 to 108 call decoders named for game-server login, relogin and moves. The
			// request/response parity is back on even/odd here, and 106 breaks it with a null
			// case.
			case 100:
				return C2SPacketDecoder.DecodePacketCSRqLoginGameServer(bodyBuffer);
			case 101:
				return C2SPacketDecoder.DecodePacketCSRsLoginGameServer(bodyBuffer);
			case 102:
				return C2SPacketDecoder.DecodePacketCSRqReLoginGameServer(bodyBuffer);
			case 103:
				return C2SPacketDecoder.DecodePacketCSRsReLoginGameServer(bodyBuffer);
			case 104:
				return C2SPacketDecoder.DecodePacketCSRqMoveInGameServer(bodyBuffer);
			case 105:
				return C2SPacketDecoder.DecodePacketCSRsMoveInGameserver(bodyBuffer);
			case 106:
				return null;
			case 107:
				return C2SPacketDecoder.DecodePacketCSRsMoveOutBeforeGameServer(bodyBuffer);
			// Id 108 calls a CSNt decoder whose name is used as it stands. Ids 109 to 149 are
			// unlisted and reach default.
			case 108:
				return C2SPacketDecoder.DecodePacketCSNtAttacheUserSocialInfo(bodyBuffer);
			// Ids 150 to 153 hold a request/response pair, a null case at 152, and a single CSRs
			// decoder at 153.
			case 150:
				return C2SPacketDecoder.DecodePacketCSRqWithdrawalAccount(bodyBuffer);
			case 151:
				return C2SPacketDecoder.DecodePacketCSRsWithdrawalAccount(bodyBuffer);
			case 152:
				return null;
			case 153:
				return C2SPacketDecoder.DecodePacketCSRsEnterGameServer(bodyBuffer);
			// Id 200 returns null while 201 decodes a CSRs type. The same null-then-response shape
			// appears at 202 and 203, so in this range the id just before a response decoder is
			// often a null case rather than a request decoder.
			case 200:
				return null;
			case 201:
				return C2SPacketDecoder.DecodePacketCSRsUserInfo(bodyBuffer);
			case 202:
				return null;
			case 203:
				return C2SPacketDecoder.DecodePacketCSRsUserInventory(bodyBuffer);
			// Ids 204 to 206 each decode a separate CSNt type, one per item category named in the
			// method. They are independent labels, and no shared logic joins them in this switch.
			case 204:
				return C2SPacketDecoder.DecodePacketCSNtUserProductItem(bodyBuffer);
			case 205:
				return C2SPacketDecoder.DecodePacketCSNtUserCouponItem(bodyBuffer);
			case 206:
				return C2SPacketDecoder.DecodePacketCSNtUserGeneralItem(bodyBuffer);
			case 207:
				return C2SPacketDecoder.DecodePacketCSRqUserSocialInfo(bodyBuffer);
			case 208:
				return C2SPacketDecoder.DecodePacketCSRsUserSocialInfo(bodyBuffer);
			// Ids 209 to 212 use the CSSn prefix. The prefix, like SC or Nt, does not affect
			// dispatch; only the id selects the method.
			case 209:
				return C2SPacketDecoder.DecodePacketCSSnUserFlower(bodyBuffer);
			case 210:
				return C2SPacketDecoder.DecodePacketCSSnUserGold(bodyBuffer);
			case 211:
				return C2SPacketDecoder.DecodePacketCSSnUserStar(bodyBuffer);
			case 212:
				return C2SPacketDecoder.DecodePacketCSSnUserMagicPoint(bodyBuffer);
			case 213:
				return C2SPacketDecoder.DecodePacketCSRqCompleteTutorial(bodyBuffer);
			case 214:
				return C2SPacketDecoder.DecodePacketCSRsCompleteTutorial(bodyBuffer);
			// Ids 215 to 226 alternate between null cases and decoders. Ids 216, 222, 224 and 226
			// decode CSRs types, while 220 decodes a CSRq type, so the alternation does not keep
			// one direction.
			case 215:
				return null;
			case 216:
				return C2SPacketDecoder.DecodePacketCSRsCompleteGachaTutorial(bodyBuffer);
			case 217:
				return C2SPacketDecoder.DecodePacketCSSnUserItem(bodyBuffer);
			case 218:
				return C2SPacketDecoder.DecodePacketCSSnUserProductItem(bodyBuffer);
			// Id 219 returns null even though the following id decodes a request named for the
			// upgrade tutorial. The null is not the request half of a pair.
			case 219:
				return null;
			case 220:
				return C2SPacketDecoder.DecodePacketCSRqCompleteUpgradeTutorial(bodyBuffer);
			case 221:
				return null;
			case 222:
				return C2SPacketDecoder.DecodePacketCSRsCompletePaintTutorial(bodyBuffer);
			case 223:
				return null;
			case 224:
				return C2SPacketDecoder.DecodePacketCSRsCompleteDecomposeTutorial(bodyBuffer);
			case 225:
				return null;
			case 226:
				return C2SPacketDecoder.DecodePacketCSRsCompleteMakePartsTutorial(bodyBuffer);
			// Ids 227 to 229 call three CSNt decoders in sequence. Ids 230 to 299 are unlisted and
			// fall to default.
			case 227:
				return C2SPacketDecoder.DecodePacketCSNtAddInventory(bodyBuffer);
			case 228:
				return C2SPacketDecoder.DecodePacketCSNtGainItem(bodyBuffer);
			case 229:
				return C2SPacketDecoder.DecodePacketCSNtChangeInventoryInfo(bodyBuffer);
			// Ids 300 to 302 close this block. The decoder at 302 is called by the exact
			// identifier DecodePacketCSNtSendRetrunRewardPostToFlowerSender, and Encode's case 302
			// uses the matching identifier for both method and type.
			case 300:
				return C2SPacketDecoder.DecodePacketCSRqKakaoAppFriendInfo(bodyBuffer);
			case 301:
				return C2SPacketDecoder.DecodePacketCSRsKakaoAppFriendInfo(bodyBuffer);
			case 302:
				return C2SPacketDecoder.DecodePacketCSNtSendRetrunRewardPostToFlowerSender(bodyBuffer);
			// Ids 500 to 544 call decoders named for game rooms, readiness, tracks, game start and
			// matching. Ids 303 to 499 are unlisted.
			case 500:
				return C2SPacketDecoder.DecodePacketCSRqCreateGameRoom(bodyBuffer);
			case 501:
				return C2SPacketDecoder.DecodePacketCSRsCreateGameRoom(bodyBuffer);
			case 502:
				return C2SPacketDecoder.DecodePacketCSRqJoinGameRoom(bodyBuffer);
			case 503:
				return C2SPacketDecoder.DecodePacketCSRsJoinGameRoom(bodyBuffer);
			case 504:
				return C2SPacketDecoder.DecodePacketCSRqQuickJoinGameRoom(bodyBuffer);
			case 505:
				return C2SPacketDecoder.DecodePacketCSRsQuickJoinGameRoom(bodyBuffer);
			// Id 506 returns null between the quick-join pair (504, 505) and the leave-room
			// response at 507. The leave response therefore has no request decoder on the id
			// before it.
			case 506:
				return null;
			case 507:
				return C2SPacketDecoder.DecodePacketCSRsLeaveGameRoom(bodyBuffer);
			// Ids 508 and 509 are consecutive null cases. Both return without reading bodyBuffer,
			// as the default branch does.
			case 508:
				return null;
			case 509:
				return null;
			// Ids 510 to 521 all decode, mixing Rs, Nt, Rq and Sn types. A caller must know the
			// concrete type for each id; the return type gives no hint.
			case 510:
				return C2SPacketDecoder.DecodePacketCSRsGameRoomInfo(bodyBuffer);
			case 511:
				return C2SPacketDecoder.DecodePacketCSNtRelayServerInfo(bodyBuffer);
			case 512:
				return C2SPacketDecoder.DecodePacketCSNtEnterRoomPlayer(bodyBuffer);
			case 513:
				return C2SPacketDecoder.DecodePacketCSNtLeaveRoomPlayer(bodyBuffer);
			case 514:
				return C2SPacketDecoder.DecodePacketCSRqReadyGameRoom(bodyBuffer);
			case 515:
				return C2SPacketDecoder.DecodePacketCSRsReadyGameRoom(bodyBuffer);
			case 516:
				return C2SPacketDecoder.DecodePacketCSSnChangeReadyState(bodyBuffer);
			case 517:
				return C2SPacketDecoder.DecodePacketCSSnEnableGameStart(bodyBuffer);
			case 518:
				return C2SPacketDecoder.DecodePacketCSNtChangeMaster(bodyBuffer);
			case 519:
				return C2SPacketDecoder.DecodePacketCSRqChangeTrack(bodyBuffer);
			case 520:
				return C2SPacketDecoder.DecodePacketCSRsChangeTrack(bodyBuffer);
			case 521:
				return C2SPacketDecoder.DecodePacketCSRqStartGame(bodyBuffer);
			// Id 522 returns null between the start-game request at 521 and the start-game
			// response at 523. So the request and its response in this pair are two ids apart, not
			// one.
			case 522:
				return null;
			case 523:
				return C2SPacketDecoder.DecodePacketCSRsStartGame(bodyBuffer);
			case 524:
				return C2SPacketDecoder.DecodePacketCSNtStartGame(bodyBuffer);
			case 525:
				return null;
			// Id 526 calls a decoder named for a gacha purchase inside the room block, and 527
			// calls a CSSn decoder. Position in the table does not group methods by subject.
			case 526:
				return C2SPacketDecoder.DecodePacketCSRsBuyConsumableGacha(bodyBuffer);
			case 527:
				return C2SPacketDecoder.DecodePacketCSSnGoalinUser(bodyBuffer);
			case 528:
				return null;
			case 529:
				return C2SPacketDecoder.DecodePacketCSRsPublicGameRoom(bodyBuffer);
			// Ids 530, 531 and 532 are three null cases in a row. All three return null, exactly
			// as an unlisted id would.
			case 530:
				return null;
			case 531:
				return null;
			case 532:
				return null;
			case 533:
				return C2SPacketDecoder.DecodePacketCSNtGameReview(bodyBuffer);
			case 534:
				return C2SPacketDecoder.DecodePacketCSNtRoomUserState(bodyBuffer);
			case 535:
				return C2SPacketDecoder.DecodePacketCSRqTeamChange(bodyBuffer);
			case 536:
				return C2SPacketDecoder.DecodePacketCSRsTeamChange(bodyBuffer);
			case 537:
				return C2SPacketDecoder.DecodePacketCSRqCreatePracticeGameRoom(bodyBuffer);
			// The decoder for 538 is named DecodePacketCsRsCreatePracticeGameRoom, with lowercase
			// s in Cs. The call must match that exact spelling, and Encode's case 538 casts to the
			// type PacketCsRsCreatePracticeGameRoom with the same spelling.
			case 538:
				return C2SPacketDecoder.DecodePacketCsRsCreatePracticeGameRoom(bodyBuffer);
			case 539:
				return C2SPacketDecoder.DecodePacketCSNtLeaveRoomPlayerInGame(bodyBuffer);
			case 540:
				return C2SPacketDecoder.DecodePacketCSNtChangeMasterInGame(bodyBuffer);
			// Ids 541 to 544 follow the usual layout: a registration request and response, a null
			// case at 543, and an unregistration response at 544.
			case 541:
				return C2SPacketDecoder.DecodePacketCSRqMatchingRegist(bodyBuffer);
			case 542:
				return C2SPacketDecoder.DecodePacketCSRsMatchingRegist(bodyBuffer);
			case 543:
				return null;
			case 544:
				return C2SPacketDecoder.DecodePacketCSRsMatchingUnregist(bodyBuffer);
			// Ids 600 to 605 call invitation and notify decoders. 600 uses the CSCn prefix and 601
			// uses CSSn, and both are dispatched like any other id. Ids 545 to 599 are unlisted.
			case 600:
				return C2SPacketDecoder.DecodePacketCSCnInviteFriendInGameRoom(bodyBuffer);
			case 601:
				return C2SPacketDecoder.DecodePacketCSSnInviteFriendInGameRoom(bodyBuffer);
			case 602:
				return C2SPacketDecoder.DecodePacketCSRqKakaoInviteFriend(bodyBuffer);
			case 603:
				return C2SPacketDecoder.DecodePacketCSRsKakaoInviteFriend(bodyBuffer);
			case 604:
				return C2SPacketDecoder.DecodePacketCSRqNotifySeason1Friend(bodyBuffer);
			case 605:
				return C2SPacketDecoder.DecodePacketCSRsNotifySeason1Friend(bodyBuffer);
			// Ids 700 to 704 are five consecutive null cases, and the first id in this block that
			// decodes is 705. Ids 606 to 699 are unlisted.
			case 700:
				return null;
			case 701:
				return null;
			case 702:
				return null;
			case 703:
				return null;
			case 704:
				return null;
			case 705:
				return C2SPacketDecoder.DecodePacketCSRqMultiLapTime(bodyBuffer);
			case 706:
				return C2SPacketDecoder.DecodePacketCSRsMultiLapTime(bodyBuffer);
			case 707:
				return C2SPacketDecoder.DecodePacketCSNtStartRetireCountdown(bodyBuffer);
			case 708:
				return C2SPacketDecoder.DecodePacketCSNtEndGame(bodyBuffer);
			// Ids 707 to 709 call three CSNt decoders, followed by three null cases at 710, 711
			// and 712.
			case 709:
				return C2SPacketDecoder.DecodePacketCSNtTimeAttackEndGame(bodyBuffer);
			case 710:
				return null;
			case 711:
				return null;
			case 712:
				return null;
			case 713:
				return C2SPacketDecoder.DecodePacketCSNtMoveWaitRoom(bodyBuffer);
			// Ids 714 and 715 form a request/response pair. Id 716 returns null, then 717 decodes
			// a CSRs type with no request decoder before it.
			case 714:
				return C2SPacketDecoder.DecodePacketCSRqEnterWaitRoom(bodyBuffer);
			case 715:
				return C2SPacketDecoder.DecodePacketCSRsEnterWaitRoom(bodyBuffer);
			case 716:
				return null;
			case 717:
				return C2SPacketDecoder.DecodePacketCSRsGamePlayID(bodyBuffer);
			case 718:
				return C2SPacketDecoder.DecodePacketCSRqDefenseSuccess(bodyBuffer);
			// Ids 718 and 719 are the last pair in this block. Ids 720 to 799 are unlisted and
			// reach default.
			case 719:
				return C2SPacketDecoder.DecodePacketCSRsDefenseSuccess(bodyBuffer);
			// Ids 800 to 809 call decoders whose names drop the CS prefix (for example
			// DecodePacketUseWarp and DecodePacketUseItem). 805 and 807 are null cases within the
			// block.
			case 800:
				return C2SPacketDecoder.DecodePacketSpawnIcefiled(bodyBuffer);
			case 801:
				return C2SPacketDecoder.DecodePacketUseWarp(bodyBuffer);
			case 802:
				return C2SPacketDecoder.DecodePacketWarpMoveTo(bodyBuffer);
			case 803:
				return C2SPacketDecoder.DecodePacketUseDragon(bodyBuffer);
			case 804:
				return C2SPacketDecoder.DecodePacketUseItem(bodyBuffer);
			case 805:
				return null;
			case 806:
				return C2SPacketDecoder.DecodePacketCSRsWinningStreakGuardTicket(bodyBuffer);
			case 807:
				return null;
			// Id 808 calls a decoder whose name starts with S2CRes. As with the other prefixes,
			// the name does not change how the switch dispatches.
			case 808:
				return C2SPacketDecoder.DecodePacketS2CResPickUpPuzzleItem(bodyBuffer);
			case 809:
				return C2SPacketDecoder.DecodePacketUseBalloon(bodyBuffer);
			// Ids 900 to 921 call item decoders: equip, decompose, compose, enhance, evolve,
			// exchange and sell. Ids 810 to 899 are unlisted.
			case 900:
				return C2SPacketDecoder.DecodePacketCSRqEquipItem(bodyBuffer);
			case 901:
				return C2SPacketDecoder.DecodePacketCSRsEquipItem(bodyBuffer);
			case 902:
				return C2SPacketDecoder.DecodePacketCSNtModifyElementItemStatus(bodyBuffer);
			case 903:
				return C2SPacketDecoder.DecodePacketCSNtModifyRecipeItemStatus(bodyBuffer);
			case 904:
				return C2SPacketDecoder.DecodePacketCSRqDecomposeItem(bodyBuffer);
			// Ids 905, 906 and 907 are three response decoders after the single decompose request
			// at 904. The caller picks which response type to expect by the id it receives, not by
			// the request it sent.
			case 905:
				return C2SPacketDecoder.DecodePacketCSRsDecomposedCarPartsItem(bodyBuffer);
			case 906:
				return C2SPacketDecoder.DecodePacketCSRsDecomposedRecipeItem(bodyBuffer);
			case 907:
				return C2SPacketDecoder.DecodePacketCSRsDecomposedItem(bodyBuffer);
			case 908:
				return C2SPacketDecoder.DecodePacketCSRqElementCompose(bodyBuffer);
			case 909:
				return C2SPacketDecoder.DecodePacketCSRsElementCompose(bodyBuffer);
			case 910:
				return C2SPacketDecoder.DecodePacketCSRqEquipOneItem(bodyBuffer);
			case 911:
				return C2SPacketDecoder.DecodePacketCSRsEquipOneItem(bodyBuffer);
			case 912:
				return C2SPacketDecoder.DecodePacketCSRqItemEnhance(bodyBuffer);
			case 913:
				return C2SPacketDecoder.DecodePacketCSRsItemEnhance(bodyBuffer);
			case 914:
				return C2SPacketDecoder.DecodePacketCSRqItemCompose(bodyBuffer);
			case 915:
				return C2SPacketDecoder.DecodePacketCSRsItemCompose(bodyBuffer);
			case 916:
				return C2SPacketDecoder.DecodePacketCSRqItemEvolution(bodyBuffer);
			case 917:
				return C2SPacketDecoder.DecodePacketCSRsItemEvolution(bodyBuffer);
			// Ids 918 and 919 use the C2SReq and S2CRes prefixes instead of CSRq and CSRs. They
			// remain a request/response pair by id order only.
			case 918:
				return C2SPacketDecoder.DecodePacketC2SReqExchangeItem(bodyBuffer);
			case 919:
				return C2SPacketDecoder.DecodePacketS2CResExchangeItem(bodyBuffer);
			case 920:
				return C2SPacketDecoder.DecodePacketCSRqSellItems(bodyBuffer);
			case 921:
				return C2SPacketDecoder.DecodePacketCSRsSellItems(bodyBuffer);
			// Ids 1000 to 1035 call shop, in-app purchase and billing decoders. Ids 922 to 999 are
			// unlisted and return null.
			case 1000:
				return C2SPacketDecoder.DecodePacketCSRqBuyItemSilver(bodyBuffer);
			case 1001:
				return C2SPacketDecoder.DecodePacketCSRsBuyItemSilver(bodyBuffer);
			case 1002:
				return C2SPacketDecoder.DecodePacketCSRqBuyItemGold(bodyBuffer);
			case 1003:
				return C2SPacketDecoder.DecodePacketCSRsBuyItemGold(bodyBuffer);
			case 1004:
				return C2SPacketDecoder.DecodePacketCSRqBuyInAppItem(bodyBuffer);
			case 1005:
				return C2SPacketDecoder.DecodePacketCSRsBuyInAppItem(bodyBuffer);
			case 1006:
				return C2SPacketDecoder.DecodePacketCSRqBuyPackageItem(bodyBuffer);
			case 1007:
				return C2SPacketDecoder.DecodePacketCSRsBuyPackageItem(bodyBuffer);
			// Ids 1008 and 1009 are two request decoders in a row with no response decoder after
			// either. Id 1010 starts a new request/response pair.
			case 1008:
				return C2SPacketDecoder.DecodePacketCSRqUpdateUserGold(bodyBuffer);
			case 1009:
				return C2SPacketDecoder.DecodePacketCSRqUpdateUserStar(bodyBuffer);
			case 1010:
				return C2SPacketDecoder.DecodePacketCSRqBuySpecialItem(bodyBuffer);
			case 1011:
				return C2SPacketDecoder.DecodePacketCSRsBuySpecialItem(bodyBuffer);
			case 1012:
				return C2SPacketDecoder.DecodePacketCSRqBuyPeriodItem(bodyBuffer);
			case 1013:
				return C2SPacketDecoder.DecodePacketCSRsBuyPeriodItem(bodyBuffer);
			// Id 1014 calls a CSRs decoder named for updating a period item. It directly follows
			// the period-item purchase pair at 1012 and 1013 and has no request decoder of its
			// own.
			case 1014:
				return C2SPacketDecoder.DecodePacketCSRsUpdatePeriodItem(bodyBuffer);
			// Ids 1015 to 1022 hold four request/response pairs: purchase transaction id, purchase
			// verify, gift transaction id, and gift verify. The names differ by one word, so check
			// the id before editing a case.
			case 1015:
				return C2SPacketDecoder.DecodePacketCSRqInAppPurchaseTransactionID(bodyBuffer);
			case 1016:
				return C2SPacketDecoder.DecodePacketCSRsInAppPurchaseTransactionID(bodyBuffer);
			case 1017:
				return C2SPacketDecoder.DecodePacketCSRqInAppPurchaseVerify(bodyBuffer);
			case 1018:
				return C2SPacketDecoder.DecodePacketCSRsInAppPurchaseVerify(bodyBuffer);
			case 1019:
				return C2SPacketDecoder.DecodePacketCSRqInAppGiftTransactionID(bodyBuffer);
			case 1020:
				return C2SPacketDecoder.DecodePacketCSRsInAppGiftTransactionID(bodyBuffer);
			case 1021:
				return C2SPacketDecoder.DecodePacketCSRqInAppGiftVerify(bodyBuffer);
			case 1022:
				return C2SPacketDecoder.DecodePacketCSRsInAppGiftVerify(bodyBuffer);
			case 1023:
				return C2SPacketDecoder.DecodePacketCSRqInAppItemInfo(bodyBuffer);
			case 1024:
				return C2SPacketDecoder.DecodePacketCSRsInAppItemInfo(bodyBuffer);
			case 1025:
				return C2SPacketDecoder.DecodePacketCSRqConfirmBilling(bodyBuffer);
			case 1026:
				return C2SPacketDecoder.DecodePacketCSRsConfirmBilling(bodyBuffer);
			// Ids 1027 to 1030 call decoders whose names contain TwIw. The names are used as they
			// stand.
			case 1027:
				return C2SPacketDecoder.DecodePacketCSRqTwIwInAppItemInfo(bodyBuffer);
			case 1028:
				return C2SPacketDecoder.DecodePacketCSRsTwIwInAppItemInfo(bodyBuffer);
			case 1029:
				return C2SPacketDecoder.DecodePacketCSRqTwIwConfirmPurchase(bodyBuffer);
			case 1030:
				return C2SPacketDecoder.DecodePacketCSRsTwIwConfirmPurchase(bodyBuffer);
			case 1031:
				return C2SPacketDecoder.DecodePacketCSRqMakeProduct(bodyBuffer);
			case 1032:
				return C2SPacketDecoder.DecodePacketCSRsMakeProduct(bodyBuffer);
			case 1033:
				return C2SPacketDecoder.DecodePacketCSRqEventCharacterPackagePurchaseCount(bodyBuffer);
			case 1034:
				return C2SPacketDecoder.DecodePacketCSRsEventCharacterPackagePurchaseCount(bodyBuffer);
			// Id 1035 calls a single CSNt decoder. Ids 1036 to 1099 are unlisted and reach
			// default.
			case 1035:
				return C2SPacketDecoder.DecodePacketCSNtMonthlyPackagePurchaseCount(bodyBuffer);
			// Ids 1100 to 1123 hold twelve request/response pairs named for upgrades (items,
			// characters, classes, parts skills) and for payment by gold, silver, star or
			// immediately.
			case 1100:
				return C2SPacketDecoder.DecodePacketCSRqUpgradeItem(bodyBuffer);
			case 1101:
				return C2SPacketDecoder.DecodePacketCSRsUpgradeItem(bodyBuffer);
			case 1102:
				return C2SPacketDecoder.DecodePacketCSRqUpgradeCharacter(bodyBuffer);
			case 1103:
				return C2SPacketDecoder.DecodePacketCSRsUpgradeCharacter(bodyBuffer);
			case 1104:
				return C2SPacketDecoder.DecodePacketCSRqUpgradeItemClass(bodyBuffer);
			case 1105:
				return C2SPacketDecoder.DecodePacketCSRsUpgradeItemClass(bodyBuffer);
			case 1106:
				return C2SPacketDecoder.DecodePacketCSRqUpgradeItemByGold(bodyBuffer);
			case 1107:
				return C2SPacketDecoder.DecodePacketCSRsUpgradeItemByGold(bodyBuffer);
			case 1108:
				return C2SPacketDecoder.DecodePacketCSRqUpgradeItemBySilver(bodyBuffer);
			case 1109:
				return C2SPacketDecoder.DecodePacketCSRsUpgradeItemBySilver(bodyBuffer);
			case 1110:
				return C2SPacketDecoder.DecodePacketCSRqUpgradeItemImmediately(bodyBuffer);
			case 1111:
				return C2SPacketDecoder.DecodePacketCSRsUpgradeItemImmediately(bodyBuffer);
			case 1112:
				return C2SPacketDecoder.DecodePacketCSRqUpgradeConfirm(bodyBuffer);
			case 1113:
				return C2SPacketDecoder.DecodePacketCSRsUpgradeConfirm(bodyBuffer);
			case 1114:
				return C2SPacketDecoder.DecodePacketCSRqOpenHiddenSkill(bodyBuffer);
			case 1115:
				return C2SPacketDecoder.DecodePacketCSRsOpenHiddenSkill(bodyBuffer);
			case 1116:
				return C2SPacketDecoder.DecodePacketCSRqUpgradePartsSkillByGold(bodyBuffer);
			case 1117:
				return C2SPacketDecoder.DecodePacketCSRsUpgradePartsSkillByGold(bodyBuffer);
			case 1118:
				return C2SPacketDecoder.DecodePacketCSRqUpgradePartsSkillByStar(bodyBuffer);
			case 1119:
				return C2SPacketDecoder.DecodePacketCSRsUpgradePartsSkillByStar(bodyBuffer);
			case 1120:
				return C2SPacketDecoder.DecodePacketCSRqUpgradePartsSkillImmediately(bodyBuffer);
			case 1121:
				return C2SPacketDecoder.DecodePacketCSRsUpgradePartsSkillImmediately(bodyBuffer);
			case 1122:
				return C2SPacketDecoder.DecodePacketCSRqUpgradePartsSkillConfirm(bodyBuffer);
			case 1123:
				return C2SPacketDecoder.DecodePacketCSRsUpgradePartsSkillConfirm(bodyBuffer);
			// Ids 1150 and 1151 are null cases that open the gacha block. The first decoding id
			// here is 1152.
			case 1150:
				return null;
			case 1151:
				return null;
			case 1152:
				return C2SPacketDecoder.DecodePacketCSRqGachaPaint(bodyBuffer);
			case 1153:
				return C2SPacketDecoder.DecodePacketCSRsGachaPaint(bodyBuffer);
			case 1154:
				return C2SPacketDecoder.DecodePacketCSRqBuyPaint(bodyBuffer);
			case 1155:
				return C2SPacketDecoder.DecodePacketCSRsBuyPaint(bodyBuffer);
			case 1156:
				return C2SPacketDecoder.DecodePacketCSRqGachaCarParts(bodyBuffer);
			case 1157:
				return C2SPacketDecoder.DecodePacketCSRsGachaCarParts(bodyBuffer);
			case 1158:
				return C2SPacketDecoder.DecodePacketCSRqGachaCharacter(bodyBuffer);
			case 1159:
				return C2SPacketDecoder.DecodePacketCSRsGachaCharacter(bodyBuffer);
			// Ids 1160 to 1163 separate the single-pull and ten-pull requests and responses by
			// name. Each of the four ids has its own decoder.
			case 1160:
				return C2SPacketDecoder.DecodePacketCSRqTotalGacha(bodyBuffer);
			case 1161:
				return C2SPacketDecoder.DecodePacketCSRsTotalGacha(bodyBuffer);
			case 1162:
				return C2SPacketDecoder.DecodePacketCSRqTotalGachaTenPull(bodyBuffer);
			case 1163:
				return C2SPacketDecoder.DecodePacketCSRsTotalGachaTenPull(bodyBuffer);
			case 1164:
				return C2SPacketDecoder.DecodePacketCSRqGachaGuageBonus(bodyBuffer);
			case 1165:
				return C2SPacketDecoder.DecodePacketCSRsGachaGuageBonus(bodyBuffer);
			// Id 1166 returns null. Id 1167 calls DecodePacketCsRsGachaGuagePoint, with lowercase
			// s in Cs, and Encode's case 1167 uses the same spelling for its type.
			case 1166:
				return null;
			case 1167:
				return C2SPacketDecoder.DecodePacketCsRsGachaGuagePoint(bodyBuffer);
			case 1168:
				return C2SPacketDecoder.DecodePacketCSRqGacha(bodyBuffer);
			case 1169:
				return C2SPacketDecoder.DecodePacketCSRsGacha(bodyBuffer);
			case 1170:
				return C2SPacketDecoder.DecodePacketCSRqGachaByCoupon(bodyBuffer);
			case 1171:
				return C2SPacketDecoder.DecodePacketCSRsGachaByCoupon(bodyBuffer);
			// Ids 1200 to 1207 call magic box decoders. 1202 and 1203 are null cases between the
			// base purchase pair and the gold and silver pairs. Ids 1172 to 1199 are unlisted.
			case 1200:
				return C2SPacketDecoder.DecodePacketCSRqBuyMagicBox(bodyBuffer);
			case 1201:
				return C2SPacketDecoder.DecodePacketCSRsBuyMagicBox(bodyBuffer);
			case 1202:
				return null;
			case 1203:
				return null;
			case 1204:
				return C2SPacketDecoder.DecodePacketCSRqBuyMagicBoxByGold(bodyBuffer);
			case 1205:
				return C2SPacketDecoder.DecodePacketCSRsBuyMagicBoxByGold(bodyBuffer);
			case 1206:
				return C2SPacketDecoder.DecodePacketCSRqBuyMagicBoxBySilver(bodyBuffer);
			case 1207:
				return C2SPacketDecoder.DecodePacketCSRsBuyMagicBoxBySilver(bodyBuffer);
			// Id 1300 returns null and 1301 decodes the post box response. Ids 1208 to 1299 are
			// unlisted.
			case 1300:
				return null;
			case 1301:
				return C2SPacketDecoder.DecodePacketCSRsLoadPostBox(bodyBuffer);
			case 1302:
				return C2SPacketDecoder.DecodePacketCSRqPostGetAttachment(bodyBuffer);
			// Ids 1303 to 1308 call six CSNoti decoders, one per attachment kind named in the
			// method. They all follow the single attachment request at 1302.
			case 1303:
				return C2SPacketDecoder.DecodePacketCSNotiPostGetAttachmentItem(bodyBuffer);
			case 1304:
				return C2SPacketDecoder.DecodePacketCSNotiPostGetAttachmentGoods(bodyBuffer);
			case 1305:
				return C2SPacketDecoder.DecodePacketCSNotiPostGetAttachmentPaint(bodyBuffer);
			case 1306:
				return C2SPacketDecoder.DecodePacketCSNotiPostGetAttachmentRecipe(bodyBuffer);
			case 1307:
				return C2SPacketDecoder.DecodePacketCSNotiPostGetAttachmentElement(bodyBuffer);
			case 1308:
				return C2SPacketDecoder.DecodePacketCSNotiPostGetAttachmentCoupon(bodyBuffer);
			case 1309:
				return null;
			case 1310:
				return C2SPacketDecoder.DecodePacketCSRsAcceptAllPostFlower(bodyBuffer);
			case 1311:
				return C2SPacketDecoder.DecodePacketCSRqPostDelete(bodyBuffer);
			case 1312:
				return C2SPacketDecoder.DecodePacketCSRsPostDelete(bodyBuffer);
			// Ids 1313, 1314 and 1316 are null cases around the accept-all response decoders at
			// 1315 and 1317.
			case 1313:
				return null;
			case 1314:
				return null;
			case 1315:
				return C2SPacketDecoder.DecodePacketCSRsAcceptAllGameMoney(bodyBuffer);
			case 1316:
				return null;
			case 1317:
				return C2SPacketDecoder.DecodePacketCSRsAcceptAllCash(bodyBuffer);
			// Id 1318 calls a decoder named for game room public state. It sits in this block by
			// number alone, and the switch attaches no grouping meaning to its position.
			case 1318:
				return C2SPacketDecoder.DecodePacketCSNtGameRoomPublicState(bodyBuffer);
			// Ids 1400 to 1414 hold request/response pairs plus one CSNoti decoder at 1410. Ids
			// 1319 to 1399 are unlisted.
			case 1400:
				return C2SPacketDecoder.DecodePacketCSRqGiftPost(bodyBuffer);
			case 1401:
				return C2SPacketDecoder.DecodePacketCSRsGiftPost(bodyBuffer);
			case 1402:
				return C2SPacketDecoder.DecodePacketCSRqAppFriendsRankScore(bodyBuffer);
			case 1403:
				return C2SPacketDecoder.DecodePacketCSRsAppFriendsRankScore(bodyBuffer);
			case 1404:
				return C2SPacketDecoder.DecodePacketCSRqKakaoMsgVerifyAppMsg(bodyBuffer);
			case 1405:
				return C2SPacketDecoder.DecodePacketCSRsKakaoMsgVerifyAppMsg(bodyBuffer);
			case 1406:
				return C2SPacketDecoder.DecodePacketCSRqKakaoMsgConfirmAppMsg(bodyBuffer);
			case 1407:
				return C2SPacketDecoder.DecodePacketCSRsKakaoMsgConfirmAppMsg(bodyBuffer);
			case 1408:
				return C2SPacketDecoder.DecodePacketCSRqChangeOption(bodyBuffer);
			case 1409:
				return C2SPacketDecoder.DecodePacketCSRsChangeOption(bodyBuffer);
			case 1410:
				return C2SPacketDecoder.DecodePacketCSNotiChangeOption(bodyBuffer);
			case 1411:
				return C2SPacketDecoder.DecodePacketCSRqSendRefreshFatigueGoods(bodyBuffer);
			case 1412:
				return C2SPacketDecoder.DecodePacketCSRsSendRefreshFatigueGoods(bodyBuffer);
			case 1413:
				return C2SPacketDecoder.DecodePacketCSRqSetProfileImageOption(bodyBuffer);
			case 1414:
				return C2SPacketDecoder.DecodePacketCSRsSetProfileImageOption(bodyBuffer);
			// Id 1500 returns null. 1501 to 1508 decode player info, profile image and notice
			// types. Ids 1415 to 1499 are unlisted.
			case 1500:
				return null;
			case 1501:
				return C2SPacketDecoder.DecodePacketCSRsMyPlayerInfo(bodyBuffer);
			case 1502:
				return C2SPacketDecoder.DecodePacketCSRqFriendPlayerInfo(bodyBuffer);
			case 1503:
				return C2SPacketDecoder.DecodePacketCSRsFriendPlayerInfo(bodyBuffer);
			case 1504:
				return C2SPacketDecoder.DecodePacketCSRqProfileImgChange(bodyBuffer);
			case 1505:
				return C2SPacketDecoder.DecodePacketCSRsProfileImgChange(bodyBuffer);
			case 1506:
				return C2SPacketDecoder.DecodePacketCSNtProfileImgChange(bodyBuffer);
			case 1507:
				return C2SPacketDecoder.DecodePacketCSRqNoticeChange(bodyBuffer);
			case 1508:
				return C2SPacketDecoder.DecodePacketCSRsNoticeChange(bodyBuffer);
			// Ids 1600 to 1605 call rank decoders, with a null case at 1602 before the
			// previous-week response at 1603.
			case 1600:
				return C2SPacketDecoder.DecodePacketCSRqWeeklyRankUpdate(bodyBuffer);
			case 1601:
				return C2SPacketDecoder.DecodePacketCSRsWeeklyRankUpdate(bodyBuffer);
			case 1602:
				return null;
			case 1603:
				return C2SPacketDecoder.DecodePacketCSRsPrevWeeklyRankInfo(bodyBuffer);
			case 1604:
				return C2SPacketDecoder.DecodePacketCSRqRankListInfo(bodyBuffer);
			case 1605:
				return C2SPacketDecoder.DecodePacketCSRsRankListInfo(bodyBuffer);
			// Id 1650 is the only label between 1606 and 1699. It calls one CSNt decoder.
			case 1650:
				return C2SPacketDecoder.DecodePacketCSNtPushMessage(bodyBuffer);
			// Ids 1700 to 1703 hold the two gift purchase pairs, transaction id and then verify.
			// Their names differ from 1019 to 1022 only by the extra word Purchase.
			case 1700:
				return C2SPacketDecoder.DecodePacketCSRqInAppGiftPurchaseTransactionID(bodyBuffer);
			case 1701:
				return C2SPacketDecoder.DecodePacketCSRsInAppGiftPurchaseTransactionID(bodyBuffer);
			case 1702:
				return C2SPacketDecoder.DecodePacketCSRqInAppGiftPurchaseVerify(bodyBuffer);
			case 1703:
				return C2SPacketDecoder.DecodePacketCSRsInAppGiftPurchaseVerify(bodyBuffer);
			// Ids 1800 and 1900 both return null, and 1801 decodes a daily event response.
			// Everything else from 1704 to 1999 is unlisted.
			case 1800:
				return null;
			case 1801:
				return C2SPacketDecoder.DecodePacketCSRsDailyEvent(bodyBuffer);
			case 1900:
				return null;
			// Ids 2000 and 2001 call decoders whose names contain Dummy. They are dispatched like
			// any other pair.
			case 2000:
				return C2SPacketDecoder.DecodePacketCSRqDummyKakaoAppFriendInfo(bodyBuffer);
			case 2001:
				return C2SPacketDecoder.DecodePacketCSRsDummyKakaoAppFriendInfo(bodyBuffer);
			// Id 2100 returns null. 2101 to 2103 decode a reward-choice response followed by a
			// request/response pair.
			case 2100:
				return null;
			case 2101:
				return C2SPacketDecoder.DecodePacketCSRsChannelPlayRewardChoice(bodyBuffer);
			case 2102:
				return C2SPacketDecoder.DecodePacketCSRqChannelPlayRewardMoreChoiceUseCash(bodyBuffer);
			case 2103:
				return C2SPacketDecoder.DecodePacketCSRsChannelPlayRewardMoreChoiceUseCash(bodyBuffer);
			// Id 2200 calls DecodePacketNtVIPInfo, whose name carries no CS prefix. 2201 returns
			// null, and 2203 decodes a request with no response decoder in this table.
			case 2200:
				return C2SPacketDecoder.DecodePacketNtVIPInfo(bodyBuffer);
			case 2201:
				return null;
			case 2202:
				return C2SPacketDecoder.DecodePacketCSRsUserVIPShopInfo(bodyBuffer);
			case 2203:
				return C2SPacketDecoder.DecodePacketCSRqRefreshTime(bodyBuffer);
			// Ids 3000 to 3039 call decoders named for career mode. Null cases fall on several ids
			// before responses (3000, 3012, 3014, 3024, 3026, 3028, 3031, 3035). Ids 2204 to 2999
			// are unlisted.
			case 3000:
				return null;
			case 3001:
				return C2SPacketDecoder.DecodePacketCSRsCareerEpisodeMap(bodyBuffer);
			case 3002:
				return C2SPacketDecoder.DecodePacketCSRqCareerSelectStage(bodyBuffer);
			case 3003:
				return C2SPacketDecoder.DecodePacketCSRsCareerSelectStage(bodyBuffer);
			case 3004:
				return C2SPacketDecoder.DecodePacketCSRqCareerRaceStart(bodyBuffer);
			case 3005:
				return C2SPacketDecoder.DecodePacketCSRsCareerRaceStart(bodyBuffer);
			case 3006:
				return C2SPacketDecoder.DecodePacketCSRqCareerReRaceStart(bodyBuffer);
			case 3007:
				return C2SPacketDecoder.DecodePacketCSRsCareerReRaceStart(bodyBuffer);
			case 3008:
				return C2SPacketDecoder.DecodePacketCSRqCareerRaceEnd(bodyBuffer);
			case 3009:
				return C2SPacketDecoder.DecodePacketCSRsCareerRaceEnd(bodyBuffer);
			case 3010:
				return C2SPacketDecoder.DecodePacketCSRqCareerForcedOpen(bodyBuffer);
			case 3011:
				return C2SPacketDecoder.DecodePacketCSRsCareerForcedOpen(bodyBuffer);
			// Ids 3012 and 3014 return null just before the response decoders at 3013 and 3015,
			// the same shape as 200 and 201.
			case 3012:
				return null;
			case 3013:
				return C2SPacketDecoder.DecodePacketCSRsLeaveCareerMap(bodyBuffer);
			case 3014:
				return null;
			case 3015:
				return C2SPacketDecoder.DecodePacketCSRsCareerFriendsStageInfo(bodyBuffer);
			case 3016:
				return C2SPacketDecoder.DecodePacketCSRqCareerFriendsProfileInfo(bodyBuffer);
			case 3017:
				return C2SPacketDecoder.DecodePacketCSRsCareerFriendsProfileInfo(bodyBuffer);
			case 3018:
				return C2SPacketDecoder.DecodePacketCSRqUpdateCareerResult(bodyBuffer);
			case 3019:
				return C2SPacketDecoder.DecodePacketCSRsUpdateCareerResult(bodyBuffer);
			case 3020:
				return C2SPacketDecoder.DecodePacketCSRqCareerAskFavor(bodyBuffer);
			case 3021:
				return C2SPacketDecoder.DecodePacketCSRsCareerAskFavor(bodyBuffer);
			case 3022:
				return C2SPacketDecoder.DecodePacketCSRqCareerAcceptFavor(bodyBuffer);
			case 3023:
				return C2SPacketDecoder.DecodePacketCSRsCareerAcceptFavor(bodyBuffer);
			// Ids 3024, 3026 and 3028 alternate with response decoders at 3025, 3027 and 3029.
			// Then 3030 breaks the pattern with a CSNt decoder.
			case 3024:
				return null;
			case 3025:
				return C2SPacketDecoder.DecodePacketCSRsCareerFavorAskList(bodyBuffer);
			case 3026:
				return null;
			case 3027:
				return C2SPacketDecoder.DecodePacketCSRsCareerFavorAcceptList(bodyBuffer);
			case 3028:
				return null;
			case 3029:
				return C2SPacketDecoder.DecodePacketCSRsCareerNewFavorAskCheck(bodyBuffer);
			case 3030:
				return C2SPacketDecoder.DecodePacketCSNtCareerReceiveFavor(bodyBuffer);
			case 3031:
				return null;
			case 3032:
				return C2SPacketDecoder.DecodePacketCSRsCareerPlayRewardChoice(bodyBuffer);
			case 3033:
				return C2SPacketDecoder.DecodePacketCSRqCareerPlayRewardMoreUseCash(bodyBuffer);
			case 3034:
				return C2SPacketDecoder.DecodePacketCSRsCareerPlayRewardMoreUseCash(bodyBuffer);
			// Id 3035 returns null before the favor open time response at 3036. Ids 3037 to 3039
			// then decode a daily stage notification and a purchase pair.
			case 3035:
				return null;
			case 3036:
				return C2SPacketDecoder.DecodePacketCSRsCareerFavorOpenTime(bodyBuffer);
			case 3037:
				return C2SPacketDecoder.DecodePacketCSNtDailyStageInfo(bodyBuffer);
			case 3038:
				return C2SPacketDecoder.DecodePacketCSRqBuyDailyStage(bodyBuffer);
			case 3039:
				return C2SPacketDecoder.DecodePacketCSRsBuyDailyStage(bodyBuffer);
			// Id 3200 returns null. 3201 to 3207 decode social rank responses, request pairs and
			// two CSNt decoders. Ids 3040 to 3199 are unlisted.
			case 3200:
				return null;
			case 3201:
				return C2SPacketDecoder.DecodePacketCSRsSocialRankInfo(bodyBuffer);
			case 3202:
				return C2SPacketDecoder.DecodePacketCSRqSocialItemRaceRank(bodyBuffer);
			case 3203:
				return C2SPacketDecoder.DecodePacketCSRsSocialItemRaceRank(bodyBuffer);
			case 3204:
				return C2SPacketDecoder.DecodePacketCSRqSocialSpeedRaceRank(bodyBuffer);
			case 3205:
				return C2SPacketDecoder.DecodePacketCSRsSocialSpeedRaceRank(bodyBuffer);
			case 3206:
				return C2SPacketDecoder.DecodePacketCSNtChangeFriendSocialItemRank(bodyBuffer);
			case 3207:
				return C2SPacketDecoder.DecodePacketCSNtChangeFriendSocialSpeedRank(bodyBuffer);
			// Id 3300 returns null. 3301 calls a decoder with the SCRs prefix, and 3302 one with
			// the Nt prefix.
			case 3300:
				return null;
			case 3301:
				return C2SPacketDecoder.DecodePacketSCRsCheckPaymentFixedCharge(bodyBuffer);
			case 3302:
				return C2SPacketDecoder.DecodePacketNtUpdateFixedChargeData(bodyBuffer);
			// Ids 3350 and 3351 decode two Nt types, and 3352 returns null. Ids 3353 to 9497 are
			// unlisted and reach default.
			case 3350:
				return C2SPacketDecoder.DecodePacketNtGuerrillaEventInfo(bodyBuffer);
			case 3351:
				return C2SPacketDecoder.DecodePacketNtUpdateGuerrillaUserData(bodyBuffer);
			case 3352:
				return null;
			// Ids 9498 and 9499 are a certificate verify pair. 9500 is the single id between 9501
			// and 9977, which are unlisted.
			case 9498:
				return C2SPacketDecoder.DecodePacketCSRqCertVerify(bodyBuffer);
			case 9499:
				return C2SPacketDecoder.DecodePacketCSRsCertVerify(bodyBuffer);
			case 9500:
				return C2SPacketDecoder.DecodePacketCSGnGmCommand(bodyBuffer);
			// Id 9978 calls a CSCn decoder named for GM commands. It is separate from the CSGn
			// decoder at 9500 and from the Rq/Rs GM pair at 4 and 5, and each id reaches its own
			// method.
			case 9978:
				return C2SPacketDecoder.DecodePacketCSCnGmCommand(bodyBuffer);
			case 9979:
				return C2SPacketDecoder.DecodePacketCSNtAchievementSuccess(bodyBuffer);
			case 9980:
				return C2SPacketDecoder.DecodePacketCSRqStarFriendShip(bodyBuffer);
			case 9981:
				return C2SPacketDecoder.DecodePacketCSRsStarFriendShip(bodyBuffer);
			// Id 9982 returns null before the token response at 9983. Then 9984 and 9985 form an
			// APK certificate verify pair.
			case 9982:
				return null;
			case 9983:
				return C2SPacketDecoder.DecodePacketCSRsAPKCertToken(bodyBuffer);
			case 9984:
				return C2SPacketDecoder.DecodePacketCSRqAPKCertVerify(bodyBuffer);
			case 9985:
				return C2SPacketDecoder.DecodePacketCSRsAPKCertVerify(bodyBuffer);
			// Ids 9987 to 9994 hold four chat and room request/response pairs after the
			// announcement notification at 9986.
			case 9986:
				return C2SPacketDecoder.DecodePacketCSNtAnnouncement(bodyBuffer);
			case 9987:
				return C2SPacketDecoder.DecodePacketCSRqChatting(bodyBuffer);
			case 9988:
				return C2SPacketDecoder.DecodePacketCSRsChatting(bodyBuffer);
			case 9989:
				return C2SPacketDecoder.DecodePacketCSRqRoomChat(bodyBuffer);
			case 9990:
				return C2SPacketDecoder.DecodePacketCSRsRoomChat(bodyBuffer);
			case 9991:
				return C2SPacketDecoder.DecodePacketCSRqRoomChatMessage(bodyBuffer);
			case 9992:
				return C2SPacketDecoder.DecodePacketCSRsRoomChatMessage(bodyBuffer);
			case 9993:
				return C2SPacketDecoder.DecodePacketCSRqRoomBan(bodyBuffer);
			case 9994:
				return C2SPacketDecoder.DecodePacketCSRsRoomBan(bodyBuffer);
			// Ids 9995, 9996 and 9998 return null around the resume notification at 9997. Id 9999
			// decodes a CSRs type.
			case 9995:
				return null;
			case 9996:
				return null;
			case 9997:
				return C2SPacketDecoder.DecodePacketCSNtResume(bodyBuffer);
			case 9998:
				return null;
			case 9999:
				return C2SPacketDecoder.DecodePacketCSRsLoginGameServerInfo(bodyBuffer);
			// Ids 10000 and 10001 are a broadcast ping pair. 10002 returns null before the school
			// block.
			case 10000:
				return C2SPacketDecoder.DecodePacketCSRqRoomBroadcastPing(bodyBuffer);
			case 10001:
				return C2SPacketDecoder.DecodePacketCSRsRoomBroadcastPing(bodyBuffer);
			case 10002:
				return null;
			// Ids 10003 to 10016 call decoders named for a school competition, mixing responses
			// after null cases (10008, 10011, 10013) with request/response pairs.
			case 10003:
				return C2SPacketDecoder.DecodePacketCSRsSchoolCompetitionInfo(bodyBuffer);
			case 10004:
				return C2SPacketDecoder.DecodePacketCSRqSchoolAdmission(bodyBuffer);
			case 10005:
				return C2SPacketDecoder.DecodePacketCSRsSchoolAdmission(bodyBuffer);
			case 10006:
				return C2SPacketDecoder.DecodePacketCSRqSchoolTransfer(bodyBuffer);
			case 10007:
				return C2SPacketDecoder.DecodePacketCSRsSchoolTransfer(bodyBuffer);
			case 10008:
				return null;
			case 10009:
				return C2SPacketDecoder.DecodePacketCSRsRequestInfo(bodyBuffer);
			// Id 10010 calls DecodePacketNtRewardNotify, whose name carries no CS prefix, in the
			// middle of the school block.
			case 10010:
				return C2SPacketDecoder.DecodePacketNtRewardNotify(bodyBuffer);
			case 10011:
				return null;
			case 10012:
				return C2SPacketDecoder.DecodePacketCSRsRequestSchoolTransfer(bodyBuffer);
			case 10013:
				return null;
			case 10014:
				return C2SPacketDecoder.DecodePacketCSRsSchoolRewardComplete(bodyBuffer);
			case 10015:
				return C2SPacketDecoder.DecodePacketCSRqBuyRecommandItem(bodyBuffer);
			case 10016:
				return C2SPacketDecoder.DecodePacketCSRsBuyRecommandItem(bodyBuffer);
			// Ids 10100 to 10103 decode notification types, and 10104 returns null. Ids 10105 to
			// 30099 are unlisted and fall to default.
			case 10100:
				return C2SPacketDecoder.DecodePacketCSNotiShopEvent(bodyBuffer);
			case 10101:
				return C2SPacketDecoder.DecodePacketCSNotiRoomEvent(bodyBuffer);
			case 10102:
				return C2SPacketDecoder.DecodePacketCSNtFirstBuyCheckForAndroid(bodyBuffer);
			case 10103:
				return C2SPacketDecoder.DecodePacketCSNtReturnUserReward(bodyBuffer);
			case 10104:
				return null;
			// Id 30100 returns null, and 30101 decodes a reward event response. 30102 and 30103
			// call two SCNt decoders.
			case 30100:
				return null;
			case 30101:
				return C2SPacketDecoder.DecodePacketCSRsGameRewardEvent(bodyBuffer);
			case 30102:
				return C2SPacketDecoder.DecodePacketSCNtEventGameRewardPolicy(bodyBuffer);
			case 30103:
				return C2SPacketDecoder.DecodePacketSCNtEventGameRewardPolicyEnd(bodyBuffer);
			case 30104:
				return null;
			case 30105:
				return C2SPacketDecoder.DecodePacketCSRsItemSaleEvent(bodyBuffer);
			// Ids 30106 and 30107 call DecodePacketRqEchoString and DecodePacketRsEchoString, a
			// pair whose names have no CS prefix.
			case 30106:
				return C2SPacketDecoder.DecodePacketRqEchoString(bodyBuffer);
			case 30107:
				return C2SPacketDecoder.DecodePacketRsEchoString(bodyBuffer);
			case 30108:
				return null;
			case 30109:
				return C2SPacketDecoder.DecodePacketCSNotiItemExpired(bodyBuffer);
			case 30110:
				return C2SPacketDecoder.DecodePacketCSNotiPlayerLookChange(bodyBuffer);
			case 30111:
				return C2SPacketDecoder.DecodePacketCSRqSocialProfileByPlatformID(bodyBuffer);
			case 30112:
				return C2SPacketDecoder.DecodePacketCSRsSocialProfileByPlatformID(bodyBuffer);
			// Id 30113 returns null before the achievement list response at 30114. 30115 and 30116
			// are two CSNt decoders for achievement updates.
			case 30113:
				return null;
			case 30114:
				return C2SPacketDecoder.DecodePacketCSRsAchievementList(bodyBuffer);
			case 30115:
				return C2SPacketDecoder.DecodePacketCSNtUpdateAchievementList(bodyBuffer);
			case 30116:
				return C2SPacketDecoder.DecodePacketCSNtCompleteAchievement(bodyBuffer);
			case 30117:
				return null;
			case 30118:
				return C2SPacketDecoder.DecodePacketCSRsDailyMission(bodyBuffer);
			case 30119:
				return C2SPacketDecoder.DecodePacketCSNtCompleteDailyMission(bodyBuffer);
			// Ids 30120 to 30125 hold three request/response pairs. The last of them, 30124 and
			// 30125, uses the C2SReq and S2CRes prefixes.
			case 30120:
				return C2SPacketDecoder.DecodePacketCSRqInviteFacebookFriend(bodyBuffer);
			case 30121:
				return C2SPacketDecoder.DecodePacketCSRsInviteFacebookFriend(bodyBuffer);
			case 30122:
				return C2SPacketDecoder.DecodePacketCSRqBuyEnterTicket(bodyBuffer);
			case 30123:
				return C2SPacketDecoder.DecodePacketCSRsBuyEnterTicket(bodyBuffer);
			case 30124:
				return C2SPacketDecoder.DecodePacketC2SReqPossibleLoginGameServerInfo(bodyBuffer);
			case 30125:
				return C2SPacketDecoder.DecodePacketS2CResPossibleLoginGameServerInfo(bodyBuffer);
			// Ids 30126 to 30130 mix CSNt decoders with an unlock request/response pair.
			case 30126:
				return C2SPacketDecoder.DecodePacketCSNtUpdatePropertyInfo(bodyBuffer);
			case 30127:
				return C2SPacketDecoder.DecodePacketCSRqUnLockProperty(bodyBuffer);
			case 30128:
				return C2SPacketDecoder.DecodePacketCSRsUnLockProperty(bodyBuffer);
			case 30129:
				return C2SPacketDecoder.DecodePacketCSNtUpdateCouponQuantity(bodyBuffer);
			case 30130:
				return C2SPacketDecoder.DecodePacketCSNtNewDailyMission(bodyBuffer);
			// Id 30131 returns null before the item book list response. 30133 and 30134 are the
			// item book open pair.
			case 30131:
				return null;
			case 30132:
				return C2SPacketDecoder.DecodePacketCSRsItemBookList(bodyBuffer);
			case 30133:
				return C2SPacketDecoder.DecodePacketCSRqOpenItemBook(bodyBuffer);
			case 30134:
				return C2SPacketDecoder.DecodePacketCSRsOpenItemBook(bodyBuffer);
			case 30135:
				return C2SPacketDecoder.DecodePacketCSNtSevenAttendance(bodyBuffer);
			// Ids 30136, 30138 and 30141 return null between decoding ids in this stretch, so the
			// nulls are not evenly spaced.
			case 30136:
				return null;
			case 30137:
				return C2SPacketDecoder.DecodePacketCSNtNewItemBookList(bodyBuffer);
			case 30138:
				return null;
			case 30139:
				return C2SPacketDecoder.DecodePacketCSRqMoveToSeason2(bodyBuffer);
			case 30140:
				return C2SPacketDecoder.DecodePacketCSRsMoveToSeason2(bodyBuffer);
			case 30141:
				return null;
			case 30142:
				return C2SPacketDecoder.DecodePacketCSRsRecommendFriendList(bodyBuffer);
			case 30143:
				return C2SPacketDecoder.DecodePacketCSNtSmartPopupInfo(bodyBuffer);
			// Ids 30144 and 30145 are consecutive null cases before the mission list response at
			// 30146.
			case 30144:
				return null;
			case 30145:
				return null;
			case 30146:
				return C2SPacketDecoder.DecodePacketCSRsMissionList(bodyBuffer);
			case 30147:
				return C2SPacketDecoder.DecodePacketCSNtCompleteMission(bodyBuffer);
			// Id 30148 calls DecodePakcetCSNtUpdateMissionList, spelled Pakcet, and Encode's case
			// 30148 casts to PakcetCSNtUpdateMissionList. The exact spelling must be kept in both
			// places.
			case 30148:
				return C2SPacketDecoder.DecodePakcetCSNtUpdateMissionList(bodyBuffer);
			case 30149:
				return C2SPacketDecoder.DecodePacketCSRqBuySmartPopupItem(bodyBuffer);
			case 30150:
				return C2SPacketDecoder.DecodePacketCSRsBuySmartPopupItem(bodyBuffer);
			// Ids 30151 and 30152 end this block. Ids 30153 to 39999 are unlisted.
			case 30151:
				return C2SPacketDecoder.DecodePacketCSNtDataChangeRequest(bodyBuffer);
			case 30152:
				return C2SPacketDecoder.DecodePacketCSNtMoveRewardInfo(bodyBuffer);
			// Id 40000 calls an SCNt decoder named for moving game server. 40001 to 40012 then
			// decode league types and premium points, with null cases at 40004 and 40008.
			case 40000:
				return C2SPacketDecoder.DecodePacketSCNtMoveGameServer(bodyBuffer);
			case 40001:
				return C2SPacketDecoder.DecodePacketCSNtChangeLeagueInfo(bodyBuffer);
			case 40002:
				return C2SPacketDecoder.DecodePacketCSRqUserLeagueInfo(bodyBuffer);
			case 40003:
				return C2SPacketDecoder.DecodePacketCSRsUserLeagueInfo(bodyBuffer);
			case 40004:
				return null;
			case 40005:
				return C2SPacketDecoder.DecodePacketCSRsMyLeagueInfo(bodyBuffer);
			case 40006:
				return C2SPacketDecoder.DecodePacketCSRqLeagueUserList(bodyBuffer);
			case 40007:
				return C2SPacketDecoder.DecodePacketCSRsLeagueUserList(bodyBuffer);
			case 40008:
				return null;
			case 40009:
				return C2SPacketDecoder.DecodePacketCSRsTakeDailyLeagueReward(bodyBuffer);
			case 40010:
				return C2SPacketDecoder.DecodePacketCSNtLeaguePenaltyInfo(bodyBuffer);
			// Id 40011 calls DecodePacketSCNotiMessageType. Its SCNoti prefix is one more naming
			// variant that the switch ignores.
			case 40011:
				return C2SPacketDecoder.DecodePacketSCNotiMessageType(bodyBuffer);
			case 40012:
				return C2SPacketDecoder.DecodePacketCSNtUserPremiumPoint(bodyBuffer);
			// Ids 45000 and 45001 are the highest labels, a latency request and response whose
			// prefixes are CSReq and SCRes. Ids 40013 to 44999 are unlisted.
			case 45000:
				return C2SPacketDecoder.DecodePacketCSReqLatency(bodyBuffer);
			case 45001:
				return C2SPacketDecoder.DecodePacketSCResLatency(bodyBuffer);
			// Any id without a label, including negative values and ids above 45001, returns null
			// here. No exception is raised for an unknown id, so a wrong or corrupted command id
			// shows up later as a null result instead of failing at this point.
			default:
				return null;
		}
	}

	/// <summary>
	/// Casts packetClass to the type paired with cmd and returns the byte array from the matching
	/// C2SPacketEncoder method, which also assigns isCrypt. If the object cannot be cast to that
	/// type, an InvalidCastException is thrown before the encoder runs. Example: Encode(2, ping,
	/// out c) returns EncodePacketCSRqPing(ping, out c), while Encode(20, anything, out c) never
	/// casts, returns null and sets c to false.
	/// </summary>
	public static byte[] Encode(int cmd, object packetClass, out bool isCrypt)
	{
		// This switch uses the same labels as Decode, and its null cases fall on the same ids.
		// Adding or removing an id in one switch without the other makes encode and decode cover
		// different ids.
		switch (cmd)
		{
			// Id 1 encodes a C2SPacketHeader through the same path as the bodies. The caller must
			// pass a header object here, not a body.
			case 1:
				// The explicit cast is what binds the id to a type. Passing an object of another
				// type for id 1 fails at this cast, not inside the encoder.
				return C2SPacketEncoder.EncodeC2SPacketHeader((C2SPacketHeader)packetClass, out isCrypt);
			case 2:
				// On encoder paths, isCrypt is whatever the encoder assigns through its own out
				// parameter. This switch neither reads nor changes it.
				return C2SPacketEncoder.EncodePacketCSRqPing((PacketCSRqPing)packetClass, out isCrypt);
			case 3:
				return C2SPacketEncoder.EncodePacketCSRsPing((PacketCSRsPing)packetClass, out isCrypt);
			case 4:
				return C2SPacketEncoder.EncodePacketCSRqGMCommand((PacketCSRqGMCommand)packetClass, out isCrypt);
			case 5:
				return C2SPacketEncoder.EncodePacketCSRsGMCommand((PacketCSRsGMCommand)packetClass, out isCrypt);
			case 6:
				// Id 6 casts to PacketSCNtCommonError. The SC prefix in the type name changes
				// nothing in the lookup.
				return C2SPacketEncoder.EncodePacketSCNtCommonError((PacketSCNtCommonError)packetClass, out isCrypt);
			case 10:
				return C2SPacketEncoder.EncodePacketCSRqClientVersionCheck((PacketCSRqClientVersionCheck)packetClass, out isCrypt);
			case 11:
				return C2SPacketEncoder.EncodePacketCSRsClientVersionCheck((PacketCSRsClientVersionCheck)packetClass, out isCrypt);
			case 12:
				return C2SPacketEncoder.EncodePacketCSRqLoginZipi((PacketCSRqLoginZipi)packetClass, out isCrypt);
			case 13:
				return C2SPacketEncoder.EncodePacketCSRsLoginZipi((PacketCSRsLoginZipi)packetClass, out isCrypt);
			case 14:
				return C2SPacketEncoder.EncodePacketCSRqLoginKakao((PacketCSRqLoginKakao)packetClass, out isCrypt);
			case 15:
				return C2SPacketEncoder.EncodePacketCSRsLoginKakao((PacketCSRsLoginKakao)packetClass, out isCrypt);
			case 16:
				return C2SPacketEncoder.EncodePacketCSRqLoginPW((PacketCSRqLoginPW)packetClass, out isCrypt);
			case 17:
				return C2SPacketEncoder.EncodePacketCSRsLoginPW((PacketCSRsLoginPW)packetClass, out isCrypt);
			case 18:
				return C2SPacketEncoder.EncodePacketCSRqLoginRalletix((PacketCSRqLoginRalletix)packetClass, out isCrypt);
			case 19:
				return C2SPacketEncoder.EncodePacketCSRsLoginRalletix((PacketCSRsLoginRalletix)packetClass, out isCrypt);
			// C# requires an out parameter to be assigned on every return path. Because no encoder
			// runs for this id, isCrypt is set to false directly before returning null.
			case 20:
				// A caller that checks isCrypt for a null result always finds false here, the same
				// value the default branch gives for unlisted ids.
				isCrypt = false;
				return null;
			case 21:
				// Id 21 casts to PacketCSRsGameServerInfo. Passing the request type of another id
				// fails at the cast.
				return C2SPacketEncoder.EncodePacketCSRsGameServerInfo((PacketCSRsGameServerInfo)packetClass, out isCrypt);
			case 22:
				return C2SPacketEncoder.EncodePacketCSRqLoginKakaoGuest((PacketCSRqLoginKakaoGuest)packetClass, out isCrypt);
			case 23:
				return C2SPacketEncoder.EncodePacketCSRsLoginKakaoGuest((PacketCSRsLoginKakaoGuest)packetClass, out isCrypt);
			case 24:
				return C2SPacketEncoder.EncodePacketCSRqRestoreAccount((PacketCSRqRestoreAccount)packetClass, out isCrypt);
			case 25:
				return C2SPacketEncoder.EncodePacketCSRsRestoreAccount((PacketCSRsRestoreAccount)packetClass, out isCrypt);
			case 26:
				return C2SPacketEncoder.EncodePacketCSRqRegistNickName((PacketCSRqRegistNickName)packetClass, out isCrypt);
			case 27:
				return C2SPacketEncoder.EncodePacketCSRsRegistNickName((PacketCSRsRegistNickName)packetClass, out isCrypt);
			case 28:
				return C2SPacketEncoder.EncodePacketCSRqUpdateNickName((PacketCSRqUpdateNickName)packetClass, out isCrypt);
			case 29:
				return C2SPacketEncoder.EncodePacketCSRsUpdateNickName((PacketCSRsUpdateNickName)packetClass, out isCrypt);
			// Id 30 assigns isCrypt and returns null without touching packetClass, so any object,
			// or null, passes through unchecked.
			case 30:
				isCrypt = false;
				return null;
			case 31:
				return C2SPacketEncoder.EncodePacketCSRsNewRequestCheck((PacketCSRsNewRequestCheck)packetClass, out isCrypt);
			case 32:
				// Ids 32 to 63 cast to the friend-related packet types named in each call. Most
				// lines differ only in the id and the type name, so a copied line with a stale
				// type compiles but casts to the wrong type at run time.
				return C2SPacketEncoder.EncodePacketCSNtAddFriend((PacketCSNtAddFriend)packetClass, out isCrypt);
			case 33:
				return C2SPacketEncoder.EncodePacketCSRqFriendList((PacketCSRqFriendList)packetClass, out isCrypt);
			case 34:
				return C2SPacketEncoder.EncodePacketCSRsFriendList((PacketCSRsFriendList)packetClass, out isCrypt);
			case 35:
				return C2SPacketEncoder.EncodePacketCSRqFriendResponseList((PacketCSRqFriendResponseList)packetClass, out isCrypt);
			case 36:
				return C2SPacketEncoder.EncodePacketCSRsFriendResponseList((PacketCSRsFriendResponseList)packetClass, out isCrypt);
			case 37:
				return C2SPacketEncoder.EncodePacketCSRqFriendRequestList((PacketCSRqFriendRequestList)packetClass, out isCrypt);
			case 38:
				return C2SPacketEncoder.EncodePacketCSRsFriendRequestList((PacketCSRsFriendRequestList)packetClass, out isCrypt);
			case 39:
				return C2SPacketEncoder.EncodePacketCSRqSearchFriend((PacketCSRqSearchFriend)packetClass, out isCrypt);
			case 40:
				return C2SPacketEncoder.EncodePacketCSRsSearchFriend((PacketCSRsSearchFriend)packetClass, out isCrypt);
			case 41:
				return C2SPacketEncoder.EncodePacketCSRqAddFriend((PacketCSRqAddFriend)packetClass, out isCrypt);
			case 42:
				return C2SPacketEncoder.EncodePacketCSRsAddFriend((PacketCSRsAddFriend)packetClass, out isCrypt);
			case 43:
				return C2SPacketEncoder.EncodePacketCSRqAddFriendPlatformID((PacketCSRqAddFriendPlatformID)packetClass, out isCrypt);
			case 44:
				return C2SPacketEncoder.EncodePacketCSRqResponseFriend((PacketCSRqResponseFriend)packetClass, out isCrypt);
			case 45:
				return C2SPacketEncoder.EncodePacketCSRsResponseFriend((PacketCSRsResponseFriend)packetClass, out isCrypt);
			case 46:
				return C2SPacketEncoder.EncodePacketCSRqGetUserInfo((PacketCSRqGetUserInfo)packetClass, out isCrypt);
			case 47:
				return C2SPacketEncoder.EncodePacketCSRsGetUserInfo((PacketCSRsGetUserInfo)packetClass, out isCrypt);
			case 48:
				return C2SPacketEncoder.EncodePacketCSRqRemoveRequestFriend((PacketCSRqRemoveRequestFriend)packetClass, out isCrypt);
			case 49:
				return C2SPacketEncoder.EncodePacketCSRsRemoveRequestFriend((PacketCSRsRemoveRequestFriend)packetClass, out isCrypt);
			case 50:
				return C2SPacketEncoder.EncodePacketCSRqRemoveFriend((PacketCSRqRemoveFriend)packetClass, out isCrypt);
			case 51:
				return C2SPacketEncoder.EncodePacketCSRsRemoveFriend((PacketCSRsRemoveFriend)packetClass, out isCrypt);
			case 52:
				return C2SPacketEncoder.EncodePacketCSRqSetFriendRequest((PacketCSRqSetFriendRequest)packetClass, out isCrypt);
			case 53:
				return C2SPacketEncoder.EncodePacketCSRsSetFriendRequest((PacketCSRsSetFriendRequest)packetClass, out isCrypt);
			case 54:
				return C2SPacketEncoder.EncodePacketCSRqResponseInviteFriend((PacketCSRqResponseInviteFriend)packetClass, out isCrypt);
			case 55:
				return C2SPacketEncoder.EncodePacketCSRsResponseInviteFriend((PacketCSRsResponseInviteFriend)packetClass, out isCrypt);
			case 56:
				return C2SPacketEncoder.EncodePacketCSNtResponseInviteFriend((PacketCSNtResponseInviteFriend)packetClass, out isCrypt);
			// Id 57 is a null case, so packetClass is never cast and no exception is possible on
			// this path.
			case 57:
				isCrypt = false;
				return null;
			case 58:
				return C2SPacketEncoder.EncodePacketCSRsFriendCount((PacketCSRsFriendCount)packetClass, out isCrypt);
			case 59:
				return C2SPacketEncoder.EncodePacketCSRqKakaoFriendList((PacketCSRqKakaoFriendList)packetClass, out isCrypt);
			case 60:
				return C2SPacketEncoder.EncodePacketCSRsKakaoFriendList((PacketCSRsKakaoFriendList)packetClass, out isCrypt);
			// Id 61 returns null with isCrypt false, just as Decode returns null for the same id.
			case 61:
				isCrypt = false;
				return null;
			case 62:
				return C2SPacketEncoder.EncodePacketCSRsFriendListInfo((PacketCSRsFriendListInfo)packetClass, out isCrypt);
			case 63:
				return C2SPacketEncoder.EncodePacketCSNtUpdateUserExpInfo((PacketCSNtUpdateUserExpInfo)packetClass, out isCrypt);
			case 100:
				// Ids 100 to 108 cast to the game-server login and move types. 106 is handled like
				// the other null cases.
				return C2SPacketEncoder.EncodePacketCSRqLoginGameServer((PacketCSRqLoginGameServer)packetClass, out isCrypt);
			case 101:
				return C2SPacketEncoder.EncodePacketCSRsLoginGameServer((PacketCSRsLoginGameServer)packetClass, out isCrypt);
			case 102:
				return C2SPacketEncoder.EncodePacketCSRqReLoginGameServer((PacketCSRqReLoginGameServer)packetClass, out isCrypt);
			case 103:
				return C2SPacketEncoder.EncodePacketCSRsReLoginGameServer((PacketCSRsReLoginGameServer)packetClass, out isCrypt);
			case 104:
				return C2SPacketEncoder.EncodePacketCSRqMoveInGameServer((PacketCSRqMoveInGameServer)packetClass, out isCrypt);
			case 105:
				// The encoder and type for 105 are spelled MoveInGameserver, with lowercase s,
				// matching Decode's case 105.
				return C2SPacketEncoder.EncodePacketCSRsMoveInGameserver((PacketCSRsMoveInGameserver)packetClass, out isCrypt);
			case 106:
				isCrypt = false;
				return null;
			case 107:
				return C2SPacketEncoder.EncodePacketCSRsMoveOutBeforeGameServer((PacketCSRsMoveOutBeforeGameServer)packetClass, out isCrypt);
			case 108:
				return C2SPacketEncoder.EncodePacketCSNtAttacheUserSocialInfo((PacketCSNtAttacheUserSocialInfo)packetClass, out isCrypt);
			case 150:
				// Ids 150 and 151 pair a withdrawal request and response. 152 returns null, and
				// 153 casts to PacketCSRsEnterGameServer.
				return C2SPacketEncoder.EncodePacketCSRqWithdrawalAccount((PacketCSRqWithdrawalAccount)packetClass, out isCrypt);
			case 151:
				return C2SPacketEncoder.EncodePacketCSRsWithdrawalAccount((PacketCSRsWithdrawalAccount)packetClass, out isCrypt);
			case 152:
				isCrypt = false;
				return null;
			case 153:
				return C2SPacketEncoder.EncodePacketCSRsEnterGameServer((PacketCSRsEnterGameServer)packetClass, out isCrypt);
			// Ids 200 and 202 return null with isCrypt false, mirroring Decode, so encoding either
			// id produces no bytes.
			case 200:
				isCrypt = false;
				return null;
			case 201:
				return C2SPacketEncoder.EncodePacketCSRsUserInfo((PacketCSRsUserInfo)packetClass, out isCrypt);
			case 202:
				isCrypt = false;
				return null;
			case 203:
				return C2SPacketEncoder.EncodePacketCSRsUserInventory((PacketCSRsUserInventory)packetClass, out isCrypt);
			case 204:
				// Ids 204 to 206 cast to three separate CSNt item types. Passing one category's
				// object under another category's id throws at the cast.
				return C2SPacketEncoder.EncodePacketCSNtUserProductItem((PacketCSNtUserProductItem)packetClass, out isCrypt);
			case 205:
				return C2SPacketEncoder.EncodePacketCSNtUserCouponItem((PacketCSNtUserCouponItem)packetClass, out isCrypt);
			case 206:
				return C2SPacketEncoder.EncodePacketCSNtUserGeneralItem((PacketCSNtUserGeneralItem)packetClass, out isCrypt);
			case 207:
				return C2SPacketEncoder.EncodePacketCSRqUserSocialInfo((PacketCSRqUserSocialInfo)packetClass, out isCrypt);
			case 208:
				return C2SPacketEncoder.EncodePacketCSRsUserSocialInfo((PacketCSRsUserSocialInfo)packetClass, out isCrypt);
			case 209:
				// Ids 209 to 212 encode CSSn types. As with decoding, the prefix does not affect
				// dispatch.
				return C2SPacketEncoder.EncodePacketCSSnUserFlower((PacketCSSnUserFlower)packetClass, out isCrypt);
			case 210:
				return C2SPacketEncoder.EncodePacketCSSnUserGold((PacketCSSnUserGold)packetClass, out isCrypt);
			case 211:
				return C2SPacketEncoder.EncodePacketCSSnUserStar((PacketCSSnUserStar)packetClass, out isCrypt);
			case 212:
				return C2SPacketEncoder.EncodePacketCSSnUserMagicPoint((PacketCSSnUserMagicPoint)packetClass, out isCrypt);
			case 213:
				return C2SPacketEncoder.EncodePacketCSRqCompleteTutorial((PacketCSRqCompleteTutorial)packetClass, out isCrypt);
			case 214:
				return C2SPacketEncoder.EncodePacketCSRsCompleteTutorial((PacketCSRsCompleteTutorial)packetClass, out isCrypt);
			case 215:
				isCrypt = false;
				return null;
			case 216:
				return C2SPacketEncoder.EncodePacketCSRsCompleteGachaTutorial((PacketCSRsCompleteGachaTutorial)packetClass, out isCrypt);
			case 217:
				return C2SPacketEncoder.EncodePacketCSSnUserItem((PacketCSSnUserItem)packetClass, out isCrypt);
			case 218:
				return C2SPacketEncoder.EncodePacketCSSnUserProductItem((PacketCSSnUserProductItem)packetClass, out isCrypt);
			case 219:
				isCrypt = false;
				return null;
			// Id 220 is the only request encoder between the null cases 219 and 221. Its
			// neighbours with encoders, 216 and 222, cast to CSRs types.
			case 220:
				return C2SPacketEncoder.EncodePacketCSRqCompleteUpgradeTutorial((PacketCSRqCompleteUpgradeTutorial)packetClass, out isCrypt);
			case 221:
				isCrypt = false;
				return null;
			case 222:
				return C2SPacketEncoder.EncodePacketCSRsCompletePaintTutorial((PacketCSRsCompletePaintTutorial)packetClass, out isCrypt);
			case 223:
				isCrypt = false;
				return null;
			case 224:
				return C2SPacketEncoder.EncodePacketCSRsCompleteDecomposeTutorial((PacketCSRsCompleteDecomposeTutorial)packetClass, out isCrypt);
			case 225:
				isCrypt = false;
				return null;
			case 226:
				return C2SPacketEncoder.EncodePacketCSRsCompleteMakePartsTutorial((PacketCSRsCompleteMakePartsTutorial)packetClass, out isCrypt);
			case 227:
				// Ids 227 to 229 cast to CSNt inventory and gain types.
				return C2SPacketEncoder.EncodePacketCSNtAddInventory((PacketCSNtAddInventory)packetClass, out isCrypt);
			case 228:
				return C2SPacketEncoder.EncodePacketCSNtGainItem((PacketCSNtGainItem)packetClass, out isCrypt);
			case 229:
				return C2SPacketEncoder.EncodePacketCSNtChangeInventoryInfo((PacketCSNtChangeInventoryInfo)packetClass, out isCrypt);
			case 300:
				return C2SPacketEncoder.EncodePacketCSRqKakaoAppFriendInfo((PacketCSRqKakaoAppFriendInfo)packetClass, out isCrypt);
			case 301:
				return C2SPacketEncoder.EncodePacketCSRsKakaoAppFriendInfo((PacketCSRsKakaoAppFriendInfo)packetClass, out isCrypt);
			case 302:
				// Id 302 casts to PacketCSNtSendRetrunRewardPostToFlowerSender, the same
				// identifier Decode uses in its method name.
				return C2SPacketEncoder.EncodePacketCSNtSendRetrunRewardPostToFlowerSender((PacketCSNtSendRetrunRewardPostToFlowerSender)packetClass, out isCrypt);
			case 500:
				// Ids 500 to 544 cast to room, ready, track, start and matching types. Their null
				// cases (506, 508, 509, 522, 525, 528, 530 to 532, 543) set isCrypt to false.
				return C2SPacketEncoder.EncodePacketCSRqCreateGameRoom((PacketCSRqCreateGameRoom)packetClass, out isCrypt);
			case 501:
				return C2SPacketEncoder.EncodePacketCSRsCreateGameRoom((PacketCSRsCreateGameRoom)packetClass, out isCrypt);
			case 502:
				return C2SPacketEncoder.EncodePacketCSRqJoinGameRoom((PacketCSRqJoinGameRoom)packetClass, out isCrypt);
			case 503:
				return C2SPacketEncoder.EncodePacketCSRsJoinGameRoom((PacketCSRsJoinGameRoom)packetClass, out isCrypt);
			case 504:
				return C2SPacketEncoder.EncodePacketCSRqQuickJoinGameRoom((PacketCSRqQuickJoinGameRoom)packetClass, out isCrypt);
			case 505:
				return C2SPacketEncoder.EncodePacketCSRsQuickJoinGameRoom((PacketCSRsQuickJoinGameRoom)packetClass, out isCrypt);
			case 506:
				isCrypt = false;
				return null;
			case 507:
				return C2SPacketEncoder.EncodePacketCSRsLeaveGameRoom((PacketCSRsLeaveGameRoom)packetClass, out isCrypt);
			case 508:
				isCrypt = false;
				return null;
			case 509:
				isCrypt = false;
				return null;
			case 510:
				return C2SPacketEncoder.EncodePacketCSRsGameRoomInfo((PacketCSRsGameRoomInfo)packetClass, out isCrypt);
			case 511:
				return C2SPacketEncoder.EncodePacketCSNtRelayServerInfo((PacketCSNtRelayServerInfo)packetClass, out isCrypt);
			case 512:
				return C2SPacketEncoder.EncodePacketCSNtEnterRoomPlayer((PacketCSNtEnterRoomPlayer)packetClass, out isCrypt);
			case 513:
				return C2SPacketEncoder.EncodePacketCSNtLeaveRoomPlayer((PacketCSNtLeaveRoomPlayer)packetClass, out isCrypt);
			case 514:
				return C2SPacketEncoder.EncodePacketCSRqReadyGameRoom((PacketCSRqReadyGameRoom)packetClass, out isCrypt);
			case 515:
				return C2SPacketEncoder.EncodePacketCSRsReadyGameRoom((PacketCSRsReadyGameRoom)packetClass, out isCrypt);
			case 516:
				return C2SPacketEncoder.EncodePacketCSSnChangeReadyState((PacketCSSnChangeReadyState)packetClass, out isCrypt);
			case 517:
				return C2SPacketEncoder.EncodePacketCSSnEnableGameStart((PacketCSSnEnableGameStart)packetClass, out isCrypt);
			case 518:
				return C2SPacketEncoder.EncodePacketCSNtChangeMaster((PacketCSNtChangeMaster)packetClass, out isCrypt);
			case 519:
				return C2SPacketEncoder.EncodePacketCSRqChangeTrack((PacketCSRqChangeTrack)packetClass, out isCrypt);
			case 520:
				return C2SPacketEncoder.EncodePacketCSRsChangeTrack((PacketCSRsChangeTrack)packetClass, out isCrypt);
			case 521:
				// Id 521 encodes the start-game request, and the matching response encoder sits at
				// 523, because 522 is a null case.
				return C2SPacketEncoder.EncodePacketCSRqStartGame((PacketCSRqStartGame)packetClass, out isCrypt);
			case 522:
				isCrypt = false;
				return null;
			case 523:
				return C2SPacketEncoder.EncodePacketCSRsStartGame((PacketCSRsStartGame)packetClass, out isCrypt);
			case 524:
				return C2SPacketEncoder.EncodePacketCSNtStartGame((PacketCSNtStartGame)packetClass, out isCrypt);
			case 525:
				isCrypt = false;
				return null;
			case 526:
				return C2SPacketEncoder.EncodePacketCSRsBuyConsumableGacha((PacketCSRsBuyConsumableGacha)packetClass, out isCrypt);
			case 527:
				return C2SPacketEncoder.EncodePacketCSSnGoalinUser((PacketCSSnGoalinUser)packetClass, out isCrypt);
			case 528:
				isCrypt = false;
				return null;
			case 529:
				return C2SPacketEncoder.EncodePacketCSRsPublicGameRoom((PacketCSRsPublicGameRoom)packetClass, out isCrypt);
			case 530:
				isCrypt = false;
				return null;
			case 531:
				isCrypt = false;
				return null;
			case 532:
				isCrypt = false;
				return null;
			case 533:
				return C2SPacketEncoder.EncodePacketCSNtGameReview((PacketCSNtGameReview)packetClass, out isCrypt);
			case 534:
				return C2SPacketEncoder.EncodePacketCSNtRoomUserState((PacketCSNtRoomUserState)packetClass, out isCrypt);
			case 535:
				return C2SPacketEncoder.EncodePacketCSRqTeamChange((PacketCSRqTeamChange)packetClass, out isCrypt);
			case 536:
				return C2SPacketEncoder.EncodePacketCSRsTeamChange((PacketCSRsTeamChange)packetClass, out isCrypt);
			case 537:
				return C2SPacketEncoder.EncodePacketCSRqCreatePracticeGameRoom((PacketCSRqCreatePracticeGameRoom)packetClass, out isCrypt);
			case 538:
				// The type and encoder for 538 use Cs with lowercase s. Renaming either one breaks
				// the compile, because the cast and the call are checked by the compiler.
				return C2SPacketEncoder.EncodePacketCsRsCreatePracticeGameRoom((PacketCsRsCreatePracticeGameRoom)packetClass, out isCrypt);
			case 539:
				return C2SPacketEncoder.EncodePacketCSNtLeaveRoomPlayerInGame((PacketCSNtLeaveRoomPlayerInGame)packetClass, out isCrypt);
			case 540:
				return C2SPacketEncoder.EncodePacketCSNtChangeMasterInGame((PacketCSNtChangeMasterInGame)packetClass, out isCrypt);
			case 541:
				return C2SPacketEncoder.EncodePacketCSRqMatchingRegist((PacketCSRqMatchingRegist)packetClass, out isCrypt);
			case 542:
				return C2SPacketEncoder.EncodePacketCSRsMatchingRegist((PacketCSRsMatchingRegist)packetClass, out isCrypt);
			case 543:
				isCrypt = false;
				return null;
			case 544:
				return C2SPacketEncoder.EncodePacketCSRsMatchingUnregist((PacketCSRsMatchingUnregist)packetClass, out isCrypt);
			case 600:
				// Ids 600 and 601 cast to CSCn and CSSn invitation types. 602 to 605 are
				// request/response pairs.
				return C2SPacketEncoder.EncodePacketCSCnInviteFriendInGameRoom((PacketCSCnInviteFriendInGameRoom)packetClass, out isCrypt);
			case 601:
				return C2SPacketEncoder.EncodePacketCSSnInviteFriendInGameRoom((PacketCSSnInviteFriendInGameRoom)packetClass, out isCrypt);
			case 602:
				return C2SPacketEncoder.EncodePacketCSRqKakaoInviteFriend((PacketCSRqKakaoInviteFriend)packetClass, out isCrypt);
			case 603:
				return C2SPacketEncoder.EncodePacketCSRsKakaoInviteFriend((PacketCSRsKakaoInviteFriend)packetClass, out isCrypt);
			case 604:
				return C2SPacketEncoder.EncodePacketCSRqNotifySeason1Friend((PacketCSRqNotifySeason1Friend)packetClass, out isCrypt);
			case 605:
				return C2SPacketEncoder.EncodePacketCSRsNotifySeason1Friend((PacketCSRsNotifySeason1Friend)packetClass, out isCrypt);
			// Ids 700 to 704 each set isCrypt to false and return null. The first encoder in the
			// block is at 705.
			case 700:
				isCrypt = false;
				return null;
			case 701:
				isCrypt = false;
				return null;
			case 702:
				isCrypt = false;
				return null;
			case 703:
				isCrypt = false;
				return null;
			case 704:
				isCrypt = false;
				return null;
			case 705:
				// Ids 705 to 709 cast to lap time and end-of-game types, and 710 to 712 return
				// null.
				return C2SPacketEncoder.EncodePacketCSRqMultiLapTime((PacketCSRqMultiLapTime)packetClass, out isCrypt);
			case 706:
				return C2SPacketEncoder.EncodePacketCSRsMultiLapTime((PacketCSRsMultiLapTime)packetClass, out isCrypt);
			case 707:
				return C2SPacketEncoder.EncodePacketCSNtStartRetireCountdown((PacketCSNtStartRetireCountdown)packetClass, out isCrypt);
			case 708:
				return C2SPacketEncoder.EncodePacketCSNtEndGame((PacketCSNtEndGame)packetClass, out isCrypt);
			case 709:
				return C2SPacketEncoder.EncodePacketCSNtTimeAttackEndGame((PacketCSNtTimeAttackEndGame)packetClass, out isCrypt);
			case 710:
				isCrypt = false;
				return null;
			case 711:
				isCrypt = false;
				return null;
			case 712:
				isCrypt = false;
				return null;
			case 713:
				// Ids 713 to 719 cast to wait room, play id and defense types, and 716 returns
				// null.
				return C2SPacketEncoder.EncodePacketCSNtMoveWaitRoom((PacketCSNtMoveWaitRoom)packetClass, out isCrypt);
			case 714:
				return C2SPacketEncoder.EncodePacketCSRqEnterWaitRoom((PacketCSRqEnterWaitRoom)packetClass, out isCrypt);
			case 715:
				return C2SPacketEncoder.EncodePacketCSRsEnterWaitRoom((PacketCSRsEnterWaitRoom)packetClass, out isCrypt);
			case 716:
				isCrypt = false;
				return null;
			case 717:
				return C2SPacketEncoder.EncodePacketCSRsGamePlayID((PacketCSRsGamePlayID)packetClass, out isCrypt);
			case 718:
				return C2SPacketEncoder.EncodePacketCSRqDefenseSuccess((PacketCSRqDefenseSuccess)packetClass, out isCrypt);
			case 719:
				return C2SPacketEncoder.EncodePacketCSRsDefenseSuccess((PacketCSRsDefenseSuccess)packetClass, out isCrypt);
			case 800:
				// Ids 800 to 809 cast to types without the CS prefix, such as PacketUseWarp and
				// PacketUseItem. 805 and 807 return null.
				return C2SPacketEncoder.EncodePacketSpawnIcefiled((PacketSpawnIcefiled)packetClass, out isCrypt);
			case 801:
				return C2SPacketEncoder.EncodePacketUseWarp((PacketUseWarp)packetClass, out isCrypt);
			case 802:
				return C2SPacketEncoder.EncodePacketWarpMoveTo((PacketWarpMoveTo)packetClass, out isCrypt);
			case 803:
				return C2SPacketEncoder.EncodePacketUseDragon((PacketUseDragon)packetClass, out isCrypt);
			case 804:
				return C2SPacketEncoder.EncodePacketUseItem((PacketUseItem)packetClass, out isCrypt);
			case 805:
				isCrypt = false;
				return null;
			case 806:
				return C2SPacketEncoder.EncodePacketCSRsWinningStreakGuardTicket((PacketCSRsWinningStreakGuardTicket)packetClass, out isCrypt);
			case 807:
				isCrypt = false;
				return null;
			case 808:
				// Id 808 casts to PacketS2CResPickUpPuzzleItem. The S2C prefix in the type has no
				// effect on how the switch reaches this line.
				return C2SPacketEncoder.EncodePacketS2CResPickUpPuzzleItem((PacketS2CResPickUpPuzzleItem)packetClass, out isCrypt);
			case 809:
				return C2SPacketEncoder.EncodePacketUseBalloon((PacketUseBalloon)packetClass, out isCrypt);
			case 900:
				// Ids 900 to 921 cast to item equip, decompose, compose, enhance, evolve, exchange
				// and sell types.
				return C2SPacketEncoder.EncodePacketCSRqEquipItem((PacketCSRqEquipItem)packetClass, out isCrypt);
			case 901:
				return C2SPacketEncoder.EncodePacketCSRsEquipItem((PacketCSRsEquipItem)packetClass, out isCrypt);
			case 902:
				return C2SPacketEncoder.EncodePacketCSNtModifyElementItemStatus((PacketCSNtModifyElementItemStatus)packetClass, out isCrypt);
			case 903:
				return C2SPacketEncoder.EncodePacketCSNtModifyRecipeItemStatus((PacketCSNtModifyRecipeItemStatus)packetClass, out isCrypt);
			case 904:
				return C2SPacketEncoder.EncodePacketCSRqDecomposeItem((PacketCSRqDecomposeItem)packetClass, out isCrypt);
			case 905:
				return C2SPacketEncoder.EncodePacketCSRsDecomposedCarPartsItem((PacketCSRsDecomposedCarPartsItem)packetClass, out isCrypt);
			case 906:
				return C2SPacketEncoder.EncodePacketCSRsDecomposedRecipeItem((PacketCSRsDecomposedRecipeItem)packetClass, out isCrypt);
			case 907:
				return C2SPacketEncoder.EncodePacketCSRsDecomposedItem((PacketCSRsDecomposedItem)packetClass, out isCrypt);
			case 908:
				return C2SPacketEncoder.EncodePacketCSRqElementCompose((PacketCSRqElementCompose)packetClass, out isCrypt);
			case 909:
				return C2SPacketEncoder.EncodePacketCSRsElementCompose((PacketCSRsElementCompose)packetClass, out isCrypt);
			case 910:
				return C2SPacketEncoder.EncodePacketCSRqEquipOneItem((PacketCSRqEquipOneItem)packetClass, out isCrypt);
			case 911:
				return C2SPacketEncoder.EncodePacketCSRsEquipOneItem((PacketCSRsEquipOneItem)packetClass, out isCrypt);
			case 912:
				return C2SPacketEncoder.EncodePacketCSRqItemEnhance((PacketCSRqItemEnhance)packetClass, out isCrypt);
			case 913:
				return C2SPacketEncoder.EncodePacketCSRsItemEnhance((PacketCSRsItemEnhance)packetClass, out isCrypt);
			case 914:
				return C2SPacketEncoder.EncodePacketCSRqItemCompose((PacketCSRqItemCompose)packetClass, out isCrypt);
			case 915:
				return C2SPacketEncoder.EncodePacketCSRsItemCompose((PacketCSRsItemCompose)packetClass, out isCrypt);
			case 916:
				return C2SPacketEncoder.EncodePacketCSRqItemEvolution((PacketCSRqItemEvolution)packetClass, out isCrypt);
			case 917:
				return C2SPacketEncoder.EncodePacketCSRsItemEvolution((PacketCSRsItemEvolution)packetClass, out isCrypt);
			case 918:
				// Ids 918 and 919 cast to PacketC2SReqExchangeItem and PacketS2CResExchangeItem.
				// Here the names carry the direction.
				return C2SPacketEncoder.EncodePacketC2SReqExchangeItem((PacketC2SReqExchangeItem)packetClass, out isCrypt);
			case 919:
				return C2SPacketEncoder.EncodePacketS2CResExchangeItem((PacketS2CResExchangeItem)packetClass, out isCrypt);
			case 920:
				return C2SPacketEncoder.EncodePacketCSRqSellItems((PacketCSRqSellItems)packetClass, out isCrypt);
			case 921:
				return C2SPacketEncoder.EncodePacketCSRsSellItems((PacketCSRsSellItems)packetClass, out isCrypt);
			case 1000:
				// Ids 1000 to 1035 cast to shop, in-app and billing types. For each one, whether
				// the bytes are flagged for encryption is decided by the encoder through isCrypt.
				return C2SPacketEncoder.EncodePacketCSRqBuyItemSilver((PacketCSRqBuyItemSilver)packetClass, out isCrypt);
			case 1001:
				return C2SPacketEncoder.EncodePacketCSRsBuyItemSilver((PacketCSRsBuyItemSilver)packetClass, out isCrypt);
			case 1002:
				return C2SPacketEncoder.EncodePacketCSRqBuyItemGold((PacketCSRqBuyItemGold)packetClass, out isCrypt);
			case 1003:
				return C2SPacketEncoder.EncodePacketCSRsBuyItemGold((PacketCSRsBuyItemGold)packetClass, out isCrypt);
			case 1004:
				return C2SPacketEncoder.EncodePacketCSRqBuyInAppItem((PacketCSRqBuyInAppItem)packetClass, out isCrypt);
			case 1005:
				return C2SPacketEncoder.EncodePacketCSRsBuyInAppItem((PacketCSRsBuyInAppItem)packetClass, out isCrypt);
			case 1006:
				return C2SPacketEncoder.EncodePacketCSRqBuyPackageItem((PacketCSRqBuyPackageItem)packetClass, out isCrypt);
			case 1007:
				return C2SPacketEncoder.EncodePacketCSRsBuyPackageItem((PacketCSRsBuyPackageItem)packetClass, out isCrypt);
			case 1008:
				return C2SPacketEncoder.EncodePacketCSRqUpdateUserGold((PacketCSRqUpdateUserGold)packetClass, out isCrypt);
			case 1009:
				return C2SPacketEncoder.EncodePacketCSRqUpdateUserStar((PacketCSRqUpdateUserStar)packetClass, out isCrypt);
			case 1010:
				return C2SPacketEncoder.EncodePacketCSRqBuySpecialItem((PacketCSRqBuySpecialItem)packetClass, out isCrypt);
			case 1011:
				return C2SPacketEncoder.EncodePacketCSRsBuySpecialItem((PacketCSRsBuySpecialItem)packetClass, out isCrypt);
			case 1012:
				return C2SPacketEncoder.EncodePacketCSRqBuyPeriodItem((PacketCSRqBuyPeriodItem)packetClass, out isCrypt);
			case 1013:
				return C2SPacketEncoder.EncodePacketCSRsBuyPeriodItem((PacketCSRsBuyPeriodItem)packetClass, out isCrypt);
			case 1014:
				return C2SPacketEncoder.EncodePacketCSRsUpdatePeriodItem((PacketCSRsUpdatePeriodItem)packetClass, out isCrypt);
			case 1015:
				// Ids 1015 to 1022 are the transaction id and verify pairs. Their type names
				// differ by a single word, and a mix-up between them shows up only at run time as
				// a cast failure.
				return C2SPacketEncoder.EncodePacketCSRqInAppPurchaseTransactionID((PacketCSRqInAppPurchaseTransactionID)packetClass, out isCrypt);
			case 1016:
				return C2SPacketEncoder.EncodePacketCSRsInAppPurchaseTransactionID((PacketCSRsInAppPurchaseTransactionID)packetClass, out isCrypt);
			case 1017:
				return C2SPacketEncoder.EncodePacketCSRqInAppPurchaseVerify((PacketCSRqInAppPurchaseVerify)packetClass, out isCrypt);
			case 1018:
				return C2SPacketEncoder.EncodePacketCSRsInAppPurchaseVerify((PacketCSRsInAppPurchaseVerify)packetClass, out isCrypt);
			case 1019:
				return C2SPacketEncoder.EncodePacketCSRqInAppGiftTransactionID((PacketCSRqInAppGiftTransactionID)packetClass, out isCrypt);
			case 1020:
				return C2SPacketEncoder.EncodePacketCSRsInAppGiftTransactionID((PacketCSRsInAppGiftTransactionID)packetClass, out isCrypt);
			case 1021:
				return C2SPacketEncoder.EncodePacketCSRqInAppGiftVerify((PacketCSRqInAppGiftVerify)packetClass, out isCrypt);
			case 1022:
				return C2SPacketEncoder.EncodePacketCSRsInAppGiftVerify((PacketCSRsInAppGiftVerify)packetClass, out isCrypt);
			case 1023:
				return C2SPacketEncoder.EncodePacketCSRqInAppItemInfo((PacketCSRqInAppItemInfo)packetClass, out isCrypt);
			case 1024:
				return C2SPacketEncoder.EncodePacketCSRsInAppItemInfo((PacketCSRsInAppItemInfo)packetClass, out isCrypt);
			case 1025:
				return C2SPacketEncoder.EncodePacketCSRqConfirmBilling((PacketCSRqConfirmBilling)packetClass, out isCrypt);
			case 1026:
				return C2SPacketEncoder.EncodePacketCSRsConfirmBilling((PacketCSRsConfirmBilling)packetClass, out isCrypt);
			case 1027:
				// Ids 1027 to 1030 cast to types whose names contain TwIw. The names are used as
				// they stand.
				return C2SPacketEncoder.EncodePacketCSRqTwIwInAppItemInfo((PacketCSRqTwIwInAppItemInfo)packetClass, out isCrypt);
			case 1028:
				return C2SPacketEncoder.EncodePacketCSRsTwIwInAppItemInfo((PacketCSRsTwIwInAppItemInfo)packetClass, out isCrypt);
			case 1029:
				return C2SPacketEncoder.EncodePacketCSRqTwIwConfirmPurchase((PacketCSRqTwIwConfirmPurchase)packetClass, out isCrypt);
			case 1030:
				return C2SPacketEncoder.EncodePacketCSRsTwIwConfirmPurchase((PacketCSRsTwIwConfirmPurchase)packetClass, out isCrypt);
			case 1031:
				return C2SPacketEncoder.EncodePacketCSRqMakeProduct((PacketCSRqMakeProduct)packetClass, out isCrypt);
			case 1032:
				return C2SPacketEncoder.EncodePacketCSRsMakeProduct((PacketCSRsMakeProduct)packetClass, out isCrypt);
			case 1033:
				return C2SPacketEncoder.EncodePacketCSRqEventCharacterPackagePurchaseCount((PacketCSRqEventCharacterPackagePurchaseCount)packetClass, out isCrypt);
			case 1034:
				return C2SPacketEncoder.EncodePacketCSRsEventCharacterPackagePurchaseCount((PacketCSRsEventCharacterPackagePurchaseCount)packetClass, out isCrypt);
			case 1035:
				return C2SPacketEncoder.EncodePacketCSNtMonthlyPackagePurchaseCount((PacketCSNtMonthlyPackagePurchaseCount)packetClass, out isCrypt);
			case 1100:
				// Ids 1100 to 1123 cast to upgrade request and response types. Each even id is a
				// request and the next odd id its response.
				return C2SPacketEncoder.EncodePacketCSRqUpgradeItem((PacketCSRqUpgradeItem)packetClass, out isCrypt);
			case 1101:
				return C2SPacketEncoder.EncodePacketCSRsUpgradeItem((PacketCSRsUpgradeItem)packetClass, out isCrypt);
			case 1102:
				return C2SPacketEncoder.EncodePacketCSRqUpgradeCharacter((PacketCSRqUpgradeCharacter)packetClass, out isCrypt);
			case 1103:
				return C2SPacketEncoder.EncodePacketCSRsUpgradeCharacter((PacketCSRsUpgradeCharacter)packetClass, out isCrypt);
			case 1104:
				return C2SPacketEncoder.EncodePacketCSRqUpgradeItemClass((PacketCSRqUpgradeItemClass)packetClass, out isCrypt);
			case 1105:
				return C2SPacketEncoder.EncodePacketCSRsUpgradeItemClass((PacketCSRsUpgradeItemClass)packetClass, out isCrypt);
			case 1106:
				return C2SPacketEncoder.EncodePacketCSRqUpgradeItemByGold((PacketCSRqUpgradeItemByGold)packetClass, out isCrypt);
			case 1107:
				return C2SPacketEncoder.EncodePacketCSRsUpgradeItemByGold((PacketCSRsUpgradeItemByGold)packetClass, out isCrypt);
			case 1108:
				return C2SPacketEncoder.EncodePacketCSRqUpgradeItemBySilver((PacketCSRqUpgradeItemBySilver)packetClass, out isCrypt);
			case 1109:
				return C2SPacketEncoder.EncodePacketCSRsUpgradeItemBySilver((PacketCSRsUpgradeItemBySilver)packetClass, out isCrypt);
			case 1110:
				return C2SPacketEncoder.EncodePacketCSRqUpgradeItemImmediately((PacketCSRqUpgradeItemImmediately)packetClass, out isCrypt);
			case 1111:
				return C2SPacketEncoder.EncodePacketCSRsUpgradeItemImmediately((PacketCSRsUpgradeItemImmediately)packetClass, out isCrypt);
			case 1112:
				return C2SPacketEncoder.EncodePacketCSRqUpgradeConfirm((PacketCSRqUpgradeConfirm)packetClass, out isCrypt);
			case 1113:
				return C2SPacketEncoder.EncodePacketCSRsUpgradeConfirm((PacketCSRsUpgradeConfirm)packetClass, out isCrypt);
			case 1114:
				return C2SPacketEncoder.EncodePacketCSRqOpenHiddenSkill((PacketCSRqOpenHiddenSkill)packetClass, out isCrypt);
			case 1115:
				return C2SPacketEncoder.EncodePacketCSRsOpenHiddenSkill((PacketCSRsOpenHiddenSkill)packetClass, out isCrypt);
			case 1116:
				return C2SPacketEncoder.EncodePacketCSRqUpgradePartsSkillByGold((PacketCSRqUpgradePartsSkillByGold)packetClass, out isCrypt);
			case 1117:
				return C2SPacketEncoder.EncodePacketCSRsUpgradePartsSkillByGold((PacketCSRsUpgradePartsSkillByGold)packetClass, out isCrypt);
			case 1118:
				return C2SPacketEncoder.EncodePacketCSRqUpgradePartsSkillByStar((PacketCSRqUpgradePartsSkillByStar)packetClass, out isCrypt);
			case 1119:
				return C2SPacketEncoder.EncodePacketCSRsUpgradePartsSkillByStar((PacketCSRsUpgradePartsSkillByStar)packetClass, out isCrypt);
			case 1120:
				return C2SPacketEncoder.EncodePacketCSRqUpgradePartsSkillImmediately((PacketCSRqUpgradePartsSkillImmediately)packetClass, out isCrypt);
			case 1121:
				return C2SPacketEncoder.EncodePacketCSRsUpgradePartsSkillImmediately((PacketCSRsUpgradePartsSkillImmediately)packetClass, out isCrypt);
			case 1122:
				return C2SPacketEncoder.EncodePacketCSRqUpgradePartsSkillConfirm((PacketCSRqUpgradePartsSkillConfirm)packetClass, out isCrypt);
			case 1123:
				return C2SPacketEncoder.EncodePacketCSRsUpgradePartsSkillConfirm((PacketCSRsUpgradePartsSkillConfirm)packetClass, out isCrypt);
			// Ids 1150 and 1151 return null with isCrypt false, the same as Decode for these ids.
			case 1150:
				isCrypt = false;
				return null;
			case 1151:
				isCrypt = false;
				return null;
			case 1152:
				return C2SPacketEncoder.EncodePacketCSRqGachaPaint((PacketCSRqGachaPaint)packetClass, out isCrypt);
			case 1153:
				return C2SPacketEncoder.EncodePacketCSRsGachaPaint((PacketCSRsGachaPaint)packetClass, out isCrypt);
			case 1154:
				return C2SPacketEncoder.EncodePacketCSRqBuyPaint((PacketCSRqBuyPaint)packetClass, out isCrypt);
			case 1155:
				return C2SPacketEncoder.EncodePacketCSRsBuyPaint((PacketCSRsBuyPaint)packetClass, out isCrypt);
			case 1156:
				return C2SPacketEncoder.EncodePacketCSRqGachaCarParts((PacketCSRqGachaCarParts)packetClass, out isCrypt);
			case 1157:
				return C2SPacketEncoder.EncodePacketCSRsGachaCarParts((PacketCSRsGachaCarParts)packetClass, out isCrypt);
			case 1158:
				return C2SPacketEncoder.EncodePacketCSRqGachaCharacter((PacketCSRqGachaCharacter)packetClass, out isCrypt);
			case 1159:
				return C2SPacketEncoder.EncodePacketCSRsGachaCharacter((PacketCSRsGachaCharacter)packetClass, out isCrypt);
			case 1160:
				// Ids 1160 to 1163 separate single-pull and ten-pull types. Passing a ten-pull
				// object under 1160 fails at the cast.
				return C2SPacketEncoder.EncodePacketCSRqTotalGacha((PacketCSRqTotalGacha)packetClass, out isCrypt);
			case 1161:
				return C2SPacketEncoder.EncodePacketCSRsTotalGacha((PacketCSRsTotalGacha)packetClass, out isCrypt);
			case 1162:
				return C2SPacketEncoder.EncodePacketCSRqTotalGachaTenPull((PacketCSRqTotalGachaTenPull)packetClass, out isCrypt);
			case 1163:
				return C2SPacketEncoder.EncodePacketCSRsTotalGachaTenPull((PacketCSRsTotalGachaTenPull)packetClass, out isCrypt);
			case 1164:
				return C2SPacketEncoder.EncodePacketCSRqGachaGuageBonus((PacketCSRqGachaGuageBonus)packetClass, out isCrypt);
			case 1165:
				return C2SPacketEncoder.EncodePacketCSRsGachaGuageBonus((PacketCSRsGachaGuageBonus)packetClass, out isCrypt);
			case 1166:
				isCrypt = false;
				return null;
			case 1167:
				// Id 1167 casts to PacketCsRsGachaGuagePoint, with lowercase s. 1166, before it,
				// is a null case.
				return C2SPacketEncoder.EncodePacketCsRsGachaGuagePoint((PacketCsRsGachaGuagePoint)packetClass, out isCrypt);
			case 1168:
				return C2SPacketEncoder.EncodePacketCSRqGacha((PacketCSRqGacha)packetClass, out isCrypt);
			case 1169:
				return C2SPacketEncoder.EncodePacketCSRsGacha((PacketCSRsGacha)packetClass, out isCrypt);
			case 1170:
				return C2SPacketEncoder.EncodePacketCSRqGachaByCoupon((PacketCSRqGachaByCoupon)packetClass, out isCrypt);
			case 1171:
				return C2SPacketEncoder.EncodePacketCSRsGachaByCoupon((PacketCSRsGachaByCoupon)packetClass, out isCrypt);
			case 1200:
				// Ids 1200 to 1207 cast to magic box types. 1202 and 1203 return null.
				return C2SPacketEncoder.EncodePacketCSRqBuyMagicBox((PacketCSRqBuyMagicBox)packetClass, out isCrypt);
			case 1201:
				return C2SPacketEncoder.EncodePacketCSRsBuyMagicBox((PacketCSRsBuyMagicBox)packetClass, out isCrypt);
			case 1202:
				isCrypt = false;
				return null;
			case 1203:
				isCrypt = false;
				return null;
			case 1204:
				return C2SPacketEncoder.EncodePacketCSRqBuyMagicBoxByGold((PacketCSRqBuyMagicBoxByGold)packetClass, out isCrypt);
			case 1205:
				return C2SPacketEncoder.EncodePacketCSRsBuyMagicBoxByGold((PacketCSRsBuyMagicBoxByGold)packetClass, out isCrypt);
			case 1206:
				return C2SPacketEncoder.EncodePacketCSRqBuyMagicBoxBySilver((PacketCSRqBuyMagicBoxBySilver)packetClass, out isCrypt);
			case 1207:
				return C2SPacketEncoder.EncodePacketCSRsBuyMagicBoxBySilver((PacketCSRsBuyMagicBoxBySilver)packetClass, out isCrypt);
			// Id 1300 returns null. 1301 to 1318 cast to post box, attachment, accept-all and room
			// state types, with nulls at 1309, 1313, 1314 and 1316.
			case 1300:
				isCrypt = false;
				return null;
			case 1301:
				return C2SPacketEncoder.EncodePacketCSRsLoadPostBox((PacketCSRsLoadPostBox)packetClass, out isCrypt);
			case 1302:
				return C2SPacketEncoder.EncodePacketCSRqPostGetAttachment((PacketCSRqPostGetAttachment)packetClass, out isCrypt);
			case 1303:
				// Ids 1303 to 1308 cast to six CSNoti attachment types, one per kind named.
				return C2SPacketEncoder.EncodePacketCSNotiPostGetAttachmentItem((PacketCSNotiPostGetAttachmentItem)packetClass, out isCrypt);
			case 1304:
				return C2SPacketEncoder.EncodePacketCSNotiPostGetAttachmentGoods((PacketCSNotiPostGetAttachmentGoods)packetClass, out isCrypt);
			case 1305:
				return C2SPacketEncoder.EncodePacketCSNotiPostGetAttachmentPaint((PacketCSNotiPostGetAttachmentPaint)packetClass, out isCrypt);
			case 1306:
				return C2SPacketEncoder.EncodePacketCSNotiPostGetAttachmentRecipe((PacketCSNotiPostGetAttachmentRecipe)packetClass, out isCrypt);
			case 1307:
				return C2SPacketEncoder.EncodePacketCSNotiPostGetAttachmentElement((PacketCSNotiPostGetAttachmentElement)packetClass, out isCrypt);
			case 1308:
				return C2SPacketEncoder.EncodePacketCSNotiPostGetAttachmentCoupon((PacketCSNotiPostGetAttachmentCoupon)packetClass, out isCrypt);
			case 1309:
				isCrypt = false;
				return null;
			case 1310:
				return C2SPacketEncoder.EncodePacketCSRsAcceptAllPostFlower((PacketCSRsAcceptAllPostFlower)packetClass, out isCrypt);
			case 1311:
				return C2SPacketEncoder.EncodePacketCSRqPostDelete((PacketCSRqPostDelete)packetClass, out isCrypt);
			case 1312:
				return C2SPacketEncoder.EncodePacketCSRsPostDelete((PacketCSRsPostDelete)packetClass, out isCrypt);
			case 1313:
				isCrypt = false;
				return null;
			case 1314:
				isCrypt = false;
				return null;
			case 1315:
				return C2SPacketEncoder.EncodePacketCSRsAcceptAllGameMoney((PacketCSRsAcceptAllGameMoney)packetClass, out isCrypt);
			case 1316:
				isCrypt = false;
				return null;
			case 1317:
				return C2SPacketEncoder.EncodePacketCSRsAcceptAllCash((PacketCSRsAcceptAllCash)packetClass, out isCrypt);
			case 1318:
				return C2SPacketEncoder.EncodePacketCSNtGameRoomPublicState((PacketCSNtGameRoomPublicState)packetClass, out isCrypt);
			case 1400:
				// Ids 1400 to 1414 cast to gift, rank score, message verify, option and profile
				// image types.
				return C2SPacketEncoder.EncodePacketCSRqGiftPost((PacketCSRqGiftPost)packetClass, out isCrypt);
			case 1401:
				return C2SPacketEncoder.EncodePacketCSRsGiftPost((PacketCSRsGiftPost)packetClass, out isCrypt);
			case 1402:
				return C2SPacketEncoder.EncodePacketCSRqAppFriendsRankScore((PacketCSRqAppFriendsRankScore)packetClass, out isCrypt);
			case 1403:
				return C2SPacketEncoder.EncodePacketCSRsAppFriendsRankScore((PacketCSRsAppFriendsRankScore)packetClass, out isCrypt);
			case 1404:
				return C2SPacketEncoder.EncodePacketCSRqKakaoMsgVerifyAppMsg((PacketCSRqKakaoMsgVerifyAppMsg)packetClass, out isCrypt);
			case 1405:
				return C2SPacketEncoder.EncodePacketCSRsKakaoMsgVerifyAppMsg((PacketCSRsKakaoMsgVerifyAppMsg)packetClass, out isCrypt);
			case 1406:
				return C2SPacketEncoder.EncodePacketCSRqKakaoMsgConfirmAppMsg((PacketCSRqKakaoMsgConfirmAppMsg)packetClass, out isCrypt);
			case 1407:
				return C2SPacketEncoder.EncodePacketCSRsKakaoMsgConfirmAppMsg((PacketCSRsKakaoMsgConfirmAppMsg)packetClass, out isCrypt);
			case 1408:
				return C2SPacketEncoder.EncodePacketCSRqChangeOption((PacketCSRqChangeOption)packetClass, out isCrypt);
			case 1409:
				return C2SPacketEncoder.EncodePacketCSRsChangeOption((PacketCSRsChangeOption)packetClass, out isCrypt);
			case 1410:
				return C2SPacketEncoder.EncodePacketCSNotiChangeOption((PacketCSNotiChangeOption)packetClass, out isCrypt);
			case 1411:
				return C2SPacketEncoder.EncodePacketCSRqSendRefreshFatigueGoods((PacketCSRqSendRefreshFatigueGoods)packetClass, out isCrypt);
			case 1412:
				return C2SPacketEncoder.EncodePacketCSRsSendRefreshFatigueGoods((PacketCSRsSendRefreshFatigueGoods)packetClass, out isCrypt);
			case 1413:
				return C2SPacketEncoder.EncodePacketCSRqSetProfileImageOption((PacketCSRqSetProfileImageOption)packetClass, out isCrypt);
			case 1414:
				return C2SPacketEncoder.EncodePacketCSRsSetProfileImageOption((PacketCSRsSetProfileImageOption)packetClass, out isCrypt);
			// Id 1500 returns null. 1501 to 1508 cast to player info, profile image and notice
			// types.
			case 1500:
				isCrypt = false;
				return null;
			case 1501:
				return C2SPacketEncoder.EncodePacketCSRsMyPlayerInfo((PacketCSRsMyPlayerInfo)packetClass, out isCrypt);
			case 1502:
				return C2SPacketEncoder.EncodePacketCSRqFriendPlayerInfo((PacketCSRqFriendPlayerInfo)packetClass, out isCrypt);
			case 1503:
				return C2SPacketEncoder.EncodePacketCSRsFriendPlayerInfo((PacketCSRsFriendPlayerInfo)packetClass, out isCrypt);
			case 1504:
				return C2SPacketEncoder.EncodePacketCSRqProfileImgChange((PacketCSRqProfileImgChange)packetClass, out isCrypt);
			case 1505:
				return C2SPacketEncoder.EncodePacketCSRsProfileImgChange((PacketCSRsProfileImgChange)packetClass, out isCrypt);
			case 1506:
				return C2SPacketEncoder.EncodePacketCSNtProfileImgChange((PacketCSNtProfileImgChange)packetClass, out isCrypt);
			case 1507:
				return C2SPacketEncoder.EncodePacketCSRqNoticeChange((PacketCSRqNoticeChange)packetClass, out isCrypt);
			case 1508:
				return C2SPacketEncoder.EncodePacketCSRsNoticeChange((PacketCSRsNoticeChange)packetClass, out isCrypt);
			case 1600:
				// Ids 1600 to 1605 cast to rank types, and 1602 returns null with isCrypt false.
				return C2SPacketEncoder.EncodePacketCSRqWeeklyRankUpdate((PacketCSRqWeeklyRankUpdate)packetClass, out isCrypt);
			case 1601:
				return C2SPacketEncoder.EncodePacketCSRsWeeklyRankUpdate((PacketCSRsWeeklyRankUpdate)packetClass, out isCrypt);
			case 1602:
				isCrypt = false;
				return null;
			case 1603:
				return C2SPacketEncoder.EncodePacketCSRsPrevWeeklyRankInfo((PacketCSRsPrevWeeklyRankInfo)packetClass, out isCrypt);
			case 1604:
				return C2SPacketEncoder.EncodePacketCSRqRankListInfo((PacketCSRqRankListInfo)packetClass, out isCrypt);
			case 1605:
				return C2SPacketEncoder.EncodePacketCSRsRankListInfo((PacketCSRsRankListInfo)packetClass, out isCrypt);
			case 1650:
				// Id 1650 casts to PacketCSNtPushMessage, the only label between 1606 and 1699.
				return C2SPacketEncoder.EncodePacketCSNtPushMessage((PacketCSNtPushMessage)packetClass, out isCrypt);
			case 1700:
				// Ids 1700 to 1703 cast to the gift purchase types. Their names include Purchase,
				// which separates them from the types at 1019 to 1022.
				return C2SPacketEncoder.EncodePacketCSRqInAppGiftPurchaseTransactionID((PacketCSRqInAppGiftPurchaseTransactionID)packetClass, out isCrypt);
			case 1701:
				return C2SPacketEncoder.EncodePacketCSRsInAppGiftPurchaseTransactionID((PacketCSRsInAppGiftPurchaseTransactionID)packetClass, out isCrypt);
			case 1702:
				return C2SPacketEncoder.EncodePacketCSRqInAppGiftPurchaseVerify((PacketCSRqInAppGiftPurchaseVerify)packetClass, out isCrypt);
			case 1703:
				return C2SPacketEncoder.EncodePacketCSRsInAppGiftPurchaseVerify((PacketCSRsInAppGiftPurchaseVerify)packetClass, out isCrypt);
			// Ids 1800, 1900, 2100 and 2201 return null here, the same as in Decode.
			case 1800:
				isCrypt = false;
				return null;
			case 1801:
				return C2SPacketEncoder.EncodePacketCSRsDailyEvent((PacketCSRsDailyEvent)packetClass, out isCrypt);
			case 1900:
				isCrypt = false;
				return null;
			case 2000:
				// Ids 2000 and 2001 cast to types whose names contain Dummy, and are encoded like
				// any other pair.
				return C2SPacketEncoder.EncodePacketCSRqDummyKakaoAppFriendInfo((PacketCSRqDummyKakaoAppFriendInfo)packetClass, out isCrypt);
			case 2001:
				return C2SPacketEncoder.EncodePacketCSRsDummyKakaoAppFriendInfo((PacketCSRsDummyKakaoAppFriendInfo)packetClass, out isCrypt);
			case 2100:
				isCrypt = false;
				return null;
			case 2101:
				return C2SPacketEncoder.EncodePacketCSRsChannelPlayRewardChoice((PacketCSRsChannelPlayRewardChoice)packetClass, out isCrypt);
			case 2102:
				return C2SPacketEncoder.EncodePacketCSRqChannelPlayRewardMoreChoiceUseCash((PacketCSRqChannelPlayRewardMoreChoiceUseCash)packetClass, out isCrypt);
			case 2103:
				return C2SPacketEncoder.EncodePacketCSRsChannelPlayRewardMoreChoiceUseCash((PacketCSRsChannelPlayRewardMoreChoiceUseCash)packetClass, out isCrypt);
			case 2200:
				// Id 2200 casts to PacketNtVIPInfo, and 2203 casts to a request type with no
				// response encoder in this table.
				return C2SPacketEncoder.EncodePacketNtVIPInfo((PacketNtVIPInfo)packetClass, out isCrypt);
			case 2201:
				isCrypt = false;
				return null;
			case 2202:
				return C2SPacketEncoder.EncodePacketCSRsUserVIPShopInfo((PacketCSRsUserVIPShopInfo)packetClass, out isCrypt);
			case 2203:
				return C2SPacketEncoder.EncodePacketCSRqRefreshTime((PacketCSRqRefreshTime)packetClass, out isCrypt);
			// Ids 3000 to 3039 cast to career types. Every null case among them sets isCrypt to
			// false directly.
			case 3000:
				isCrypt = false;
				return null;
			case 3001:
				return C2SPacketEncoder.EncodePacketCSRsCareerEpisodeMap((PacketCSRsCareerEpisodeMap)packetClass, out isCrypt);
			case 3002:
				return C2SPacketEncoder.EncodePacketCSRqCareerSelectStage((PacketCSRqCareerSelectStage)packetClass, out isCrypt);
			case 3003:
				return C2SPacketEncoder.EncodePacketCSRsCareerSelectStage((PacketCSRsCareerSelectStage)packetClass, out isCrypt);
			case 3004:
				return C2SPacketEncoder.EncodePacketCSRqCareerRaceStart((PacketCSRqCareerRaceStart)packetClass, out isCrypt);
			case 3005:
				return C2SPacketEncoder.EncodePacketCSRsCareerRaceStart((PacketCSRsCareerRaceStart)packetClass, out isCrypt);
			case 3006:
				return C2SPacketEncoder.EncodePacketCSRqCareerReRaceStart((PacketCSRqCareerReRaceStart)packetClass, out isCrypt);
			case 3007:
				return C2SPacketEncoder.EncodePacketCSRsCareerReRaceStart((PacketCSRsCareerReRaceStart)packetClass, out isCrypt);
			case 3008:
				return C2SPacketEncoder.EncodePacketCSRqCareerRaceEnd((PacketCSRqCareerRaceEnd)packetClass, out isCrypt);
			case 3009:
				return C2SPacketEncoder.EncodePacketCSRsCareerRaceEnd((PacketCSRsCareerRaceEnd)packetClass, out isCrypt);
			case 3010:
				return C2SPacketEncoder.EncodePacketCSRqCareerForcedOpen((PacketCSRqCareerForcedOpen)packetClass, out isCrypt);
			case 3011:
				return C2SPacketEncoder.EncodePacketCSRsCareerForcedOpen((PacketCSRsCareerForcedOpen)packetClass, out isCrypt);
			case 3012:
				isCrypt = false;
				return null;
			case 3013:
				return C2SPacketEncoder.EncodePacketCSRsLeaveCareerMap((PacketCSRsLeaveCareerMap)packetClass, out isCrypt);
			case 3014:
				isCrypt = false;
				return null;
			case 3015:
				return C2SPacketEncoder.EncodePacketCSRsCareerFriendsStageInfo((PacketCSRsCareerFriendsStageInfo)packetClass, out isCrypt);
			case 3016:
				return C2SPacketEncoder.EncodePacketCSRqCareerFriendsProfileInfo((PacketCSRqCareerFriendsProfileInfo)packetClass, out isCrypt);
			case 3017:
				return C2SPacketEncoder.EncodePacketCSRsCareerFriendsProfileInfo((PacketCSRsCareerFriendsProfileInfo)packetClass, out isCrypt);
			case 3018:
				return C2SPacketEncoder.EncodePacketCSRqUpdateCareerResult((PacketCSRqUpdateCareerResult)packetClass, out isCrypt);
			case 3019:
				return C2SPacketEncoder.EncodePacketCSRsUpdateCareerResult((PacketCSRsUpdateCareerResult)packetClass, out isCrypt);
			case 3020:
				return C2SPacketEncoder.EncodePacketCSRqCareerAskFavor((PacketCSRqCareerAskFavor)packetClass, out isCrypt);
			case 3021:
				return C2SPacketEncoder.EncodePacketCSRsCareerAskFavor((PacketCSRsCareerAskFavor)packetClass, out isCrypt);
			case 3022:
				return C2SPacketEncoder.EncodePacketCSRqCareerAcceptFavor((PacketCSRqCareerAcceptFavor)packetClass, out isCrypt);
			case 3023:
				return C2SPacketEncoder.EncodePacketCSRsCareerAcceptFavor((PacketCSRsCareerAcceptFavor)packetClass, out isCrypt);
			// Ids 3024, 3026 and 3028 return null, alternating with the favor list response
			// encoders at 3025, 3027 and 3029.
			case 3024:
				isCrypt = false;
				return null;
			case 3025:
				return C2SPacketEncoder.EncodePacketCSRsCareerFavorAskList((PacketCSRsCareerFavorAskList)packetClass, out isCrypt);
			case 3026:
				isCrypt = false;
				return null;
			case 3027:
				return C2SPacketEncoder.EncodePacketCSRsCareerFavorAcceptList((PacketCSRsCareerFavorAcceptList)packetClass, out isCrypt);
			case 3028:
				isCrypt = false;
				return null;
			case 3029:
				return C2SPacketEncoder.EncodePacketCSRsCareerNewFavorAskCheck((PacketCSRsCareerNewFavorAskCheck)packetClass, out isCrypt);
			case 3030:
				return C2SPacketEncoder.EncodePacketCSNtCareerReceiveFavor((PacketCSNtCareerReceiveFavor)packetClass, out isCrypt);
			case 3031:
				isCrypt = false;
				return null;
			case 3032:
				return C2SPacketEncoder.EncodePacketCSRsCareerPlayRewardChoice((PacketCSRsCareerPlayRewardChoice)packetClass, out isCrypt);
			case 3033:
				return C2SPacketEncoder.EncodePacketCSRqCareerPlayRewardMoreUseCash((PacketCSRqCareerPlayRewardMoreUseCash)packetClass, out isCrypt);
			case 3034:
				return C2SPacketEncoder.EncodePacketCSRsCareerPlayRewardMoreUseCash((PacketCSRsCareerPlayRewardMoreUseCash)packetClass, out isCrypt);
			case 3035:
				isCrypt = false;
				return null;
			case 3036:
				return C2SPacketEncoder.EncodePacketCSRsCareerFavorOpenTime((PacketCSRsCareerFavorOpenTime)packetClass, out isCrypt);
			case 3037:
				// Ids 3037 to 3039 cast to a daily stage notification and a purchase pair.
				return C2SPacketEncoder.EncodePacketCSNtDailyStageInfo((PacketCSNtDailyStageInfo)packetClass, out isCrypt);
			case 3038:
				return C2SPacketEncoder.EncodePacketCSRqBuyDailyStage((PacketCSRqBuyDailyStage)packetClass, out isCrypt);
			case 3039:
				return C2SPacketEncoder.EncodePacketCSRsBuyDailyStage((PacketCSRsBuyDailyStage)packetClass, out isCrypt);
			// Id 3200 returns null. 3201 to 3207 cast to social rank types.
			case 3200:
				isCrypt = false;
				return null;
			case 3201:
				return C2SPacketEncoder.EncodePacketCSRsSocialRankInfo((PacketCSRsSocialRankInfo)packetClass, out isCrypt);
			case 3202:
				return C2SPacketEncoder.EncodePacketCSRqSocialItemRaceRank((PacketCSRqSocialItemRaceRank)packetClass, out isCrypt);
			case 3203:
				return C2SPacketEncoder.EncodePacketCSRsSocialItemRaceRank((PacketCSRsSocialItemRaceRank)packetClass, out isCrypt);
			case 3204:
				return C2SPacketEncoder.EncodePacketCSRqSocialSpeedRaceRank((PacketCSRqSocialSpeedRaceRank)packetClass, out isCrypt);
			case 3205:
				return C2SPacketEncoder.EncodePacketCSRsSocialSpeedRaceRank((PacketCSRsSocialSpeedRaceRank)packetClass, out isCrypt);
			case 3206:
				return C2SPacketEncoder.EncodePacketCSNtChangeFriendSocialItemRank((PacketCSNtChangeFriendSocialItemRank)packetClass, out isCrypt);
			case 3207:
				return C2SPacketEncoder.EncodePacketCSNtChangeFriendSocialSpeedRank((PacketCSNtChangeFriendSocialSpeedRank)packetClass, out isCrypt);
			case 3300:
				isCrypt = false;
				return null;
			case 3301:
				// Id 3301 casts to PacketSCRsCheckPaymentFixedCharge, and 3302 and 3350 to 3351
				// cast to Nt types without the CS prefix. 3352 returns null.
				return C2SPacketEncoder.EncodePacketSCRsCheckPaymentFixedCharge((PacketSCRsCheckPaymentFixedCharge)packetClass, out isCrypt);
			case 3302:
				return C2SPacketEncoder.EncodePacketNtUpdateFixedChargeData((PacketNtUpdateFixedChargeData)packetClass, out isCrypt);
			case 3350:
				return C2SPacketEncoder.EncodePacketNtGuerrillaEventInfo((PacketNtGuerrillaEventInfo)packetClass, out isCrypt);
			case 3351:
				return C2SPacketEncoder.EncodePacketNtUpdateGuerrillaUserData((PacketNtUpdateGuerrillaUserData)packetClass, out isCrypt);
			case 3352:
				isCrypt = false;
				return null;
			case 9498:
				// Ids 9498 to 9500 cast to certificate verify types and to PacketCSGnGmCommand.
				return C2SPacketEncoder.EncodePacketCSRqCertVerify((PacketCSRqCertVerify)packetClass, out isCrypt);
			case 9499:
				return C2SPacketEncoder.EncodePacketCSRsCertVerify((PacketCSRsCertVerify)packetClass, out isCrypt);
			case 9500:
				return C2SPacketEncoder.EncodePacketCSGnGmCommand((PacketCSGnGmCommand)packetClass, out isCrypt);
			case 9978:
				// Id 9978 casts to PacketCSCnGmCommand, a type separate from the GM types at 4, 5
				// and 9500.
				return C2SPacketEncoder.EncodePacketCSCnGmCommand((PacketCSCnGmCommand)packetClass, out isCrypt);
			case 9979:
				return C2SPacketEncoder.EncodePacketCSNtAchievementSuccess((PacketCSNtAchievementSuccess)packetClass, out isCrypt);
			case 9980:
				return C2SPacketEncoder.EncodePacketCSRqStarFriendShip((PacketCSRqStarFriendShip)packetClass, out isCrypt);
			case 9981:
				return C2SPacketEncoder.EncodePacketCSRsStarFriendShip((PacketCSRsStarFriendShip)packetClass, out isCrypt);
			case 9982:
				// Id 9982 returns null before the APK token and verify encoders at 9983 to 9985.
				isCrypt = false;
				return null;
			case 9983:
				return C2SPacketEncoder.EncodePacketCSRsAPKCertToken((PacketCSRsAPKCertToken)packetClass, out isCrypt);
			case 9984:
				return C2SPacketEncoder.EncodePacketCSRqAPKCertVerify((PacketCSRqAPKCertVerify)packetClass, out isCrypt);
			case 9985:
				return C2SPacketEncoder.EncodePacketCSRsAPKCertVerify((PacketCSRsAPKCertVerify)packetClass, out isCrypt);
			case 9986:
				return C2SPacketEncoder.EncodePacketCSNtAnnouncement((PacketCSNtAnnouncement)packetClass, out isCrypt);
			case 9987:
				// Ids 9987 to 9994 cast to chat, room chat and room ban request/response types.
				return C2SPacketEncoder.EncodePacketCSRqChatting((PacketCSRqChatting)packetClass, out isCrypt);
			case 9988:
				return C2SPacketEncoder.EncodePacketCSRsChatting((PacketCSRsChatting)packetClass, out isCrypt);
			case 9989:
				return C2SPacketEncoder.EncodePacketCSRqRoomChat((PacketCSRqRoomChat)packetClass, out isCrypt);
			case 9990:
				return C2SPacketEncoder.EncodePacketCSRsRoomChat((PacketCSRsRoomChat)packetClass, out isCrypt);
			case 9991:
				return C2SPacketEncoder.EncodePacketCSRqRoomChatMessage((PacketCSRqRoomChatMessage)packetClass, out isCrypt);
			case 9992:
				return C2SPacketEncoder.EncodePacketCSRsRoomChatMessage((PacketCSRsRoomChatMessage)packetClass, out isCrypt);
			case 9993:
				return C2SPacketEncoder.EncodePacketCSRqRoomBan((PacketCSRqRoomBan)packetClass, out isCrypt);
			case 9994:
				return C2SPacketEncoder.EncodePacketCSRsRoomBan((PacketCSRsRoomBan)packetClass, out isCrypt);
			// Ids 9995, 9996 and 9998 return null around the resume notification at 9997.
			case 9995:
				isCrypt = false;
				return null;
			case 9996:
				isCrypt = false;
				return null;
			case 9997:
				return C2SPacketEncoder.EncodePacketCSNtResume((PacketCSNtResume)packetClass, out isCrypt);
			case 9998:
				isCrypt = false;
				return null;
			case 9999:
				return C2SPacketEncoder.EncodePacketCSRsLoginGameServerInfo((PacketCSRsLoginGameServerInfo)packetClass, out isCrypt);
			case 10000:
				// Ids 10000 and 10001 cast to the broadcast ping pair, and 10002 returns null.
				return C2SPacketEncoder.EncodePacketCSRqRoomBroadcastPing((PacketCSRqRoomBroadcastPing)packetClass, out isCrypt);
			case 10001:
				return C2SPacketEncoder.EncodePacketCSRsRoomBroadcastPing((PacketCSRsRoomBroadcastPing)packetClass, out isCrypt);
			case 10002:
				isCrypt = false;
				return null;
			case 10003:
				// Ids 10003 to 10016 cast to school-competition types and to PacketNtRewardNotify,
				// with nulls at 10008, 10011 and 10013.
				return C2SPacketEncoder.EncodePacketCSRsSchoolCompetitionInfo((PacketCSRsSchoolCompetitionInfo)packetClass, out isCrypt);
			case 10004:
				return C2SPacketEncoder.EncodePacketCSRqSchoolAdmission((PacketCSRqSchoolAdmission)packetClass, out isCrypt);
			case 10005:
				return C2SPacketEncoder.EncodePacketCSRsSchoolAdmission((PacketCSRsSchoolAdmission)packetClass, out isCrypt);
			case 10006:
				return C2SPacketEncoder.EncodePacketCSRqSchoolTransfer((PacketCSRqSchoolTransfer)packetClass, out isCrypt);
			case 10007:
				return C2SPacketEncoder.EncodePacketCSRsSchoolTransfer((PacketCSRsSchoolTransfer)packetClass, out isCrypt);
			case 10008:
				isCrypt = false;
				return null;
			case 10009:
				return C2SPacketEncoder.EncodePacketCSRsRequestInfo((PacketCSRsRequestInfo)packetClass, out isCrypt);
			case 10010:
				return C2SPacketEncoder.EncodePacketNtRewardNotify((PacketNtRewardNotify)packetClass, out isCrypt);
			case 10011:
				isCrypt = false;
				return null;
			case 10012:
				return C2SPacketEncoder.EncodePacketCSRsRequestSchoolTransfer((PacketCSRsRequestSchoolTransfer)packetClass, out isCrypt);
			case 10013:
				isCrypt = false;
				return null;
			case 10014:
				return C2SPacketEncoder.EncodePacketCSRsSchoolRewardComplete((PacketCSRsSchoolRewardComplete)packetClass, out isCrypt);
			case 10015:
				return C2SPacketEncoder.EncodePacketCSRqBuyRecommandItem((PacketCSRqBuyRecommandItem)packetClass, out isCrypt);
			case 10016:
				return C2SPacketEncoder.EncodePacketCSRsBuyRecommandItem((PacketCSRsBuyRecommandItem)packetClass, out isCrypt);
			case 10100:
				// Ids 10100 to 10103 cast to notification types, and 10104 returns null.
				return C2SPacketEncoder.EncodePacketCSNotiShopEvent((PacketCSNotiShopEvent)packetClass, out isCrypt);
			case 10101:
				return C2SPacketEncoder.EncodePacketCSNotiRoomEvent((PacketCSNotiRoomEvent)packetClass, out isCrypt);
			case 10102:
				return C2SPacketEncoder.EncodePacketCSNtFirstBuyCheckForAndroid((PacketCSNtFirstBuyCheckForAndroid)packetClass, out isCrypt);
			case 10103:
				return C2SPacketEncoder.EncodePacketCSNtReturnUserReward((PacketCSNtReturnUserReward)packetClass, out isCrypt);
			case 10104:
				isCrypt = false;
				return null;
			// Id 30100 returns null. 30101 to 30105 cast to reward-event and sale-event types, and
			// 30104 is null.
			case 30100:
				isCrypt = false;
				return null;
			case 30101:
				return C2SPacketEncoder.EncodePacketCSRsGameRewardEvent((PacketCSRsGameRewardEvent)packetClass, out isCrypt);
			case 30102:
				return C2SPacketEncoder.EncodePacketSCNtEventGameRewardPolicy((PacketSCNtEventGameRewardPolicy)packetClass, out isCrypt);
			case 30103:
				return C2SPacketEncoder.EncodePacketSCNtEventGameRewardPolicyEnd((PacketSCNtEventGameRewardPolicyEnd)packetClass, out isCrypt);
			case 30104:
				isCrypt = false;
				return null;
			case 30105:
				return C2SPacketEncoder.EncodePacketCSRsItemSaleEvent((PacketCSRsItemSaleEvent)packetClass, out isCrypt);
			case 30106:
				// Ids 30106 and 30107 cast to PacketRqEchoString and PacketRsEchoString.
				return C2SPacketEncoder.EncodePacketRqEchoString((PacketRqEchoString)packetClass, out isCrypt);
			case 30107:
				return C2SPacketEncoder.EncodePacketRsEchoString((PacketRsEchoString)packetClass, out isCrypt);
			case 30108:
				isCrypt = false;
				return null;
			case 30109:
				// Ids 30109 to 30152 cast to expiry, look change, social profile, achievement,
				// mission, property, coupon, item book, attendance, season, friend list and smart
				// popup types. The nulls in this stretch are the same ids as in Decode.
				return C2SPacketEncoder.EncodePacketCSNotiItemExpired((PacketCSNotiItemExpired)packetClass, out isCrypt);
			case 30110:
				return C2SPacketEncoder.EncodePacketCSNotiPlayerLookChange((PacketCSNotiPlayerLookChange)packetClass, out isCrypt);
			case 30111:
				return C2SPacketEncoder.EncodePacketCSRqSocialProfileByPlatformID((PacketCSRqSocialProfileByPlatformID)packetClass, out isCrypt);
			case 30112:
				return C2SPacketEncoder.EncodePacketCSRsSocialProfileByPlatformID((PacketCSRsSocialProfileByPlatformID)packetClass, out isCrypt);
			case 30113:
				isCrypt = false;
				return null;
			case 30114:
				return C2SPacketEncoder.EncodePacketCSRsAchievementList((PacketCSRsAchievementList)packetClass, out isCrypt);
			case 30115:
				return C2SPacketEncoder.EncodePacketCSNtUpdateAchievementList((PacketCSNtUpdateAchievementList)packetClass, out isCrypt);
			case 30116:
				return C2SPacketEncoder.EncodePacketCSNtCompleteAchievement((PacketCSNtCompleteAchievement)packetClass, out isCrypt);
			case 30117:
				isCrypt = false;
				return null;
			case 30118:
				return C2SPacketEncoder.EncodePacketCSRsDailyMission((PacketCSRsDailyMission)packetClass, out isCrypt);
			case 30119:
				return C2SPacketEncoder.EncodePacketCSNtCompleteDailyMission((PacketCSNtCompleteDailyMission)packetClass, out isCrypt);
			case 30120:
				return C2SPacketEncoder.EncodePacketCSRqInviteFacebookFriend((PacketCSRqInviteFacebookFriend)packetClass, out isCrypt);
			case 30121:
				return C2SPacketEncoder.EncodePacketCSRsInviteFacebookFriend((PacketCSRsInviteFacebookFriend)packetClass, out isCrypt);
			case 30122:
				return C2SPacketEncoder.EncodePacketCSRqBuyEnterTicket((PacketCSRqBuyEnterTicket)packetClass, out isCrypt);
			case 30123:
				return C2SPacketEncoder.EncodePacketCSRsBuyEnterTicket((PacketCSRsBuyEnterTicket)packetClass, out isCrypt);
			case 30124:
				// Ids 30124 and 30125 cast to the C2SReq and S2CRes types for possible login
				// server info.
				return C2SPacketEncoder.EncodePacketC2SReqPossibleLoginGameServerInfo((PacketC2SReqPossibleLoginGameServerInfo)packetClass, out isCrypt);
			case 30125:
				return C2SPacketEncoder.EncodePacketS2CResPossibleLoginGameServerInfo((PacketS2CResPossibleLoginGameServerInfo)packetClass, out isCrypt);
			case 30126:
				return C2SPacketEncoder.EncodePacketCSNtUpdatePropertyInfo((PacketCSNtUpdatePropertyInfo)packetClass, out isCrypt);
			case 30127:
				return C2SPacketEncoder.EncodePacketCSRqUnLockProperty((PacketCSRqUnLockProperty)packetClass, out isCrypt);
			case 30128:
				return C2SPacketEncoder.EncodePacketCSRsUnLockProperty((PacketCSRsUnLockProperty)packetClass, out isCrypt);
			case 30129:
				return C2SPacketEncoder.EncodePacketCSNtUpdateCouponQuantity((PacketCSNtUpdateCouponQuantity)packetClass, out isCrypt);
			case 30130:
				return C2SPacketEncoder.EncodePacketCSNtNewDailyMission((PacketCSNtNewDailyMission)packetClass, out isCrypt);
			case 30131:
				isCrypt = false;
				return null;
			case 30132:
				return C2SPacketEncoder.EncodePacketCSRsItemBookList((PacketCSRsItemBookList)packetClass, out isCrypt);
			case 30133:
				return C2SPacketEncoder.EncodePacketCSRqOpenItemBook((PacketCSRqOpenItemBook)packetClass, out isCrypt);
			case 30134:
				return C2SPacketEncoder.EncodePacketCSRsOpenItemBook((PacketCSRsOpenItemBook)packetClass, out isCrypt);
			case 30135:
				return C2SPacketEncoder.EncodePacketCSNtSevenAttendance((PacketCSNtSevenAttendance)packetClass, out isCrypt);
			case 30136:
				isCrypt = false;
				return null;
			case 30137:
				return C2SPacketEncoder.EncodePacketCSNtNewItemBookList((PacketCSNtNewItemBookList)packetClass, out isCrypt);
			case 30138:
				isCrypt = false;
				return null;
			case 30139:
				return C2SPacketEncoder.EncodePacketCSRqMoveToSeason2((PacketCSRqMoveToSeason2)packetClass, out isCrypt);
			case 30140:
				return C2SPacketEncoder.EncodePacketCSRsMoveToSeason2((PacketCSRsMoveToSeason2)packetClass, out isCrypt);
			case 30141:
				isCrypt = false;
				return null;
			case 30142:
				return C2SPacketEncoder.EncodePacketCSRsRecommendFriendList((PacketCSRsRecommendFriendList)packetClass, out isCrypt);
			case 30143:
				return C2SPacketEncoder.EncodePacketCSNtSmartPopupInfo((PacketCSNtSmartPopupInfo)packetClass, out isCrypt);
			case 30144:
				isCrypt = false;
				return null;
			case 30145:
				isCrypt = false;
				return null;
			case 30146:
				return C2SPacketEncoder.EncodePacketCSRsMissionList((PacketCSRsMissionList)packetClass, out isCrypt);
			case 30147:
				return C2SPacketEncoder.EncodePacketCSNtCompleteMission((PacketCSNtCompleteMission)packetClass, out isCrypt);
			case 30148:
				// Id 30148 casts to PakcetCSNtUpdateMissionList and calls
				// EncodePakcetCSNtUpdateMissionList. Both must keep the Pakcet spelling to
				// compile.
				return C2SPacketEncoder.EncodePakcetCSNtUpdateMissionList((PakcetCSNtUpdateMissionList)packetClass, out isCrypt);
			case 30149:
				return C2SPacketEncoder.EncodePacketCSRqBuySmartPopupItem((PacketCSRqBuySmartPopupItem)packetClass, out isCrypt);
			case 30150:
				return C2SPacketEncoder.EncodePacketCSRsBuySmartPopupItem((PacketCSRsBuySmartPopupItem)packetClass, out isCrypt);
			case 30151:
				return C2SPacketEncoder.EncodePacketCSNtDataChangeRequest((PacketCSNtDataChangeRequest)packetClass, out isCrypt);
			case 30152:
				return C2SPacketEncoder.EncodePacketCSNtMoveRewardInfo((PacketCSNtMoveRewardInfo)packetClass, out isCrypt);
			case 40000:
				// Ids 40000 to 40012 cast to the SCNt move type and to league and premium point
				// types, with nulls at 40004 and 40008.
				return C2SPacketEncoder.EncodePacketSCNtMoveGameServer((PacketSCNtMoveGameServer)packetClass, out isCrypt);
			case 40001:
				return C2SPacketEncoder.EncodePacketCSNtChangeLeagueInfo((PacketCSNtChangeLeagueInfo)packetClass, out isCrypt);
			case 40002:
				return C2SPacketEncoder.EncodePacketCSRqUserLeagueInfo((PacketCSRqUserLeagueInfo)packetClass, out isCrypt);
			case 40003:
				return C2SPacketEncoder.EncodePacketCSRsUserLeagueInfo((PacketCSRsUserLeagueInfo)packetClass, out isCrypt);
			case 40004:
				isCrypt = false;
				return null;
			case 40005:
				return C2SPacketEncoder.EncodePacketCSRsMyLeagueInfo((PacketCSRsMyLeagueInfo)packetClass, out isCrypt);
			case 40006:
				return C2SPacketEncoder.EncodePacketCSRqLeagueUserList((PacketCSRqLeagueUserList)packetClass, out isCrypt);
			case 40007:
				return C2SPacketEncoder.EncodePacketCSRsLeagueUserList((PacketCSRsLeagueUserList)packetClass, out isCrypt);
			case 40008:
				isCrypt = false;
				return null;
			case 40009:
				return C2SPacketEncoder.EncodePacketCSRsTakeDailyLeagueReward((PacketCSRsTakeDailyLeagueReward)packetClass, out isCrypt);
			case 40010:
				return C2SPacketEncoder.EncodePacketCSNtLeaguePenaltyInfo((PacketCSNtLeaguePenaltyInfo)packetClass, out isCrypt);
			case 40011:
				// Id 40011 casts to PacketSCNotiMessageType.
				return C2SPacketEncoder.EncodePacketSCNotiMessageType((PacketSCNotiMessageType)packetClass, out isCrypt);
			case 40012:
				return C2SPacketEncoder.EncodePacketCSNtUserPremiumPoint((PacketCSNtUserPremiumPoint)packetClass, out isCrypt);
			case 45000:
				// Ids 45000 and 45001 are the highest labels, casting to the latency request and
				// response types.
				return C2SPacketEncoder.EncodePacketCSReqLatency((PacketCSReqLatency)packetClass, out isCrypt);
			case 45001:
				return C2SPacketEncoder.EncodePacketSCResLatency((PacketSCResLatency)packetClass, out isCrypt);
			// An unlisted id returns null with isCrypt false, and packetClass is never cast. A
			// caller passing a wrong id therefore gets no exception here, only a null byte array.
			default:
				isCrypt = false;
				return null;
		}
	}
}
