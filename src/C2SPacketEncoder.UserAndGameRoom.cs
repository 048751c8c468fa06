/*
 * Turns packet objects into byte bodies. Each encoder creates a MemoryStream and wraps it in a
 * BinaryWriter. It then lets the packet's own StreamEncoding write its fields, flushes, and copies
 * the stream into a new array. The byte layout comes entirely from each packet's StreamEncoding;
 * these methods add no header, length or type tag. Each encoder also reports a per-type isCrypt
 * flag fixed in its body, and no encryption happens here. All 68 encoders have this same shape,
 * share no state and may be called in any order.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// for C2S Packet Encoding
/// </summary>
public sealed partial class C2SPacketEncoder
{	
	/// <summary>
	/// Reports isCrypt as true, one of eight encoders here that do. The other seven are
	/// EncodePacketCSRqWithdrawalAccount, EncodePacketCSRqUserSocialInfo, both friend-info
	/// encoders, EncodePacketCSNtRelayServerInfo, EncodePacketCSNtEnterRoomPlayer and
	/// EncodePacketCSRsBuyConsumableGacha. The remaining sixty report false, so this flag is the
	/// only per-type difference in how the body is treated after encoding.
	/// </summary>
	public static byte[] EncodePacketCSNtAttacheUserSocialInfo(PacketCSNtAttacheUserSocialInfo pktBody, out bool isCrypt)
	{
		// Declared outside the using block so the copied bytes outlive the stream, which is
		// disposed when the block ends.
		byte[] byteBody;
		// The stream grows as the packet writes, so no size has to be known in advance. If
		// StreamEncoding throws, the using block still disposes the stream and the exception
		// reaches the caller with no array and no flag.
		using( MemoryStream memStream = new MemoryStream() )
		{
			// BinaryWriter's default encoding is UTF-8, so any string StreamEncoding writes goes
			// out as a 7-bit-encoded length prefix followed by its UTF-8 bytes.
			BinaryWriter writer = new BinaryWriter(memStream);
			// The packet writes its own fields in its own order, and a null pktBody throws here
			// before any bytes exist. For example, a body that writes an int 1 and then a bool
			// true yields 5 bytes: 01 00 00 00 for the little-endian int, then 01 for the bool.
			pktBody.StreamEncoding(writer);
			// Pushes anything the writer still holds into the stream, so the copy taken next
			// contains every field written.
			writer.Flush();
			
			// ToArray copies from the start of the stream up to its length, whatever the current
			// position, so the position after writing does not matter. A packet that writes
			// nothing gives a zero-length array, not null.
			byteBody = memStream.ToArray();
		}
		// Assigned only after encoding has succeeded, so a caller that receives a flag also
		// receives a complete body.
		isCrypt = true;
		return byteBody;
	}
		
	/// <summary>
	/// Reports true, while the matching response encoder just below reports false, so the two
	/// packet types are flagged independently.
	/// </summary>
	public static byte[] EncodePacketCSRqWithdrawalAccount(PacketCSRqWithdrawalAccount pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		// This true is fixed per packet type and does not depend on the packet's contents.
		isCrypt = true;
		return byteBody;
	}
		
	/// <summary>
	/// Same steps as the request encoder above except for isCrypt, which is false here.
	/// </summary>
	public static byte[] EncodePacketCSRsWithdrawalAccount(PacketCSRsWithdrawalAccount pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// Both the request and the response for entering the game server report false.
	/// </summary>
	public static byte[] EncodePacketCSRqEnterGameServer(PacketCSRqEnterGameServer pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsEnterGameServer(PacketCSRsEnterGameServer pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// The user-info request and response both report false, as do the inventory request and
	/// response that follow.
	/// </summary>
	public static byte[] EncodePacketCSRqUserInfo(PacketCSRqUserInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsUserInfo(PacketCSRsUserInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRqUserInventory(PacketCSRqUserInventory pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsUserInventory(PacketCSRsUserInventory pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// The three notify encoders for product, coupon and general items all report false and differ
	/// only in the packet type handed to StreamEncoding.
	/// </summary>
	public static byte[] EncodePacketCSNtUserProductItem(PacketCSNtUserProductItem pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSNtUserCouponItem(PacketCSNtUserCouponItem pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSNtUserGeneralItem(PacketCSNtUserGeneralItem pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// The social-info request reports true, while its response encoder below reports false, the
	/// same split as the withdrawal pair.
	/// </summary>
	public static byte[] EncodePacketCSRqUserSocialInfo(PacketCSRqUserSocialInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = true;
		return byteBody;
	}
		
	/// <summary>
	/// Reports false, although the request above reports true.
	/// </summary>
	public static byte[] EncodePacketCSRsUserSocialInfo(PacketCSRsUserSocialInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// The flower, gold, star and magic-point encoders all report false and share this body
	/// exactly.
	/// </summary>
	public static byte[] EncodePacketCSSnUserFlower(PacketCSSnUserFlower pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSSnUserGold(PacketCSSnUserGold pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSSnUserStar(PacketCSSnUserStar pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSSnUserMagicPoint(PacketCSSnUserMagicPoint pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// Every tutorial-completion encoder in this file, request or response, reports false.
	/// </summary>
	public static byte[] EncodePacketCSRqCompleteTutorial(PacketCSRqCompleteTutorial pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsCompleteTutorial(PacketCSRsCompleteTutorial pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRqCompleteGachaTutorial(PacketCSRqCompleteGachaTutorial pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsCompleteGachaTutorial(PacketCSRsCompleteGachaTutorial pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// The item and product-item encoders with the Sn prefix report false, like the Nt item
	/// encoders above.
	/// </summary>
	public static byte[] EncodePacketCSSnUserItem(PacketCSSnUserItem pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSSnUserProductItem(PacketCSSnUserProductItem pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// Reports false; apart from the packet type it is identical to its neighbours.
	/// </summary>
	public static byte[] EncodePacketCSNtOverlappedLogin(PacketCSNtOverlappedLogin pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRqCompleteUpgradeTutorial(PacketCSRqCompleteUpgradeTutorial pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRqCompletePaintTutorial(PacketCSRqCompletePaintTutorial pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsCompletePaintTutorial(PacketCSRsCompletePaintTutorial pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRqCompleteDecomposeTutorial(PacketCSRqCompleteDecomposeTutorial pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsCompleteDecomposeTutorial(PacketCSRsCompleteDecomposeTutorial pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRqCompleteMakePartsTutorial(PacketCSRqCompleteMakePartsTutorial pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsCompleteMakePartsTutorial(PacketCSRsCompleteMakePartsTutorial pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// The add-inventory, gain-item and change-inventory-info notify encoders all report false.
	/// </summary>
	public static byte[] EncodePacketCSNtAddInventory(PacketCSNtAddInventory pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSNtGainItem(PacketCSNtGainItem pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSNtChangeInventoryInfo(PacketCSNtChangeInventoryInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// Both friend-info encoders, request and response, report true; this is the one pair in this
	/// file where both sides do.
	/// </summary>
	public static byte[] EncodePacketCSRqKakaoAppFriendInfo(PacketCSRqKakaoAppFriendInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		// True for the request side of the friend-info pair.
		isCrypt = true;
		return byteBody;
	}
		
	/// <summary>
	/// Also true, matching the request encoder above.
	/// </summary>
	public static byte[] EncodePacketCSRsKakaoAppFriendInfo(PacketCSRsKakaoAppFriendInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		// True here as well, so both directions of this exchange carry the flag.
		isCrypt = true;
		return byteBody;
	}
		
	/// <summary>
	/// Reports false, like the other notify encoders that are not listed as true in the comment on
	/// the first encoder.
	/// </summary>
	public static byte[] EncodePacketCSNtSendRetrunRewardPostToFlowerSender(PacketCSNtSendRetrunRewardPostToFlowerSender pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// Create, join, quick-join and leave for game rooms, and return to lobby, all report false on
	/// both request and response.
	/// </summary>
	public static byte[] EncodePacketCSRqCreateGameRoom(PacketCSRqCreateGameRoom pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsCreateGameRoom(PacketCSRsCreateGameRoom pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRqJoinGameRoom(PacketCSRqJoinGameRoom pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsJoinGameRoom(PacketCSRsJoinGameRoom pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRqQuickJoinGameRoom(PacketCSRqQuickJoinGameRoom pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsQuickJoinGameRoom(PacketCSRsQuickJoinGameRoom pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRqLeaveGameRoom(PacketCSRqLeaveGameRoom pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsLeaveGameRoom(PacketCSRsLeaveGameRoom pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRqReturnLobby(PacketCSRqReturnLobby pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsReturnLobby(PacketCSRsReturnLobby pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// The room-info response reports false.
	/// </summary>
	public static byte[] EncodePacketCSRsGameRoomInfo(PacketCSRsGameRoomInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// Reports true, one of two room-related notify encoders that do; the other is the
	/// enter-room-player encoder below.
	/// </summary>
	public static byte[] EncodePacketCSNtRelayServerInfo(PacketCSNtRelayServerInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		// True for relay-server info, set only after the body has been copied out.
		isCrypt = true;
		return byteBody;
	}
		
	/// <summary>
	/// Reports true, whereas the leave-room-player encoder right after it reports false.
	/// </summary>
	public static byte[] EncodePacketCSNtEnterRoomPlayer(PacketCSNtEnterRoomPlayer pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		// True for the enter-room-player notify.
		isCrypt = true;
		return byteBody;
	}
		
	/// <summary>
	/// Reports false, unlike the enter-room-player encoder just above.
	/// </summary>
	public static byte[] EncodePacketCSNtLeaveRoomPlayer(PacketCSNtLeaveRoomPlayer pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// The ready request and response, the ready-state and game-start-enable encoders, and the
	/// master-change notify all report false.
	/// </summary>
	public static byte[] EncodePacketCSRqReadyGameRoom(PacketCSRqReadyGameRoom pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsReadyGameRoom(PacketCSRsReadyGameRoom pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSSnChangeReadyState(PacketCSSnChangeReadyState pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSSnEnableGameStart(PacketCSSnEnableGameStart pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSNtChangeMaster(PacketCSNtChangeMaster pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// The track-change request and response both report false.
	/// </summary>
	public static byte[] EncodePacketCSRqChangeTrack(PacketCSRqChangeTrack pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsChangeTrack(PacketCSRsChangeTrack pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// The start, restart, start response and start notify encoders all report false.
	/// </summary>
	public static byte[] EncodePacketCSRqStartGame(PacketCSRqStartGame pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRqReStartGame(PacketCSRqReStartGame pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSRsStartGame(PacketCSRsStartGame pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	public static byte[] EncodePacketCSNtStartGame(PacketCSNtStartGame pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// The consumable gacha request reports false, while its response below reports true. This
	/// split runs the opposite way to the withdrawal and social-info pairs.
	/// </summary>
	public static byte[] EncodePacketCSRqBuyConsumableGacha(PacketCSRqBuyConsumableGacha pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// Reports true, although the request encoder above reports false.
	/// </summary>
	public static byte[] EncodePacketCSRsBuyConsumableGacha(PacketCSRsBuyConsumableGacha pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		// True only for the response side of the gacha exchange.
		isCrypt = true;
		return byteBody;
	}
		
	/// <summary>
	/// Reports false, with the same body as the other Sn-prefixed encoders.
	/// </summary>
	public static byte[] EncodePacketCSSnGoalinUser(PacketCSSnGoalinUser pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// The public-room request reports false, like every other game-room request in this file.
	/// </summary>
	public static byte[] EncodePacketCSRqPublicGameRoom(PacketCSRqPublicGameRoom pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
		
	/// <summary>
	/// Reports false; this last encoder follows the same create, write, flush and copy sequence as
	/// all the others.
	/// </summary>
	public static byte[] EncodePacketCSRsPublicGameRoom(PacketCSRsPublicGameRoom pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using( MemoryStream memStream = new MemoryStream() )
		{
			BinaryWriter writer = new BinaryWriter(memStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			
			byteBody = memStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
}
