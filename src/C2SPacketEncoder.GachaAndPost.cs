/*
 * Turns packet bodies for the paint shop, gacha, magic box, post box, friend ranking, message
 * verification, option, fatigue, profile image and player info exchanges into byte arrays. Every
 * method follows one pattern: a BinaryWriter is wrapped around a fresh MemoryStream, the packet's
 * own StreamEncoding writes its fields, the writer is flushed, and the stream contents are copied
 * out with ToArray. No state is shared between calls, so the methods can be called in any order
 * and each returned array stands alone. Alongside the bytes, each method reports an isCrypt flag,
 * and EncodePacketCSRqGiftPost is the one method here that sets it to true.
 */
using UnityEngine;
using System.IO;

public sealed partial class C2SPacketEncoder
{
    #region paintshop
    /// <summary>
    /// The byte layout is decided entirely by the body's StreamEncoding. This method adds no
    /// header, length prefix or packet id, so the returned array holds exactly what StreamEncoding
    /// wrote and nothing else.
    /// </summary>
    public static byte[] EncodePacketCSRsEnterPaintShop(PacketCSRsEnterPaintShop pktBody, out bool isCrypt)
    {
        byte[] buffer;

        // A new stream is created on every call and disposed when the using block ends, so bytes
        // from an earlier call can never end up in this buffer.
        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            // BinaryWriter writes numbers in little-endian order. For example, an int of 258
            // becomes the four bytes 02 01 00 00.
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            // Flush pushes anything the writer still holds into the stream before the stream is
            // read. ToArray only sees bytes that have reached the stream.
            writer.Flush();
            // ToArray copies the whole stream from offset zero, whatever the current position is.
            // A body that writes nothing therefore yields a zero-length array, not null.
            buffer = memoryStream.ToArray();
        }
        // isCrypt is an out parameter, so it must be assigned on every normal return. If
        // StreamEncoding throws, the exception propagates, the stream is still disposed, and the
        // caller gets neither a buffer nor a flag.
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// A null pktBody throws NullReferenceException at the StreamEncoding call, before the flag is
    /// assigned.
    /// </summary>
    public static byte[] EncodePacketCSRqGachaPaint(PacketCSRqGachaPaint pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            // Field order on the wire is the order in which StreamEncoding calls the writer.
            // Reordering writes there changes the bytes this method returns.
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// Response bodies are encoded exactly like requests. The only input is the body object, and
    /// the only outputs are the bytes and the flag.
    /// </summary>
    public static byte[] EncodePacketCSRsGachaPaint(PacketCSRsGachaPaint pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            // A string written through BinaryWriter gets a 7-bit encoded length followed by its
            // UTF-8 bytes, so "abc" becomes 03 61 62 63.
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// Like the other shop encoders, this produces an unencrypted payload whose size equals the
    /// number of bytes StreamEncoding wrote.
    /// </summary>
    public static byte[] EncodePacketCSRqBuyPaint(PacketCSRqBuyPaint pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            // A bool takes one byte and a long takes eight. A body that writes one of each returns
            // a 9-byte array.
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The buffer is sized by ToArray to the exact written length, not to the stream's larger
    /// internal capacity.
    /// </summary>
    public static byte[] EncodePacketCSRsBuyPaint(PacketCSRsBuyPaint pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            // The copy is taken inside the using block, while the stream is still open. The array
            // itself does not depend on the stream after it is returned.
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion

    #region gachacarparts
    /// <summary>
    /// Calling this twice with the same body gives two separate arrays with equal contents, as long
    /// as StreamEncoding writes the same fields both times.
    /// </summary>
    public static byte[] EncodePacketCSRqGachaCarParts(PacketCSRqGachaCarParts pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            // Whatever StreamEncoding writes, including nested lists or counts, lands in the one
            // flat buffer. There is no separator between fields apart from what the body itself
            // writes.
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The response encoder for this exchange repeats the request's steps. Only the body type that
    /// decides the bytes is different.
    /// </summary>
    public static byte[] EncodePacketCSRsGachaCarParts(PacketCSRsGachaCarParts pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion

    #region gachacharacter
    /// <summary>
    /// Each call works only on locals and the argument, so this method can run on several threads
    /// at once if each thread passes a different body.
    /// </summary>
    public static byte[] EncodePacketCSRqGachaCharacter(PacketCSRqGachaCharacter pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            // If StreamEncoding wrote 20 bytes, the returned array has length 20 and its first
            // byte is the first byte written.
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The flag stays false here, so the bytes go back to the caller as plain StreamEncoding
    /// output.
    /// </summary>
    public static byte[] EncodePacketCSRsGachaCharacter(PacketCSRsGachaCharacter pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion
  
    #region totalgacha
    /// <summary>
    /// The request body alone decides the content. No sequence number or session value is added
    /// here.
    /// </summary>
    public static byte[] EncodePacketCSRqTotalGacha(PacketCSRqTotalGacha pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            // A float is written as 4 IEEE 754 bytes, and a double as 8.
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// This follows the same create, encode, flush and copy order. Calling ToArray before Flush
    /// could miss bytes the writer had not yet passed on.
    /// </summary>
    public static byte[] EncodePacketCSRsTotalGacha(PacketCSRsTotalGacha pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion


    #region totalgachatenpull
    /// <summary>
    /// The ten-pull request gets its own body type. Any difference from the single-pull encoding
    /// comes only from what its StreamEncoding writes.
    /// </summary>
    public static byte[] EncodePacketCSRqTotalGachaTenPull(PacketCSRqTotalGachaTenPull pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The result length grows with whatever the ten-pull response writes, for example once per
    /// result entry if its StreamEncoding loops over a list.
    /// </summary>
    public static byte[] EncodePacketCSRsTotalGachaTenPull(PacketCSRsTotalGachaTenPull pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion

    #region gachaguagebonus
    /// <summary>
    /// Encoding has no side effects on shared state. The only object touched outside this method is
    /// pktBody, through its own StreamEncoding.
    /// </summary>
    public static byte[] EncodePacketCSRqGachaGuageBonus(PacketCSRqGachaGuageBonus pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The flag is false, matching the request encoder for the same exchange.
    /// </summary>
    public static byte[] EncodePacketCSRsGachaGuageBonus(PacketCSRsGachaGuageBonus pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion

    #region pointgacha
    /// <summary>
    /// The lower-case "Cs" in the type name is used exactly as declared. Encoding works the same
    /// way as for the "CS" packets.
    /// </summary>
    public static byte[] EncodePacketCsRqGachaGuagePoint(PacketCsRqGachaGuagePoint pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// An empty body still returns an array, just a zero-length one, with the flag false.
    /// </summary>
    public static byte[] EncodePacketCsRsGachaGuagePoint(PacketCsRsGachaGuagePoint pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion

    #region gacha
    /// <summary>
    /// The plain gacha request uses the shared pattern. Its wire format is only as stable as its
    /// StreamEncoding.
    /// </summary>
    public static byte[] EncodePacketCSRqGacha(PacketCSRqGacha pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// A short before an int writes 2 then 4 bytes, so the int starts at offset 2 of the returned
    /// array.
    /// </summary>
    public static byte[] EncodePacketCSRsGacha(PacketCSRsGacha pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion

    #region gachabycoupon
    /// <summary>
    /// The coupon request is sent unencrypted by this flag, like the other gacha requests above.
    /// </summary>
    public static byte[] EncodePacketCSRqGachaByCoupon(PacketCSRqGachaByCoupon pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The response encoding mirrors the request: a fresh stream, the body's fields, a flush, then
    /// a copy.
    /// </summary>
    public static byte[] EncodePacketCSRsGachaByCoupon(PacketCSRsGachaByCoupon pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion

	#region magicBox
    /// <summary>
    /// For the magic box purchase, only the body's own fields are serialized. No price or currency
    /// value is added here.
    /// </summary>
    public static byte[] EncodePacketCSRqBuyMagicBox(PacketCSRqBuyMagicBox pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// If StreamEncoding throws partway through, the bytes written so far are thrown away with the
    /// disposed stream, and no partial array is returned.
    /// </summary>
    public static byte[] EncodePacketCSRsBuyMagicBox(PacketCSRsBuyMagicBox pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

	/// <summary>
	/// The reset request is encoded with the flag false, the same as the purchase packets next to
	/// it.
	/// </summary>
	public static byte[] EncodePacketCSRqResetMagicBoxOpenCount(PacketCSRqResetMagicBoxOpenCount pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			// BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix. A reader can
			// only split such data if the body also writes a count.
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}

	/// <summary>
	/// The reset response uses the identical steps. Its content depends only on the body's
	/// StreamEncoding.
	/// </summary>
	public static byte[] EncodePacketCSRsResetMagicBoxOpenCount(PacketCSRsResetMagicBoxOpenCount pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The gold purchase request is separate from the silver one, but here the two differ only in
	/// body type.
	/// </summary>
	public static byte[] EncodePacketCSRqBuyMagicBoxByGold(PacketCSRqBuyMagicBoxByGold pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The flag is false. The returned array can go straight to the caller without any further
	/// change here.
	/// </summary>
	public static byte[] EncodePacketCSRsBuyMagicBoxByGold(PacketCSRsBuyMagicBoxByGold pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}

    /// <summary>
    /// The silver purchase follows the same order. Its length is the total of the bytes its
    /// StreamEncoding wrote.
    /// </summary>
    public static byte[] EncodePacketCSRqBuyMagicBoxBySilver(PacketCSRqBuyMagicBoxBySilver pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The silver purchase response returns plain bytes with the flag false.
    /// </summary>
    public static byte[] EncodePacketCSRsBuyMagicBoxBySilver(PacketCSRsBuyMagicBoxBySilver pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
	#endregion

	#region postbox
	/// <summary>
	/// The post box load request may carry few or no fields. When nothing is written, the result is
	/// an empty array.
	/// </summary>
	public static byte[] EncodePacketCSRqLoadPostBox(PacketCSRqLoadPostBox pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The load response can hold a list of posts. Its size scales with whatever count and entries
	/// its StreamEncoding writes.
	/// </summary>
	public static byte[] EncodePacketCSRsLoadPostBox(PacketCSRsLoadPostBox pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The attachment request is encoded with the flag false, unlike the gift post request further
	/// down.
	/// </summary>
	public static byte[] EncodePacketCSRqPostGetAttachment(PacketCSRqPostGetAttachment pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The Noti attachment packets (item, goods, paint, recipe, element, coupon) each get their own
	/// method. All six share the steps and differ only in body type.
	/// </summary>
	public static byte[] EncodePacketCSNotiPostGetAttachmentItem(PacketCSNotiPostGetAttachmentItem pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// For goods attachments, the byte layout comes solely from the goods body's StreamEncoding.
	/// </summary>
	public static byte[] EncodePacketCSNotiPostGetAttachmentGoods(PacketCSNotiPostGetAttachmentGoods pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// Paint attachment notifications produce unencrypted bytes.
	/// </summary>
	public static byte[] EncodePacketCSNotiPostGetAttachmentPaint(PacketCSNotiPostGetAttachmentPaint pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// Recipe attachment notifications use the same per-call stream, so no bytes carry over from
	/// the previous notification.
	/// </summary>
	public static byte[] EncodePacketCSNotiPostGetAttachmentRecipe(PacketCSNotiPostGetAttachmentRecipe pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// Element attachment notifications follow the same flush-then-copy order.
	/// </summary>
	public static byte[] EncodePacketCSNotiPostGetAttachmentElement(PacketCSNotiPostGetAttachmentElement pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// Coupon attachment notifications set the flag to false, as the other attachment notifications
	/// do.
	/// </summary>
	public static byte[] EncodePacketCSNotiPostGetAttachmentCoupon(PacketCSNotiPostGetAttachmentCoupon pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The accept-all flower request writes whatever filter or id fields its body defines, then
	/// returns them unchanged.
	/// </summary>
	public static byte[] EncodePacketCSRqAcceptAllPostFlower(PacketCSRqAcceptAllPostFlower pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The matching response is encoded the same way, with the flag false.
	/// </summary>
	public static byte[] EncodePacketCSRsAcceptAllPostFlower(PacketCSRsAcceptAllPostFlower pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The delete request's wire order of post ids follows the order in which its StreamEncoding
	/// writes them.
	/// </summary>
	public static byte[] EncodePacketCSRqPostDelete(PacketCSRqPostDelete pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The delete response is copied out at its exact written length.
	/// </summary>
	public static byte[] EncodePacketCSRsPostDelete(PacketCSRsPostDelete pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}

	/// <summary>
	/// The add-post notification has no request/response pair here and is encoded as a standalone
	/// body.
	/// </summary>
	public static byte[] EncodePacketCSNtAddPost(PacketCSNtAddPost pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The accept-all game money request is encoded unencrypted.
	/// </summary>
	public static byte[] EncodePacketCSRqAcceptAllGameMoney(PacketCSRqAcceptAllGameMoney pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The response's size depends only on the fields its body writes.
	/// </summary>
	public static byte[] EncodePacketCSRsAcceptAllGameMoney(PacketCSRsAcceptAllGameMoney pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The accept-all cash request keeps the flag false, so it is treated the same as the game
	/// money variant.
	/// </summary>
	public static byte[] EncodePacketCSRqAcceptAllCash(PacketCSRqAcceptAllCash pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The cash response follows the same steps as its request.
	/// </summary>
	public static byte[] EncodePacketCSRsAcceptAllCash(PacketCSRsAcceptAllCash pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The room public-state notification sits in this group but is encoded the same way as the
	/// post packets.
	/// </summary>
	public static byte[] EncodePacketCSNtGameRoomPublicState(PacketCSNtGameRoomPublicState pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
	
	/// <summary>
	/// The gift post request goes through the same serialization as every other packet. Only the
	/// flag below differs.
	/// </summary>
	public static byte[] EncodePacketCSRqGiftPost(PacketCSRqGiftPost pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		// This is the one encoder in the set that reports true. Callers that branch on isCrypt
		// treat only this payload differently, and no encryption happens inside this method; the
		// bytes are plain StreamEncoding output.
		isCrypt = true;
		
		return buffer;
	}
	
	/// <summary>
	/// The gift post response goes back to false, so the flag differs within this request/response
	/// pair.
	/// </summary>
	public static byte[] EncodePacketCSRsGiftPost(PacketCSRsGiftPost pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		// The false flag is deliberate here, unlike the request encoder directly above.
		isCrypt = false;
		
		return buffer;
	}
	#endregion
    
    #region friends
    /// <summary>
    /// The friend rank score request's length depends on what its body writes, for example a friend
    /// count followed by ids.
    /// </summary>
    public static byte[] EncodePacketCSRqAppFriendsRankScore(PacketCSRqAppFriendsRankScore pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The rank score response repeats the same steps. A 7-bit length prefix on each string keeps
    /// variable-length names readable in order.
    /// </summary>
    public static byte[] EncodePacketCSRsAppFriendsRankScore(PacketCSRsAppFriendsRankScore pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion

    #region kakaomsg
    /// <summary>
    /// The verify request is serialized with the flag false, and its content is whatever its body
    /// writes.
    /// </summary>
    public static byte[] EncodePacketCSRqKakaoMsgVerifyAppMsg(PacketCSRqKakaoMsgVerifyAppMsg pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The verify response uses an identical stream-and-copy sequence.
    /// </summary>
    public static byte[] EncodePacketCSRsKakaoMsgVerifyAppMsg(PacketCSRsKakaoMsgVerifyAppMsg pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The confirm request follows the verify request in name only. Nothing here makes one depend
    /// on the other.
    /// </summary>
    public static byte[] EncodePacketCSRqKakaoMsgConfirmAppMsg(PacketCSRqKakaoMsgConfirmAppMsg pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The confirm response returns unencrypted bytes.
    /// </summary>
    public static byte[] EncodePacketCSRsKakaoMsgConfirmAppMsg(PacketCSRsKakaoMsgConfirmAppMsg pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion

    #region options
    /// <summary>
    /// Option change requests write their fields in StreamEncoding order, for example a byte option
    /// id followed by a bool value, giving 2 bytes.
    /// </summary>
    public static byte[] EncodePacketCSRqChangeOption(PacketCSRqChangeOption pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The option change response uses the same steps with the flag false.
    /// </summary>
    public static byte[] EncodePacketCSRsChangeOption(PacketCSRsChangeOption pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The option notification is encoded just like the request and response above it.
    /// </summary>
    public static byte[] EncodePacketCSNotiChangeOption(PacketCSNotiChangeOption pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion

    #region fatigue
    /// <summary>
    /// The fatigue refresh request produces plain bytes. An empty body gives a zero-length array.
    /// </summary>
    public static byte[] EncodePacketCSRqSendRefreshFatigueGoods(PacketCSRqSendRefreshFatigueGoods pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }

    /// <summary>
    /// The fatigue refresh response follows the same flush-then-ToArray order.
    /// </summary>
    public static byte[] EncodePacketCSRsSendRefreshFatigueGoods(PacketCSRsSendRefreshFatigueGoods pktBody, out bool isCrypt)
    {
        byte[] buffer;

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            pktBody.StreamEncoding(writer);
            writer.Flush();
            buffer = memoryStream.ToArray();
        }
        isCrypt = false;

        return buffer;
    }
    #endregion

	/// <summary>
	/// The profile image option request sits outside any region but uses the identical pattern.
	/// </summary>
	public static byte[] EncodePacketCSRqSetProfileImageOption(PacketCSRqSetProfileImageOption pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}
		
	/// <summary>
	/// The response for the profile image option is encoded with the flag false.
	/// </summary>
	public static byte[] EncodePacketCSRsSetProfileImageOption(PacketCSRsSetProfileImageOption pktBody, out bool isCrypt)
	{
		byte[] buffer;
		
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(memoryStream);
			pktBody.StreamEncoding(writer);
			writer.Flush();
			buffer = memoryStream.ToArray();
		}
		isCrypt = false;
		
		return buffer;
	}

	/// <summary>
	/// The player info request is usually small. If its body writes a single long id, the result is
	/// 8 bytes.
	/// </summary>
	public static byte[] EncodePacketCSRqMyPlayerInfo(PacketCSRqMyPlayerInfo pktBody, out bool isCrypt) 
	{
		byte[] buffer; 
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) 
		{ 
			BinaryWriter writer = new BinaryWriter(memoryStream); 
			pktBody.StreamEncoding(writer); 
			writer.Flush(); 
			// ToArray runs before the using block disposes the stream, so the copy is taken while
			// the stream is open.
			buffer = memoryStream.ToArray(); 
		} 
		isCrypt = false;
		return buffer;
	}

	/// <summary>
	/// The player info response can be large, because every field its StreamEncoding writes ends up
	/// in this one array.
	/// </summary>
	public static byte[] EncodePacketCSRsMyPlayerInfo(PacketCSRsMyPlayerInfo pktBody, out bool isCrypt) 
	{
		byte[] buffer; 
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) 
		{ 
			BinaryWriter writer = new BinaryWriter(memoryStream); 
			pktBody.StreamEncoding(writer); 
			writer.Flush(); 
			buffer = memoryStream.ToArray(); 
		} 
		isCrypt = false;
		return buffer;
	}

	/// <summary>
	/// The friend player info request writes the target's identifying fields through its
	/// StreamEncoding.
	/// </summary>
	public static byte[] EncodePacketCSRqFriendPlayerInfo(PacketCSRqFriendPlayerInfo pktBody, out bool isCrypt) 
	{
		byte[] buffer; 
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) 
		{ 
			BinaryWriter writer = new BinaryWriter(memoryStream); 
			pktBody.StreamEncoding(writer); 
			writer.Flush(); 
			buffer = memoryStream.ToArray(); 
		} 
		isCrypt = false;
		return buffer;
	}

	/// <summary>
	/// The friend player info response ends this set. It returns the written bytes with the flag
	/// false, the same as every encoder here except the gift post request.
	/// </summary>
	public static byte[] EncodePacketCSRsFriendPlayerInfo(PacketCSRsFriendPlayerInfo pktBody, out bool isCrypt) 
	{
		byte[] buffer; 
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) 
		{ 
			BinaryWriter writer = new BinaryWriter(memoryStream); 
			pktBody.StreamEncoding(writer); 
			writer.Flush(); 
			buffer = memoryStream.ToArray(); 
		} 
		isCrypt = false;
		return buffer;
	}
}
