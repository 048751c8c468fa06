/*
 * Turns a packet body held in a byte array into the matching packet object, with one static method
 * per packet type. Every method runs the same steps: create an empty object, wrap bodyBuffer in a
 * read-only MemoryStream, hand a BinaryReader to the object's StreamDecoding, dispose the stream
 * and return the object. The caller picks the method; nothing here looks at a packet ID or keeps
 * state between calls.
 */
using System.IO;

/// <summary>
/// The mirror of C2SPacketEncoder: each Decode method builds an empty packet and lets it read
/// its own fields from the body bytes through its StreamDecoding. A body shorter than the
/// packet's layout throws EndOfStreamException; the caller (TCPClientSocket.Receive) catches it.
/// </summary>
public sealed class C2SPacketDecoder
{
	/// <summary>
	/// Decodes a C2SPacketHeader the same way as any packet body; bodyBuffer must start with the
	/// header's bytes.
	/// </summary>
	public static C2SPacketHeader DecodeC2SPacketHeader(byte[] bodyBuffer)
	{
		// Starts from a default-constructed header, so StreamDecoding sets every field it reads.
		C2SPacketHeader pktBody = new C2SPacketHeader();
		// writable: false keeps StreamDecoding from writing into bodyBuffer; the using block
		// disposes the stream even when decoding throws.
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			// BinaryReader reads little-endian values starting at offset 0 of the buffer.
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		// Reached only after StreamDecoding completes; on an exception the caller gets no partly
		// read header.
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqPing on every call; the stream is opened read-only, so decoding
	/// cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqPing DecodePacketCSRqPing(byte[] bodyBuffer)
	{
		PacketCSRqPing pktBody = new PacketCSRqPing();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsPing from offset 0 of bodyBuffer, so the array must begin at its first field
	/// with no header in front.
	/// </summary>
	public static PacketCSRsPing DecodePacketCSRsPing(byte[] bodyBuffer)
	{
		PacketCSRsPing pktBody = new PacketCSRsPing();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqGMCommand.StreamDecoding returns are ignored; nothing checks
	/// that the stream reached its end.
	/// </summary>
	public static PacketCSRqGMCommand DecodePacketCSRqGMCommand(byte[] bodyBuffer)
	{
		PacketCSRqGMCommand pktBody = new PacketCSRqGMCommand();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsGMCommand field is read.
	/// </summary>
	public static PacketCSRsGMCommand DecodePacketCSRsGMCommand(byte[] bodyBuffer)
	{
		PacketCSRsGMCommand pktBody = new PacketCSRsGMCommand();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketSCNtCommonError only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketSCNtCommonError DecodePacketSCNtCommonError(byte[] bodyBuffer)
	{
		PacketSCNtCommonError pktBody = new PacketSCNtCommonError();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRqClientVersionCheck.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRqClientVersionCheck DecodePacketCSRqClientVersionCheck(byte[] bodyBuffer)
	{
		PacketCSRqClientVersionCheck pktBody = new PacketCSRqClientVersionCheck();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsClientVersionCheck are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRsClientVersionCheck DecodePacketCSRsClientVersionCheck(byte[] bodyBuffer)
	{
		PacketCSRsClientVersionCheck pktBody = new PacketCSRsClientVersionCheck();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of this packet come wholly from its StreamDecoding; this method
	/// adds no framing or checks.
	/// </summary>
	public static PacketCSRqLoginZipi DecodePacketCSRqLoginZipi(byte[] bodyBuffer)
	{
		PacketCSRqLoginZipi pktBody = new PacketCSRqLoginZipi();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No instance is cached or reused here, so the caller owns the returned object outright.
	/// </summary>
	public static PacketCSRsLoginZipi DecodePacketCSRsLoginZipi(byte[] bodyBuffer)
	{
		PacketCSRsLoginZipi pktBody = new PacketCSRsLoginZipi();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads the packet from.
	/// </summary>
	public static PacketCSRqLoginKakao DecodePacketCSRqLoginKakao(byte[] bodyBuffer)
	{
		PacketCSRqLoginKakao pktBody = new PacketCSRqLoginKakao();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh packet on every call; the stream is opened read-only, so decoding cannot
	/// change bodyBuffer.
	/// </summary>
	public static PacketCSRsLoginKakao DecodePacketCSRsLoginKakao(byte[] bodyBuffer)
	{
		PacketCSRsLoginKakao pktBody = new PacketCSRsLoginKakao();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRqLoginPW from offset 0 of bodyBuffer, so the array must begin at its first
	/// field with no header in front.
	/// </summary>
	public static PacketCSRqLoginPW DecodePacketCSRqLoginPW(byte[] bodyBuffer)
	{
		PacketCSRqLoginPW pktBody = new PacketCSRqLoginPW();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRsLoginPW.StreamDecoding returns are ignored; nothing checks
	/// that the stream reached its end.
	/// </summary>
	public static PacketCSRsLoginPW DecodePacketCSRsLoginPW(byte[] bodyBuffer)
	{
		PacketCSRsLoginPW pktBody = new PacketCSRsLoginPW();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// field of this packet is read.
	/// </summary>
	public static PacketCSRqLoginRalletix DecodePacketCSRqLoginRalletix(byte[] bodyBuffer)
	{
		PacketCSRqLoginRalletix pktBody = new PacketCSRqLoginRalletix();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to this packet only if its StreamDecoding reads no bytes at all.
	/// </summary>
	public static PacketCSRsLoginRalletix DecodePacketCSRsLoginRalletix(byte[] bodyBuffer)
	{
		PacketCSRsLoginRalletix pktBody = new PacketCSRsLoginRalletix();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsGameServerInfo.StreamDecoding throws, the using block still disposes the stream
	/// and no object reaches the caller.
	/// </summary>
	public static PacketCSRsGameServerInfo DecodePacketCSRsGameServerInfo(byte[] bodyBuffer)
	{
		PacketCSRsGameServerInfo pktBody = new PacketCSRsGameServerInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in this packet are read little-endian, the only byte order BinaryReader uses.
	/// </summary>
	public static PacketCSRqLoginKakaoGuest DecodePacketCSRqLoginKakaoGuest(byte[] bodyBuffer)
	{
		PacketCSRqLoginKakaoGuest pktBody = new PacketCSRqLoginKakaoGuest();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of this packet come wholly from its StreamDecoding; this method
	/// adds no framing or checks.
	/// </summary>
	public static PacketCSRsLoginKakaoGuest DecodePacketCSRsLoginKakaoGuest(byte[] bodyBuffer)
	{
		PacketCSRsLoginKakaoGuest pktBody = new PacketCSRsLoginKakaoGuest();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqRestoreAccount is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRqRestoreAccount DecodePacketCSRqRestoreAccount(byte[] bodyBuffer)
	{
		PacketCSRqRestoreAccount pktBody = new PacketCSRqRestoreAccount();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsRestoreAccount from.
	/// </summary>
	public static PacketCSRsRestoreAccount DecodePacketCSRsRestoreAccount(byte[] bodyBuffer)
	{
		PacketCSRsRestoreAccount pktBody = new PacketCSRsRestoreAccount();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqRegistNickName on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqRegistNickName DecodePacketCSRqRegistNickName(byte[] bodyBuffer)
	{
		PacketCSRqRegistNickName pktBody = new PacketCSRqRegistNickName();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsRegistNickName from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRsRegistNickName DecodePacketCSRsRegistNickName(byte[] bodyBuffer)
	{
		PacketCSRsRegistNickName pktBody = new PacketCSRsRegistNickName();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqUpdateNickName.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqUpdateNickName DecodePacketCSRqUpdateNickName(byte[] bodyBuffer)
	{
		PacketCSRqUpdateNickName pktBody = new PacketCSRqUpdateNickName();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsUpdateNickName field is read.
	/// </summary>
	public static PacketCSRsUpdateNickName DecodePacketCSRsUpdateNickName(byte[] bodyBuffer)
	{
		PacketCSRsUpdateNickName pktBody = new PacketCSRsUpdateNickName();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsNewRequestCheck only if its StreamDecoding reads
	/// no bytes at all.
	/// </summary>
	public static PacketCSRsNewRequestCheck DecodePacketCSRsNewRequestCheck(byte[] bodyBuffer)
	{
		PacketCSRsNewRequestCheck pktBody = new PacketCSRsNewRequestCheck();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSNtAddFriend.StreamDecoding throws, the using block still disposes the stream and
	/// no object reaches the caller.
	/// </summary>
	public static PacketCSNtAddFriend DecodePacketCSNtAddFriend(byte[] bodyBuffer)
	{
		PacketCSNtAddFriend pktBody = new PacketCSNtAddFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqFriendList are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSRqFriendList DecodePacketCSRqFriendList(byte[] bodyBuffer)
	{
		PacketCSRqFriendList pktBody = new PacketCSRqFriendList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsFriendList come wholly from its StreamDecoding; this
	/// method adds no framing or checks.
	/// </summary>
	public static PacketCSRsFriendList DecodePacketCSRsFriendList(byte[] bodyBuffer)
	{
		PacketCSRsFriendList pktBody = new PacketCSRsFriendList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqFriendResponseList is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRqFriendResponseList DecodePacketCSRqFriendResponseList(byte[] bodyBuffer)
	{
		PacketCSRqFriendResponseList pktBody = new PacketCSRqFriendResponseList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsFriendResponseList from.
	/// </summary>
	public static PacketCSRsFriendResponseList DecodePacketCSRsFriendResponseList(byte[] bodyBuffer)
	{
		PacketCSRsFriendResponseList pktBody = new PacketCSRsFriendResponseList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqFriendRequestList on every call; the stream is opened read-only,
	/// so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqFriendRequestList DecodePacketCSRqFriendRequestList(byte[] bodyBuffer)
	{
		PacketCSRqFriendRequestList pktBody = new PacketCSRqFriendRequestList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsFriendRequestList from offset 0 of bodyBuffer, so the array must begin at
	/// its first field with no header in front.
	/// </summary>
	public static PacketCSRsFriendRequestList DecodePacketCSRsFriendRequestList(byte[] bodyBuffer)
	{
		PacketCSRsFriendRequestList pktBody = new PacketCSRsFriendRequestList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqSearchFriend.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqSearchFriend DecodePacketCSRqSearchFriend(byte[] bodyBuffer)
	{
		PacketCSRqSearchFriend pktBody = new PacketCSRqSearchFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsSearchFriend field is read.
	/// </summary>
	public static PacketCSRsSearchFriend DecodePacketCSRsSearchFriend(byte[] bodyBuffer)
	{
		PacketCSRsSearchFriend pktBody = new PacketCSRsSearchFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqAddFriend only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRqAddFriend DecodePacketCSRqAddFriend(byte[] bodyBuffer)
	{
		PacketCSRqAddFriend pktBody = new PacketCSRqAddFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsAddFriend.StreamDecoding throws, the using block still disposes the stream and
	/// no object reaches the caller.
	/// </summary>
	public static PacketCSRsAddFriend DecodePacketCSRsAddFriend(byte[] bodyBuffer)
	{
		PacketCSRsAddFriend pktBody = new PacketCSRsAddFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqAddFriendPlatformID are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRqAddFriendPlatformID DecodePacketCSRqAddFriendPlatformID(byte[] bodyBuffer)
	{
		PacketCSRqAddFriendPlatformID pktBody = new PacketCSRqAddFriendPlatformID();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRqResponseFriend come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSRqResponseFriend DecodePacketCSRqResponseFriend(byte[] bodyBuffer)
	{
		PacketCSRqResponseFriend pktBody = new PacketCSRqResponseFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsResponseFriend is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRsResponseFriend DecodePacketCSRsResponseFriend(byte[] bodyBuffer)
	{
		PacketCSRsResponseFriend pktBody = new PacketCSRsResponseFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRqGetUserInfo from.
	/// </summary>
	public static PacketCSRqGetUserInfo DecodePacketCSRqGetUserInfo(byte[] bodyBuffer)
	{
		PacketCSRqGetUserInfo pktBody = new PacketCSRqGetUserInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsGetUserInfo on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsGetUserInfo DecodePacketCSRsGetUserInfo(byte[] bodyBuffer)
	{
		PacketCSRsGetUserInfo pktBody = new PacketCSRsGetUserInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRqRemoveRequestFriend from offset 0 of bodyBuffer, so the array must begin at
	/// its first field with no header in front.
	/// </summary>
	public static PacketCSRqRemoveRequestFriend DecodePacketCSRqRemoveRequestFriend(byte[] bodyBuffer)
	{
		PacketCSRqRemoveRequestFriend pktBody = new PacketCSRqRemoveRequestFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRsRemoveRequestFriend.StreamDecoding returns are ignored;
	/// nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSRsRemoveRequestFriend DecodePacketCSRsRemoveRequestFriend(byte[] bodyBuffer)
	{
		PacketCSRsRemoveRequestFriend pktBody = new PacketCSRsRemoveRequestFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqRemoveFriend field is read.
	/// </summary>
	public static PacketCSRqRemoveFriend DecodePacketCSRqRemoveFriend(byte[] bodyBuffer)
	{
		PacketCSRqRemoveFriend pktBody = new PacketCSRqRemoveFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsRemoveFriend only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRsRemoveFriend DecodePacketCSRsRemoveFriend(byte[] bodyBuffer)
	{
		PacketCSRsRemoveFriend pktBody = new PacketCSRsRemoveFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRqSetFriendRequest.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRqSetFriendRequest DecodePacketCSRqSetFriendRequest(byte[] bodyBuffer)
	{
		PacketCSRqSetFriendRequest pktBody = new PacketCSRqSetFriendRequest();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsSetFriendRequest are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRsSetFriendRequest DecodePacketCSRsSetFriendRequest(byte[] bodyBuffer)
	{
		PacketCSRsSetFriendRequest pktBody = new PacketCSRsSetFriendRequest();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRqResponseInviteFriend come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRqResponseInviteFriend DecodePacketCSRqResponseInviteFriend(byte[] bodyBuffer)
	{
		PacketCSRqResponseInviteFriend pktBody = new PacketCSRqResponseInviteFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsResponseInviteFriend is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRsResponseInviteFriend DecodePacketCSRsResponseInviteFriend(byte[] bodyBuffer)
	{
		PacketCSRsResponseInviteFriend pktBody = new PacketCSRsResponseInviteFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSNtResponseInviteFriend from.
	/// </summary>
	public static PacketCSNtResponseInviteFriend DecodePacketCSNtResponseInviteFriend(byte[] bodyBuffer)
	{
		PacketCSNtResponseInviteFriend pktBody = new PacketCSNtResponseInviteFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsFriendCount on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsFriendCount DecodePacketCSRsFriendCount(byte[] bodyBuffer)
	{
		PacketCSRsFriendCount pktBody = new PacketCSRsFriendCount();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads the packet from offset 0 of bodyBuffer, so the array must begin at its first field
	/// with no header in front.
	/// </summary>
	public static PacketCSRqKakaoFriendList DecodePacketCSRqKakaoFriendList(byte[] bodyBuffer)
	{
		PacketCSRqKakaoFriendList pktBody = new PacketCSRqKakaoFriendList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after the packet's StreamDecoding returns are ignored; nothing checks that
	/// the stream reached its end.
	/// </summary>
	public static PacketCSRsKakaoFriendList DecodePacketCSRsKakaoFriendList(byte[] bodyBuffer)
	{
		PacketCSRsKakaoFriendList pktBody = new PacketCSRsKakaoFriendList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsFriendListInfo field is read.
	/// </summary>
	public static PacketCSRsFriendListInfo DecodePacketCSRsFriendListInfo(byte[] bodyBuffer)
	{
		PacketCSRsFriendListInfo pktBody = new PacketCSRsFriendListInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSNtUpdateUserExpInfo only if its StreamDecoding
	/// reads no bytes at all.
	/// </summary>
	public static PacketCSNtUpdateUserExpInfo DecodePacketCSNtUpdateUserExpInfo(byte[] bodyBuffer)
	{
		PacketCSNtUpdateUserExpInfo pktBody = new PacketCSNtUpdateUserExpInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRqLoginGameServer.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRqLoginGameServer DecodePacketCSRqLoginGameServer(byte[] bodyBuffer)
	{
		PacketCSRqLoginGameServer pktBody = new PacketCSRqLoginGameServer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsLoginGameServer are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRsLoginGameServer DecodePacketCSRsLoginGameServer(byte[] bodyBuffer)
	{
		PacketCSRsLoginGameServer pktBody = new PacketCSRsLoginGameServer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRqReLoginGameServer come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRqReLoginGameServer DecodePacketCSRqReLoginGameServer(byte[] bodyBuffer)
	{
		PacketCSRqReLoginGameServer pktBody = new PacketCSRqReLoginGameServer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsReLoginGameServer is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRsReLoginGameServer DecodePacketCSRsReLoginGameServer(byte[] bodyBuffer)
	{
		PacketCSRsReLoginGameServer pktBody = new PacketCSRsReLoginGameServer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRqMoveInGameServer from.
	/// </summary>
	public static PacketCSRqMoveInGameServer DecodePacketCSRqMoveInGameServer(byte[] bodyBuffer)
	{
		PacketCSRqMoveInGameServer pktBody = new PacketCSRqMoveInGameServer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsMoveInGameserver on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsMoveInGameserver DecodePacketCSRsMoveInGameserver(byte[] bodyBuffer)
	{
		PacketCSRsMoveInGameserver pktBody = new PacketCSRsMoveInGameserver();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsMoveOutBeforeGameServer from offset 0 of bodyBuffer, so the array must begin
	/// at its first field with no header in front.
	/// </summary>
	public static PacketCSRsMoveOutBeforeGameServer DecodePacketCSRsMoveOutBeforeGameServer(byte[] bodyBuffer)
	{
		PacketCSRsMoveOutBeforeGameServer pktBody = new PacketCSRsMoveOutBeforeGameServer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSNtAttacheUserSocialInfo.StreamDecoding returns are ignored;
	/// nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSNtAttacheUserSocialInfo DecodePacketCSNtAttacheUserSocialInfo(byte[] bodyBuffer)
	{
		PacketCSNtAttacheUserSocialInfo pktBody = new PacketCSNtAttacheUserSocialInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqWithdrawalAccount field is read.
	/// </summary>
	public static PacketCSRqWithdrawalAccount DecodePacketCSRqWithdrawalAccount(byte[] bodyBuffer)
	{
		PacketCSRqWithdrawalAccount pktBody = new PacketCSRqWithdrawalAccount();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsWithdrawalAccount only if its StreamDecoding
	/// reads no bytes at all.
	/// </summary>
	public static PacketCSRsWithdrawalAccount DecodePacketCSRsWithdrawalAccount(byte[] bodyBuffer)
	{
		PacketCSRsWithdrawalAccount pktBody = new PacketCSRsWithdrawalAccount();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsEnterGameServer.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsEnterGameServer DecodePacketCSRsEnterGameServer(byte[] bodyBuffer)
	{
		PacketCSRsEnterGameServer pktBody = new PacketCSRsEnterGameServer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsUserInfo are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSRsUserInfo DecodePacketCSRsUserInfo(byte[] bodyBuffer)
	{
		PacketCSRsUserInfo pktBody = new PacketCSRsUserInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsUserInventory come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsUserInventory DecodePacketCSRsUserInventory(byte[] bodyBuffer)
	{
		PacketCSRsUserInventory pktBody = new PacketCSRsUserInventory();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSNtUserProductItem is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSNtUserProductItem DecodePacketCSNtUserProductItem(byte[] bodyBuffer)
	{
		PacketCSNtUserProductItem pktBody = new PacketCSNtUserProductItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSNtUserCouponItem from.
	/// </summary>
	public static PacketCSNtUserCouponItem DecodePacketCSNtUserCouponItem(byte[] bodyBuffer)
	{
		PacketCSNtUserCouponItem pktBody = new PacketCSNtUserCouponItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSNtUserGeneralItem on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSNtUserGeneralItem DecodePacketCSNtUserGeneralItem(byte[] bodyBuffer)
	{
		PacketCSNtUserGeneralItem pktBody = new PacketCSNtUserGeneralItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRqUserSocialInfo from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRqUserSocialInfo DecodePacketCSRqUserSocialInfo(byte[] bodyBuffer)
	{
		PacketCSRqUserSocialInfo pktBody = new PacketCSRqUserSocialInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRsUserSocialInfo.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRsUserSocialInfo DecodePacketCSRsUserSocialInfo(byte[] bodyBuffer)
	{
		PacketCSRsUserSocialInfo pktBody = new PacketCSRsUserSocialInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSSnUserFlower field is read.
	/// </summary>
	public static PacketCSSnUserFlower DecodePacketCSSnUserFlower(byte[] bodyBuffer)
	{
		PacketCSSnUserFlower pktBody = new PacketCSSnUserFlower();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSSnUserGold only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSSnUserGold DecodePacketCSSnUserGold(byte[] bodyBuffer)
	{
		PacketCSSnUserGold pktBody = new PacketCSSnUserGold();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSSnUserStar.StreamDecoding throws, the using block still disposes the stream and
	/// no object reaches the caller.
	/// </summary>
	public static PacketCSSnUserStar DecodePacketCSSnUserStar(byte[] bodyBuffer)
	{
		PacketCSSnUserStar pktBody = new PacketCSSnUserStar();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSSnUserMagicPoint are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSSnUserMagicPoint DecodePacketCSSnUserMagicPoint(byte[] bodyBuffer)
	{
		PacketCSSnUserMagicPoint pktBody = new PacketCSSnUserMagicPoint();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRqCompleteTutorial come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSRqCompleteTutorial DecodePacketCSRqCompleteTutorial(byte[] bodyBuffer)
	{
		PacketCSRqCompleteTutorial pktBody = new PacketCSRqCompleteTutorial();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsCompleteTutorial is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRsCompleteTutorial DecodePacketCSRsCompleteTutorial(byte[] bodyBuffer)
	{
		PacketCSRsCompleteTutorial pktBody = new PacketCSRsCompleteTutorial();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsCompleteGachaTutorial from.
	/// </summary>
	public static PacketCSRsCompleteGachaTutorial DecodePacketCSRsCompleteGachaTutorial(byte[] bodyBuffer)
	{
		PacketCSRsCompleteGachaTutorial pktBody = new PacketCSRsCompleteGachaTutorial();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSSnUserItem on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSSnUserItem DecodePacketCSSnUserItem(byte[] bodyBuffer)
	{
		PacketCSSnUserItem pktBody = new PacketCSSnUserItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSSnUserProductItem from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSSnUserProductItem DecodePacketCSSnUserProductItem(byte[] bodyBuffer)
	{
		PacketCSSnUserProductItem pktBody = new PacketCSSnUserProductItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqCompleteUpgradeTutorial.StreamDecoding returns are ignored;
	/// nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqCompleteUpgradeTutorial DecodePacketCSRqCompleteUpgradeTutorial(byte[] bodyBuffer)
	{
		PacketCSRqCompleteUpgradeTutorial pktBody = new PacketCSRqCompleteUpgradeTutorial();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsCompletePaintTutorial field is read.
	/// </summary>
	public static PacketCSRsCompletePaintTutorial DecodePacketCSRsCompletePaintTutorial(byte[] bodyBuffer)
	{
		PacketCSRsCompletePaintTutorial pktBody = new PacketCSRsCompletePaintTutorial();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsCompleteDecomposeTutorial only if its
	/// StreamDecoding reads no bytes at all.
	/// </summary>
	public static PacketCSRsCompleteDecomposeTutorial DecodePacketCSRsCompleteDecomposeTutorial(byte[] bodyBuffer)
	{
		PacketCSRsCompleteDecomposeTutorial pktBody = new PacketCSRsCompleteDecomposeTutorial();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsCompleteMakePartsTutorial.StreamDecoding throws, the using block still disposes
	/// the stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsCompleteMakePartsTutorial DecodePacketCSRsCompleteMakePartsTutorial(byte[] bodyBuffer)
	{
		PacketCSRsCompleteMakePartsTutorial pktBody = new PacketCSRsCompleteMakePartsTutorial();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSNtAddInventory are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSNtAddInventory DecodePacketCSNtAddInventory(byte[] bodyBuffer)
	{
		PacketCSNtAddInventory pktBody = new PacketCSNtAddInventory();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSNtGainItem come wholly from its StreamDecoding; this
	/// method adds no framing or checks.
	/// </summary>
	public static PacketCSNtGainItem DecodePacketCSNtGainItem(byte[] bodyBuffer)
	{
		PacketCSNtGainItem pktBody = new PacketCSNtGainItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSNtChangeInventoryInfo is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSNtChangeInventoryInfo DecodePacketCSNtChangeInventoryInfo(byte[] bodyBuffer)
	{
		PacketCSNtChangeInventoryInfo pktBody = new PacketCSNtChangeInventoryInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads the packet from.
	/// </summary>
	public static PacketCSRqKakaoAppFriendInfo DecodePacketCSRqKakaoAppFriendInfo(byte[] bodyBuffer)
	{
		PacketCSRqKakaoAppFriendInfo pktBody = new PacketCSRqKakaoAppFriendInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh packet on every call; the stream is opened read-only, so decoding cannot
	/// change bodyBuffer.
	/// </summary>
	public static PacketCSRsKakaoAppFriendInfo DecodePacketCSRsKakaoAppFriendInfo(byte[] bodyBuffer)
	{
		PacketCSRsKakaoAppFriendInfo pktBody = new PacketCSRsKakaoAppFriendInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSNtSendRetrunRewardPostToFlowerSender from offset 0 of bodyBuffer, so the array
	/// must begin at its first field with no header in front.
	/// </summary>
	public static PacketCSNtSendRetrunRewardPostToFlowerSender DecodePacketCSNtSendRetrunRewardPostToFlowerSender(byte[] bodyBuffer)
	{
		PacketCSNtSendRetrunRewardPostToFlowerSender pktBody = new PacketCSNtSendRetrunRewardPostToFlowerSender();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqCreateGameRoom.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqCreateGameRoom DecodePacketCSRqCreateGameRoom(byte[] bodyBuffer)
	{
		PacketCSRqCreateGameRoom pktBody = new PacketCSRqCreateGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsCreateGameRoom field is read.
	/// </summary>
	public static PacketCSRsCreateGameRoom DecodePacketCSRsCreateGameRoom(byte[] bodyBuffer)
	{
		PacketCSRsCreateGameRoom pktBody = new PacketCSRsCreateGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqJoinGameRoom only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRqJoinGameRoom DecodePacketCSRqJoinGameRoom(byte[] bodyBuffer)
	{
		PacketCSRqJoinGameRoom pktBody = new PacketCSRqJoinGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsJoinGameRoom.StreamDecoding throws, the using block still disposes the stream
	/// and no object reaches the caller.
	/// </summary>
	public static PacketCSRsJoinGameRoom DecodePacketCSRsJoinGameRoom(byte[] bodyBuffer)
	{
		PacketCSRsJoinGameRoom pktBody = new PacketCSRsJoinGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqQuickJoinGameRoom are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRqQuickJoinGameRoom DecodePacketCSRqQuickJoinGameRoom(byte[] bodyBuffer)
	{
		PacketCSRqQuickJoinGameRoom pktBody = new PacketCSRqQuickJoinGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsQuickJoinGameRoom come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsQuickJoinGameRoom DecodePacketCSRsQuickJoinGameRoom(byte[] bodyBuffer)
	{
		PacketCSRsQuickJoinGameRoom pktBody = new PacketCSRsQuickJoinGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsLeaveGameRoom is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRsLeaveGameRoom DecodePacketCSRsLeaveGameRoom(byte[] bodyBuffer)
	{
		PacketCSRsLeaveGameRoom pktBody = new PacketCSRsLeaveGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsGameRoomInfo from.
	/// </summary>
	public static PacketCSRsGameRoomInfo DecodePacketCSRsGameRoomInfo(byte[] bodyBuffer)
	{
		PacketCSRsGameRoomInfo pktBody = new PacketCSRsGameRoomInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSNtRelayServerInfo on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSNtRelayServerInfo DecodePacketCSNtRelayServerInfo(byte[] bodyBuffer)
	{
		PacketCSNtRelayServerInfo pktBody = new PacketCSNtRelayServerInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSNtEnterRoomPlayer from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSNtEnterRoomPlayer DecodePacketCSNtEnterRoomPlayer(byte[] bodyBuffer)
	{
		PacketCSNtEnterRoomPlayer pktBody = new PacketCSNtEnterRoomPlayer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSNtLeaveRoomPlayer.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSNtLeaveRoomPlayer DecodePacketCSNtLeaveRoomPlayer(byte[] bodyBuffer)
	{
		PacketCSNtLeaveRoomPlayer pktBody = new PacketCSNtLeaveRoomPlayer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqReadyGameRoom field is read.
	/// </summary>
	public static PacketCSRqReadyGameRoom DecodePacketCSRqReadyGameRoom(byte[] bodyBuffer)
	{
		PacketCSRqReadyGameRoom pktBody = new PacketCSRqReadyGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsReadyGameRoom only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRsReadyGameRoom DecodePacketCSRsReadyGameRoom(byte[] bodyBuffer)
	{
		PacketCSRsReadyGameRoom pktBody = new PacketCSRsReadyGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSSnChangeReadyState.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSSnChangeReadyState DecodePacketCSSnChangeReadyState(byte[] bodyBuffer)
	{
		PacketCSSnChangeReadyState pktBody = new PacketCSSnChangeReadyState();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSSnEnableGameStart are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSSnEnableGameStart DecodePacketCSSnEnableGameStart(byte[] bodyBuffer)
	{
		PacketCSSnEnableGameStart pktBody = new PacketCSSnEnableGameStart();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSNtChangeMaster come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSNtChangeMaster DecodePacketCSNtChangeMaster(byte[] bodyBuffer)
	{
		PacketCSNtChangeMaster pktBody = new PacketCSNtChangeMaster();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqChangeTrack is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRqChangeTrack DecodePacketCSRqChangeTrack(byte[] bodyBuffer)
	{
		PacketCSRqChangeTrack pktBody = new PacketCSRqChangeTrack();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsChangeTrack from.
	/// </summary>
	public static PacketCSRsChangeTrack DecodePacketCSRsChangeTrack(byte[] bodyBuffer)
	{
		PacketCSRsChangeTrack pktBody = new PacketCSRsChangeTrack();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqStartGame on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqStartGame DecodePacketCSRqStartGame(byte[] bodyBuffer)
	{
		PacketCSRqStartGame pktBody = new PacketCSRqStartGame();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsStartGame from offset 0 of bodyBuffer, so the array must begin at its first
	/// field with no header in front.
	/// </summary>
	public static PacketCSRsStartGame DecodePacketCSRsStartGame(byte[] bodyBuffer)
	{
		PacketCSRsStartGame pktBody = new PacketCSRsStartGame();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSNtStartGame.StreamDecoding returns are ignored; nothing checks
	/// that the stream reached its end.
	/// </summary>
	public static PacketCSNtStartGame DecodePacketCSNtStartGame(byte[] bodyBuffer)
	{
		PacketCSNtStartGame pktBody = new PacketCSNtStartGame();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsBuyConsumableGacha field is read.
	/// </summary>
	public static PacketCSRsBuyConsumableGacha DecodePacketCSRsBuyConsumableGacha(byte[] bodyBuffer)
	{
		PacketCSRsBuyConsumableGacha pktBody = new PacketCSRsBuyConsumableGacha();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSSnGoalinUser only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSSnGoalinUser DecodePacketCSSnGoalinUser(byte[] bodyBuffer)
	{
		PacketCSSnGoalinUser pktBody = new PacketCSSnGoalinUser();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsPublicGameRoom.StreamDecoding throws, the using block still disposes the stream
	/// and no object reaches the caller.
	/// </summary>
	public static PacketCSRsPublicGameRoom DecodePacketCSRsPublicGameRoom(byte[] bodyBuffer)
	{
		PacketCSRsPublicGameRoom pktBody = new PacketCSRsPublicGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSNtGameReview are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSNtGameReview DecodePacketCSNtGameReview(byte[] bodyBuffer)
	{
		PacketCSNtGameReview pktBody = new PacketCSNtGameReview();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSNtRoomUserState come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSNtRoomUserState DecodePacketCSNtRoomUserState(byte[] bodyBuffer)
	{
		PacketCSNtRoomUserState pktBody = new PacketCSNtRoomUserState();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqTeamChange is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRqTeamChange DecodePacketCSRqTeamChange(byte[] bodyBuffer)
	{
		PacketCSRqTeamChange pktBody = new PacketCSRqTeamChange();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsTeamChange from.
	/// </summary>
	public static PacketCSRsTeamChange DecodePacketCSRsTeamChange(byte[] bodyBuffer)
	{
		PacketCSRsTeamChange pktBody = new PacketCSRsTeamChange();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqCreatePracticeGameRoom on every call; the stream is opened
	/// read-only, so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqCreatePracticeGameRoom DecodePacketCSRqCreatePracticeGameRoom(byte[] bodyBuffer)
	{
		PacketCSRqCreatePracticeGameRoom pktBody = new PacketCSRqCreatePracticeGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCsRsCreatePracticeGameRoom, spelled with "Cs" as declared, from offset 0 of
	/// bodyBuffer, so the array must begin at its first field.
	/// </summary>
	public static PacketCsRsCreatePracticeGameRoom DecodePacketCsRsCreatePracticeGameRoom(byte[] bodyBuffer)
	{
		PacketCsRsCreatePracticeGameRoom pktBody = new PacketCsRsCreatePracticeGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSNtLeaveRoomPlayerInGame.StreamDecoding returns are ignored;
	/// nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSNtLeaveRoomPlayerInGame DecodePacketCSNtLeaveRoomPlayerInGame(byte[] bodyBuffer)
	{
		PacketCSNtLeaveRoomPlayerInGame pktBody = new PacketCSNtLeaveRoomPlayerInGame();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSNtChangeMasterInGame field is read.
	/// </summary>
	public static PacketCSNtChangeMasterInGame DecodePacketCSNtChangeMasterInGame(byte[] bodyBuffer)
	{
		PacketCSNtChangeMasterInGame pktBody = new PacketCSNtChangeMasterInGame();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqMatchingRegist only if its StreamDecoding reads
	/// no bytes at all.
	/// </summary>
	public static PacketCSRqMatchingRegist DecodePacketCSRqMatchingRegist(byte[] bodyBuffer)
	{
		PacketCSRqMatchingRegist pktBody = new PacketCSRqMatchingRegist();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsMatchingRegist.StreamDecoding throws, the using block still disposes the stream
	/// and no object reaches the caller.
	/// </summary>
	public static PacketCSRsMatchingRegist DecodePacketCSRsMatchingRegist(byte[] bodyBuffer)
	{
		PacketCSRsMatchingRegist pktBody = new PacketCSRsMatchingRegist();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsMatchingUnregist are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRsMatchingUnregist DecodePacketCSRsMatchingUnregist(byte[] bodyBuffer)
	{
		PacketCSRsMatchingUnregist pktBody = new PacketCSRsMatchingUnregist();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSCnInviteFriendInGameRoom come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSCnInviteFriendInGameRoom DecodePacketCSCnInviteFriendInGameRoom(byte[] bodyBuffer)
	{
		PacketCSCnInviteFriendInGameRoom pktBody = new PacketCSCnInviteFriendInGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSSnInviteFriendInGameRoom is cached or reused here, so the caller owns the
	/// returned object outright.
	/// </summary>
	public static PacketCSSnInviteFriendInGameRoom DecodePacketCSSnInviteFriendInGameRoom(byte[] bodyBuffer)
	{
		PacketCSSnInviteFriendInGameRoom pktBody = new PacketCSSnInviteFriendInGameRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads the packet from.
	/// </summary>
	public static PacketCSRqKakaoInviteFriend DecodePacketCSRqKakaoInviteFriend(byte[] bodyBuffer)
	{
		PacketCSRqKakaoInviteFriend pktBody = new PacketCSRqKakaoInviteFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh packet on every call; the stream is opened read-only, so decoding cannot
	/// change bodyBuffer.
	/// </summary>
	public static PacketCSRsKakaoInviteFriend DecodePacketCSRsKakaoInviteFriend(byte[] bodyBuffer)
	{
		PacketCSRsKakaoInviteFriend pktBody = new PacketCSRsKakaoInviteFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRqNotifySeason1Friend from offset 0 of bodyBuffer, so the array must begin at
	/// its first field with no header in front.
	/// </summary>
	public static PacketCSRqNotifySeason1Friend DecodePacketCSRqNotifySeason1Friend(byte[] bodyBuffer)
	{
		PacketCSRqNotifySeason1Friend pktBody = new PacketCSRqNotifySeason1Friend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRsNotifySeason1Friend.StreamDecoding returns are ignored;
	/// nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSRsNotifySeason1Friend DecodePacketCSRsNotifySeason1Friend(byte[] bodyBuffer)
	{
		PacketCSRsNotifySeason1Friend pktBody = new PacketCSRsNotifySeason1Friend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqMultiLapTime field is read.
	/// </summary>
	public static PacketCSRqMultiLapTime DecodePacketCSRqMultiLapTime(byte[] bodyBuffer)
	{
		PacketCSRqMultiLapTime pktBody = new PacketCSRqMultiLapTime();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsMultiLapTime only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRsMultiLapTime DecodePacketCSRsMultiLapTime(byte[] bodyBuffer)
	{
		PacketCSRsMultiLapTime pktBody = new PacketCSRsMultiLapTime();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSNtStartRetireCountdown.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSNtStartRetireCountdown DecodePacketCSNtStartRetireCountdown(byte[] bodyBuffer)
	{
		PacketCSNtStartRetireCountdown pktBody = new PacketCSNtStartRetireCountdown();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSNtEndGame are read little-endian, the only byte order BinaryReader uses.
	/// </summary>
	public static PacketCSNtEndGame DecodePacketCSNtEndGame(byte[] bodyBuffer)
	{
		PacketCSNtEndGame pktBody = new PacketCSNtEndGame();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSNtTimeAttackEndGame come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSNtTimeAttackEndGame DecodePacketCSNtTimeAttackEndGame(byte[] bodyBuffer)
	{
		PacketCSNtTimeAttackEndGame pktBody = new PacketCSNtTimeAttackEndGame();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSNtMoveWaitRoom is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSNtMoveWaitRoom DecodePacketCSNtMoveWaitRoom(byte[] bodyBuffer)
	{
		PacketCSNtMoveWaitRoom pktBody = new PacketCSNtMoveWaitRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRqEnterWaitRoom from.
	/// </summary>
	public static PacketCSRqEnterWaitRoom DecodePacketCSRqEnterWaitRoom(byte[] bodyBuffer)
	{
		PacketCSRqEnterWaitRoom pktBody = new PacketCSRqEnterWaitRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsEnterWaitRoom on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsEnterWaitRoom DecodePacketCSRsEnterWaitRoom(byte[] bodyBuffer)
	{
		PacketCSRsEnterWaitRoom pktBody = new PacketCSRsEnterWaitRoom();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsGamePlayID from offset 0 of bodyBuffer, so the array must begin at its first
	/// field with no header in front.
	/// </summary>
	public static PacketCSRsGamePlayID DecodePacketCSRsGamePlayID(byte[] bodyBuffer)
	{
		PacketCSRsGamePlayID pktBody = new PacketCSRsGamePlayID();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqDefenseSuccess.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqDefenseSuccess DecodePacketCSRqDefenseSuccess(byte[] bodyBuffer)
	{
		PacketCSRqDefenseSuccess pktBody = new PacketCSRqDefenseSuccess();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsDefenseSuccess field is read.
	/// </summary>
	public static PacketCSRsDefenseSuccess DecodePacketCSRsDefenseSuccess(byte[] bodyBuffer)
	{
		PacketCSRsDefenseSuccess pktBody = new PacketCSRsDefenseSuccess();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketSpawnIcefiled only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketSpawnIcefiled DecodePacketSpawnIcefiled(byte[] bodyBuffer)
	{
		PacketSpawnIcefiled pktBody = new PacketSpawnIcefiled();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketUseWarp.StreamDecoding throws, the using block still disposes the stream and no
	/// object reaches the caller.
	/// </summary>
	public static PacketUseWarp DecodePacketUseWarp(byte[] bodyBuffer)
	{
		PacketUseWarp pktBody = new PacketUseWarp();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketWarpMoveTo are read little-endian, the only byte order BinaryReader uses.
	/// </summary>
	public static PacketWarpMoveTo DecodePacketWarpMoveTo(byte[] bodyBuffer)
	{
		PacketWarpMoveTo pktBody = new PacketWarpMoveTo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketUseDragon come wholly from its StreamDecoding; this
	/// method adds no framing or checks.
	/// </summary>
	public static PacketUseDragon DecodePacketUseDragon(byte[] bodyBuffer)
	{
		PacketUseDragon pktBody = new PacketUseDragon();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketUseItem is cached or reused here, so the caller owns the returned object outright.
	/// </summary>
	public static PacketUseItem DecodePacketUseItem(byte[] bodyBuffer)
	{
		PacketUseItem pktBody = new PacketUseItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsWinningStreakGuardTicket from.
	/// </summary>
	public static PacketCSRsWinningStreakGuardTicket DecodePacketCSRsWinningStreakGuardTicket(byte[] bodyBuffer)
	{
		PacketCSRsWinningStreakGuardTicket pktBody = new PacketCSRsWinningStreakGuardTicket();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketS2CResPickUpPuzzleItem on every call; the stream is opened read-only,
	/// so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketS2CResPickUpPuzzleItem DecodePacketS2CResPickUpPuzzleItem(byte[] bodyBuffer)
	{
		PacketS2CResPickUpPuzzleItem pktBody = new PacketS2CResPickUpPuzzleItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketUseBalloon from offset 0 of bodyBuffer, so the array must begin at its first
	/// field with no header in front.
	/// </summary>
	public static PacketUseBalloon DecodePacketUseBalloon(byte[] bodyBuffer)
	{
		PacketUseBalloon pktBody = new PacketUseBalloon();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqEquipItem.StreamDecoding returns are ignored; nothing checks
	/// that the stream reached its end.
	/// </summary>
	public static PacketCSRqEquipItem DecodePacketCSRqEquipItem(byte[] bodyBuffer)
	{
		PacketCSRqEquipItem pktBody = new PacketCSRqEquipItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsEquipItem field is read.
	/// </summary>
	public static PacketCSRsEquipItem DecodePacketCSRsEquipItem(byte[] bodyBuffer)
	{
		PacketCSRsEquipItem pktBody = new PacketCSRsEquipItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSNtModifyElementItemStatus only if its
	/// StreamDecoding reads no bytes at all.
	/// </summary>
	public static PacketCSNtModifyElementItemStatus DecodePacketCSNtModifyElementItemStatus(byte[] bodyBuffer)
	{
		PacketCSNtModifyElementItemStatus pktBody = new PacketCSNtModifyElementItemStatus();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSNtModifyRecipeItemStatus.StreamDecoding throws, the using block still disposes
	/// the stream and no object reaches the caller.
	/// </summary>
	public static PacketCSNtModifyRecipeItemStatus DecodePacketCSNtModifyRecipeItemStatus(byte[] bodyBuffer)
	{
		PacketCSNtModifyRecipeItemStatus pktBody = new PacketCSNtModifyRecipeItemStatus();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqDecomposeItem are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSRqDecomposeItem DecodePacketCSRqDecomposeItem(byte[] bodyBuffer)
	{
		PacketCSRqDecomposeItem pktBody = new PacketCSRqDecomposeItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsDecomposedCarPartsItem come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsDecomposedCarPartsItem DecodePacketCSRsDecomposedCarPartsItem(byte[] bodyBuffer)
	{
		PacketCSRsDecomposedCarPartsItem pktBody = new PacketCSRsDecomposedCarPartsItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsDecomposedRecipeItem is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRsDecomposedRecipeItem DecodePacketCSRsDecomposedRecipeItem(byte[] bodyBuffer)
	{
		PacketCSRsDecomposedRecipeItem pktBody = new PacketCSRsDecomposedRecipeItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsDecomposedItem from.
	/// </summary>
	public static PacketCSRsDecomposedItem DecodePacketCSRsDecomposedItem(byte[] bodyBuffer)
	{
		PacketCSRsDecomposedItem pktBody = new PacketCSRsDecomposedItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqElementCompose on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqElementCompose DecodePacketCSRqElementCompose(byte[] bodyBuffer)
	{
		PacketCSRqElementCompose pktBody = new PacketCSRqElementCompose();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsElementCompose from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRsElementCompose DecodePacketCSRsElementCompose(byte[] bodyBuffer)
	{
		PacketCSRsElementCompose pktBody = new PacketCSRsElementCompose();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqEquipOneItem.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqEquipOneItem DecodePacketCSRqEquipOneItem(byte[] bodyBuffer)
	{
		PacketCSRqEquipOneItem pktBody = new PacketCSRqEquipOneItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsEquipOneItem field is read.
	/// </summary>
	public static PacketCSRsEquipOneItem DecodePacketCSRsEquipOneItem(byte[] bodyBuffer)
	{
		PacketCSRsEquipOneItem pktBody = new PacketCSRsEquipOneItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqItemEnhance only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRqItemEnhance DecodePacketCSRqItemEnhance(byte[] bodyBuffer)
	{
		PacketCSRqItemEnhance pktBody = new PacketCSRqItemEnhance();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsItemEnhance.StreamDecoding throws, the using block still disposes the stream
	/// and no object reaches the caller.
	/// </summary>
	public static PacketCSRsItemEnhance DecodePacketCSRsItemEnhance(byte[] bodyBuffer)
	{
		PacketCSRsItemEnhance pktBody = new PacketCSRsItemEnhance();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqItemCompose are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSRqItemCompose DecodePacketCSRqItemCompose(byte[] bodyBuffer)
	{
		PacketCSRqItemCompose pktBody = new PacketCSRqItemCompose();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsItemCompose come wholly from its StreamDecoding; this
	/// method adds no framing or checks.
	/// </summary>
	public static PacketCSRsItemCompose DecodePacketCSRsItemCompose(byte[] bodyBuffer)
	{
		PacketCSRsItemCompose pktBody = new PacketCSRsItemCompose();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqItemEvolution is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRqItemEvolution DecodePacketCSRqItemEvolution(byte[] bodyBuffer)
	{
		PacketCSRqItemEvolution pktBody = new PacketCSRqItemEvolution();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsItemEvolution from.
	/// </summary>
	public static PacketCSRsItemEvolution DecodePacketCSRsItemEvolution(byte[] bodyBuffer)
	{
		PacketCSRsItemEvolution pktBody = new PacketCSRsItemEvolution();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketC2SReqExchangeItem on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketC2SReqExchangeItem DecodePacketC2SReqExchangeItem(byte[] bodyBuffer)
	{
		PacketC2SReqExchangeItem pktBody = new PacketC2SReqExchangeItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketS2CResExchangeItem from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketS2CResExchangeItem DecodePacketS2CResExchangeItem(byte[] bodyBuffer)
	{
		PacketS2CResExchangeItem pktBody = new PacketS2CResExchangeItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqSellItems.StreamDecoding returns are ignored; nothing checks
	/// that the stream reached its end.
	/// </summary>
	public static PacketCSRqSellItems DecodePacketCSRqSellItems(byte[] bodyBuffer)
	{
		PacketCSRqSellItems pktBody = new PacketCSRqSellItems();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsSellItems field is read.
	/// </summary>
	public static PacketCSRsSellItems DecodePacketCSRsSellItems(byte[] bodyBuffer)
	{
		PacketCSRsSellItems pktBody = new PacketCSRsSellItems();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqBuyItemSilver only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRqBuyItemSilver DecodePacketCSRqBuyItemSilver(byte[] bodyBuffer)
	{
		PacketCSRqBuyItemSilver pktBody = new PacketCSRqBuyItemSilver();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsBuyItemSilver.StreamDecoding throws, the using block still disposes the stream
	/// and no object reaches the caller.
	/// </summary>
	public static PacketCSRsBuyItemSilver DecodePacketCSRsBuyItemSilver(byte[] bodyBuffer)
	{
		PacketCSRsBuyItemSilver pktBody = new PacketCSRsBuyItemSilver();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqBuyItemGold are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSRqBuyItemGold DecodePacketCSRqBuyItemGold(byte[] bodyBuffer)
	{
		PacketCSRqBuyItemGold pktBody = new PacketCSRqBuyItemGold();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsBuyItemGold come wholly from its StreamDecoding; this
	/// method adds no framing or checks.
	/// </summary>
	public static PacketCSRsBuyItemGold DecodePacketCSRsBuyItemGold(byte[] bodyBuffer)
	{
		PacketCSRsBuyItemGold pktBody = new PacketCSRsBuyItemGold();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqBuyInAppItem is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRqBuyInAppItem DecodePacketCSRqBuyInAppItem(byte[] bodyBuffer)
	{
		PacketCSRqBuyInAppItem pktBody = new PacketCSRqBuyInAppItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsBuyInAppItem from.
	/// </summary>
	public static PacketCSRsBuyInAppItem DecodePacketCSRsBuyInAppItem(byte[] bodyBuffer)
	{
		PacketCSRsBuyInAppItem pktBody = new PacketCSRsBuyInAppItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqBuyPackageItem on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqBuyPackageItem DecodePacketCSRqBuyPackageItem(byte[] bodyBuffer)
	{
		PacketCSRqBuyPackageItem pktBody = new PacketCSRqBuyPackageItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsBuyPackageItem from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRsBuyPackageItem DecodePacketCSRsBuyPackageItem(byte[] bodyBuffer)
	{
		PacketCSRsBuyPackageItem pktBody = new PacketCSRsBuyPackageItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqUpdateUserGold.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqUpdateUserGold DecodePacketCSRqUpdateUserGold(byte[] bodyBuffer)
	{
		PacketCSRqUpdateUserGold pktBody = new PacketCSRqUpdateUserGold();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqUpdateUserStar field is read.
	/// </summary>
	public static PacketCSRqUpdateUserStar DecodePacketCSRqUpdateUserStar(byte[] bodyBuffer)
	{
		PacketCSRqUpdateUserStar pktBody = new PacketCSRqUpdateUserStar();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqBuySpecialItem only if its StreamDecoding reads
	/// no bytes at all.
	/// </summary>
	public static PacketCSRqBuySpecialItem DecodePacketCSRqBuySpecialItem(byte[] bodyBuffer)
	{
		PacketCSRqBuySpecialItem pktBody = new PacketCSRqBuySpecialItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsBuySpecialItem.StreamDecoding throws, the using block still disposes the stream
	/// and no object reaches the caller.
	/// </summary>
	public static PacketCSRsBuySpecialItem DecodePacketCSRsBuySpecialItem(byte[] bodyBuffer)
	{
		PacketCSRsBuySpecialItem pktBody = new PacketCSRsBuySpecialItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqBuyPeriodItem are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSRqBuyPeriodItem DecodePacketCSRqBuyPeriodItem(byte[] bodyBuffer)
	{
		PacketCSRqBuyPeriodItem pktBody = new PacketCSRqBuyPeriodItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsBuyPeriodItem come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsBuyPeriodItem DecodePacketCSRsBuyPeriodItem(byte[] bodyBuffer)
	{
		PacketCSRsBuyPeriodItem pktBody = new PacketCSRsBuyPeriodItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsUpdatePeriodItem is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRsUpdatePeriodItem DecodePacketCSRsUpdatePeriodItem(byte[] bodyBuffer)
	{
		PacketCSRsUpdatePeriodItem pktBody = new PacketCSRsUpdatePeriodItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRqInAppPurchaseTransactionID from.
	/// </summary>
	public static PacketCSRqInAppPurchaseTransactionID DecodePacketCSRqInAppPurchaseTransactionID(byte[] bodyBuffer)
	{
		PacketCSRqInAppPurchaseTransactionID pktBody = new PacketCSRqInAppPurchaseTransactionID();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsInAppPurchaseTransactionID on every call; the stream is opened
	/// read-only, so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsInAppPurchaseTransactionID DecodePacketCSRsInAppPurchaseTransactionID(byte[] bodyBuffer)
	{
		PacketCSRsInAppPurchaseTransactionID pktBody = new PacketCSRsInAppPurchaseTransactionID();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRqInAppPurchaseVerify from offset 0 of bodyBuffer, so the array must begin at
	/// its first field with no header in front.
	/// </summary>
	public static PacketCSRqInAppPurchaseVerify DecodePacketCSRqInAppPurchaseVerify(byte[] bodyBuffer)
	{
		PacketCSRqInAppPurchaseVerify pktBody = new PacketCSRqInAppPurchaseVerify();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRsInAppPurchaseVerify.StreamDecoding returns are ignored;
	/// nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSRsInAppPurchaseVerify DecodePacketCSRsInAppPurchaseVerify(byte[] bodyBuffer)
	{
		PacketCSRsInAppPurchaseVerify pktBody = new PacketCSRsInAppPurchaseVerify();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqInAppGiftTransactionID field is read.
	/// </summary>
	public static PacketCSRqInAppGiftTransactionID DecodePacketCSRqInAppGiftTransactionID(byte[] bodyBuffer)
	{
		PacketCSRqInAppGiftTransactionID pktBody = new PacketCSRqInAppGiftTransactionID();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsInAppGiftTransactionID only if its StreamDecoding
	/// reads no bytes at all.
	/// </summary>
	public static PacketCSRsInAppGiftTransactionID DecodePacketCSRsInAppGiftTransactionID(byte[] bodyBuffer)
	{
		PacketCSRsInAppGiftTransactionID pktBody = new PacketCSRsInAppGiftTransactionID();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRqInAppGiftVerify.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRqInAppGiftVerify DecodePacketCSRqInAppGiftVerify(byte[] bodyBuffer)
	{
		PacketCSRqInAppGiftVerify pktBody = new PacketCSRqInAppGiftVerify();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsInAppGiftVerify are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRsInAppGiftVerify DecodePacketCSRsInAppGiftVerify(byte[] bodyBuffer)
	{
		PacketCSRsInAppGiftVerify pktBody = new PacketCSRsInAppGiftVerify();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRqInAppItemInfo come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSRqInAppItemInfo DecodePacketCSRqInAppItemInfo(byte[] bodyBuffer)
	{
		PacketCSRqInAppItemInfo pktBody = new PacketCSRqInAppItemInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsInAppItemInfo is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRsInAppItemInfo DecodePacketCSRsInAppItemInfo(byte[] bodyBuffer)
	{
		PacketCSRsInAppItemInfo pktBody = new PacketCSRsInAppItemInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRqConfirmBilling from.
	/// </summary>
	public static PacketCSRqConfirmBilling DecodePacketCSRqConfirmBilling(byte[] bodyBuffer)
	{
		PacketCSRqConfirmBilling pktBody = new PacketCSRqConfirmBilling();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsConfirmBilling on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsConfirmBilling DecodePacketCSRsConfirmBilling(byte[] bodyBuffer)
	{
		PacketCSRsConfirmBilling pktBody = new PacketCSRsConfirmBilling();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads the packet from offset 0 of bodyBuffer, so the array must begin at its first field
	/// with no header in front.
	/// </summary>
	public static PacketCSRqTwIwInAppItemInfo DecodePacketCSRqTwIwInAppItemInfo(byte[] bodyBuffer)
	{
		PacketCSRqTwIwInAppItemInfo pktBody = new PacketCSRqTwIwInAppItemInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after the packet's StreamDecoding returns are ignored; nothing checks that
	/// the stream reached its end.
	/// </summary>
	public static PacketCSRsTwIwInAppItemInfo DecodePacketCSRsTwIwInAppItemInfo(byte[] bodyBuffer)
	{
		PacketCSRsTwIwInAppItemInfo pktBody = new PacketCSRsTwIwInAppItemInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// field of this packet is read.
	/// </summary>
	public static PacketCSRqTwIwConfirmPurchase DecodePacketCSRqTwIwConfirmPurchase(byte[] bodyBuffer)
	{
		PacketCSRqTwIwConfirmPurchase pktBody = new PacketCSRqTwIwConfirmPurchase();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to this packet only if its StreamDecoding reads no bytes at all.
	/// </summary>
	public static PacketCSRsTwIwConfirmPurchase DecodePacketCSRsTwIwConfirmPurchase(byte[] bodyBuffer)
	{
		PacketCSRsTwIwConfirmPurchase pktBody = new PacketCSRsTwIwConfirmPurchase();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRqMakeProduct.StreamDecoding throws, the using block still disposes the stream
	/// and no object reaches the caller.
	/// </summary>
	public static PacketCSRqMakeProduct DecodePacketCSRqMakeProduct(byte[] bodyBuffer)
	{
		PacketCSRqMakeProduct pktBody = new PacketCSRqMakeProduct();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsMakeProduct are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSRsMakeProduct DecodePacketCSRsMakeProduct(byte[] bodyBuffer)
	{
		PacketCSRsMakeProduct pktBody = new PacketCSRsMakeProduct();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRqEventCharacterPackagePurchaseCount come wholly from
	/// its StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRqEventCharacterPackagePurchaseCount DecodePacketCSRqEventCharacterPackagePurchaseCount(byte[] bodyBuffer)
	{
		PacketCSRqEventCharacterPackagePurchaseCount pktBody = new PacketCSRqEventCharacterPackagePurchaseCount();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsEventCharacterPackagePurchaseCount is cached or reused here, so the caller owns
	/// the returned object outright.
	/// </summary>
	public static PacketCSRsEventCharacterPackagePurchaseCount DecodePacketCSRsEventCharacterPackagePurchaseCount(byte[] bodyBuffer)
	{
		PacketCSRsEventCharacterPackagePurchaseCount pktBody = new PacketCSRsEventCharacterPackagePurchaseCount();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSNtMonthlyPackagePurchaseCount from.
	/// </summary>
	public static PacketCSNtMonthlyPackagePurchaseCount DecodePacketCSNtMonthlyPackagePurchaseCount(byte[] bodyBuffer)
	{
		PacketCSNtMonthlyPackagePurchaseCount pktBody = new PacketCSNtMonthlyPackagePurchaseCount();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqUpgradeItem on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqUpgradeItem DecodePacketCSRqUpgradeItem(byte[] bodyBuffer)
	{
		PacketCSRqUpgradeItem pktBody = new PacketCSRqUpgradeItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsUpgradeItem from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRsUpgradeItem DecodePacketCSRsUpgradeItem(byte[] bodyBuffer)
	{
		PacketCSRsUpgradeItem pktBody = new PacketCSRsUpgradeItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqUpgradeCharacter.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqUpgradeCharacter DecodePacketCSRqUpgradeCharacter(byte[] bodyBuffer)
	{
		PacketCSRqUpgradeCharacter pktBody = new PacketCSRqUpgradeCharacter();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsUpgradeCharacter field is read.
	/// </summary>
	public static PacketCSRsUpgradeCharacter DecodePacketCSRsUpgradeCharacter(byte[] bodyBuffer)
	{
		PacketCSRsUpgradeCharacter pktBody = new PacketCSRsUpgradeCharacter();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqUpgradeItemClass only if its StreamDecoding reads
	/// no bytes at all.
	/// </summary>
	public static PacketCSRqUpgradeItemClass DecodePacketCSRqUpgradeItemClass(byte[] bodyBuffer)
	{
		PacketCSRqUpgradeItemClass pktBody = new PacketCSRqUpgradeItemClass();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsUpgradeItemClass.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsUpgradeItemClass DecodePacketCSRsUpgradeItemClass(byte[] bodyBuffer)
	{
		PacketCSRsUpgradeItemClass pktBody = new PacketCSRsUpgradeItemClass();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqUpgradeItemByGold are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRqUpgradeItemByGold DecodePacketCSRqUpgradeItemByGold(byte[] bodyBuffer)
	{
		PacketCSRqUpgradeItemByGold pktBody = new PacketCSRqUpgradeItemByGold();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsUpgradeItemByGold come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsUpgradeItemByGold DecodePacketCSRsUpgradeItemByGold(byte[] bodyBuffer)
	{
		PacketCSRsUpgradeItemByGold pktBody = new PacketCSRsUpgradeItemByGold();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqUpgradeItemBySilver is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRqUpgradeItemBySilver DecodePacketCSRqUpgradeItemBySilver(byte[] bodyBuffer)
	{
		PacketCSRqUpgradeItemBySilver pktBody = new PacketCSRqUpgradeItemBySilver();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsUpgradeItemBySilver from.
	/// </summary>
	public static PacketCSRsUpgradeItemBySilver DecodePacketCSRsUpgradeItemBySilver(byte[] bodyBuffer)
	{
		PacketCSRsUpgradeItemBySilver pktBody = new PacketCSRsUpgradeItemBySilver();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqUpgradeItemImmediately on every call; the stream is opened
	/// read-only, so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqUpgradeItemImmediately DecodePacketCSRqUpgradeItemImmediately(byte[] bodyBuffer)
	{
		PacketCSRqUpgradeItemImmediately pktBody = new PacketCSRqUpgradeItemImmediately();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsUpgradeItemImmediately from offset 0 of bodyBuffer, so the array must begin
	/// at its first field with no header in front.
	/// </summary>
	public static PacketCSRsUpgradeItemImmediately DecodePacketCSRsUpgradeItemImmediately(byte[] bodyBuffer)
	{
		PacketCSRsUpgradeItemImmediately pktBody = new PacketCSRsUpgradeItemImmediately();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqUpgradeConfirm.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqUpgradeConfirm DecodePacketCSRqUpgradeConfirm(byte[] bodyBuffer)
	{
		PacketCSRqUpgradeConfirm pktBody = new PacketCSRqUpgradeConfirm();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsUpgradeConfirm field is read.
	/// </summary>
	public static PacketCSRsUpgradeConfirm DecodePacketCSRsUpgradeConfirm(byte[] bodyBuffer)
	{
		PacketCSRsUpgradeConfirm pktBody = new PacketCSRsUpgradeConfirm();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqOpenHiddenSkill only if its StreamDecoding reads
	/// no bytes at all.
	/// </summary>
	public static PacketCSRqOpenHiddenSkill DecodePacketCSRqOpenHiddenSkill(byte[] bodyBuffer)
	{
		PacketCSRqOpenHiddenSkill pktBody = new PacketCSRqOpenHiddenSkill();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsOpenHiddenSkill.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsOpenHiddenSkill DecodePacketCSRsOpenHiddenSkill(byte[] bodyBuffer)
	{
		PacketCSRsOpenHiddenSkill pktBody = new PacketCSRsOpenHiddenSkill();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqUpgradePartsSkillByGold are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRqUpgradePartsSkillByGold DecodePacketCSRqUpgradePartsSkillByGold(byte[] bodyBuffer)
	{
		PacketCSRqUpgradePartsSkillByGold pktBody = new PacketCSRqUpgradePartsSkillByGold();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsUpgradePartsSkillByGold come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsUpgradePartsSkillByGold DecodePacketCSRsUpgradePartsSkillByGold(byte[] bodyBuffer)
	{
		PacketCSRsUpgradePartsSkillByGold pktBody = new PacketCSRsUpgradePartsSkillByGold();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqUpgradePartsSkillByStar is cached or reused here, so the caller owns the
	/// returned object outright.
	/// </summary>
	public static PacketCSRqUpgradePartsSkillByStar DecodePacketCSRqUpgradePartsSkillByStar(byte[] bodyBuffer)
	{
		PacketCSRqUpgradePartsSkillByStar pktBody = new PacketCSRqUpgradePartsSkillByStar();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsUpgradePartsSkillByStar from.
	/// </summary>
	public static PacketCSRsUpgradePartsSkillByStar DecodePacketCSRsUpgradePartsSkillByStar(byte[] bodyBuffer)
	{
		PacketCSRsUpgradePartsSkillByStar pktBody = new PacketCSRsUpgradePartsSkillByStar();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqUpgradePartsSkillImmediately on every call; the stream is opened
	/// read-only, so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqUpgradePartsSkillImmediately DecodePacketCSRqUpgradePartsSkillImmediately(byte[] bodyBuffer)
	{
		PacketCSRqUpgradePartsSkillImmediately pktBody = new PacketCSRqUpgradePartsSkillImmediately();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsUpgradePartsSkillImmediately from offset 0 of bodyBuffer, so the array must
	/// begin at its first field with no header in front.
	/// </summary>
	public static PacketCSRsUpgradePartsSkillImmediately DecodePacketCSRsUpgradePartsSkillImmediately(byte[] bodyBuffer)
	{
		PacketCSRsUpgradePartsSkillImmediately pktBody = new PacketCSRsUpgradePartsSkillImmediately();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqUpgradePartsSkillConfirm.StreamDecoding returns are ignored;
	/// nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqUpgradePartsSkillConfirm DecodePacketCSRqUpgradePartsSkillConfirm(byte[] bodyBuffer)
	{
		PacketCSRqUpgradePartsSkillConfirm pktBody = new PacketCSRqUpgradePartsSkillConfirm();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsUpgradePartsSkillConfirm field is read.
	/// </summary>
	public static PacketCSRsUpgradePartsSkillConfirm DecodePacketCSRsUpgradePartsSkillConfirm(byte[] bodyBuffer)
	{
		PacketCSRsUpgradePartsSkillConfirm pktBody = new PacketCSRsUpgradePartsSkillConfirm();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqGachaPaint only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRqGachaPaint DecodePacketCSRqGachaPaint(byte[] bodyBuffer)
	{
		PacketCSRqGachaPaint pktBody = new PacketCSRqGachaPaint();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsGachaPaint.StreamDecoding throws, the using block still disposes the stream and
	/// no object reaches the caller.
	/// </summary>
	public static PacketCSRsGachaPaint DecodePacketCSRsGachaPaint(byte[] bodyBuffer)
	{
		PacketCSRsGachaPaint pktBody = new PacketCSRsGachaPaint();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqBuyPaint are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSRqBuyPaint DecodePacketCSRqBuyPaint(byte[] bodyBuffer)
	{
		PacketCSRqBuyPaint pktBody = new PacketCSRqBuyPaint();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsBuyPaint come wholly from its StreamDecoding; this
	/// method adds no framing or checks.
	/// </summary>
	public static PacketCSRsBuyPaint DecodePacketCSRsBuyPaint(byte[] bodyBuffer)
	{
		PacketCSRsBuyPaint pktBody = new PacketCSRsBuyPaint();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqGachaCarParts is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRqGachaCarParts DecodePacketCSRqGachaCarParts(byte[] bodyBuffer)
	{
		PacketCSRqGachaCarParts pktBody = new PacketCSRqGachaCarParts();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsGachaCarParts from.
	/// </summary>
	public static PacketCSRsGachaCarParts DecodePacketCSRsGachaCarParts(byte[] bodyBuffer)
	{
		PacketCSRsGachaCarParts pktBody = new PacketCSRsGachaCarParts();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqGachaCharacter on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqGachaCharacter DecodePacketCSRqGachaCharacter(byte[] bodyBuffer)
	{
		PacketCSRqGachaCharacter pktBody = new PacketCSRqGachaCharacter();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsGachaCharacter from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRsGachaCharacter DecodePacketCSRsGachaCharacter(byte[] bodyBuffer)
	{
		PacketCSRsGachaCharacter pktBody = new PacketCSRsGachaCharacter();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqTotalGacha.StreamDecoding returns are ignored; nothing checks
	/// that the stream reached its end.
	/// </summary>
	public static PacketCSRqTotalGacha DecodePacketCSRqTotalGacha(byte[] bodyBuffer)
	{
		PacketCSRqTotalGacha pktBody = new PacketCSRqTotalGacha();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsTotalGacha field is read.
	/// </summary>
	public static PacketCSRsTotalGacha DecodePacketCSRsTotalGacha(byte[] bodyBuffer)
	{
		PacketCSRsTotalGacha pktBody = new PacketCSRsTotalGacha();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqTotalGachaTenPull only if its StreamDecoding
	/// reads no bytes at all.
	/// </summary>
	public static PacketCSRqTotalGachaTenPull DecodePacketCSRqTotalGachaTenPull(byte[] bodyBuffer)
	{
		PacketCSRqTotalGachaTenPull pktBody = new PacketCSRqTotalGachaTenPull();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsTotalGachaTenPull.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsTotalGachaTenPull DecodePacketCSRsTotalGachaTenPull(byte[] bodyBuffer)
	{
		PacketCSRsTotalGachaTenPull pktBody = new PacketCSRsTotalGachaTenPull();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqGachaGuageBonus are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRqGachaGuageBonus DecodePacketCSRqGachaGuageBonus(byte[] bodyBuffer)
	{
		PacketCSRqGachaGuageBonus pktBody = new PacketCSRqGachaGuageBonus();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsGachaGuageBonus come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsGachaGuageBonus DecodePacketCSRsGachaGuageBonus(byte[] bodyBuffer)
	{
		PacketCSRsGachaGuageBonus pktBody = new PacketCSRsGachaGuageBonus();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCsRsGachaGuagePoint, spelled with "Cs" as declared, is cached or reused here, so
	/// the caller owns the returned object outright.
	/// </summary>
	public static PacketCsRsGachaGuagePoint DecodePacketCsRsGachaGuagePoint(byte[] bodyBuffer)
	{
		PacketCsRsGachaGuagePoint pktBody = new PacketCsRsGachaGuagePoint();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRqGacha from.
	/// </summary>
	public static PacketCSRqGacha DecodePacketCSRqGacha(byte[] bodyBuffer)
	{
		PacketCSRqGacha pktBody = new PacketCSRqGacha();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsGacha on every call; the stream is opened read-only, so decoding
	/// cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsGacha DecodePacketCSRsGacha(byte[] bodyBuffer)
	{
		PacketCSRsGacha pktBody = new PacketCSRsGacha();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRqGachaByCoupon from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRqGachaByCoupon DecodePacketCSRqGachaByCoupon(byte[] bodyBuffer)
	{
		PacketCSRqGachaByCoupon pktBody = new PacketCSRqGachaByCoupon();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRsGachaByCoupon.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRsGachaByCoupon DecodePacketCSRsGachaByCoupon(byte[] bodyBuffer)
	{
		PacketCSRsGachaByCoupon pktBody = new PacketCSRsGachaByCoupon();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqBuyMagicBox field is read.
	/// </summary>
	public static PacketCSRqBuyMagicBox DecodePacketCSRqBuyMagicBox(byte[] bodyBuffer)
	{
		PacketCSRqBuyMagicBox pktBody = new PacketCSRqBuyMagicBox();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsBuyMagicBox only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRsBuyMagicBox DecodePacketCSRsBuyMagicBox(byte[] bodyBuffer)
	{
		PacketCSRsBuyMagicBox pktBody = new PacketCSRsBuyMagicBox();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRqBuyMagicBoxByGold.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRqBuyMagicBoxByGold DecodePacketCSRqBuyMagicBoxByGold(byte[] bodyBuffer)
	{
		PacketCSRqBuyMagicBoxByGold pktBody = new PacketCSRqBuyMagicBoxByGold();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsBuyMagicBoxByGold are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRsBuyMagicBoxByGold DecodePacketCSRsBuyMagicBoxByGold(byte[] bodyBuffer)
	{
		PacketCSRsBuyMagicBoxByGold pktBody = new PacketCSRsBuyMagicBoxByGold();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRqBuyMagicBoxBySilver come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRqBuyMagicBoxBySilver DecodePacketCSRqBuyMagicBoxBySilver(byte[] bodyBuffer)
	{
		PacketCSRqBuyMagicBoxBySilver pktBody = new PacketCSRqBuyMagicBoxBySilver();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsBuyMagicBoxBySilver is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRsBuyMagicBoxBySilver DecodePacketCSRsBuyMagicBoxBySilver(byte[] bodyBuffer)
	{
		PacketCSRsBuyMagicBoxBySilver pktBody = new PacketCSRsBuyMagicBoxBySilver();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsLoadPostBox from.
	/// </summary>
	public static PacketCSRsLoadPostBox DecodePacketCSRsLoadPostBox(byte[] bodyBuffer)
	{
		PacketCSRsLoadPostBox pktBody = new PacketCSRsLoadPostBox();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqPostGetAttachment on every call; the stream is opened read-only,
	/// so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqPostGetAttachment DecodePacketCSRqPostGetAttachment(byte[] bodyBuffer)
	{
		PacketCSRqPostGetAttachment pktBody = new PacketCSRqPostGetAttachment();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSNotiPostGetAttachmentItem from offset 0 of bodyBuffer, so the array must begin
	/// at its first field with no header in front.
	/// </summary>
	public static PacketCSNotiPostGetAttachmentItem DecodePacketCSNotiPostGetAttachmentItem(byte[] bodyBuffer)
	{
		PacketCSNotiPostGetAttachmentItem pktBody = new PacketCSNotiPostGetAttachmentItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSNotiPostGetAttachmentGoods.StreamDecoding returns are ignored;
	/// nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSNotiPostGetAttachmentGoods DecodePacketCSNotiPostGetAttachmentGoods(byte[] bodyBuffer)
	{
		PacketCSNotiPostGetAttachmentGoods pktBody = new PacketCSNotiPostGetAttachmentGoods();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSNotiPostGetAttachmentPaint field is read.
	/// </summary>
	public static PacketCSNotiPostGetAttachmentPaint DecodePacketCSNotiPostGetAttachmentPaint(byte[] bodyBuffer)
	{
		PacketCSNotiPostGetAttachmentPaint pktBody = new PacketCSNotiPostGetAttachmentPaint();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSNotiPostGetAttachmentRecipe only if its
	/// StreamDecoding reads no bytes at all.
	/// </summary>
	public static PacketCSNotiPostGetAttachmentRecipe DecodePacketCSNotiPostGetAttachmentRecipe(byte[] bodyBuffer)
	{
		PacketCSNotiPostGetAttachmentRecipe pktBody = new PacketCSNotiPostGetAttachmentRecipe();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSNotiPostGetAttachmentElement.StreamDecoding throws, the using block still
	/// disposes the stream and no object reaches the caller.
	/// </summary>
	public static PacketCSNotiPostGetAttachmentElement DecodePacketCSNotiPostGetAttachmentElement(byte[] bodyBuffer)
	{
		PacketCSNotiPostGetAttachmentElement pktBody = new PacketCSNotiPostGetAttachmentElement();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSNotiPostGetAttachmentCoupon are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSNotiPostGetAttachmentCoupon DecodePacketCSNotiPostGetAttachmentCoupon(byte[] bodyBuffer)
	{
		PacketCSNotiPostGetAttachmentCoupon pktBody = new PacketCSNotiPostGetAttachmentCoupon();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsAcceptAllPostFlower come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsAcceptAllPostFlower DecodePacketCSRsAcceptAllPostFlower(byte[] bodyBuffer)
	{
		PacketCSRsAcceptAllPostFlower pktBody = new PacketCSRsAcceptAllPostFlower();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqPostDelete is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRqPostDelete DecodePacketCSRqPostDelete(byte[] bodyBuffer)
	{
		PacketCSRqPostDelete pktBody = new PacketCSRqPostDelete();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsPostDelete from.
	/// </summary>
	public static PacketCSRsPostDelete DecodePacketCSRsPostDelete(byte[] bodyBuffer)
	{
		PacketCSRsPostDelete pktBody = new PacketCSRsPostDelete();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsAcceptAllGameMoney on every call; the stream is opened read-only,
	/// so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsAcceptAllGameMoney DecodePacketCSRsAcceptAllGameMoney(byte[] bodyBuffer)
	{
		PacketCSRsAcceptAllGameMoney pktBody = new PacketCSRsAcceptAllGameMoney();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsAcceptAllCash from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRsAcceptAllCash DecodePacketCSRsAcceptAllCash(byte[] bodyBuffer)
	{
		PacketCSRsAcceptAllCash pktBody = new PacketCSRsAcceptAllCash();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSNtGameRoomPublicState.StreamDecoding returns are ignored;
	/// nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSNtGameRoomPublicState DecodePacketCSNtGameRoomPublicState(byte[] bodyBuffer)
	{
		PacketCSNtGameRoomPublicState pktBody = new PacketCSNtGameRoomPublicState();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqGiftPost field is read.
	/// </summary>
	public static PacketCSRqGiftPost DecodePacketCSRqGiftPost(byte[] bodyBuffer)
	{
		PacketCSRqGiftPost pktBody = new PacketCSRqGiftPost();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsGiftPost only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRsGiftPost DecodePacketCSRsGiftPost(byte[] bodyBuffer)
	{
		PacketCSRsGiftPost pktBody = new PacketCSRsGiftPost();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRqAppFriendsRankScore.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRqAppFriendsRankScore DecodePacketCSRqAppFriendsRankScore(byte[] bodyBuffer)
	{
		PacketCSRqAppFriendsRankScore pktBody = new PacketCSRqAppFriendsRankScore();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsAppFriendsRankScore are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRsAppFriendsRankScore DecodePacketCSRsAppFriendsRankScore(byte[] bodyBuffer)
	{
		PacketCSRsAppFriendsRankScore pktBody = new PacketCSRsAppFriendsRankScore();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of this packet come wholly from its StreamDecoding; this method
	/// adds no framing or checks.
	/// </summary>
	public static PacketCSRqKakaoMsgVerifyAppMsg DecodePacketCSRqKakaoMsgVerifyAppMsg(byte[] bodyBuffer)
	{
		PacketCSRqKakaoMsgVerifyAppMsg pktBody = new PacketCSRqKakaoMsgVerifyAppMsg();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No instance is cached or reused here, so the caller owns the returned object outright.
	/// </summary>
	public static PacketCSRsKakaoMsgVerifyAppMsg DecodePacketCSRsKakaoMsgVerifyAppMsg(byte[] bodyBuffer)
	{
		PacketCSRsKakaoMsgVerifyAppMsg pktBody = new PacketCSRsKakaoMsgVerifyAppMsg();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads the packet from.
	/// </summary>
	public static PacketCSRqKakaoMsgConfirmAppMsg DecodePacketCSRqKakaoMsgConfirmAppMsg(byte[] bodyBuffer)
	{
		PacketCSRqKakaoMsgConfirmAppMsg pktBody = new PacketCSRqKakaoMsgConfirmAppMsg();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh packet on every call; the stream is opened read-only, so decoding cannot
	/// change bodyBuffer.
	/// </summary>
	public static PacketCSRsKakaoMsgConfirmAppMsg DecodePacketCSRsKakaoMsgConfirmAppMsg(byte[] bodyBuffer)
	{
		PacketCSRsKakaoMsgConfirmAppMsg pktBody = new PacketCSRsKakaoMsgConfirmAppMsg();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRqChangeOption from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRqChangeOption DecodePacketCSRqChangeOption(byte[] bodyBuffer)
	{
		PacketCSRqChangeOption pktBody = new PacketCSRqChangeOption();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRsChangeOption.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRsChangeOption DecodePacketCSRsChangeOption(byte[] bodyBuffer)
	{
		PacketCSRsChangeOption pktBody = new PacketCSRsChangeOption();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSNotiChangeOption field is read.
	/// </summary>
	public static PacketCSNotiChangeOption DecodePacketCSNotiChangeOption(byte[] bodyBuffer)
	{
		PacketCSNotiChangeOption pktBody = new PacketCSNotiChangeOption();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqSendRefreshFatigueGoods only if its
	/// StreamDecoding reads no bytes at all.
	/// </summary>
	public static PacketCSRqSendRefreshFatigueGoods DecodePacketCSRqSendRefreshFatigueGoods(byte[] bodyBuffer)
	{
		PacketCSRqSendRefreshFatigueGoods pktBody = new PacketCSRqSendRefreshFatigueGoods();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsSendRefreshFatigueGoods.StreamDecoding throws, the using block still disposes
	/// the stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsSendRefreshFatigueGoods DecodePacketCSRsSendRefreshFatigueGoods(byte[] bodyBuffer)
	{
		PacketCSRsSendRefreshFatigueGoods pktBody = new PacketCSRsSendRefreshFatigueGoods();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqSetProfileImageOption are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRqSetProfileImageOption DecodePacketCSRqSetProfileImageOption(byte[] bodyBuffer)
	{
		PacketCSRqSetProfileImageOption pktBody = new PacketCSRqSetProfileImageOption();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsSetProfileImageOption come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsSetProfileImageOption DecodePacketCSRsSetProfileImageOption(byte[] bodyBuffer)
	{
		PacketCSRsSetProfileImageOption pktBody = new PacketCSRsSetProfileImageOption();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsMyPlayerInfo is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRsMyPlayerInfo DecodePacketCSRsMyPlayerInfo(byte[] bodyBuffer)
	{
		PacketCSRsMyPlayerInfo pktBody = new PacketCSRsMyPlayerInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRqFriendPlayerInfo from.
	/// </summary>
	public static PacketCSRqFriendPlayerInfo DecodePacketCSRqFriendPlayerInfo(byte[] bodyBuffer)
	{
		PacketCSRqFriendPlayerInfo pktBody = new PacketCSRqFriendPlayerInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsFriendPlayerInfo on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsFriendPlayerInfo DecodePacketCSRsFriendPlayerInfo(byte[] bodyBuffer)
	{
		PacketCSRsFriendPlayerInfo pktBody = new PacketCSRsFriendPlayerInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRqProfileImgChange from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRqProfileImgChange DecodePacketCSRqProfileImgChange(byte[] bodyBuffer)
	{
		PacketCSRqProfileImgChange pktBody = new PacketCSRqProfileImgChange();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRsProfileImgChange.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRsProfileImgChange DecodePacketCSRsProfileImgChange(byte[] bodyBuffer)
	{
		PacketCSRsProfileImgChange pktBody = new PacketCSRsProfileImgChange();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSNtProfileImgChange field is read.
	/// </summary>
	public static PacketCSNtProfileImgChange DecodePacketCSNtProfileImgChange(byte[] bodyBuffer)
	{
		PacketCSNtProfileImgChange pktBody = new PacketCSNtProfileImgChange();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqNoticeChange only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRqNoticeChange DecodePacketCSRqNoticeChange(byte[] bodyBuffer)
	{
		PacketCSRqNoticeChange pktBody = new PacketCSRqNoticeChange();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsNoticeChange.StreamDecoding throws, the using block still disposes the stream
	/// and no object reaches the caller.
	/// </summary>
	public static PacketCSRsNoticeChange DecodePacketCSRsNoticeChange(byte[] bodyBuffer)
	{
		PacketCSRsNoticeChange pktBody = new PacketCSRsNoticeChange();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqWeeklyRankUpdate are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRqWeeklyRankUpdate DecodePacketCSRqWeeklyRankUpdate(byte[] bodyBuffer)
	{
		PacketCSRqWeeklyRankUpdate pktBody = new PacketCSRqWeeklyRankUpdate();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsWeeklyRankUpdate come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsWeeklyRankUpdate DecodePacketCSRsWeeklyRankUpdate(byte[] bodyBuffer)
	{
		PacketCSRsWeeklyRankUpdate pktBody = new PacketCSRsWeeklyRankUpdate();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsPrevWeeklyRankInfo is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRsPrevWeeklyRankInfo DecodePacketCSRsPrevWeeklyRankInfo(byte[] bodyBuffer)
	{
		PacketCSRsPrevWeeklyRankInfo pktBody = new PacketCSRsPrevWeeklyRankInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRqRankListInfo from.
	/// </summary>
	public static PacketCSRqRankListInfo DecodePacketCSRqRankListInfo(byte[] bodyBuffer)
	{
		PacketCSRqRankListInfo pktBody = new PacketCSRqRankListInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsRankListInfo on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsRankListInfo DecodePacketCSRsRankListInfo(byte[] bodyBuffer)
	{
		PacketCSRsRankListInfo pktBody = new PacketCSRsRankListInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSNtPushMessage from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSNtPushMessage DecodePacketCSNtPushMessage(byte[] bodyBuffer)
	{
		PacketCSNtPushMessage pktBody = new PacketCSNtPushMessage();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqInAppGiftPurchaseTransactionID.StreamDecoding returns are
	/// ignored; nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqInAppGiftPurchaseTransactionID DecodePacketCSRqInAppGiftPurchaseTransactionID(byte[] bodyBuffer)
	{
		PacketCSRqInAppGiftPurchaseTransactionID pktBody = new PacketCSRqInAppGiftPurchaseTransactionID();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsInAppGiftPurchaseTransactionID field is read.
	/// </summary>
	public static PacketCSRsInAppGiftPurchaseTransactionID DecodePacketCSRsInAppGiftPurchaseTransactionID(byte[] bodyBuffer)
	{
		PacketCSRsInAppGiftPurchaseTransactionID pktBody = new PacketCSRsInAppGiftPurchaseTransactionID();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqInAppGiftPurchaseVerify only if its
	/// StreamDecoding reads no bytes at all.
	/// </summary>
	public static PacketCSRqInAppGiftPurchaseVerify DecodePacketCSRqInAppGiftPurchaseVerify(byte[] bodyBuffer)
	{
		PacketCSRqInAppGiftPurchaseVerify pktBody = new PacketCSRqInAppGiftPurchaseVerify();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsInAppGiftPurchaseVerify.StreamDecoding throws, the using block still disposes
	/// the stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsInAppGiftPurchaseVerify DecodePacketCSRsInAppGiftPurchaseVerify(byte[] bodyBuffer)
	{
		PacketCSRsInAppGiftPurchaseVerify pktBody = new PacketCSRsInAppGiftPurchaseVerify();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsDailyEvent are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSRsDailyEvent DecodePacketCSRsDailyEvent(byte[] bodyBuffer)
	{
		PacketCSRsDailyEvent pktBody = new PacketCSRsDailyEvent();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of this packet come wholly from its StreamDecoding; this method
	/// adds no framing or checks.
	/// </summary>
	public static PacketCSRqDummyKakaoAppFriendInfo DecodePacketCSRqDummyKakaoAppFriendInfo(byte[] bodyBuffer)
	{
		PacketCSRqDummyKakaoAppFriendInfo pktBody = new PacketCSRqDummyKakaoAppFriendInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No instance is cached or reused here, so the caller owns the returned object outright.
	/// </summary>
	public static PacketCSRsDummyKakaoAppFriendInfo DecodePacketCSRsDummyKakaoAppFriendInfo(byte[] bodyBuffer)
	{
		PacketCSRsDummyKakaoAppFriendInfo pktBody = new PacketCSRsDummyKakaoAppFriendInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsChannelPlayRewardChoice from.
	/// </summary>
	public static PacketCSRsChannelPlayRewardChoice DecodePacketCSRsChannelPlayRewardChoice(byte[] bodyBuffer)
	{
		PacketCSRsChannelPlayRewardChoice pktBody = new PacketCSRsChannelPlayRewardChoice();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqChannelPlayRewardMoreChoiceUseCash on every call; the stream is
	/// opened read-only, so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqChannelPlayRewardMoreChoiceUseCash DecodePacketCSRqChannelPlayRewardMoreChoiceUseCash(byte[] bodyBuffer)
	{
		PacketCSRqChannelPlayRewardMoreChoiceUseCash pktBody = new PacketCSRqChannelPlayRewardMoreChoiceUseCash();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsChannelPlayRewardMoreChoiceUseCash from offset 0 of bodyBuffer, so the array
	/// must begin at its first field with no header in front.
	/// </summary>
	public static PacketCSRsChannelPlayRewardMoreChoiceUseCash DecodePacketCSRsChannelPlayRewardMoreChoiceUseCash(byte[] bodyBuffer)
	{
		PacketCSRsChannelPlayRewardMoreChoiceUseCash pktBody = new PacketCSRsChannelPlayRewardMoreChoiceUseCash();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketNtVIPInfo.StreamDecoding returns are ignored; nothing checks that
	/// the stream reached its end.
	/// </summary>
	public static PacketNtVIPInfo DecodePacketNtVIPInfo(byte[] bodyBuffer)
	{
		PacketNtVIPInfo pktBody = new PacketNtVIPInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsUserVIPShopInfo field is read.
	/// </summary>
	public static PacketCSRsUserVIPShopInfo DecodePacketCSRsUserVIPShopInfo(byte[] bodyBuffer)
	{
		PacketCSRsUserVIPShopInfo pktBody = new PacketCSRsUserVIPShopInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqRefreshTime only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRqRefreshTime DecodePacketCSRqRefreshTime(byte[] bodyBuffer)
	{
		PacketCSRqRefreshTime pktBody = new PacketCSRqRefreshTime();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsCareerEpisodeMap.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsCareerEpisodeMap DecodePacketCSRsCareerEpisodeMap(byte[] bodyBuffer)
	{
		PacketCSRsCareerEpisodeMap pktBody = new PacketCSRsCareerEpisodeMap();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqCareerSelectStage are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRqCareerSelectStage DecodePacketCSRqCareerSelectStage(byte[] bodyBuffer)
	{
		PacketCSRqCareerSelectStage pktBody = new PacketCSRqCareerSelectStage();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsCareerSelectStage come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsCareerSelectStage DecodePacketCSRsCareerSelectStage(byte[] bodyBuffer)
	{
		PacketCSRsCareerSelectStage pktBody = new PacketCSRsCareerSelectStage();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqCareerRaceStart is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRqCareerRaceStart DecodePacketCSRqCareerRaceStart(byte[] bodyBuffer)
	{
		PacketCSRqCareerRaceStart pktBody = new PacketCSRqCareerRaceStart();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsCareerRaceStart from.
	/// </summary>
	public static PacketCSRsCareerRaceStart DecodePacketCSRsCareerRaceStart(byte[] bodyBuffer)
	{
		PacketCSRsCareerRaceStart pktBody = new PacketCSRsCareerRaceStart();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqCareerReRaceStart on every call; the stream is opened read-only,
	/// so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqCareerReRaceStart DecodePacketCSRqCareerReRaceStart(byte[] bodyBuffer)
	{
		PacketCSRqCareerReRaceStart pktBody = new PacketCSRqCareerReRaceStart();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsCareerReRaceStart from offset 0 of bodyBuffer, so the array must begin at
	/// its first field with no header in front.
	/// </summary>
	public static PacketCSRsCareerReRaceStart DecodePacketCSRsCareerReRaceStart(byte[] bodyBuffer)
	{
		PacketCSRsCareerReRaceStart pktBody = new PacketCSRsCareerReRaceStart();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqCareerRaceEnd.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqCareerRaceEnd DecodePacketCSRqCareerRaceEnd(byte[] bodyBuffer)
	{
		PacketCSRqCareerRaceEnd pktBody = new PacketCSRqCareerRaceEnd();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsCareerRaceEnd field is read.
	/// </summary>
	public static PacketCSRsCareerRaceEnd DecodePacketCSRsCareerRaceEnd(byte[] bodyBuffer)
	{
		PacketCSRsCareerRaceEnd pktBody = new PacketCSRsCareerRaceEnd();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqCareerForcedOpen only if its StreamDecoding reads
	/// no bytes at all.
	/// </summary>
	public static PacketCSRqCareerForcedOpen DecodePacketCSRqCareerForcedOpen(byte[] bodyBuffer)
	{
		PacketCSRqCareerForcedOpen pktBody = new PacketCSRqCareerForcedOpen();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsCareerForcedOpen.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsCareerForcedOpen DecodePacketCSRsCareerForcedOpen(byte[] bodyBuffer)
	{
		PacketCSRsCareerForcedOpen pktBody = new PacketCSRsCareerForcedOpen();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsLeaveCareerMap are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRsLeaveCareerMap DecodePacketCSRsLeaveCareerMap(byte[] bodyBuffer)
	{
		PacketCSRsLeaveCareerMap pktBody = new PacketCSRsLeaveCareerMap();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsCareerFriendsStageInfo come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsCareerFriendsStageInfo DecodePacketCSRsCareerFriendsStageInfo(byte[] bodyBuffer)
	{
		PacketCSRsCareerFriendsStageInfo pktBody = new PacketCSRsCareerFriendsStageInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqCareerFriendsProfileInfo is cached or reused here, so the caller owns the
	/// returned object outright.
	/// </summary>
	public static PacketCSRqCareerFriendsProfileInfo DecodePacketCSRqCareerFriendsProfileInfo(byte[] bodyBuffer)
	{
		PacketCSRqCareerFriendsProfileInfo pktBody = new PacketCSRqCareerFriendsProfileInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsCareerFriendsProfileInfo from.
	/// </summary>
	public static PacketCSRsCareerFriendsProfileInfo DecodePacketCSRsCareerFriendsProfileInfo(byte[] bodyBuffer)
	{
		PacketCSRsCareerFriendsProfileInfo pktBody = new PacketCSRsCareerFriendsProfileInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqUpdateCareerResult on every call; the stream is opened read-only,
	/// so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqUpdateCareerResult DecodePacketCSRqUpdateCareerResult(byte[] bodyBuffer)
	{
		PacketCSRqUpdateCareerResult pktBody = new PacketCSRqUpdateCareerResult();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsUpdateCareerResult from offset 0 of bodyBuffer, so the array must begin at
	/// its first field with no header in front.
	/// </summary>
	public static PacketCSRsUpdateCareerResult DecodePacketCSRsUpdateCareerResult(byte[] bodyBuffer)
	{
		PacketCSRsUpdateCareerResult pktBody = new PacketCSRsUpdateCareerResult();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqCareerAskFavor.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqCareerAskFavor DecodePacketCSRqCareerAskFavor(byte[] bodyBuffer)
	{
		PacketCSRqCareerAskFavor pktBody = new PacketCSRqCareerAskFavor();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsCareerAskFavor field is read.
	/// </summary>
	public static PacketCSRsCareerAskFavor DecodePacketCSRsCareerAskFavor(byte[] bodyBuffer)
	{
		PacketCSRsCareerAskFavor pktBody = new PacketCSRsCareerAskFavor();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqCareerAcceptFavor only if its StreamDecoding
	/// reads no bytes at all.
	/// </summary>
	public static PacketCSRqCareerAcceptFavor DecodePacketCSRqCareerAcceptFavor(byte[] bodyBuffer)
	{
		PacketCSRqCareerAcceptFavor pktBody = new PacketCSRqCareerAcceptFavor();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsCareerAcceptFavor.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsCareerAcceptFavor DecodePacketCSRsCareerAcceptFavor(byte[] bodyBuffer)
	{
		PacketCSRsCareerAcceptFavor pktBody = new PacketCSRsCareerAcceptFavor();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsCareerFavorAskList are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRsCareerFavorAskList DecodePacketCSRsCareerFavorAskList(byte[] bodyBuffer)
	{
		PacketCSRsCareerFavorAskList pktBody = new PacketCSRsCareerFavorAskList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsCareerFavorAcceptList come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsCareerFavorAcceptList DecodePacketCSRsCareerFavorAcceptList(byte[] bodyBuffer)
	{
		PacketCSRsCareerFavorAcceptList pktBody = new PacketCSRsCareerFavorAcceptList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsCareerNewFavorAskCheck is cached or reused here, so the caller owns the
	/// returned object outright.
	/// </summary>
	public static PacketCSRsCareerNewFavorAskCheck DecodePacketCSRsCareerNewFavorAskCheck(byte[] bodyBuffer)
	{
		PacketCSRsCareerNewFavorAskCheck pktBody = new PacketCSRsCareerNewFavorAskCheck();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSNtCareerReceiveFavor from.
	/// </summary>
	public static PacketCSNtCareerReceiveFavor DecodePacketCSNtCareerReceiveFavor(byte[] bodyBuffer)
	{
		PacketCSNtCareerReceiveFavor pktBody = new PacketCSNtCareerReceiveFavor();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsCareerPlayRewardChoice on every call; the stream is opened
	/// read-only, so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsCareerPlayRewardChoice DecodePacketCSRsCareerPlayRewardChoice(byte[] bodyBuffer)
	{
		PacketCSRsCareerPlayRewardChoice pktBody = new PacketCSRsCareerPlayRewardChoice();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRqCareerPlayRewardMoreUseCash from offset 0 of bodyBuffer, so the array must
	/// begin at its first field with no header in front.
	/// </summary>
	public static PacketCSRqCareerPlayRewardMoreUseCash DecodePacketCSRqCareerPlayRewardMoreUseCash(byte[] bodyBuffer)
	{
		PacketCSRqCareerPlayRewardMoreUseCash pktBody = new PacketCSRqCareerPlayRewardMoreUseCash();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRsCareerPlayRewardMoreUseCash.StreamDecoding returns are
	/// ignored; nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSRsCareerPlayRewardMoreUseCash DecodePacketCSRsCareerPlayRewardMoreUseCash(byte[] bodyBuffer)
	{
		PacketCSRsCareerPlayRewardMoreUseCash pktBody = new PacketCSRsCareerPlayRewardMoreUseCash();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsCareerFavorOpenTime field is read.
	/// </summary>
	public static PacketCSRsCareerFavorOpenTime DecodePacketCSRsCareerFavorOpenTime(byte[] bodyBuffer)
	{
		PacketCSRsCareerFavorOpenTime pktBody = new PacketCSRsCareerFavorOpenTime();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSNtDailyStageInfo only if its StreamDecoding reads
	/// no bytes at all.
	/// </summary>
	public static PacketCSNtDailyStageInfo DecodePacketCSNtDailyStageInfo(byte[] bodyBuffer)
	{
		PacketCSNtDailyStageInfo pktBody = new PacketCSNtDailyStageInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRqBuyDailyStage.StreamDecoding throws, the using block still disposes the stream
	/// and no object reaches the caller.
	/// </summary>
	public static PacketCSRqBuyDailyStage DecodePacketCSRqBuyDailyStage(byte[] bodyBuffer)
	{
		PacketCSRqBuyDailyStage pktBody = new PacketCSRqBuyDailyStage();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsBuyDailyStage are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSRsBuyDailyStage DecodePacketCSRsBuyDailyStage(byte[] bodyBuffer)
	{
		PacketCSRsBuyDailyStage pktBody = new PacketCSRsBuyDailyStage();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsSocialRankInfo come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsSocialRankInfo DecodePacketCSRsSocialRankInfo(byte[] bodyBuffer)
	{
		PacketCSRsSocialRankInfo pktBody = new PacketCSRsSocialRankInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqSocialItemRaceRank is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRqSocialItemRaceRank DecodePacketCSRqSocialItemRaceRank(byte[] bodyBuffer)
	{
		PacketCSRqSocialItemRaceRank pktBody = new PacketCSRqSocialItemRaceRank();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsSocialItemRaceRank from.
	/// </summary>
	public static PacketCSRsSocialItemRaceRank DecodePacketCSRsSocialItemRaceRank(byte[] bodyBuffer)
	{
		PacketCSRsSocialItemRaceRank pktBody = new PacketCSRsSocialItemRaceRank();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqSocialSpeedRaceRank on every call; the stream is opened read-only,
	/// so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqSocialSpeedRaceRank DecodePacketCSRqSocialSpeedRaceRank(byte[] bodyBuffer)
	{
		PacketCSRqSocialSpeedRaceRank pktBody = new PacketCSRqSocialSpeedRaceRank();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsSocialSpeedRaceRank from offset 0 of bodyBuffer, so the array must begin at
	/// its first field with no header in front.
	/// </summary>
	public static PacketCSRsSocialSpeedRaceRank DecodePacketCSRsSocialSpeedRaceRank(byte[] bodyBuffer)
	{
		PacketCSRsSocialSpeedRaceRank pktBody = new PacketCSRsSocialSpeedRaceRank();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSNtChangeFriendSocialItemRank.StreamDecoding returns are
	/// ignored; nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSNtChangeFriendSocialItemRank DecodePacketCSNtChangeFriendSocialItemRank(byte[] bodyBuffer)
	{
		PacketCSNtChangeFriendSocialItemRank pktBody = new PacketCSNtChangeFriendSocialItemRank();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSNtChangeFriendSocialSpeedRank field is read.
	/// </summary>
	public static PacketCSNtChangeFriendSocialSpeedRank DecodePacketCSNtChangeFriendSocialSpeedRank(byte[] bodyBuffer)
	{
		PacketCSNtChangeFriendSocialSpeedRank pktBody = new PacketCSNtChangeFriendSocialSpeedRank();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketSCRsCheckPaymentFixedCharge only if its
	/// StreamDecoding reads no bytes at all.
	/// </summary>
	public static PacketSCRsCheckPaymentFixedCharge DecodePacketSCRsCheckPaymentFixedCharge(byte[] bodyBuffer)
	{
		PacketSCRsCheckPaymentFixedCharge pktBody = new PacketSCRsCheckPaymentFixedCharge();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketNtUpdateFixedChargeData.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketNtUpdateFixedChargeData DecodePacketNtUpdateFixedChargeData(byte[] bodyBuffer)
	{
		PacketNtUpdateFixedChargeData pktBody = new PacketNtUpdateFixedChargeData();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketNtGuerrillaEventInfo are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketNtGuerrillaEventInfo DecodePacketNtGuerrillaEventInfo(byte[] bodyBuffer)
	{
		PacketNtGuerrillaEventInfo pktBody = new PacketNtGuerrillaEventInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketNtUpdateGuerrillaUserData come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketNtUpdateGuerrillaUserData DecodePacketNtUpdateGuerrillaUserData(byte[] bodyBuffer)
	{
		PacketNtUpdateGuerrillaUserData pktBody = new PacketNtUpdateGuerrillaUserData();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqCertVerify is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRqCertVerify DecodePacketCSRqCertVerify(byte[] bodyBuffer)
	{
		PacketCSRqCertVerify pktBody = new PacketCSRqCertVerify();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsCertVerify from.
	/// </summary>
	public static PacketCSRsCertVerify DecodePacketCSRsCertVerify(byte[] bodyBuffer)
	{
		PacketCSRsCertVerify pktBody = new PacketCSRsCertVerify();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSGnGmCommand on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSGnGmCommand DecodePacketCSGnGmCommand(byte[] bodyBuffer)
	{
		PacketCSGnGmCommand pktBody = new PacketCSGnGmCommand();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSCnGmCommand from offset 0 of bodyBuffer, so the array must begin at its first
	/// field with no header in front.
	/// </summary>
	public static PacketCSCnGmCommand DecodePacketCSCnGmCommand(byte[] bodyBuffer)
	{
		PacketCSCnGmCommand pktBody = new PacketCSCnGmCommand();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSNtAchievementSuccess.StreamDecoding returns are ignored;
	/// nothing checks that the stream reached its end.
	/// </summary>
	public static PacketCSNtAchievementSuccess DecodePacketCSNtAchievementSuccess(byte[] bodyBuffer)
	{
		PacketCSNtAchievementSuccess pktBody = new PacketCSNtAchievementSuccess();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqStarFriendShip field is read.
	/// </summary>
	public static PacketCSRqStarFriendShip DecodePacketCSRqStarFriendShip(byte[] bodyBuffer)
	{
		PacketCSRqStarFriendShip pktBody = new PacketCSRqStarFriendShip();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsStarFriendShip only if its StreamDecoding reads
	/// no bytes at all.
	/// </summary>
	public static PacketCSRsStarFriendShip DecodePacketCSRsStarFriendShip(byte[] bodyBuffer)
	{
		PacketCSRsStarFriendShip pktBody = new PacketCSRsStarFriendShip();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsAPKCertToken.StreamDecoding throws, the using block still disposes the stream
	/// and no object reaches the caller.
	/// </summary>
	public static PacketCSRsAPKCertToken DecodePacketCSRsAPKCertToken(byte[] bodyBuffer)
	{
		PacketCSRsAPKCertToken pktBody = new PacketCSRsAPKCertToken();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRqAPKCertVerify are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSRqAPKCertVerify DecodePacketCSRqAPKCertVerify(byte[] bodyBuffer)
	{
		PacketCSRqAPKCertVerify pktBody = new PacketCSRqAPKCertVerify();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRsAPKCertVerify come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSRsAPKCertVerify DecodePacketCSRsAPKCertVerify(byte[] bodyBuffer)
	{
		PacketCSRsAPKCertVerify pktBody = new PacketCSRsAPKCertVerify();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSNtAnnouncement is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSNtAnnouncement DecodePacketCSNtAnnouncement(byte[] bodyBuffer)
	{
		PacketCSNtAnnouncement pktBody = new PacketCSNtAnnouncement();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRqChatting from.
	/// </summary>
	public static PacketCSRqChatting DecodePacketCSRqChatting(byte[] bodyBuffer)
	{
		PacketCSRqChatting pktBody = new PacketCSRqChatting();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsChatting on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsChatting DecodePacketCSRsChatting(byte[] bodyBuffer)
	{
		PacketCSRsChatting pktBody = new PacketCSRsChatting();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRqRoomChat from offset 0 of bodyBuffer, so the array must begin at its first
	/// field with no header in front.
	/// </summary>
	public static PacketCSRqRoomChat DecodePacketCSRqRoomChat(byte[] bodyBuffer)
	{
		PacketCSRqRoomChat pktBody = new PacketCSRqRoomChat();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRsRoomChat.StreamDecoding returns are ignored; nothing checks
	/// that the stream reached its end.
	/// </summary>
	public static PacketCSRsRoomChat DecodePacketCSRsRoomChat(byte[] bodyBuffer)
	{
		PacketCSRsRoomChat pktBody = new PacketCSRsRoomChat();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqRoomChatMessage field is read.
	/// </summary>
	public static PacketCSRqRoomChatMessage DecodePacketCSRqRoomChatMessage(byte[] bodyBuffer)
	{
		PacketCSRqRoomChatMessage pktBody = new PacketCSRqRoomChatMessage();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsRoomChatMessage only if its StreamDecoding reads
	/// no bytes at all.
	/// </summary>
	public static PacketCSRsRoomChatMessage DecodePacketCSRsRoomChatMessage(byte[] bodyBuffer)
	{
		PacketCSRsRoomChatMessage pktBody = new PacketCSRsRoomChatMessage();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRqRoomBan.StreamDecoding throws, the using block still disposes the stream and no
	/// object reaches the caller.
	/// </summary>
	public static PacketCSRqRoomBan DecodePacketCSRqRoomBan(byte[] bodyBuffer)
	{
		PacketCSRqRoomBan pktBody = new PacketCSRqRoomBan();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsRoomBan are read little-endian, the only byte order BinaryReader uses.
	/// </summary>
	public static PacketCSRsRoomBan DecodePacketCSRsRoomBan(byte[] bodyBuffer)
	{
		PacketCSRsRoomBan pktBody = new PacketCSRsRoomBan();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSNtResume come wholly from its StreamDecoding; this
	/// method adds no framing or checks.
	/// </summary>
	public static PacketCSNtResume DecodePacketCSNtResume(byte[] bodyBuffer)
	{
		PacketCSNtResume pktBody = new PacketCSNtResume();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsLoginGameServerInfo is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRsLoginGameServerInfo DecodePacketCSRsLoginGameServerInfo(byte[] bodyBuffer)
	{
		PacketCSRsLoginGameServerInfo pktBody = new PacketCSRsLoginGameServerInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRqRoomBroadcastPing from.
	/// </summary>
	public static PacketCSRqRoomBroadcastPing DecodePacketCSRqRoomBroadcastPing(byte[] bodyBuffer)
	{
		PacketCSRqRoomBroadcastPing pktBody = new PacketCSRqRoomBroadcastPing();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRsRoomBroadcastPing on every call; the stream is opened read-only,
	/// so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRsRoomBroadcastPing DecodePacketCSRsRoomBroadcastPing(byte[] bodyBuffer)
	{
		PacketCSRsRoomBroadcastPing pktBody = new PacketCSRsRoomBroadcastPing();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsSchoolCompetitionInfo from offset 0 of bodyBuffer, so the array must begin
	/// at its first field with no header in front.
	/// </summary>
	public static PacketCSRsSchoolCompetitionInfo DecodePacketCSRsSchoolCompetitionInfo(byte[] bodyBuffer)
	{
		PacketCSRsSchoolCompetitionInfo pktBody = new PacketCSRsSchoolCompetitionInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRqSchoolAdmission.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRqSchoolAdmission DecodePacketCSRqSchoolAdmission(byte[] bodyBuffer)
	{
		PacketCSRqSchoolAdmission pktBody = new PacketCSRqSchoolAdmission();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRsSchoolAdmission field is read.
	/// </summary>
	public static PacketCSRsSchoolAdmission DecodePacketCSRsSchoolAdmission(byte[] bodyBuffer)
	{
		PacketCSRsSchoolAdmission pktBody = new PacketCSRsSchoolAdmission();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqSchoolTransfer only if its StreamDecoding reads
	/// no bytes at all.
	/// </summary>
	public static PacketCSRqSchoolTransfer DecodePacketCSRqSchoolTransfer(byte[] bodyBuffer)
	{
		PacketCSRqSchoolTransfer pktBody = new PacketCSRqSchoolTransfer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsSchoolTransfer.StreamDecoding throws, the using block still disposes the stream
	/// and no object reaches the caller.
	/// </summary>
	public static PacketCSRsSchoolTransfer DecodePacketCSRsSchoolTransfer(byte[] bodyBuffer)
	{
		PacketCSRsSchoolTransfer pktBody = new PacketCSRsSchoolTransfer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsRequestInfo are read little-endian, the only byte order BinaryReader
	/// uses.
	/// </summary>
	public static PacketCSRsRequestInfo DecodePacketCSRsRequestInfo(byte[] bodyBuffer)
	{
		PacketCSRsRequestInfo pktBody = new PacketCSRsRequestInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketNtRewardNotify come wholly from its StreamDecoding; this
	/// method adds no framing or checks.
	/// </summary>
	public static PacketNtRewardNotify DecodePacketNtRewardNotify(byte[] bodyBuffer)
	{
		PacketNtRewardNotify pktBody = new PacketNtRewardNotify();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsRequestSchoolTransfer is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSRsRequestSchoolTransfer DecodePacketCSRsRequestSchoolTransfer(byte[] bodyBuffer)
	{
		PacketCSRsRequestSchoolTransfer pktBody = new PacketCSRsRequestSchoolTransfer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsSchoolRewardComplete from.
	/// </summary>
	public static PacketCSRsSchoolRewardComplete DecodePacketCSRsSchoolRewardComplete(byte[] bodyBuffer)
	{
		PacketCSRsSchoolRewardComplete pktBody = new PacketCSRsSchoolRewardComplete();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqBuyRecommandItem on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqBuyRecommandItem DecodePacketCSRqBuyRecommandItem(byte[] bodyBuffer)
	{
		PacketCSRqBuyRecommandItem pktBody = new PacketCSRqBuyRecommandItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsBuyRecommandItem from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRsBuyRecommandItem DecodePacketCSRsBuyRecommandItem(byte[] bodyBuffer)
	{
		PacketCSRsBuyRecommandItem pktBody = new PacketCSRsBuyRecommandItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSNotiShopEvent.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSNotiShopEvent DecodePacketCSNotiShopEvent(byte[] bodyBuffer)
	{
		PacketCSNotiShopEvent pktBody = new PacketCSNotiShopEvent();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSNotiRoomEvent field is read.
	/// </summary>
	public static PacketCSNotiRoomEvent DecodePacketCSNotiRoomEvent(byte[] bodyBuffer)
	{
		PacketCSNotiRoomEvent pktBody = new PacketCSNotiRoomEvent();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to this packet only if its StreamDecoding reads no bytes at all.
	/// </summary>
	public static PacketCSNtFirstBuyCheckForAndroid DecodePacketCSNtFirstBuyCheckForAndroid(byte[] bodyBuffer)
	{
		PacketCSNtFirstBuyCheckForAndroid pktBody = new PacketCSNtFirstBuyCheckForAndroid();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSNtReturnUserReward.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSNtReturnUserReward DecodePacketCSNtReturnUserReward(byte[] bodyBuffer)
	{
		PacketCSNtReturnUserReward pktBody = new PacketCSNtReturnUserReward();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsGameRewardEvent are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRsGameRewardEvent DecodePacketCSRsGameRewardEvent(byte[] bodyBuffer)
	{
		PacketCSRsGameRewardEvent pktBody = new PacketCSRsGameRewardEvent();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketSCNtEventGameRewardPolicy come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketSCNtEventGameRewardPolicy DecodePacketSCNtEventGameRewardPolicy(byte[] bodyBuffer)
	{
		PacketSCNtEventGameRewardPolicy pktBody = new PacketSCNtEventGameRewardPolicy();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketSCNtEventGameRewardPolicyEnd is cached or reused here, so the caller owns the
	/// returned object outright.
	/// </summary>
	public static PacketSCNtEventGameRewardPolicyEnd DecodePacketSCNtEventGameRewardPolicyEnd(byte[] bodyBuffer)
	{
		PacketSCNtEventGameRewardPolicyEnd pktBody = new PacketSCNtEventGameRewardPolicyEnd();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsItemSaleEvent from.
	/// </summary>
	public static PacketCSRsItemSaleEvent DecodePacketCSRsItemSaleEvent(byte[] bodyBuffer)
	{
		PacketCSRsItemSaleEvent pktBody = new PacketCSRsItemSaleEvent();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketRqEchoString on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketRqEchoString DecodePacketRqEchoString(byte[] bodyBuffer)
	{
		PacketRqEchoString pktBody = new PacketRqEchoString();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketRsEchoString from offset 0 of bodyBuffer, so the array must begin at its first
	/// field with no header in front.
	/// </summary>
	public static PacketRsEchoString DecodePacketRsEchoString(byte[] bodyBuffer)
	{
		PacketRsEchoString pktBody = new PacketRsEchoString();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSNotiItemExpired.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSNotiItemExpired DecodePacketCSNotiItemExpired(byte[] bodyBuffer)
	{
		PacketCSNotiItemExpired pktBody = new PacketCSNotiItemExpired();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSNotiPlayerLookChange field is read.
	/// </summary>
	public static PacketCSNotiPlayerLookChange DecodePacketCSNotiPlayerLookChange(byte[] bodyBuffer)
	{
		PacketCSNotiPlayerLookChange pktBody = new PacketCSNotiPlayerLookChange();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqSocialProfileByPlatformID only if its
	/// StreamDecoding reads no bytes at all.
	/// </summary>
	public static PacketCSRqSocialProfileByPlatformID DecodePacketCSRqSocialProfileByPlatformID(byte[] bodyBuffer)
	{
		PacketCSRqSocialProfileByPlatformID pktBody = new PacketCSRqSocialProfileByPlatformID();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsSocialProfileByPlatformID.StreamDecoding throws, the using block still disposes
	/// the stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsSocialProfileByPlatformID DecodePacketCSRsSocialProfileByPlatformID(byte[] bodyBuffer)
	{
		PacketCSRsSocialProfileByPlatformID pktBody = new PacketCSRsSocialProfileByPlatformID();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSRsAchievementList are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSRsAchievementList DecodePacketCSRsAchievementList(byte[] bodyBuffer)
	{
		PacketCSRsAchievementList pktBody = new PacketCSRsAchievementList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSNtUpdateAchievementList come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSNtUpdateAchievementList DecodePacketCSNtUpdateAchievementList(byte[] bodyBuffer)
	{
		PacketCSNtUpdateAchievementList pktBody = new PacketCSNtUpdateAchievementList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSNtCompleteAchievement is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSNtCompleteAchievement DecodePacketCSNtCompleteAchievement(byte[] bodyBuffer)
	{
		PacketCSNtCompleteAchievement pktBody = new PacketCSNtCompleteAchievement();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsDailyMission from.
	/// </summary>
	public static PacketCSRsDailyMission DecodePacketCSRsDailyMission(byte[] bodyBuffer)
	{
		PacketCSRsDailyMission pktBody = new PacketCSRsDailyMission();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSNtCompleteDailyMission on every call; the stream is opened
	/// read-only, so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSNtCompleteDailyMission DecodePacketCSNtCompleteDailyMission(byte[] bodyBuffer)
	{
		PacketCSNtCompleteDailyMission pktBody = new PacketCSNtCompleteDailyMission();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads the packet from offset 0 of bodyBuffer, so the array must begin at its first field
	/// with no header in front.
	/// </summary>
	public static PacketCSRqInviteFacebookFriend DecodePacketCSRqInviteFacebookFriend(byte[] bodyBuffer)
	{
		PacketCSRqInviteFacebookFriend pktBody = new PacketCSRqInviteFacebookFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after the packet's StreamDecoding returns are ignored; nothing checks that
	/// the stream reached its end.
	/// </summary>
	public static PacketCSRsInviteFacebookFriend DecodePacketCSRsInviteFacebookFriend(byte[] bodyBuffer)
	{
		PacketCSRsInviteFacebookFriend pktBody = new PacketCSRsInviteFacebookFriend();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqBuyEnterTicket field is read.
	/// </summary>
	public static PacketCSRqBuyEnterTicket DecodePacketCSRqBuyEnterTicket(byte[] bodyBuffer)
	{
		PacketCSRqBuyEnterTicket pktBody = new PacketCSRqBuyEnterTicket();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsBuyEnterTicket only if its StreamDecoding reads
	/// no bytes at all.
	/// </summary>
	public static PacketCSRsBuyEnterTicket DecodePacketCSRsBuyEnterTicket(byte[] bodyBuffer)
	{
		PacketCSRsBuyEnterTicket pktBody = new PacketCSRsBuyEnterTicket();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketC2SReqPossibleLoginGameServerInfo.StreamDecoding throws, the using block still
	/// disposes the stream and no object reaches the caller.
	/// </summary>
	public static PacketC2SReqPossibleLoginGameServerInfo DecodePacketC2SReqPossibleLoginGameServerInfo(byte[] bodyBuffer)
	{
		PacketC2SReqPossibleLoginGameServerInfo pktBody = new PacketC2SReqPossibleLoginGameServerInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketS2CResPossibleLoginGameServerInfo are read little-endian, the only byte
	/// order BinaryReader uses.
	/// </summary>
	public static PacketS2CResPossibleLoginGameServerInfo DecodePacketS2CResPossibleLoginGameServerInfo(byte[] bodyBuffer)
	{
		PacketS2CResPossibleLoginGameServerInfo pktBody = new PacketS2CResPossibleLoginGameServerInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSNtUpdatePropertyInfo come wholly from its
	/// StreamDecoding; this method adds no framing or checks.
	/// </summary>
	public static PacketCSNtUpdatePropertyInfo DecodePacketCSNtUpdatePropertyInfo(byte[] bodyBuffer)
	{
		PacketCSNtUpdatePropertyInfo pktBody = new PacketCSNtUpdatePropertyInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRqUnLockProperty is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRqUnLockProperty DecodePacketCSRqUnLockProperty(byte[] bodyBuffer)
	{
		PacketCSRqUnLockProperty pktBody = new PacketCSRqUnLockProperty();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsUnLockProperty from.
	/// </summary>
	public static PacketCSRsUnLockProperty DecodePacketCSRsUnLockProperty(byte[] bodyBuffer)
	{
		PacketCSRsUnLockProperty pktBody = new PacketCSRsUnLockProperty();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSNtUpdateCouponQuantity on every call; the stream is opened
	/// read-only, so decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSNtUpdateCouponQuantity DecodePacketCSNtUpdateCouponQuantity(byte[] bodyBuffer)
	{
		PacketCSNtUpdateCouponQuantity pktBody = new PacketCSNtUpdateCouponQuantity();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSNtNewDailyMission from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSNtNewDailyMission DecodePacketCSNtNewDailyMission(byte[] bodyBuffer)
	{
		PacketCSNtNewDailyMission pktBody = new PacketCSNtNewDailyMission();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRsItemBookList.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRsItemBookList DecodePacketCSRsItemBookList(byte[] bodyBuffer)
	{
		PacketCSRsItemBookList pktBody = new PacketCSRsItemBookList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqOpenItemBook field is read.
	/// </summary>
	public static PacketCSRqOpenItemBook DecodePacketCSRqOpenItemBook(byte[] bodyBuffer)
	{
		PacketCSRqOpenItemBook pktBody = new PacketCSRqOpenItemBook();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsOpenItemBook only if its StreamDecoding reads no
	/// bytes at all.
	/// </summary>
	public static PacketCSRsOpenItemBook DecodePacketCSRsOpenItemBook(byte[] bodyBuffer)
	{
		PacketCSRsOpenItemBook pktBody = new PacketCSRsOpenItemBook();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSNtSevenAttendance.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSNtSevenAttendance DecodePacketCSNtSevenAttendance(byte[] bodyBuffer)
	{
		PacketCSNtSevenAttendance pktBody = new PacketCSNtSevenAttendance();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSNtNewItemBookList are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSNtNewItemBookList DecodePacketCSNtNewItemBookList(byte[] bodyBuffer)
	{
		PacketCSNtNewItemBookList pktBody = new PacketCSNtNewItemBookList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSRqMoveToSeason2 come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSRqMoveToSeason2 DecodePacketCSRqMoveToSeason2(byte[] bodyBuffer)
	{
		PacketCSRqMoveToSeason2 pktBody = new PacketCSRqMoveToSeason2();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSRsMoveToSeason2 is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketCSRsMoveToSeason2 DecodePacketCSRsMoveToSeason2(byte[] bodyBuffer)
	{
		PacketCSRsMoveToSeason2 pktBody = new PacketCSRsMoveToSeason2();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSRsRecommendFriendList from.
	/// </summary>
	public static PacketCSRsRecommendFriendList DecodePacketCSRsRecommendFriendList(byte[] bodyBuffer)
	{
		PacketCSRsRecommendFriendList pktBody = new PacketCSRsRecommendFriendList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSNtSmartPopupInfo on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSNtSmartPopupInfo DecodePacketCSNtSmartPopupInfo(byte[] bodyBuffer)
	{
		PacketCSNtSmartPopupInfo pktBody = new PacketCSNtSmartPopupInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsMissionList from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRsMissionList DecodePacketCSRsMissionList(byte[] bodyBuffer)
	{
		PacketCSRsMissionList pktBody = new PacketCSRsMissionList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSNtCompleteMission.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSNtCompleteMission DecodePacketCSNtCompleteMission(byte[] bodyBuffer)
	{
		PacketCSNtCompleteMission pktBody = new PacketCSNtCompleteMission();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The type and the method keep the spelling PakcetCSNtUpdateMissionList as declared; a null
	/// bodyBuffer throws ArgumentNullException before any field is read.
	/// </summary>
	public static PakcetCSNtUpdateMissionList DecodePakcetCSNtUpdateMissionList(byte[] bodyBuffer)
	{
		PakcetCSNtUpdateMissionList pktBody = new PakcetCSNtUpdateMissionList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRqBuySmartPopupItem only if its StreamDecoding
	/// reads no bytes at all.
	/// </summary>
	public static PacketCSRqBuySmartPopupItem DecodePacketCSRqBuySmartPopupItem(byte[] bodyBuffer)
	{
		PacketCSRqBuySmartPopupItem pktBody = new PacketCSRqBuySmartPopupItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsBuySmartPopupItem.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsBuySmartPopupItem DecodePacketCSRsBuySmartPopupItem(byte[] bodyBuffer)
	{
		PacketCSRsBuySmartPopupItem pktBody = new PacketCSRsBuySmartPopupItem();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSNtDataChangeRequest are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSNtDataChangeRequest DecodePacketCSNtDataChangeRequest(byte[] bodyBuffer)
	{
		PacketCSNtDataChangeRequest pktBody = new PacketCSNtDataChangeRequest();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketCSNtMoveRewardInfo come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketCSNtMoveRewardInfo DecodePacketCSNtMoveRewardInfo(byte[] bodyBuffer)
	{
		PacketCSNtMoveRewardInfo pktBody = new PacketCSNtMoveRewardInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketSCNtMoveGameServer is cached or reused here, so the caller owns the returned object
	/// outright.
	/// </summary>
	public static PacketSCNtMoveGameServer DecodePacketSCNtMoveGameServer(byte[] bodyBuffer)
	{
		PacketSCNtMoveGameServer pktBody = new PacketSCNtMoveGameServer();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSNtChangeLeagueInfo from.
	/// </summary>
	public static PacketCSNtChangeLeagueInfo DecodePacketCSNtChangeLeagueInfo(byte[] bodyBuffer)
	{
		PacketCSNtChangeLeagueInfo pktBody = new PacketCSNtChangeLeagueInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketCSRqUserLeagueInfo on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketCSRqUserLeagueInfo DecodePacketCSRqUserLeagueInfo(byte[] bodyBuffer)
	{
		PacketCSRqUserLeagueInfo pktBody = new PacketCSRqUserLeagueInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Reads PacketCSRsUserLeagueInfo from offset 0 of bodyBuffer, so the array must begin at its
	/// first field with no header in front.
	/// </summary>
	public static PacketCSRsUserLeagueInfo DecodePacketCSRsUserLeagueInfo(byte[] bodyBuffer)
	{
		PacketCSRsUserLeagueInfo pktBody = new PacketCSRsUserLeagueInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Any bytes left after PacketCSRsMyLeagueInfo.StreamDecoding returns are ignored; nothing
	/// checks that the stream reached its end.
	/// </summary>
	public static PacketCSRsMyLeagueInfo DecodePacketCSRsMyLeagueInfo(byte[] bodyBuffer)
	{
		PacketCSRsMyLeagueInfo pktBody = new PacketCSRsMyLeagueInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// A null bodyBuffer makes the MemoryStream constructor throw ArgumentNullException before any
	/// PacketCSRqLeagueUserList field is read.
	/// </summary>
	public static PacketCSRqLeagueUserList DecodePacketCSRqLeagueUserList(byte[] bodyBuffer)
	{
		PacketCSRqLeagueUserList pktBody = new PacketCSRqLeagueUserList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// An empty bodyBuffer decodes to a PacketCSRsLeagueUserList only if its StreamDecoding reads
	/// no bytes at all.
	/// </summary>
	public static PacketCSRsLeagueUserList DecodePacketCSRsLeagueUserList(byte[] bodyBuffer)
	{
		PacketCSRsLeagueUserList pktBody = new PacketCSRsLeagueUserList();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// If PacketCSRsTakeDailyLeagueReward.StreamDecoding throws, the using block still disposes the
	/// stream and no object reaches the caller.
	/// </summary>
	public static PacketCSRsTakeDailyLeagueReward DecodePacketCSRsTakeDailyLeagueReward(byte[] bodyBuffer)
	{
		PacketCSRsTakeDailyLeagueReward pktBody = new PacketCSRsTakeDailyLeagueReward();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Integers in PacketCSNtLeaguePenaltyInfo are read little-endian, the only byte order
	/// BinaryReader uses.
	/// </summary>
	public static PacketCSNtLeaguePenaltyInfo DecodePacketCSNtLeaguePenaltyInfo(byte[] bodyBuffer)
	{
		PacketCSNtLeaguePenaltyInfo pktBody = new PacketCSNtLeaguePenaltyInfo();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The field order and sizes of PacketSCNotiMessageType come wholly from its StreamDecoding;
	/// this method adds no framing or checks.
	/// </summary>
	public static PacketSCNotiMessageType DecodePacketSCNotiMessageType(byte[] bodyBuffer)
	{
		PacketSCNotiMessageType pktBody = new PacketSCNotiMessageType();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// No PacketCSNtUserPremiumPoint is cached or reused here, so the caller owns the returned
	/// object outright.
	/// </summary>
	public static PacketCSNtUserPremiumPoint DecodePacketCSNtUserPremiumPoint(byte[] bodyBuffer)
	{
		PacketCSNtUserPremiumPoint pktBody = new PacketCSNtUserPremiumPoint();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// The BinaryReader is not disposed on its own; the using block closes the MemoryStream it
	/// reads PacketCSReqLatency from.
	/// </summary>
	public static PacketCSReqLatency DecodePacketCSReqLatency(byte[] bodyBuffer)
	{
		PacketCSReqLatency pktBody = new PacketCSReqLatency();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}

	/// <summary>
	/// Returns a fresh PacketSCResLatency on every call; the stream is opened read-only, so
	/// decoding cannot change bodyBuffer.
	/// </summary>
	public static PacketSCResLatency DecodePacketSCResLatency(byte[] bodyBuffer)
	{
		PacketSCResLatency pktBody = new PacketSCResLatency();
		using (var rawMT = new MemoryStream(bodyBuffer, false)) {
			var reader = new BinaryReader(rawMT);
			pktBody.StreamDecoding(reader);
		}
		return pktBody;
	}
}
