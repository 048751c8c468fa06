/*
 * Turns packet objects into byte arrays for sending, with one static method per packet type and
 * every method following the same steps. Each method wraps a fresh MemoryStream in a BinaryWriter,
 * lets the packet write its own fields through StreamEncoding, flushes the writer and copies out
 * exactly the bytes written. No state is shared between calls, so the methods can be called in any
 * order, and each result is a new array owned by the caller. Every method here also reports
 * isCrypt as false, and sets it only after encoding returns normally.
 */
using System.IO;

sealed public partial class C2SPacketEncoder
{
	/// <summary>
	/// Returns the packet's serialized bytes and, through isCrypt, a flag for the caller. The
	/// layout of the bytes is decided entirely by the packet's StreamEncoding.
	/// </summary>
	public static byte[] EncodePacketSCNtEventGameRewardPolicyEnd(PacketSCNtEventGameRewardPolicyEnd pktBody, out bool isCrypt)
	{
		// Starts as null but is always replaced before a normal return. If encoding throws, the
		// exception leaves the method and nothing is returned.
		byte[] ret = null;
		// The stream is created per call and disposed when the block ends, after its contents have
		// already been copied into ret.
		using (MemoryStream stream = new MemoryStream())
		{
			// The writer is not disposed separately. It only wraps the stream, and the using block
			// ends the stream's lifetime.
			BinaryWriter writer = new BinaryWriter(stream);
			// The packet writes its own fields in its own order, and a reader must take them back
			// in that same order. Multi-byte integers written through BinaryWriter come out
			// little-endian, so an int of 1 becomes the bytes 01 00 00 00.
			pktBody.StreamEncoding(writer);
			// Pushes anything the writer still holds into the stream, so that ToArray sees the
			// complete encoding.
			writer.Flush();
			// ToArray copies only the Length bytes written, not the stream's spare capacity. If
			// the buffer grew to 256 bytes but 10 were written, ret has 10 elements.
			ret = stream.ToArray();
		}
		// Assigned after encoding, so the out value is set only when StreamEncoding returns
		// without throwing.
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Uses the same stream-and-writer steps. If StreamEncoding writes nothing, the result is a
	/// zero-length array rather than null.
	/// </summary>
	public static byte[] EncodePacketCSRqItemSaleEvent(PacketCSRqItemSaleEvent pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Nothing is prepended, so the returned bytes hold only what StreamEncoding wrote, with no
	/// length or type header added here.
	/// </summary>
	public static byte[] EncodePacketCSRsItemSaleEvent(PacketCSRsItemSaleEvent pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Any string the packet writes gets BinaryWriter's default UTF-8 encoding behind a 7-bit
	/// length prefix, so "abc" becomes 03 61 62 63.
	/// </summary>
	public static byte[] EncodePacketRqEchoString(PacketRqEchoString pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Each call builds a fresh stream and array, so encoding the same packet twice yields two
	/// independent arrays with equal contents.
	/// </summary>
	public static byte[] EncodePacketRsEchoString(PacketRsEchoString pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A bool written through the writer takes one byte: 00 for false and 01 for true.
	/// </summary>
	public static byte[] EncodePacketCSRqReleaseGachaState(PacketCSRqReleaseGachaState pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// If StreamEncoding throws partway, the bytes already written are discarded along with the
	/// stream, and the exception reaches the caller.
	/// </summary>
	public static byte[] EncodePacketCSNotiItemExpired(PacketCSNotiItemExpired pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A short written by the packet takes two little-endian bytes, so 300 becomes 2C 01.
	/// </summary>
	public static byte[] EncodePacketCSNotiPlayerLookChange(PacketCSNotiPlayerLookChange pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// The returned array is a copy, separate from the disposed stream, so the caller may keep or
	/// change it freely.
	/// </summary>
	public static byte[] EncodePacketCSRqSocialProfileByPlatformID(PacketCSRqSocialProfileByPlatformID pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A long occupies eight little-endian bytes, so -1 becomes eight FF bytes.
	/// </summary>
	public static byte[] EncodePacketCSRsSocialProfileByPlatformID(PacketCSRsSocialProfileByPlatformID pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Arrays passed to Write(byte[]) go in raw with no length prefix, so the packet must supply
	/// any count a reader needs.
	/// </summary>
	public static byte[] EncodePacketCSRqAchievementList(PacketCSRqAchievementList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// The MemoryStream starts empty and grows as the packet writes, so no size has to be known
	/// beforehand.
	/// </summary>
	public static byte[] EncodePacketCSRsAchievementList(PacketCSRsAchievementList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A float is written as four IEEE 754 bytes and a double as eight, both little-endian.
	/// </summary>
	public static byte[] EncodePacketCSNtUpdateAchievementList(PacketCSNtUpdateAchievementList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Static, so callers invoke it on the class without creating an encoder.
	/// </summary>
	public static byte[] EncodePacketCSNtCompleteAchievement(PacketCSNtCompleteAchievement pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A byte or sbyte is written as exactly one byte, so a byte value of 200 appears as C8.
	/// </summary>
	public static byte[] EncodePacketCSRqDailyMission(PacketCSRqDailyMission pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// An int of 256 comes out as 00 01 00 00, with the low byte first.
	/// </summary>
	public static byte[] EncodePacketCSRsDailyMission(PacketCSRsDailyMission pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A char is written in the writer's UTF-8 encoding, so characters above 127 take two or more
	/// bytes.
	/// </summary>
	public static byte[] EncodePacketCSNtCompleteDailyMission(PacketCSNtCompleteDailyMission pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// After Flush, the stream's length equals the total bytes the packet wrote, and that length
	/// becomes the returned array's length.
	/// </summary>
	public static byte[] EncodePacketCSRqInviteFacebookFriend(PacketCSRqInviteFacebookFriend pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Fields written first sit at the start of the array, so reordering the writes inside
	/// StreamEncoding changes the wire layout.
	/// </summary>
	public static byte[] EncodePacketCSRsInviteFacebookFriend(PacketCSRsInviteFacebookFriend pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A uint of 4294967295 is written as four FF bytes. BinaryWriter adds no padding between
	/// values.
	/// </summary>
	public static byte[] EncodePacketCSRqBuyEnterTicket(PacketCSRqBuyEnterTicket pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// isCrypt is a constant here and does not depend on what the packet wrote.
	/// </summary>
	public static byte[] EncodePacketCSRsBuyEnterTicket(PacketCSRsBuyEnterTicket pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// The 7-bit prefix uses one byte for strings up to 127 encoded bytes and two bytes up to
	/// 16383, so a 200-byte string starts with C8 01.
	/// </summary>
	public static byte[] EncodePacketC2SReqPossibleLoginGameServerInfo(PacketC2SReqPossibleLoginGameServerInfo pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// An empty string writes only its one-byte length prefix, 00.
	/// </summary>
	public static byte[] EncodePacketS2CResPossibleLoginGameServerInfo(PacketS2CResPossibleLoginGameServerInfo pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A decimal written through the writer always takes sixteen bytes.
	/// </summary>
	public static byte[] EncodePacketCSNtUpdatePropertyInfo(PacketCSNtUpdatePropertyInfo pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Encoding runs synchronously inside the call, so the array is complete when the method
	/// returns.
	/// </summary>
	public static byte[] EncodePacketCSRqUnLockProperty(PacketCSRqUnLockProperty pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A ushort of 65535 is written as FF FF.
	/// </summary>
	public static byte[] EncodePacketCSRsUnLockProperty(PacketCSRsUnLockProperty pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// The writer becomes unreachable once the method returns. Only the stream's using block ends
	/// anything explicitly.
	/// </summary>
	public static byte[] EncodePacketCSNtUpdateCouponQuantity(PacketCSNtUpdateCouponQuantity pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// This method reads the packet only through its StreamEncoding call and keeps no reference to
	/// it after returning.
	/// </summary>
	public static byte[] EncodePacketCSNtNewDailyMission(PacketCSNtNewDailyMission pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A negative int such as -2 is written in two's complement as FE FF FF FF.
	/// </summary>
	public static byte[] EncodePacketCSRqItemBookList(PacketCSRqItemBookList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A double of 1.0 is written as 00 00 00 00 00 00 F0 3F.
	/// </summary>
	public static byte[] EncodePacketCSRsItemBookList(PacketCSRsItemBookList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A float of 1.0 is written as 00 00 80 3F.
	/// </summary>
	public static byte[] EncodePacketCSRqOpenItemBook(PacketCSRqOpenItemBook pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A short of -1 is written as FF FF.
	/// </summary>
	public static byte[] EncodePacketCSRsOpenItemBook(PacketCSRsOpenItemBook pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// The character é (U+00E9) is written as the two UTF-8 bytes C3 A9.
	/// </summary>
	public static byte[] EncodePacketCSNtSevenAttendance(PacketCSNtSevenAttendance pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A ulong of 1 is written as 01 followed by seven 00 bytes.
	/// </summary>
	public static byte[] EncodePacketCSNtNewItemBook(PacketCSNtNewItemBook pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// The stream is not seeked here, so bytes appear in the array in the order they were written,
	/// unless the packet itself seeks the underlying stream.
	/// </summary>
	public static byte[] EncodePacketCSNtNewItemBookList(PacketCSNtNewItemBookList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A string of 127 ASCII characters still fits a one-byte prefix, 7F. At 128 characters, the
	/// prefix grows to 80 01.
	/// </summary>
	public static byte[] EncodePacketCSNtSeason1User(PacketCSNtSeason1User pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Write(byte[], int, int) copies only the given range. For example, offset 2 and count 3 of a
	/// 10-byte array writes its third to fifth bytes.
	/// </summary>
	public static byte[] EncodePacketCSRqMoveToSeason2(PacketCSRqMoveToSeason2 pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Bytes from a failed encoding never escape, since ret is assigned only after StreamEncoding
	/// and Flush both succeed.
	/// </summary>
	public static byte[] EncodePacketCSRsMoveToSeason2(PacketCSRsMoveToSeason2 pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A packet that writes an int and a bool produces a five-byte array: four bytes for the int
	/// and one for the bool.
	/// </summary>
	public static byte[] EncodePacketCSRqRecommendFriendList(PacketCSRqRecommendFriendList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// int.MinValue is written as 00 00 00 80.
	/// </summary>
	public static byte[] EncodePacketCSRsRecommendFriendList(PacketCSRsRecommendFriendList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A long of 1000 is written as E8 03 00 00 00 00 00 00.
	/// </summary>
	public static byte[] EncodePacketCSNtSmartPopupInfo(PacketCSNtSmartPopupInfo pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A three-character ASCII string followed by an int yields 8 bytes: one prefix byte, three
	/// character bytes and four int bytes.
	/// </summary>
	public static byte[] EncodePacketCSNtConsecutiveLoseEvent(PacketCSNtConsecutiveLoseEvent pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A ushort of 258 is written as 02 01.
	/// </summary>
	public static byte[] EncodePacketCSRqMissionList(PacketCSRqMissionList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// An sbyte of -128 is written as the single byte 80.
	/// </summary>
	public static byte[] EncodePacketCSRsMissionList(PacketCSRsMissionList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A uint of 16 is written as 10 00 00 00.
	/// </summary>
	public static byte[] EncodePacketCSNtCompleteMission(PacketCSNtCompleteMission pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A float of -2.0 is written as 00 00 00 C0.
	/// </summary>
	public static byte[] EncodePakcetCSNtUpdateMissionList(PakcetCSNtUpdateMissionList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Two é characters take four UTF-8 bytes, so their prefix is 04, not 02. The prefix counts
	/// bytes, not characters.
	/// </summary>
	public static byte[] EncodePacketCSRqBuySmartPopupItem(PacketCSRqBuySmartPopupItem pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A double of 0.5 is written as 00 00 00 00 00 00 E0 3F.
	/// </summary>
	public static byte[] EncodePacketCSRsBuySmartPopupItem(PacketCSRsBuySmartPopupItem pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Write(char[]) writes the characters' UTF-8 bytes with no length prefix.
	/// </summary>
	public static byte[] EncodePacketCSNtDataChangeRequest(PacketCSNtDataChangeRequest pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Bools written one by one take one byte each, so three flags become 3 bytes.
	/// </summary>
	public static byte[] EncodePacketCSNtMoveRewardInfo(PacketCSNtMoveRewardInfo pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A 16383-byte string uses the prefix FF 7F, while a 16384-byte string needs three prefix
	/// bytes: 80 80 01.
	/// </summary>
	public static byte[] EncodePacketSCNtMoveGameServer(PacketSCNtMoveGameServer pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// An int of 65536 is written as 00 00 01 00.
	/// </summary>
	public static byte[] EncodePacketCSNtChangeLeagueInfo(PacketCSNtChangeLeagueInfo pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// long.MaxValue is written as FF FF FF FF FF FF FF 7F.
	/// </summary>
	public static byte[] EncodePacketCSRqUserLeagueInfo(PacketCSRqUserLeagueInfo pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A zero-length array passed to Write(byte[]) adds no bytes at all.
	/// </summary>
	public static byte[] EncodePacketCSRsUserLeagueInfo(PacketCSRsUserLeagueInfo pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A short of 1 is written as 01 00.
	/// </summary>
	public static byte[] EncodePacketCSRqMyLeagueInfo(PacketCSRqMyLeagueInfo pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// The result carries no framing. If two results are placed back to back, nothing marks where
	/// the first ends, so that boundary must come from elsewhere.
	/// </summary>
	public static byte[] EncodePacketCSRsMyLeagueInfo(PacketCSRsMyLeagueInfo pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A uint followed by a ushort makes six bytes.
	/// </summary>
	public static byte[] EncodePacketCSRqLeagueUserList(PacketCSRqLeagueUserList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// The char 'A' is written as the single byte 41.
	/// </summary>
	public static byte[] EncodePacketCSRsLeagueUserList(PacketCSRsLeagueUserList pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A double of -0.0 is written as 00 00 00 00 00 00 00 80, which differs from 0.0 in its last
	/// byte.
	/// </summary>
	public static byte[] EncodePacketCSRqTakeDailyLeagueReward(PacketCSRqTakeDailyLeagueReward pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// ulong.MaxValue is written as eight FF bytes.
	/// </summary>
	public static byte[] EncodePacketCSRsTakeDailyLeagueReward(PacketCSRsTakeDailyLeagueReward pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// A 1000-byte string carries the two-byte prefix E8 07.
	/// </summary>
	public static byte[] EncodePacketCSNtLeaguePenaltyInfo(PacketCSNtLeaguePenaltyInfo pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// short.MinValue is written as 00 80.
	/// </summary>
	public static byte[] EncodePacketSCNotiMessageType(PacketSCNotiMessageType pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// An int of 0 is written as four 00 bytes, because a zero field still occupies its full width.
	/// </summary>
	public static byte[] EncodePacketCSNtUserPremiumPoint(PacketCSNtUserPremiumPoint pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// The stream may reallocate as the packet grows, and ToArray makes one more full copy, so the
	/// cost scales with the encoded size.
	/// </summary>
	public static byte[] EncodePacketCSReqLatency(PacketCSReqLatency pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
	/// <summary>
	/// Same steps as the other encoders: isCrypt is false and the result is sized exactly to the
	/// bytes written.
	/// </summary>
	public static byte[] EncodePacketSCResLatency(PacketSCResLatency pktBody, out bool isCrypt)
	{
		byte[] ret = null;
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			ret = stream.ToArray();
		}
		isCrypt = false;
		return ret;;
	}
}
