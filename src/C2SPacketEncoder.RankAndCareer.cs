/*
 * Turns packet body objects into byte arrays, with one static method per packet type, and every
 * method follows the same steps. Each method creates a fresh MemoryStream, wraps it in a
 * BinaryWriter, lets the body's own StreamEncoding write its fields, flushes, and copies the
 * written bytes out with ToArray. Apart from the parameter type, the methods differ only in the
 * value they give the isCrypt out flag, which the caller receives alongside the bytes. No fields
 * are read or written, so each call stands alone and the order of calls does not matter. The wire
 * layout of each packet is decided entirely by that packet type's StreamEncoding.
 */
using System.IO;

public sealed partial class C2SPacketEncoder
{
	/// <summary>
	/// Returns the serialized body and sets isCrypt to false. A null pktBody fails with a
	/// NullReferenceException at the StreamEncoding call, so no array is returned. An exception
	/// thrown inside StreamEncoding propagates after the using block has disposed the stream.
	/// </summary>
	public static byte[] EncodePacketCSRqProfileImgChange(PacketCSRqProfileImgChange pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		// The using block owns the stream and disposes it on both normal exit and exception. The
		// bytes are copied out before that disposal happens.
		using (MemoryStream memoryStream = new MemoryStream())
		{
			// BinaryWriter writes multi-byte primitives little-endian and strings with a length
			// prefix, so the order in which StreamEncoding writes fields is exactly the byte order
			// of the result.
			BinaryWriter bw = new BinaryWriter(memoryStream);
			// The body object decides every byte; this method adds no header, length or type tag
			// of its own.
			pktBody.StreamEncoding(bw);
			// Flush must come before ToArray so that nothing the writer might still hold is left
			// out of the copy.
			bw.Flush();
			// ToArray copies exactly Length bytes into a new array, regardless of the stream's
			// position and spare capacity. If StreamEncoding wrote nothing, the result is an empty
			// array, not null.
			byteBody = memoryStream.ToArray();
		}
		// The flag is assigned only after encoding succeeds, so it reaches the caller together
		// with a complete body. False is the value used by most packet types in this file.
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Counterpart of the Rq encoder above, with identical steps and the same false flag; only the
	/// StreamEncoding of its body type differs.
	/// </summary>
	public static byte[] EncodePacketCSRsProfileImgChange(PacketCSRsProfileImgChange pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Follows the same path as the two methods before it, and the flag stays false as it does for
	/// its Rq and Rs siblings.
	/// </summary>
	public static byte[] EncodePacketCSNtProfileImgChange(PacketCSNtProfileImgChange pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Each call creates its own MemoryStream, so two calls never share a buffer.
	/// </summary>
	public static byte[] EncodePacketCSRqNoticeChange(PacketCSRqNoticeChange pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Mirrors the Rq notice encoder, and isCrypt is false here too.
	/// </summary>
	public static byte[] EncodePacketCSRsNoticeChange(PacketCSRsNoticeChange pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// The returned length equals exactly the bytes StreamEncoding wrote. For example, a body that
	/// writes one int and one long gives 4 + 8 = 12 bytes.
	/// </summary>
	public static byte[] EncodePacketCSRqWeeklyRankUpdate(PacketCSRqWeeklyRankUpdate pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Encoded the same way as the request above, with isCrypt false.
	/// </summary>
	public static byte[] EncodePacketCSRsWeeklyRankUpdate(PacketCSRsWeeklyRankUpdate pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Any string written by StreamEncoding appears with its length prefix first. For example,
	/// "abc" becomes 0x03 followed by three bytes under the writer's default UTF-8 encoding.
	/// </summary>
	public static byte[] EncodePacketCSRqPrevWeeklyRankInfo(PacketCSRqPrevWeeklyRankInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same steps and the same false flag as its Rq partner.
	/// </summary>
	public static byte[] EncodePacketCSRsPrevWeeklyRankInfo(PacketCSRsPrevWeeklyRankInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// The encoder never checks the body's size, so a long list simply grows the MemoryStream as
	/// StreamEncoding writes it.
	/// </summary>
	public static byte[] EncodePacketCSRqRankListInfo(PacketCSRqRankListInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same path and the same false flag as the request.
	/// </summary>
	public static byte[] EncodePacketCSRsRankListInfo(PacketCSRsRankListInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// This is the first encoder in the file that sets isCrypt to true. The bytes are produced
	/// exactly as for the false-flagged packets, so the flag is the only thing that marks this body
	/// differently for the caller.
	/// </summary>
	public static byte[] EncodePacketCSNtPushMessage(PacketCSNtPushMessage pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = true;
		return byteBody;
	}

	/// <summary>
	/// Sets isCrypt to true, like the encoder above. Its local is named array rather than byteBody,
	/// with no change in behaviour.
	/// </summary>
	public static byte[] EncodePacketCSRqInAppGiftPurchaseTransactionID(PacketCSRqInAppGiftPurchaseTransactionID pktBody, out bool isCrypt)
	{
		byte[] array;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			array = memoryStream.ToArray();
		}
		isCrypt = true;
		return array;
	}

	/// <summary>
	/// Also flagged true, so both directions of this transaction ID pair carry the same flag.
	/// </summary>
	public static byte[] EncodePacketCSRsInAppGiftPurchaseTransactionID(PacketCSRsInAppGiftPurchaseTransactionID pktBody, out bool isCrypt)
	{
		byte[] array;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			array = memoryStream.ToArray();
		}
		isCrypt = true;
		return array;
	}

	/// <summary>
	/// The verify request is flagged true, and it is the last encoder in the file to do so.
	/// </summary>
	public static byte[] EncodePacketCSRqInAppGiftPurchaseVerify(PacketCSRqInAppGiftPurchaseVerify pktBody, out bool isCrypt)
	{
		byte[] array;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			array = memoryStream.ToArray();
		}
		isCrypt = true;
		return array;
	}

	/// <summary>
	/// Unlike its Rq counterpart and the transaction ID pair, this one sets isCrypt to false. The
	/// two directions of this pair therefore report different flags, and changing one does not
	/// affect the other.
	/// </summary>
	public static byte[] EncodePacketCSRsInAppGiftPurchaseVerify(PacketCSRsInAppGiftPurchaseVerify pktBody, out bool isCrypt)
	{
		byte[] array;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			array = memoryStream.ToArray();
		}
		isCrypt = false;
		return array;
	}

	/// <summary>
	/// Back to false, which is the flag value used by every encoder from here to the end of the
	/// file.
	/// </summary>
	public static byte[] EncodePacketCSRqDailyEvent(PacketCSRqDailyEvent pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same steps and false flag as the request.
	/// </summary>
	public static byte[] EncodePacketCSRsDailyEvent(PacketCSRsDailyEvent pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// A lone Nt encoder with no Rq or Rs partner in this file, encoded like the rest with isCrypt
	/// false.
	/// </summary>
	public static byte[] EncodePacketCSNtBoastSyncMagicPoint(PacketCSNtBoastSyncMagicPoint pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// The encoder treats this body like any other and sets the flag to false.
	/// </summary>
	public static byte[] EncodePacketCSRqDummyKakaoAppFriendInfo(PacketCSRqDummyKakaoAppFriendInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Matching response, following the same path.
	/// </summary>
	public static byte[] EncodePacketCSRsDummyKakaoAppFriendInfo(PacketCSRsDummyKakaoAppFriendInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// StreamEncoding runs once per call, so encoding the same body twice yields two separate
	/// arrays that can be changed independently.
	/// </summary>
	public static byte[] EncodePacketCSRqChannelPlayRewardChoice(PacketCSRqChannelPlayRewardChoice pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same path as the request, with isCrypt false.
	/// </summary>
	public static byte[] EncodePacketCSRsChannelPlayRewardChoice(PacketCSRsChannelPlayRewardChoice pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Although its name mentions cash, this encoder sets isCrypt to false, unlike the purchase
	/// encoders above.
	/// </summary>
	public static byte[] EncodePacketCSRqChannelPlayRewardMoreChoiceUseCash(PacketCSRqChannelPlayRewardMoreChoiceUseCash pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Also false, matching its request.
	/// </summary>
	public static byte[] EncodePacketCSRsChannelPlayRewardMoreChoiceUseCash(PacketCSRsChannelPlayRewardMoreChoiceUseCash pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// The parameter type is named without the CS part the other types carry, but the encoding path
	/// and the false flag are the same.
	/// </summary>
	public static byte[] EncodePacketNtVIPInfo(PacketNtVIPInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Encoded with the shared steps and isCrypt false.
	/// </summary>
	public static byte[] EncodePacketCSRqUserVIPShopInfo(PacketCSRqUserVIPShopInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same steps as the request above.
	/// </summary>
	public static byte[] EncodePacketCSRsUserVIPShopInfo(PacketCSRsUserVIPShopInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Has no Rs encoder in this file, and the request is encoded with isCrypt false.
	/// </summary>
	public static byte[] EncodePacketCSRqRefreshTime(PacketCSRqRefreshTime pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Starts the career encoders, which run in Rq/Rs pairs to the end of the file apart from one
	/// Nt. All of them set isCrypt to false.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerEpisodeMap(PacketCSRqCareerEpisodeMap pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Because ToArray takes a copy, later changes to pktBody do not alter the bytes already
	/// returned.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerEpisodeMap(PacketCSRsCareerEpisodeMap pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Serialized in a single pass, without validating any of the body's fields.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerSelectStage(PacketCSRqCareerSelectStage pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same false flag as its request.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerSelectStage(PacketCSRsCareerSelectStage pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Multi-byte fields come out little-endian; for example, the int value 1 becomes 01 00 00 00.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerRaceStart(PacketCSRqCareerRaceStart pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Shares every step with the request above.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerRaceStart(PacketCSRsCareerRaceStart pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Uses a separate body type from the race start request, even though both share this encoding
	/// path.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerReRaceStart(PacketCSRqCareerReRaceStart pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same path and flag as its Rq partner.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerReRaceStart(PacketCSRsCareerReRaceStart pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// If this body's StreamEncoding throws, the exception leaves the method and no array is
	/// returned.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerRaceEnd(PacketCSRqCareerRaceEnd pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Identical steps, with isCrypt false.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerRaceEnd(PacketCSRsCareerRaceEnd pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Encoded with the flag false, like the other career requests.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerForcedOpen(PacketCSRqCareerForcedOpen pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Mirrors the request above.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerForcedOpen(PacketCSRsCareerForcedOpen pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Uses the shared steps and the false flag.
	/// </summary>
	public static byte[] EncodePacketCSRqLeaveCareerMap(PacketCSRqLeaveCareerMap pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same as its Rq partner.
	/// </summary>
	public static byte[] EncodePacketCSRsLeaveCareerMap(PacketCSRsLeaveCareerMap pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// The encoder adds no element count, so any count in the output comes from StreamEncoding
	/// itself.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerFriendsStageInfo(PacketCSRqCareerFriendsStageInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same path, with isCrypt false.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerFriendsStageInfo(PacketCSRsCareerFriendsStageInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Encoded with the shared steps and isCrypt false.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerFriendsProfileInfo(PacketCSRqCareerFriendsProfileInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same as the request above.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerFriendsProfileInfo(PacketCSRsCareerFriendsProfileInfo pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// The result holds only the body's bytes, with nothing prepended or appended.
	/// </summary>
	public static byte[] EncodePacketCSRqUpdateCareerResult(PacketCSRqUpdateCareerResult pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Identical steps and flag.
	/// </summary>
	public static byte[] EncodePacketCSRsUpdateCareerResult(PacketCSRsUpdateCareerResult pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Shares every step with the other career encoders.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerAskFavor(PacketCSRqCareerAskFavor pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same path and false flag as its request.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerAskFavor(PacketCSRsCareerAskFavor pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Encoded with isCrypt false, like its neighbours.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerAcceptFavor(PacketCSRqCareerAcceptFavor pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Mirrors the request above.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerAcceptFavor(PacketCSRsCareerAcceptFavor pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same shared steps.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerFavorAskList(PacketCSRqCareerFavorAskList pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same as its Rq partner.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerFavorAskList(PacketCSRsCareerFavorAskList pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Encoded with the shared steps and isCrypt false.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerFavorAcceptList(PacketCSRqCareerFavorAcceptList pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Identical steps and flag.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerFavorAcceptList(PacketCSRsCareerFavorAcceptList pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same path, with isCrypt false.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerNewFavorAskCheck(PacketCSRqCareerNewFavorAskCheck pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Mirrors the request above.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerNewFavorAskCheck(PacketCSRsCareerNewFavorAskCheck pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// The single Nt among the career encoders, with no Rq or Rs partner; the flag is false.
	/// </summary>
	public static byte[] EncodePacketCSNtCareerReceiveFavor(PacketCSNtCareerReceiveFavor pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Encoded with the shared steps, as is the channel reward choice request above.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerPlayRewardChoice(PacketCSRqCareerPlayRewardChoice pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same path and false flag as its request.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerPlayRewardChoice(PacketCSRsCareerPlayRewardChoice pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Although its name mentions cash, this encoder sets isCrypt to false, as the channel variant
	/// does.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerPlayRewardMoreUseCash(PacketCSRqCareerPlayRewardMoreUseCash pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Same steps as the request above.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerPlayRewardMoreUseCash(PacketCSRsCareerPlayRewardMoreUseCash pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// Encoded with the shared steps and isCrypt false.
	/// </summary>
	public static byte[] EncodePacketCSRqCareerFavorOpenTime(PacketCSRqCareerFavorOpenTime pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}

	/// <summary>
	/// The final encoder; like every other method here, it returns a new array owned by the caller.
	/// </summary>
	public static byte[] EncodePacketCSRsCareerFavorOpenTime(PacketCSRsCareerFavorOpenTime pktBody, out bool isCrypt)
	{
		byte[] byteBody;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(bw);
			bw.Flush();
			byteBody = memoryStream.ToArray();
		}
		isCrypt = false;
		return byteBody;
	}
}
