/*
 * Turns server error codes and GM commands into client reactions: a log entry, a dialog or timed
 * tweet, an event broadcast, a login resend or an app shutdown. Both CheckAndHandleErrorMessage
 * overloads cast the code to ClientErrorMessage and return true only for ERROR_NORMAL. Any other
 * code is stored in m_RecentNetError, logged, handled in a switch and returns false. The short
 * overload also takes a postUid for mail and attachment replies and passes it on in
 * NET_POST_DELETE broadcasts. Process_CNGMCommand sends kick commands to ShutdownAppFromServer and
 * shows announcements; a duplicate-login command ends the app through the delayed coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using AldaRo;
using LitJson;

public partial class ZpNetwork : MonoBehaviour
{
    // Recv Error Message From Server
    private bool CheckAndHandleErrorMessage(int InMessage)
    {
        // The int is cast straight to the enum, so a value with no matching member hits no case
        // below; it is still logged and stored, and the method returns false.
        ClientErrorMessage eErrorMsg = (ClientErrorMessage)InMessage;
        if (ClientErrorMessage.ERROR_NORMAL == eErrorMsg)
        {
            return true;
        }

        // This is stored before the GUI check, so the latest error is recorded even when nothing
        // can be shown.
        m_RecentNetError	= eErrorMsg;
        ZpLog.Error(ZpLog.E_Category.Packet, "CheckAndHandleErrorMessage() - " + eErrorMsg);
        // Every case below either reads GlobalGUI or broadcasts, so with no GUI the method stops
        // after logging, and broadcasts such as the account restore below are skipped as well.
        if (ZpGlobals.GlobalGUIIsNull() == true) {
            return false;
        }

        switch (eErrorMsg)
		{ 
		case ClientErrorMessage.ERROR_NORMAL:
			break;
		// The version mismatch uses the MessageBoxWithoutClose type with the Application_Quit
		// delegate, while LOGIN_SEQUENCE_FAIL below uses the plain MessageBox type with the same
		// delegate.
		case ClientErrorMessage.LOGIN_INVALID_CLIENT_VERSION:
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                                ZpGlobalText.Instance.GetString("Login_Invalid_Client_Version"),
                                                ZpGlobalText.Instance.GetString("Notice"));
			break;
		case ClientErrorMessage.LOGIN_SEQUENCE_FAIL:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
												ZpGlobalText.Instance.GetString("Login_Sequence_Fail"),
												ZpGlobalText.Instance.GetString("Notice"));
			break;
		// LOGIN_WILL_LEAVE shows nothing itself; it only broadcasts the NET_ACCOUNT_RESTORE name
		// for whichever listener is registered under it.
		case ClientErrorMessage.LOGIN_WILL_LEAVE:
			ZpEventListener.Broadcast(NETEVENT.NET_ACCOUNT_RESTORE.ToString());
			break;
		// TweetBox dialogs pass the None delegate and two empty strings after the text, unlike
		// CreateTweetBox, which takes a display time in seconds.
		case ClientErrorMessage.ITEM_BUY_CONSUMABLE_INVALID_ITEM:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
												 ZpGlobalText.Instance.GetString("Invalid_Item"),
											 	 string.Empty,
												 string.Empty);

			break;
		case ClientErrorMessage.ITEM_BUY_CONSUMABLE_NOT_ENOUGH_RARA:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
												 ZpGlobalText.Instance.GetString("Goods_NotEnough_Silver"),
												 string.Empty,
												 string.Empty);

			break;
		// The gacha purchase in a room with too little currency reuses the Goods_NotEnough_Silver
		// key of ITEM_BUY_CONSUMABLE_NOT_ENOUGH_RARA, so the user sees the same text for both.
		case ClientErrorMessage.GAME_ROOM_NOT_ENOUGH_RARA_BUY_CONSUMABLE_GACHA:
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
												 ZpGlobalText.Instance.GetString("Goods_NotEnough_Silver"),
												 string.Empty,
												 string.Empty);
			break;
		// A white-list rejection shows the maintenance notice text and is wired to
		// Application_Quit, like the login failures above.
		case ClientErrorMessage.LOGIN_WHITE_LIST_ERROR:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
												 ZpGlobalText.Instance.GetString("Notice_maintenance"),
												 ZpGlobalText.Instance.GetString("Notice"));
			break;
		// Most waiting-room errors from here use CreateTweetBox with a 2.0 argument instead of a
		// TweetBox dialog.
		case ClientErrorMessage.GAME_ROOM_CREATE_FAIL:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("WaitingRoom_Create_Failed"), 2.0f);
			break;
		// A missing room and a failed join share one case body and one text key.
		case ClientErrorMessage.GAME_ROOM_NOT_EXIST_ROOM:
		case ClientErrorMessage.GAME_ROOM_JOIN_FAIL:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
												ZpGlobalText.Instance.GetString("JoinRoomEnterFail_Tweet"),
												string.Empty,
												string.Empty);
			break;
		case ClientErrorMessage.GAME_ROOM_IS_FULL:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
												 ZpGlobalText.Instance.GetString("JoinRoomEnterFail_Full"),
												 string.Empty,
												 string.Empty);
			break;
		case ClientErrorMessage.GAME_ROOM_NOT_ALL_READY:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("WaitingRoom_Not_AllReady"), 2.0f);
			break;
		case ClientErrorMessage.GAME_ROOM_NOT_MASTER:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("WaitingRoom_Not_Master"), 2.0f);
			break;
		case ClientErrorMessage.GAME_ROOM_LACK_STARTABLE_ENTRY:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("WaitingRoom_LackEntry"), 2.0f);
			break;
		case ClientErrorMessage.GAME_ROOM_PLAYER_USING_STORE:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("WaitingRoom_Player_UsingStore"), 2.0f);
			break;
		case ClientErrorMessage.GAME_ROOM_SYNCING:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("WaitingRoom_Syncing"), 2.0f);
			break;
		// Failing to leave a room shows the network-off text with the ReturnTo_Title delegate, not
		// Application_Quit.
		case ClientErrorMessage.GAME_ROOM_LEAVE_FAIL:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.ReturnTo_Title,
												 ZpGlobalText.Instance.GetString("GMNetworkOffMessage"),
												 ZpGlobalText.Instance.GetString("Notice"));
			break;
		case ClientErrorMessage.ITEM_UPGRADE_CANNOT_UPGRADE_ITEM:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
												 ZpGlobalText.Instance.GetString("Cannot_Upgrade"),
												 string.Empty,
												 string.Empty);
			break;
		// These thirteen upgrade, class and hidden-skill failures all show the same Cannot_Upgrade
		// text as the case above, so which condition failed is only visible in the log.
		case ClientErrorMessage.ITEM_UPGRADE_NO_HAVE_ITEM:
		case ClientErrorMessage.ITEM_UPGRADE_NOT_EXIST_ITEM:
		case ClientErrorMessage.ITEM_UPGRADE_CANNOT_UPGRADE_ITEM_TYPE:
		case ClientErrorMessage.ITEM_UPGRADE_FAIL_INVALID_CONDITION:
		case ClientErrorMessage.ITEM_UPGRADE_CLASS_FAIL_NOT_MAX_LEVEL:
		case ClientErrorMessage.ITEM_UPGRADE_CLASS_FAIL_MAX_CLASS:
		case ClientErrorMessage.ITEM_UPGRADE_FAIL:
		case ClientErrorMessage.ITEM_OPEN_HIDDEN_SKILL_NOT_EXIST_ITEM:
		case ClientErrorMessage.ITEM_OPEN_HIDDEN_SKILL_NOT_ENOUGH_LEVEL:
		case ClientErrorMessage.ITEM_UPGRADE_MAX_LEVEL:
		case ClientErrorMessage.ITEM_UPGRADE_NOT_ENOUGH_GOLD:
		case ClientErrorMessage.ITEM_UPGRADE_NOT_ENOUGH_SILVER:
		case ClientErrorMessage.ITEM_UPGRADE_NO_EQUIP_ITEM:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
													 ZpGlobalText.Instance.GetString("Cannot_Upgrade"),
													 string.Empty,
													 string.Empty);
			break;
		case ClientErrorMessage.GAME_ROOM_NEED_FLOWER:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
													ZpGlobalText.Instance.GetString("NotEnough_Flower"),
													string.Empty,
													string.Empty);
													break;
		// Each nickname rejection first broadcasts SetNickName with a single ZpParameter built
		// from null and false, then shows its tweet; the three cases differ only in the text key.
		case ClientErrorMessage.LOGIN_OVERLAP_NICKNAME:
			ZpEventListener.Broadcast("SetNickName", new ZpParameter[]{new ZpParameter(null, false)});
		

			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
												ZpGlobalText.Instance.GetString("NickName_duplicateError_Message"),
												string.Empty,
												string.Empty);
			break;
		case ClientErrorMessage.LOGIN_OVERFLOW_NICKNAME:
			ZpEventListener.Broadcast("SetNickName", new ZpParameter[]{new ZpParameter(null, false)});

			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
												 ZpGlobalText.Instance.GetString("NickName_lengthError_Message"),
												 string.Empty,
												 string.Empty);
			break;
		case ClientErrorMessage.LOGIN_NOT_USE_NICKNAME:
			ZpEventListener.Broadcast("SetNickName", new ZpParameter[]{new ZpParameter(null, false)});

			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
												 ZpGlobalText.Instance.GetString("NickNmae_CannotError_Message"),
												 string.Empty,
												 string.Empty);
			break;
		case ClientErrorMessage.PROFILE_NOT_USE_NOTICE:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
												 ZpGlobalText.Instance.GetString("NickNmae_CannotError_Message"),
												 string.Empty,
												 string.Empty);
			break;
		// An over-long profile message gets its own length-error key.
		case ClientErrorMessage.PROFILE_NOT_USE_NOTICE_LONG:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
												 ZpGlobalText.Instance.GetString("MyInfo_MyMessage_LengthError"),
												 string.Empty,
												 string.Empty);
			break;
		// Both paint failures share the Paint_Apply_Fail text.
		case ClientErrorMessage.POST_COULD_NOT_FOUND_FOR_APPLY_PAINT:
		case ClientErrorMessage.POST_COULD_NOT_APPLY_PAINT_TO_AIO_BODY:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
												 ZpGlobalText.Instance.GetString("Paint_Apply_Fail"),
												 string.Empty,
												 string.Empty);
			break;
		// Friend errors come as both ERROR_FRIEND_* and SOCIAL_* codes; grouped cases share one
		// text key, so either code gives the same tweet.
		case ClientErrorMessage.ERROR_FRIEND_NOT_FOUND:
		case ClientErrorMessage.SOCIAL_NOT_FOUND_USER:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Friend_NotFound"), 2.0f);
			break;
		case ClientErrorMessage.ERROR_FRIEND_MAX_MY_FRIEND_LIST:
		case ClientErrorMessage.SOCIAL_FRIEND_MAX:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Friend_MaxFirend"), 2.0f);
			break;
		case ClientErrorMessage.ERROR_RECV_FRIEND_MAX_RESPONSE:
		case ClientErrorMessage.ERROR_RECV_FRIEND_MAX_FRIEND_LIST:
		case ClientErrorMessage.SOCIAL_FRIEND_MAX_REQUEST:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Friend_MaxRequest"), 2.0f);
			break;
		// This single code uses Friend_MaxRequest2, a different key from the three grouped
		// max-request codes above.
		case ClientErrorMessage.ERROR_FRIEND_MAX_REQUEST:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Friend_MaxRequest2"), 2.0f);
			break;
		case ClientErrorMessage.ERROR_FRIEND_NOT_RECV_REQUEST:
		case ClientErrorMessage.SOCIAL_FRIEND_NOT_RECV_REQUEST_FAIL:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Friend_RequestRefuse"), 2.0f);
			break;
		case ClientErrorMessage.ERROR_FRIEND_KAKAO_FRIEND_FAIL:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Friend_ErrorMessage_KakaoFriend"), 2.0f);
			break;
		case ClientErrorMessage.ERROR_FRIEND_NOT_FOUND_RESPONSE_FAIL:
		case ClientErrorMessage.ERROR_FRIEND_NOT_FOUND_LIST:
		case ClientErrorMessage.ERROR_FRIEND_NOT_FOUND_REQUEST_FAIL:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Friend_ErrorMessage_NotExist_Contents"), 2.0f);
			break;
		case ClientErrorMessage.ERROR_FRIEND_ALREADY_FRIEND:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Friend_ErrorMessage_AlreadyFriend"), 2.0f);
			break;
		case ClientErrorMessage.FRIEND_THEY_ARE_NOT_FRIEND_RELATION:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Friend_ErrorMessage_Not_Relation"), 2.0f);
			break;
		case ClientErrorMessage.FRIEND_NEED_MORE_TIME_FOR_SEND_GIFT:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("SendEnergyFail_NeedMoreTime"), 2.0f);
			break;
		// The ranking reset refusal is shown only when the scene manager exists, the current scene
		// is LOAD_MAIN and the lobby's right menu reports IsShowState true; in every other state
		// it is only logged. The nesting order means SceneM is read only after the null check, and
		// MainMenuScene only in the main scene.
		case ClientErrorMessage.SOCIAL_RANK_CAN_NOT_RESET_TIME:
			if(ZpGlobals.SceneManagerIsNull() == false) {
				if(ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.LOAD_MAIN) {
					if(ZpGlobals.SceneM.MainMenuScene.Lobby.m_rightMenu.IsShowState() == true) {
						ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Ranking_UpdateServer_Waiting_Message"), 2.0f);
					}
				}
			}			
			break;
		case ClientErrorMessage.ITEM_BUY_PERIOD_MAX_OVER:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Store_Buy_Fail_Period_Max"), 2.0f);
			break;
		// Matching errors show no UI; each writes a second line to the Unity console besides the
		// ZpLog entry above.
		case ClientErrorMessage.MATCHING_SYNC_GAMESERVER_INFO_FAIL:
			Debug.LogError("@@ Matching Error - "+ClientErrorMessage.MATCHING_SYNC_GAMESERVER_INFO_FAIL);
			break;
		case ClientErrorMessage.MATCHING_INVALID_DATA:
			Debug.LogError("@@ Matching Error - "+ClientErrorMessage.MATCHING_INVALID_DATA);
			break;
		case ClientErrorMessage.MATCHING_DISCONNECT_SERVER:
			Debug.LogError("@@ Matching Error - "+ClientErrorMessage.MATCHING_DISCONNECT_SERVER);
			break;
		case ClientErrorMessage.MATCHING_DUPLICATION_REGISTER:
			Debug.LogError("@@ Matching Error - "+ClientErrorMessage.MATCHING_DUPLICATION_REGISTER);
			break;
		case ClientErrorMessage.MATCHING_DO_NOT_FIND_ROOM:
			Debug.LogError("@@ Matching Error - "+ClientErrorMessage.MATCHING_DO_NOT_FIND_ROOM);
			break;
		case ClientErrorMessage.MATCHING_FAILED_CREATE_GAMEROOM:
			Debug.LogError("@@ Matching Error - "+ClientErrorMessage.MATCHING_FAILED_CREATE_GAMEROOM);
			break;
		case ClientErrorMessage.ITEM_BUY_NOT_ENOUGH_GOLD:
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString(""), 2.0f);
			break;
		// Inventory-full in this overload only broadcasts RecvErrMsg_GachaFail; the short overload
		// below shows a dialog that includes the inventory cap.
		case ClientErrorMessage.USER_INVENTROY_MAX_FAIL:
			ZpEventListener.Broadcast("RecvErrMsg_GachaFail");
			break;
		// An overlapped login is answered by sending the game-server login again with the player's
		// auth ticket and LoginChannelUID, and no dialog is shown.
		case ClientErrorMessage.LOGIN_ERROR_OVERLAPPED:
			ZpGlobals.Network.SendTCP_LoginGameServer(ZpGlobals.PlayerM.GetAuthTicket(), ZpGlobals.PlayerM.LoginChannelUID);
			break;
		// These login and evolution cases use the CreateDialog overload that takes only type,
		// delegate and text.
		case ClientErrorMessage.LOGIN_GAME_SERVER_NOT_FOUNT:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("LOGIN_GAME_SERVER_NOT_FOUNT"));
			break;
		case ClientErrorMessage.LOGIN_GAME_SERVER_RETRY:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("LOGIN_GAME_SERVER_RETRY"));
			break;
		case ClientErrorMessage.LOGIN_GAME_SERVER_NOT_AUTH:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("LOGIN_GAME_SERVER_DO_NOT_CONFIRM"));
			break;
		case ClientErrorMessage.EVOLUTION_CURRENTLY_UPGRADING_SKILL:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("Evolution_Currently_Upgrading_Skill"));
			break;
		case ClientErrorMessage.EVOLUTION_IS_NOT_ENOUGH_LEVEL:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("Evolution_Is_Not_Enough_Level"));
			break;
		case ClientErrorMessage.EVOLUTION_IS_NOT_EQUIP:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("Evolution_Is_Not_Equip"));
			break;
		case ClientErrorMessage.EVOLUTION_NOT_FOUND_ITEM:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("Evolution_Not_Found_Item"));
			break;
		case ClientErrorMessage.EVOLUTION_NOT_FOUND_TREE:
		// Both evolution lookup failures share the Evolution_Not_Found_Tree text.
		case ClientErrorMessage.EVOULTION_NOT_FOUND_UPGRADEINFO:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("Evolution_Not_Found_Tree"));
			break;
		case ClientErrorMessage.EVOULTION_IS_NOT_ENOUGH_ELEMENT:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("Evolution_Not_Enough_Element"));
			break;
		case ClientErrorMessage.EVOULTION_IS_NOT_ENOUGH_GOODS:
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("Evolution_Is_Enough_Goods"));
			break;
		}
		
		return false;
	}

	/// <summary>
	/// This is the overload for replies about a single post. The ERROR_NORMAL check, recording and
	/// logging are the same as above, but it has its own cases, and postUid is used only in the
	/// NET_POST_DELETE broadcasts so the listener knows which post the failed request concerned.
	/// </summary>
	private bool CheckAndHandleErrorMessage(short InMessage, long postUid)
	{
		ClientErrorMessage eErrorMsg = (ClientErrorMessage)InMessage;
		if (ClientErrorMessage.ERROR_NORMAL == eErrorMsg)
		{
			return true;
		}
		
		m_RecentNetError	= eErrorMsg;
		ZpLog.Error(ZpLog.E_Category.Packet, "CheckAndHandleErrorMessage() - " + eErrorMsg);
		switch (eErrorMsg)
		{            
			// A missing post and an attachment that is already owned both broadcast
			// NET_POST_DELETE with postUid after the tweet. The other tweets in this switch last
			// 3.0 and this one 2.0.
			case ClientErrorMessage.POST_NOT_EXIST_POST:
				ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Post_Not_Exist_Post"), 2.0f);
				ZpEventListener.Broadcast(NETEVENT.NET_POST_DELETE.ToString(),postUid);
				break;
			case ClientErrorMessage.POST_INVALID_ATTACHMENT:
				ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Post_Invalid_Attachment"), 3.0f);
				break;
			// Each acquire-cap code maps to its own attachment text for flowers, gold or stars.
			case ClientErrorMessage.ACQUIRE_FLOWER_MAX:
				ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Post_Attach_Flower_Max"), 3.0f);
				break;
			case ClientErrorMessage.ACQUIRE_GOLD_MAX:
				ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Post_Attach_Gold_Max"), 3.0f);
				break;
			case ClientErrorMessage.ACQUIRE_STAR_MAX:
				ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Post_Attach_Star_Max"), 3.0f);
				break;
			case ClientErrorMessage.POST_ATTACH_ALREADY_HAVE:
				ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Post_Attach_Already_Have"), 3.0f);
				ZpEventListener.Broadcast(NETEVENT.NET_POST_DELETE.ToString(),postUid);
				break;
			case ClientErrorMessage.POST_UPDATE_FAIL:
				ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Post_Update_Fail"), 3.0f);
				break;
			case ClientErrorMessage.USER_INVENTROY_MAX_FAIL:
				// itemBoxMax starts at 0 and is filled from the const value table under
				// Item_Inventory_MAX; the result is cast to int for formatting.
				long itemBoxMax	= 0;
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Item_Inventory_MAX", out itemBoxMax);
				
				string errorMsg1	= ZpGlobalText.Instance.GetString("Item_Purchase_Fail2");
				string errorMsg		= string.Empty;
				// The localized text is used as a format string. For example, with a cap of 200
				// and text holding {0}, the 200 lands in that slot.
				errorMsg			= string.Format(errorMsg1, (int)itemBoxMax);
				
				// This CreateDialog overload takes two empty strings in the delegate position, and
				// the last argument, Item_Purchase_Fail, sits where the other dialogs here pass
				// the Notice text.
				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty,
												 errorMsg,
												 ZpGlobalText.Instance.GetString("Item_Purchase_Fail"));
				break;
		
		}
		// Every non-normal code reaches this line, whether or not a case handled it, so callers
		// only learn that the reply was not normal.
		return false;
	}


    // Recv GM Message
    private void Process_CNGMCommand(PacketCSCnGmCommand InCommand)
    {
        // commandId is cast to GmCommand; a command with no case here is ignored without any log
        // entry.
        AldaRo.GmCommand eGmCmd = (AldaRo.GmCommand)InCommand.commandId; 

        switch (eGmCmd)
        {
        // Both kick commands take the same shutdown path and differ only in the text shown.
        case GmCommand.GM_SERVER_CHECK_KICK:
            ShutdownAppFromServer(ZpGlobalText.Instance.GetString("GmCmdKickServerCheck"));
            break;
        case GmCommand.GM_USER_KICK:
            ShutdownAppFromServer(ZpGlobalText.Instance.GetString("GmCmdKickUserByGM"));
            break;
        // Both notice commands broadcast the server's paramString under EVENT_ANNOUNCE_BROADCAST;
        // the trailing bool is false for the base notice and true for the urgent one.
        case GmCommand.GM_BASE_NOTI:
            ZpEventListener.Broadcast("EVENT_ANNOUNCE_BROADCAST", InCommand.paramString, false);
            break;
        case GmCommand.GM_URGENT_NOTI:
            ZpEventListener.Broadcast("EVENT_ANNOUNCE_BROADCAST", InCommand.paramString, true);
            break;
        // For a duplicate login the TCP link is dropped first and the coroutine is started, then
        // the quit dialog is shown at once while the coroutine waits. StartCoroutine is given the
        // method name as a string, so renaming CoroutineDelayed would stop it from being found.
        case GmCommand.GM_USER_OVERLAP:
            DisconnectTCP();
            StartCoroutine("CoroutineDelayed");
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                                ZpGlobalText.Instance.GetString("GmCmdUserOverlap"),
                                                ZpGlobalText.Instance.GetString("Notice"));
            break;
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time, so Time.timeScale stretches or shrinks the 5
    /// seconds. After the wait it calls Terminate on the PlatformManager singleton. Unity stops a
    /// coroutine if this MonoBehaviour is disabled or destroyed first.
    /// </summary>
    private IEnumerator CoroutineDelayed()
    {
        yield return new WaitForSeconds(5.0f);
        ZpSingleton<PlatformManager>.instance.Terminate();
    }

    // CMD :: Request - Terminate APP
    private void ShutdownAppFromServer(string InMessage)
    {
        // m_ScriptGM is a Unity object, so its bool test is false once it is destroyed as well as
        // when it is null. In any mode other than TUTORIAL nothing is torn down here: the shutdown
        // request and its message are only stored on the scene manager. With no game-mode script,
        // or in the tutorial, the connection is dropped and the quit dialog is shown at once.
        if (ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.GetGameMode() != SolleNixMode.TUTORIAL)
        {
            ZpGlobals.SceneM.m_WillAppShutdown = true;
            ZpGlobals.SceneM.m_WillAppShutdownMessage = InMessage;
        }
        else
        {
            // Drop Network Connection
            DisconnectTCP();
            
            // The server-supplied message is the dialog text, the Notice string fills the other
            // slot, and the Application_Quit delegate is attached.
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                             InMessage,
                                             ZpGlobalText.Instance.GetString("Notice"));
        }
    }
}
