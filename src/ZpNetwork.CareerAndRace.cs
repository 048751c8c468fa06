/*
 * Builds and sends client requests to the game server over TCP for career mode, rewards, item
 * crafting, shops and in-race item use. It also sends UDP relay packets for ping and vehicle sync,
 * and replays item effects received from the network on local vehicles. Most senders follow one
 * pattern: if the global GUI exists, start a waiting circle passed the same packet enum, then
 * build a packet object (or pass null when the request has no body) and hand it to SendTCP.
 * Several senders first return early when ZpGlobals.UsingNetwork is false. The Process_ methods
 * look vehicles up by id in ZpGameGlobals.m_ScriptGM.m_dicVehicles and create item objects from
 * ZpGameGlobals.m_ScriptItemPool to run their effects.
 */
using UnityEngine;
using LitJson;
using System;

public partial class ZpNetwork : MonoBehaviour
{
	/// <summary>
	/// Holds a TCP endpoint as an address and port. The Serializable attribute lets Unity serialize
	/// these public fields. A default-constructed instance has an empty address and port 0.
	/// </summary>
	[System.Serializable]
	public class ConnectionInfoTCP
	{
		public string m_Address = string.Empty;
		public int m_Port = 0;

		public ConnectionInfoTCP() {}
		public ConnectionInfoTCP(string InAddress, int InPort) {
			m_Address = InAddress;
			m_Port = InPort;
		}
		/// <summary>
		/// Lets an instance be tested as a bool, as in "if (info)". The result is true when the
		/// reference is non-null, regardless of the address or port values.
		/// </summary>
		public static implicit operator bool(ConnectionInfoTCP IsExist) {
			return (IsExist != null);
		}
	}

	private partial class ConnectionInfoUDP
	{
		/// <summary>
		/// Holds UDP relay settings: the address, a local bind port kept separately from the server
		/// port, and the player and room numbers. The empty constructor leaves every field at its
		/// default (null address, zeros elsewhere).
		/// </summary>
		public string m_Address;
		public int m_PortBind;
		public int m_PortServer;

		public int m_PlayerID;
		public int m_RoomNO;
		public ConnectionInfoUDP() {}
	}
	
	#region Service
	/// <summary>
	/// Requests career stage info for friends. The request has no body, so null is passed as the
	/// packet.
	/// </summary>
	public void SendTCP_CareerModeFriendsInfo()
	{
		// The waiting circle is shown only when the global GUI exists. The request is sent either
		// way.
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerFriendsStageInfo);
		
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerFriendsStageInfo, null);
	}
	
	/// <summary>
	/// Asks the server to force-open a stage. The stage number is narrowed to short, so values
	/// outside -32768..32767 wrap; for example, 40000 is sent as -25536.
	/// </summary>
	public void SendTCP_CareerModeStageForcedOpen(int _nEpisodStage)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerForcedOpen);
		
		PacketCSRqCareerForcedOpen Packet = new PacketCSRqCareerForcedOpen((short)_nEpisodStage);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerForcedOpen, Packet);
	}

	/// <summary>
	/// Starts a career race for the given stage, with the same short narrowing of the stage number
	/// as the other career requests.
	/// </summary>
	public void SendTCP_CareerModeRaceStart(int _nEpisodStage)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerRaceStart);
		
		PacketCSRqCareerRaceStart Packet = new PacketCSRqCareerRaceStart((short)_nEpisodStage);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerRaceStart, Packet);
	}

	/// <summary>
	/// Reports a finished career race: the stage number, per-condition completion flags, the
	/// finishing rank and the race time.
	/// </summary>
	public void SendTCP_CareerModeRaceEndResult(int _nEpisodStage, bool[] _arrayConditionCompleted, int _nRaceRank, float _fRaceTimeRecord, System.Action _callbackEvent=null)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerRaceEnd);
		
		// The rank is narrowed to byte, so 3 stays 3 but 257 would become 1. The float time is
		// truncated toward zero, so 83.9 is sent as 83 and fractions are lost.
		PacketCSRqCareerRaceEnd Packet = new PacketCSRqCareerRaceEnd((short)_nEpisodStage, _arrayConditionCompleted
																	, (byte)_nRaceRank, (int)_fRaceTimeRecord);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerRaceEnd, Packet);
	}

	/// <summary>
	/// Asks to leave the career map. The request carries no body.
	/// </summary>
	public void SendTCP_LeaveCareerMode()
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqLeaveCareerMap);
		
		SendTCP(C2SPacketEnum.CMD_PacketCSRqLeaveCareerMap, null);
	}

	/// <summary>
	/// Sends the user ids passed in with a favor request. The array is handed to the packet
	/// constructor as is.
	/// </summary>
	public void SendTCP_CareerModeRequestFavor(Int64[] _arrayUID)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerAskFavor);
		
		PacketCSRqCareerAskFavor Packet = new PacketCSRqCareerAskFavor(_arrayUID);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerAskFavor, Packet);
	}

	/// <summary>
	/// Accepts favors for the given user ids, using the same array-to-packet pattern as the favor
	/// request.
	/// </summary>
	public void SendTCP_CareerModeAcceptFavor(Int64[] _arrayUID)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerAcceptFavor);
		
		PacketCSRqCareerAcceptFavor Packet = new PacketCSRqCareerAcceptFavor(_arrayUID);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerAcceptFavor, Packet);
	}
	
	/// <summary>
	/// Requests the list of favor requests. The request has no body.
	/// </summary>
	public void SendTCP_CareerModeReceiveFavorRequestList()
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerFavorAskList);
		
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerFavorAskList, null);
	}
	
	/// <summary>
	/// Requests the list of accepted favors. The request has no body.
	/// </summary>
	public void SendTCP_CareerModeReceiveFavorAcceptList()
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerFavorAcceptList);
		
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerFavorAcceptList, null);
	}

	/// <summary>
	/// Checks whether new favor requests exist. The request carries no body.
	/// </summary>
	public void SendTCP_CareerModeNewFavorRequestCheck()
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerNewFavorAskCheck);
		
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerNewFavorAskCheck, null);
	}

	/// <summary>
	/// Requests the remaining time before an episode can be opened.
	/// </summary>
	public void SendTCP_CareerModeAbleOpenEpisodRemainTime()
	{
		// Returning here before the waiting circle means no spinner is started when the network is
		// off.
		if(ZpGlobals.UsingNetwork == false) return ;

		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerFavorOpenTime);
		
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerFavorOpenTime, null);
	}

	// Episode Improve.
	public void SendTCP_UpdateCareerResult(int _nEpisodStage, bool[] _arrayConditionCompleted, int _nRaceRank, float _fRaceTimeRecord)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUpdateCareerResult);
		
		// Uses the same conversions as the race-end report: stage to short, rank to byte and time
		// truncated to int. Only the command differs.
		PacketCSRqUpdateCareerResult Packet = new PacketCSRqUpdateCareerResult((short)_nEpisodStage, _arrayConditionCompleted
																	, (byte)_nRaceRank, (int)_fRaceTimeRecord);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqUpdateCareerResult, Packet);
	}
	
	/// <summary>
	/// Requests the reward choice after a career race. It is skipped entirely when the network is
	/// off.
	/// </summary>
	public void SendTCP_CareerModeRaceRewardChoice()
	{
		if(ZpGlobals.UsingNetwork == false) return ;

		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerPlayRewardChoice);
		
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerPlayRewardChoice, null);
	}

	/// <summary>
	/// Requests an extra reward choice. The flag states whether a coupon is used, and it is copied
	/// into the packet unchanged.
	/// </summary>
	public void SendTCP_CareerModeRaceRewardMoreChoice(bool _bCoupon)
	{
		if(ZpGlobals.UsingNetwork == false) return ;

		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerPlayRewardMoreUseCash);

		PacketCSRqCareerPlayRewardMoreUseCash Packet = new PacketCSRqCareerPlayRewardMoreUseCash(_bCoupon);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerPlayRewardMoreUseCash, Packet);
	}

	/// <summary>
	/// Buys more plays of a daily-limited stage. The stage number is narrowed to short like the
	/// other career calls.
	/// </summary>
	public void SendTCP_CareerModePurchaseDailyLimitedStagePlayCount(int _nEpisodStage)
	{
		if(ZpGlobals.UsingNetwork == false) return ;
		
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqBuyDailyStage);
		
		PacketCSRqBuyDailyStage Packet = new PacketCSRqBuyDailyStage((short)_nEpisodStage);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyDailyStage, Packet);
	}

	/// <summary>
	/// Requests the achievement list. The request has no body.
	/// </summary>
	public void SendTCP_RequestAchievementList()
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqAchievementList);
		
		SendTCP(C2SPacketEnum.CMD_PacketCSRqAchievementList, null);
	}
	
	/// <summary>
	/// Requests the mission list. The request has no body.
	/// </summary>
	public void SendTCP_RequestMissionList()
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqMissionList);
		
		SendTCP(C2SPacketEnum.CMD_PacketCSRqMissionList, null);
	}
	#endregion



	#region Main
	/// <summary>
	/// Channel-race counterpart of the career reward choice. It uses its own command but follows
	/// the same network-off early return.
	/// </summary>
	public void SendTCP_RaceRewardChoice()
	{
		if(ZpGlobals.UsingNetwork == false) return ;

		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqChannelPlayRewardChoice);
		
		SendTCP(C2SPacketEnum.CMD_PacketCSRqChannelPlayRewardChoice, null);
	}

	/// <summary>
	/// Requests an extra channel-race reward choice, with the coupon flag copied into the packet.
	/// </summary>
	public void SendTCP_RaceRewardMoreChoice(bool _bUseCoupon)
	{
		if(ZpGlobals.UsingNetwork == false) return ;

		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqChannelPlayRewardMoreChoiceUseCash);

		PacketCSRqChannelPlayRewardMoreChoiceUseCash Packet = new PacketCSRqChannelPlayRewardMoreChoiceUseCash(_bUseCoupon);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqChannelPlayRewardMoreChoiceUseCash, Packet);
	}
	#endregion

	#region Part_Item
	/// <summary>
	/// Asks the server to make a product from the item with the given unique id.
	/// </summary>
	public void SendTCP_ProductMakeParts(Int64 item_UID)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqMakeProduct);
		
		//product item uid
		PacketCSRqMakeProduct Packet = new PacketCSRqMakeProduct(item_UID);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqMakeProduct, Packet);
	}

	/// <summary>
	/// Asks the server to decompose every item whose unique id is in the array.
	/// </summary>
	public void SendTCP_DecomposeItem(Int64[] _arrayItemUID)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqDecomposeItem);
		
		//item uids
		PacketCSRqDecomposeItem Packet = new PacketCSRqDecomposeItem(_arrayItemUID);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqDecomposeItem, Packet);
	}

	/// <summary>
	/// Sends the product items together with a separate count. The count is passed as given and is
	/// not derived here from the array length.
	/// </summary>
	public void SendTCP_ComposeElement(AldaRo.KMProductItem[] _arrayItem, int _cnt)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqElementCompose);
		
		PacketCSRqElementCompose Packet = new PacketCSRqElementCompose(_arrayItem, _cnt);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqElementCompose, Packet);
	}

	/// <summary>
	/// The price type is narrowed to byte, so only 0..255 survive intact; for example, 256 would be
	/// sent as 0.
	/// </summary>
	public void SendTCP_PartsAlchemy(int byPriceType, Int64[] _arrayItemUID)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqItemCompose);
		
		//item uids
		PacketCSRqItemCompose Packet = new PacketCSRqItemCompose((byte)byPriceType, _arrayItemUID);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqItemCompose, Packet);
	}

	/// <summary>
	/// Enhances one item by consuming the listed items. The price type is narrowed to byte as in
	/// alchemy.
	/// </summary>
	public void SendTCP_EnhanceItem(int byPriceType, Int64 _lEnhanceItemUID, Int64[] _arrConsumeItemUID)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqItemEnhance);
		
		PacketCSRqItemEnhance Packet = new PacketCSRqItemEnhance((byte)byPriceType, _lEnhanceItemUID, _arrConsumeItemUID);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqItemEnhance, Packet);
	}

	public void SendTCP_ExchangeItem(int _nSetID)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketC2SReqExchangeItem);

		
		// This packet is built with its default constructor and then given the set id by property
		// before sending. It must be filled before SendTCP is called.
		PacketC2SReqExchangeItem Packet = new PacketC2SReqExchangeItem();
		Packet.SetItemID = _nSetID;
		SendTCP(C2SPacketEnum.CMD_PacketC2SReqExchangeItem, Packet);
	}
	#endregion



	#region ChannelTicket
	/// <summary>
	/// Buys an entry ticket for a channel. The channel enum is cast to byte, so its underlying
	/// value must fit in 0..255.
	/// </summary>
	public void SendTCP_ChannelTicketBuy(KMChannelType channel)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqBuyEnterTicket);
		
		
		PacketCSRqBuyEnterTicket Packet = new PacketCSRqBuyEnterTicket((byte)channel);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyEnterTicket, Packet);
	}
	#endregion



	#region VIPShop
	/// <summary>
	/// Requests VIP shop info. The request has no body.
	/// </summary>
	public void SendTCP_VIPShopInfo()
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUserVIPShopInfo);

		SendTCP( C2SPacketEnum.CMD_PacketCSRqUserVIPShopInfo, null );
	}

	/// <summary>
	/// Refreshes the VIP shop items. Unlike the info request, no waiting circle is started here.
	/// The flag is copied into the packet.
	/// </summary>
	public void SendTCP_VIPShopItemRefresh(bool _bBuy)
	{
		PacketCSRqRefreshTime Packet = new PacketCSRqRefreshTime(_bBuy);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqRefreshTime, Packet);
	}
	#endregion



	#region Illustrated_Book
	/// <summary>
	/// Requests the illustrated book list. The request has no body.
	/// </summary>
	public void SendTCP_RequestIllustratedBook()
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqItemBookList);
		
		SendTCP(C2SPacketEnum.CMD_PacketCSRqItemBookList, null);
	}

	/// <summary>
	/// Opens a book entry for the item id. The id is logged at error level first, and no waiting
	/// circle is started.
	/// </summary>
	public void SendTCP_OpenIllustratedBook(int itemID)
	{
		Debug.LogError( itemID.ToString() );
		PacketCSRqOpenItemBook Packet = new PacketCSRqOpenItemBook( itemID );
		SendTCP( C2SPacketEnum.CMD_PacketCSRqOpenItemBook, Packet );
	}
	#endregion



	#region GM
	/// <summary>
	/// Sends a GM command string to the server as is.
	/// </summary>
	public void SendTCP_CheatMsg( string msg )
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqGMCommand);
		
		
		PacketCSRqGMCommand Packet = new PacketCSRqGMCommand( msg );
		SendTCP( C2SPacketEnum.CMD_PacketCSRqGMCommand, Packet );
	}
	#endregion

	/// <summary>
	/// Sets the profile image option to open or closed, with a waiting circle like the other option
	/// requests.
	/// </summary>
	public void SendTCP_ProfileImage( bool IsProfileImageOpen )
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqSetProfileImageOption);

		PacketCSRqSetProfileImageOption Packet = new PacketCSRqSetProfileImageOption( IsProfileImageOpen );
		SendTCP( C2SPacketEnum.CMD_PacketCSRqSetProfileImageOption, Packet );
	}

	/// <summary>
	/// Sends the platform id in a notify packet. No waiting circle is started.
	/// </summary>
	public void SendTCP_NotifySeason1Friend( string platformID )
	{
		PacketCSRqNotifySeason1Friend Packet = new PacketCSRqNotifySeason1Friend( platformID );
		SendTCP( C2SPacketEnum.CMD_PacketCSRqNotifySeason1Friend, Packet );
	}
		
	#region Evolution
	/// <summary>
	/// Requests evolution of one item. The base item uid is set by property after default
	/// construction.
	/// </summary>
	public void SendTCP_PartsEvolutionCompose(Int64 _lItemUID)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqItemEvolution);
		
		PacketCSRqItemEvolution Packet = new PacketCSRqItemEvolution();
		Packet.BaseItemUID = _lItemUID;
		SendTCP( C2SPacketEnum.CMD_PacketCSRqItemEvolution, Packet );
	}
	#endregion



	#region Sale
	/// <summary>
	/// Requests the purchase count for a sale id. The id is set on the packet by property before
	/// sending.
	/// </summary>
	public void SendTCP_PacketCSRqEventCharacterPackagePurchaseCount( int sellid )
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqEventCharacterPackagePurchaseCount);
		
		PacketCSRqEventCharacterPackagePurchaseCount Packet = new PacketCSRqEventCharacterPackagePurchaseCount();
		Packet.SaleID = sellid;
		SendTCP( C2SPacketEnum.CMD_PacketCSRqEventCharacterPackagePurchaseCount, Packet );
	}

	/// <summary>
	/// All five purchase values go to the packet constructor in the same order as the parameters.
	/// </summary>
	public void SendTCP_PacketCSRqBuySpecialItem( int SerialNumber, int GoalID, bool GoalState, byte BillType, int Price )
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqBuySpecialItem);
		
		PacketCSRqBuySpecialItem Packet = new PacketCSRqBuySpecialItem(SerialNumber, GoalID, GoalState, BillType, Price);
		SendTCP( C2SPacketEnum.CMD_PacketCSRqBuySpecialItem, Packet );
	}
	#endregion



	#region Game_TCP
	/// <summary>
	/// The in-race TCP calls below start no waiting circle, so they never block the UI during a
	/// race.
	/// </summary>
	public void SendTCP_Game_LoadDone()	{
		SendTCP( C2SPacketEnum.CMD_PacketCSNtLoadDone, null );
	}
	
	public void SendTCP_Game_WaitCountdown() {
		SendTCP( C2SPacketEnum.CMD_PacketCSNtWaitCountdown, null );
	}

	/// <summary>
	/// The slot and lap are narrowed to byte, so values from 0 to 255 pass unchanged. The last
	/// constructor argument is always 0.
	/// </summary>
	public void SendTCP_Game_LapTime(int InSlot, int InLap, float InLapTime) {
		PacketCSRqMultiLapTime Packet = new PacketCSRqMultiLapTime( (byte)InSlot, (byte)InLap, InLapTime, 0 );
		SendTCP( C2SPacketEnum.CMD_PacketCSRqMultiLapTime, Packet );
	}
	
	public void SendTCP_Game_ReturnToLobby() {
		SendTCP( C2SPacketEnum.CMD_PacketCSRqReturnLobby, null );
	}
	#endregion
	
	#region Game_UDP
	/// <summary>
	/// Ping uses -1 both inside the packet and as the target passed to SendUDPPing.
	/// </summary>
	public void SendUDP_Game_Ping() {
		RelayPacketPing Packet = new RelayPacketPing(-1);
		SendUDPPing(RelayPacketEnum.CMD_RelayPacketPing, Packet, -1);
	}
	
	/// <summary>
	/// Flattens the sync data into scalars in a fixed order: time, position xyz, rotation xyzw,
	/// velocity, acceleration, angular velocity, send rate, animation ids, lap, distance, steer,
	/// drift angle, then the boost, slipstream and drift flags. This order must match the
	/// RelayPacketSync constructor parameters.
	/// </summary>
	public void SendUDP_Game_SyncPlayer(ZpVehicleSync.SyncPacket InSyncData, int InTargetID, int InFromID)
	{
		RelayPacketSync Packet = new RelayPacketSync(InSyncData.m_Time,
					InSyncData.m_Position.x, InSyncData.m_Position.y, InSyncData.m_Position.z,
					InSyncData.m_Rotation.x, InSyncData.m_Rotation.y, InSyncData.m_Rotation.z, InSyncData.m_Rotation.w,
					InSyncData.m_Velocity.x, InSyncData.m_Velocity.y, InSyncData.m_Velocity.z,
					InSyncData.m_Accelation.x, InSyncData.m_Accelation.y, InSyncData.m_Accelation.z,
					InSyncData.m_AngularVel.x, InSyncData.m_AngularVel.y, InSyncData.m_AngularVel.z,
					InSyncData.m_SendRate,
					InSyncData.m_AnimVehicleID, InSyncData.m_AnimCharacterID, InSyncData.m_CurrentLap, InSyncData.m_CurrentDistance, InSyncData.m_CurrentSteer, InSyncData.m_DriftAngle,
					InSyncData.m_OnBoostState, InSyncData.m_OnSlipStream, InSyncData.m_OnDriftAction );
		
		SendUDP(RelayPacketEnum.CMD_RelayPacketSync, Packet, InTargetID, InFromID);
	}

	/// <summary>
	/// Requests a game restart. The request carries no body.
	/// </summary>
	public void SendTCP_ReStartGame()
	{
		SendTCP( C2SPacketEnum.CMD_PacketCSRqReStartGame, null );
	}

	public void SendTCP_PauseGame() {
		SendTCP( C2SPacketEnum.CMD_PacketCSNtPause, null );
	}
	/// <summary>
	/// Resume carries a delay time, while pause carries nothing.
	/// </summary>
	public void SendTCP_ResumeGame(float delayTime) {
		PacketCSNtResume Packet = new PacketCSNtResume(delayTime);
		SendTCP( C2SPacketEnum.CMD_PacketCSNtResume, Packet );
	}

	public void SendTCP_EXITRace() {
		SendTCP( C2SPacketEnum.CMD_PacketCSNtExitRace, null );
	}

	/// <summary>
	/// Restarts a career race for the stage, narrowed to short. No waiting circle is started.
	/// </summary>
	public void SendTCP_ReStartCareerGame(int _nEpisodStage, System.Action _callbackEvent)
	{
		PacketCSRqCareerReRaceStart Packet = new PacketCSRqCareerReRaceStart((short)_nEpisodStage);
		SendTCP(C2SPacketEnum.CMD_PacketCSRqCareerReRaceStart, Packet);
	}
	
	public void SendTCP_PickUpPuzzleItem()
	{
		SendTCP( C2SPacketEnum.CMD_PacketC2SReqPickUpPuzzleItem, null );
	}
	
	/// <summary>
	/// The item type and both vehicle ids are narrowed to byte. The build-up float is also cast to
	/// byte, truncating fractions, so 37.8 becomes 37.
	/// </summary>
	private void SendTCP_UseItem(int InItemType, int InFromID, int InTargetID, bool IsUpgraded, float buildupvalue) {
		PacketUseItem Packet = new PacketUseItem((byte)InItemType, (byte)InFromID, (byte)InTargetID, IsUpgraded, (byte)buildupvalue);
		SendTCP( C2SPacketEnum.CMD_PacketUseItem, Packet );
	}
	private void SendTCP_UseItemWarp(int InItemType, bool IsUpgraded, int InFromID,
						Vector3 InPositionIn, Quaternion InRotationIn,
						Vector3 InPositionExit, Quaternion InRotationExit, float InDistanceToExit, float buildupvalue) {
		// The packet constructor takes IsUpgraded first, then item type and sender, which differs
		// from this method's parameter order. Positions and rotations are flattened as x, y, z and
		// x, y, z, w.
		PacketUseWarp Packet = new PacketUseWarp(IsUpgraded, (byte)InItemType, (byte)InFromID,
				InPositionIn.x, InPositionIn.y, InPositionIn.z,
				InRotationIn.x, InRotationIn.y, InRotationIn.z, InRotationIn.w,
				InPositionExit.x, InPositionExit.y, InPositionExit.z,
				InRotationExit.x, InRotationExit.y, InRotationExit.z, InRotationExit.w,
				InDistanceToExit, (byte)buildupvalue);
		SendTCP( C2SPacketEnum.CMD_PacketUseWarp, Packet );
	}
	/// <summary>
	/// Sends the target id with a new position, rotation and velocity. Process_DoWarpMoveTo applies
	/// this same set of values to a vehicle.
	/// </summary>
	private void SendTCP_UseItemWarpMoveTo(int InTargetID, Vector3 InPosition, Quaternion InRotation, Vector3 InVelocity) {
		PacketWarpMoveTo Packet = new PacketWarpMoveTo((byte)InTargetID,
				InPosition.x, InPosition.y, InPosition.z,
				InRotation.x, InRotation.y, InRotation.z, InRotation.w,
				InVelocity.x, InVelocity.y, InVelocity.z);
		SendTCP( C2SPacketEnum.CMD_PacketWarpMoveTo, Packet );
	}
	private void SendTCP_UseItemDragon(int InFromID) {
		PacketUseDragon Packet = new PacketUseDragon((byte)InFromID);
		SendTCP( C2SPacketEnum.CMD_PacketUseDragon, Packet );
	}
	private void SendTCP_UseItemIcefield(bool IsUpgraded, int InFromID, Vector3 InPosition, Vector3 InNormal, float buildupvalue) {
		// The constructor takes the sender id before IsUpgraded, the reverse of this method's
		// parameters. Position and normal are each sent as three floats.
		PacketSpawnIcefiled Packet = new PacketSpawnIcefiled((byte)InFromID, IsUpgraded, InPosition.x, InPosition.y, InPosition.z, InNormal.x, InNormal.y, InNormal.z, (byte)buildupvalue);
		SendTCP( C2SPacketEnum.CMD_PacketSpawnIcefiled, Packet );
	}
	private void SendTCP_DefenceSuccess(int InFromID)
	{
		PacketCSRqDefenseSuccess Packet = new PacketCSRqDefenseSuccess((byte)InFromID);
		SendTCP( C2SPacketEnum.CMD_PacketCSRqDefenseSuccess, Packet );
	}
	private void SendTCP_UseItemBallon(int InFromID, int InTargetID, bool IsUpgraded, float buildupvalue) {
		// The balloon packet always carries an empty height-flag array from this sender.
		bool[] AddPercentHeightArr = new bool[0];
		PacketUseBalloon Packet = new PacketUseBalloon((byte)InFromID, IsUpgraded, (byte)buildupvalue, AddPercentHeightArr);
		SendTCP( C2SPacketEnum.CMD_PacketUseBalloon, Packet );
	}
	#endregion

	#region Process_Packet
	/// <summary>
	/// Indexing the vehicle table by the sender id requires that id to be present. The ice field is
	/// then spawned for that vehicle.
	/// </summary>
	public void Process_DoSpawnIceField(bool IsUpgraded, int InFrom, Vector3 InPosition, Vector3 InNormal, float buildupvalue) {
		ZpVehicleBase v = ZpGameGlobals.m_ScriptGM.m_dicVehicles[InFrom];
		ZpItemIceBall.NetSpawnIceField(v, InPosition, InNormal, IsUpgraded, buildupvalue);
	}
	public void Process_DoUseWarp(int InItemType, bool IsUpgraded, int InFrom,
						Vector3 InPositionIn, Quaternion InRotationIn,
						Vector3 InPositionExit, Quaternion InRotationExit, float InDistanceToExit, float buildupvalue) {
		ZpVehicleBase v = ZpGameGlobals.m_ScriptGM.m_dicVehicles[InFrom];
		BMItemType ItemType = (BMItemType)InItemType;
		// The pool result is cast with "as", so the pool must return a ZpItemWarp for this item
		// type before ExecuteByNetwork can run on it.
		ZpItemWarp warp = ZpGameGlobals.m_ScriptItemPool.Create(ItemType, v) as ZpItemWarp;
		warp.ExecuteByNetwork(v, IsUpgraded, InPositionIn, InRotationIn, InPositionExit, InRotationExit, InDistanceToExit, buildupvalue);
	}
	public void Process_DoWarpMoveTo(int InTargetID, Vector3 InPosition, Quaternion InRotation, Vector3 InVelocity) {
		ZpVehicleBase v = ZpGameGlobals.m_ScriptGM.m_dicVehicles[InTargetID];
		// The Unity object bool check is false for null or destroyed vehicles. In that case the
		// transform and rigidbody are left untouched.
		if (v) {
			v.transform.position = InPosition;
			v.transform.rotation = InRotation;
			v.rigidbody.velocity = InVelocity;
			// Signals the vehicle's components to reset a timestamp count after the teleport.
			// DontRequireReceiver avoids an error when no component handles the message.
			v.gameObject.SendMessage("ResetTimeStampCount", SendMessageOptions.DontRequireReceiver );
		}
	}
	public void Process_DoUseDragon(int InFrom) {
		ZpVehicleBase v = ZpGameGlobals.m_ScriptGM.m_dicVehicles[InFrom];
		// Always creates a DRAGON_RUSH item from the pool, whatever item type was sent.
		ZpItemDragonRush dragonRush = ZpGameGlobals.m_ScriptItemPool.Create(BMItemType.DRAGON_RUSH, v) as ZpItemDragonRush;
		dragonRush.ExecuteByNetwork(v);
	}
	public void Process_DoUseBallon(bool IsUpgraded, float BuilupValue, int InFrom, bool[] InPercentValue)
	{
		ZpVehicleBase v = ZpGameGlobals.m_ScriptGM.m_dicVehicles[InFrom];
		// Passes the received flag array through to the balloon unchanged.
		ZpItemBallon balloon = ZpGameGlobals.m_ScriptItemPool.Create(BMItemType.BALLON, v) as ZpItemBallon;
		balloon.ExecuteByNetwork(v,IsUpgraded, BuilupValue, InPercentValue);
	}
	public void Process_DoUseItem(int InItemType, bool IsUpgraded, float BuilupValue, int InFrom, int InTo) {
		BMItemType ItemType = (BMItemType)InItemType;
		ZpVehicleBase vFrom = ZpGameGlobals.m_ScriptGM.m_dicVehicles[InFrom];
		// Both vehicles are looked up before the switch, so InTo must be a valid key even for
		// items that ignore the target, such as guard or banana.
		ZpVehicleBase vTo = ZpGameGlobals.m_ScriptGM.m_dicVehicles[InTo];
		// There is no default case, so any item type not listed here does nothing.
		switch (ItemType) {
			case BMItemType.MISSILE: {
				ZpItemMissile missile = ZpGameGlobals.m_ScriptItemPool.Create(ItemType, vFrom) as ZpItemMissile;
				missile.LaunchByNetwork(vFrom, vTo, BuilupValue);
				break;
			}
			case BMItemType.HAMMER: {
				ZpItemHammer hammer = ZpGameGlobals.m_ScriptItemPool.Create(ItemType, vFrom) as ZpItemHammer;
				hammer.ExecuteByNetwork(vFrom, vTo, IsUpgraded, BuilupValue);
				break;
			}
			case BMItemType.TURTLE: {
				ZpItemTurtle turtle = ZpGameGlobals.m_ScriptItemPool.Create(ItemType, vFrom) as ZpItemTurtle;
				turtle.ExecuteByNetwork(vFrom, vTo, IsUpgraded, BuilupValue);
				break;
			}
			case BMItemType.GUARD: {
				ZpItemGuard guard = ZpGameGlobals.m_ScriptItemPool.Create(ItemType, vFrom) as ZpItemGuard;
				guard.ExecuteByNetwork(vFrom, IsUpgraded, BuilupValue);
				break;
			}
			case BMItemType.GOD_SHIELD: {
				ZpItemGodShield godShield = ZpGameGlobals.m_ScriptItemPool.Create(ItemType, vFrom) as ZpItemGodShield;
				godShield.ExecuteByNetwork(vFrom, IsUpgraded, BuilupValue);
				break;
			}
			case BMItemType.BANANA: {
				ZpItemBanana banana = ZpGameGlobals.m_ScriptItemPool.Create(ItemType, vFrom) as ZpItemBanana;
				banana.ExecuteByNetwork(vFrom, IsUpgraded, BuilupValue);
				break;
			}
			case BMItemType.THUNDER: {
				ZpItemThunder thunder = ZpGameGlobals.m_ScriptItemPool.Create(ItemType, vFrom) as ZpItemThunder;
				thunder.ExecuteByNetwork(vFrom, vTo, IsUpgraded, BuilupValue);
				break;
			}
			// Paint receives the sender, target and upgrade flag but not the build-up value.
			case BMItemType.PAINT: {
				ZpItemPaint paint = ZpGameGlobals.m_ScriptItemPool.Create(ItemType, vFrom) as ZpItemPaint;
				paint.ExecuteByNetwork(vFrom, vTo, IsUpgraded);
				break;
			}
			// Ice ball creates no pool item. It only raises a collide notification on the sender's
			// game object: the ice-ball event when upgraded, the ice-field event otherwise.
			case BMItemType.ICEBALL: {
				if (IsUpgraded) ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ICE_BALL_COLLIDE, vFrom.m_GameObj);
				else ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ICE_FIELD_COLLIDE, vFrom.m_GameObj);
				break;
			}
			case BMItemType.MAGNETIC_FIELD: {
				ZpItemMagneticField magneticField = ZpGameGlobals.m_ScriptItemPool.Create(ItemType, vFrom) as ZpItemMagneticField;
				magneticField.ExecuteByNetwork(vFrom, IsUpgraded, BuilupValue);
				break;
			}
		}
	}
	#endregion
}
