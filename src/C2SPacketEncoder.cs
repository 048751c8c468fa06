/*
 * Serializes packet objects into standalone byte arrays and reports, through an out flag, whether
 * each packet type is marked for encryption. Every method follows the same steps. It opens a fresh
 * MemoryStream, wraps it in a BinaryWriter, lets the packet write its own fields through
 * StreamEncoding, flushes, and copies the stream contents out with ToArray. The byte layout comes
 * wholly from each packet's StreamEncoding; these methods add no length prefix, id or header of
 * their own. The isCrypt value is a fixed literal in each method, so it depends only on which
 * method is called and never on packet contents, and no encryption takes place here.
 */
using System.IO;

public sealed partial class C2SPacketEncoder 
{
	/// <summary>
	/// Encodes the header object by itself: the returned bytes are exactly what
	/// C2SPacketHeader.StreamEncoding writes, and the flag comes back false.
	/// </summary>
	public static byte[] EncodeC2SPacketHeader(C2SPacketHeader pktBody, out bool isCrypt)
	{
		// Declared outside the using block so the array outlives the stream's disposal. ToArray
		// hands back a new array rather than a view of the stream's internal buffer.
		byte[] data;
		// A fresh, growable stream per call keeps bytes from earlier packets out of this one. If
		// StreamEncoding throws, the using still disposes the stream, the exception propagates,
		// and no array is returned.
		using (var rawMT = new MemoryStream()) {
			// BinaryWriter writes numbers little-endian and strings length-prefixed in UTF-8 by
			// default, so the wire format follows those rules unless StreamEncoding writes raw
			// bytes itself.
			var writer = new BinaryWriter(rawMT);
			// A null pktBody throws NullReferenceException here. A packet whose StreamEncoding
			// writes nothing yields a zero-length array, not null.
			pktBody.StreamEncoding(writer);
		// Flush runs before ToArray so anything the writer still holds reaches rawMT before the
		// bytes are copied out.
		writer.Flush();
		// ToArray copies from offset zero up to the stream length, whatever the current position.
		// For example, a packet that writes one int and one short returns 6 bytes.
		data = rawMT.ToArray();
		}
		// The header is reported as plain, so a caller acting on this flag leaves these bytes
		// unencrypted.
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Ping request, built the same way as the header and also flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqPing(PacketCSRqPing pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		// Ping stays unencrypted in this direction, keeping the request cheap to build and send.
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// The ping response mirrors its request, with a false flag.
	/// </summary>
	public static byte[] EncodePacketCSRsPing(PacketCSRsPing pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// GM command request: the command payload is serialized as given and flagged false, so it is
	/// not marked for encryption.
	/// </summary>
	public static byte[] EncodePacketCSRqGMCommand(PacketCSRqGMCommand pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// The GM command response is likewise flagged plain, matching its request.
	/// </summary>
	public static byte[] EncodePacketCSRsGMCommand(PacketCSRsGMCommand pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Common error notice, encoded with the shared steps and flagged false.
	/// </summary>
	public static byte[] EncodePacketSCNtCommonError(PacketSCNtCommonError pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Client version check request; flag false.
	/// </summary>
	public static byte[] EncodePacketCSRqClientVersionCheck(PacketCSRqClientVersionCheck pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// The version check response is flagged false, as its request is.
	/// </summary>
	public static byte[] EncodePacketCSRsClientVersionCheck(PacketCSRsClientVersionCheck pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Login request whose bytes are flagged for encryption, unlike the plain packets above.
	/// </summary>
	public static byte[] EncodePacketCSRqLoginZipi(PacketCSRqLoginZipi pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		// Set to true so the caller knows this login request is marked for encryption; the bytes
		// returned here are still the plain serialized form.
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// The matching response is flagged false, so only the request side of this login pair is
	/// marked for encryption.
	/// </summary>
	public static byte[] EncodePacketCSRsLoginZipi(PacketCSRsLoginZipi pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	public static byte[] EncodePacketCSRqLoginKakao(PacketCSRqLoginKakao pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		// The Kakao login request is flagged for encryption, as the Zipi login just above it is.
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Here both the request above and this response are flagged true.
	/// </summary>
	public static byte[] EncodePacketCSRsLoginKakao(PacketCSRsLoginKakao pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Password login request, flagged true.
	/// </summary>
	public static byte[] EncodePacketCSRqLoginPW(PacketCSRqLoginPW pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		// This true flag marks the request, which is the packet carrying the login fields, for
		// encryption.
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// The password login response is flagged false, unlike its request.
	/// </summary>
	public static byte[] EncodePacketCSRsLoginPW(PacketCSRsLoginPW pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	
	/// <summary>
	/// Login request flagged false, the same as its response below.
	/// </summary>
	public static byte[] EncodePacketCSRqLoginRalletix(PacketCSRqLoginRalletix pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Response of the pair above; flag false.
	/// </summary>
	public static byte[] EncodePacketCSRsLoginRalletix(PacketCSRsLoginRalletix pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Game server info request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqGameServerInfo(PacketCSRqGameServerInfo pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// The game server info response is flagged true, while the request just above is false; the
	/// flag is set per method and not per pair.
	/// </summary>
	public static byte[] EncodePacketCSRsGameServerInfo(PacketCSRsGameServerInfo pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Guest login request, flagged true.
	/// </summary>
	public static byte[] EncodePacketCSRqLoginKakaoGuest(PacketCSRqLoginKakaoGuest pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Guest login response, also flagged true, so both sides of this pair are marked.
	/// </summary>
	public static byte[] EncodePacketCSRsLoginKakaoGuest(PacketCSRsLoginKakaoGuest pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Account restore request, flagged true.
	/// </summary>
	public static byte[] EncodePacketCSRqRestoreAccount(PacketCSRqRestoreAccount pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Account restore response, flagged true, matching its request.
	/// </summary>
	public static byte[] EncodePacketCSRsRestoreAccount(PacketCSRsRestoreAccount pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Nickname registration request; flag false.
	/// </summary>
	public static byte[] EncodePacketCSRqRegistNickName(PacketCSRqRegistNickName pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Nickname registration response; flag false.
	/// </summary>
	public static byte[] EncodePacketCSRsRegistNickName(PacketCSRsRegistNickName pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Nickname update request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqUpdateNickName(PacketCSRqUpdateNickName pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Nickname update response, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsUpdateNickName(PacketCSRsUpdateNickName pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// New request check request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqNewRequestCheck(PacketCSRqNewRequestCheck pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// New request check response, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsNewRequestCheck(PacketCSRsNewRequestCheck pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Add-friend notice: a single packet encoded with the same steps and flagged false.
	/// </summary>
	public static byte[] EncodePacketCSNtAddFriend(PacketCSNtAddFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend list request; flag false.
	/// </summary>
	public static byte[] EncodePacketCSRqFriendList(PacketCSRqFriendList pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend list response. Its size grows with however many entries StreamEncoding writes, and
	/// the MemoryStream expands to fit.
	/// </summary>
	public static byte[] EncodePacketCSRsFriendList(PacketCSRsFriendList pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend response list request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqFriendResponseList(PacketCSRqFriendResponseList pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend response list reply, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsFriendResponseList(PacketCSRsFriendResponseList pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend request list request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqFriendRequestList(PacketCSRqFriendRequestList pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend request list reply, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsFriendRequestList(PacketCSRsFriendRequestList pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend search request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqSearchFriend(PacketCSRqSearchFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend search response, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsSearchFriend(PacketCSRsSearchFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Add-friend request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqAddFriend(PacketCSRqAddFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Add-friend response, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsAddFriend(PacketCSRsAddFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Add-friend-by-platform-id request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqAddFriendPlatformID(PacketCSRqAddFriendPlatformID pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend response request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqResponseFriend(PacketCSRqResponseFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend response reply, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsResponseFriend(PacketCSRsResponseFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// User info request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqGetUserInfo(PacketCSRqGetUserInfo pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// User info response, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsGetUserInfo(PacketCSRsGetUserInfo pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Request to remove a friend request; flag false.
	/// </summary>
	public static byte[] EncodePacketCSRqRemoveRequestFriend(PacketCSRqRemoveRequestFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Reply to the removal of a friend request; flag false.
	/// </summary>
	public static byte[] EncodePacketCSRsRemoveRequestFriend(PacketCSRsRemoveRequestFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Remove-friend request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqRemoveFriend(PacketCSRqRemoveFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Remove-friend response, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsRemoveFriend(PacketCSRsRemoveFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Set-friend-request request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqSetFriendRequest(PacketCSRqSetFriendRequest pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Set-friend-request response, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsSetFriendRequest(PacketCSRsSetFriendRequest pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Invite-response request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqResponseInviteFriend(PacketCSRqResponseInviteFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Invite-response reply, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsResponseInviteFriend(PacketCSRsResponseInviteFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Invite-response notice, flagged false like the request and reply above it.
	/// </summary>
	public static byte[] EncodePacketCSNtResponseInviteFriend(PacketCSNtResponseInviteFriend pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend count request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqFriendCount(PacketCSRqFriendCount pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend count response, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsFriendCount(PacketCSRsFriendCount pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Platform friend list request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqKakaoFriendList(PacketCSRqKakaoFriendList pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Platform friend list response, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsKakaoFriendList(PacketCSRsKakaoFriendList pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend list info request, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRqFriendListInfo(PacketCSRqFriendListInfo pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Friend list info response, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSRsFriendListInfo(PacketCSRsFriendListInfo pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// User experience update notice, flagged false.
	/// </summary>
	public static byte[] EncodePacketCSNtUpdateUserExpInfo(PacketCSNtUpdateUserExpInfo pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Game server login request, flagged true.
	/// </summary>
	public static byte[] EncodePacketCSRqLoginGameServer(PacketCSRqLoginGameServer pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		// True here, and true for the response, re-login and move-in packets that follow, so this
		// whole group of game server entry packets is reported as needing encryption.
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Game server login response, flagged true.
	/// </summary>
	public static byte[] EncodePacketCSRsLoginGameServer(PacketCSRsLoginGameServer pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Game server re-login request, flagged true.
	/// </summary>
	public static byte[] EncodePacketCSRqReLoginGameServer(PacketCSRqReLoginGameServer pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Game server re-login response, flagged true.
	/// </summary>
	public static byte[] EncodePacketCSRsReLoginGameServer(PacketCSRsReLoginGameServer pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Move-in request, flagged true.
	/// </summary>
	public static byte[] EncodePacketCSRqMoveInGameServer(PacketCSRqMoveInGameServer pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Move-in response, flagged true. The type name is lowercase "server", unlike the request, and
	/// is used as it stands.
	/// </summary>
	public static byte[] EncodePacketCSRsMoveInGameserver(PacketCSRsMoveInGameserver pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = true;
		return data;
	}
	/// <summary>
	/// Move-out request: flagged false, unlike the move-in pair above it.
	/// </summary>
	public static byte[] EncodePacketCSRqMoveOutBeforeGameServer(PacketCSRqMoveOutBeforeGameServer pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		// False, so leaving is reported as plain even though entering the game server is flagged
		// true.
		isCrypt = false;
		return data;
	}
	/// <summary>
	/// Move-out response, flagged false, matching its request.
	/// </summary>
	public static byte[] EncodePacketCSRsMoveOutBeforeGameServer(PacketCSRsMoveOutBeforeGameServer pktBody, out bool isCrypt)
	{
		byte[] data;
		using (var rawMT = new MemoryStream()) {
			var writer = new BinaryWriter(rawMT);
			pktBody.StreamEncoding(writer);
		writer.Flush();
		data = rawMT.ToArray();
		}
		isCrypt = false;
		return data;
	}
	
}
