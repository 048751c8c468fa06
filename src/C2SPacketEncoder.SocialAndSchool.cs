/*
 * Turns packet objects into byte arrays, one static method per packet type. Each method creates
 * its own MemoryStream and wraps it in a BinaryWriter. The packet then writes its own fields
 * through StreamEncoding. The method flushes the writer, copies the stream's bytes out with
 * ToArray, and reports through the out flag isCrypt that the bytes are not encrypted. The byte
 * layout is decided wholly by each packet's StreamEncoding, and these methods add no header,
 * length or type marker of their own. The methods keep no state between calls, so they can be
 * called in any order.
 */
using System.IO;

/**
* C2S 패킷 encoder
*/
public sealed partial class C2SPacketEncoder
{
    /// <summary>
    /// Encodes a PacketCSNtDailyStageInfo. Every method below follows these same steps, so the
    /// notes here hold for them too.
    /// </summary>
    public static byte[] EncodePacketCSNtDailyStageInfo(PacketCSNtDailyStageInfo pktBody, out bool isCrypt)
    {
        // Declared outside the using block so the copied bytes are still reachable after the
        // stream has been disposed.
        byte[] retBuff;

        // The stream lives only for this call. If StreamEncoding throws, using still disposes it
        // and the exception leaves the method, so neither an array nor isCrypt reaches the caller.
        using (MemoryStream ms = new MemoryStream())
        {
            // The writer only wraps ms, which the using block disposes. With BinaryWriter's
            // defaults, numbers are written little-endian and strings as UTF-8 with a
            // 7-bit-encoded byte-length prefix.
            BinaryWriter bw = new BinaryWriter(ms);
            // The packet writes its own fields, and a null pktBody throws NullReferenceException
            // here. For example, if it wrote one int and one bool, the stream would hold 4 + 1 = 5
            // bytes.
            pktBody.StreamEncoding(bw);

            // Pushes anything the writer still holds into ms, so that ToArray below sees every
            // byte StreamEncoding wrote.
            bw.Flush();
            // ToArray copies exactly Length bytes into a new array, whatever the stream's position
            // or spare capacity. With 5 bytes written the result has length 5 even if the internal
            // buffer is larger. If nothing was written the result is an empty array, not null.
            retBuff = ms.ToArray();
        }
        // An out parameter must be assigned before a normal return. Assigning it after the stream
        // work means callers only see it when encoding succeeded.
        isCrypt = false; // No Crypt;

        // The caller owns this array, and nothing here keeps a reference to it.
        return retBuff;
    }

    /// <summary>
    /// Serializes a PacketCSRqBuyDailyStage with the same stream, writer, flush and copy steps as
    /// above. The output is exactly what its StreamEncoding writes.
    /// </summary>
    public static byte[] EncodePacketCSRqBuyDailyStage(PacketCSRqBuyDailyStage pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Same steps for PacketCSRsBuyDailyStage. If its StreamEncoding wrote a long and a short, the
    /// array would be 8 + 2 = 10 bytes long.
    /// </summary>
    public static byte[] EncodePacketCSRsBuyDailyStage(PacketCSRsBuyDailyStage pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqSocialRankInfo. A packet whose StreamEncoding writes nothing yields a
    /// zero-length array here, never null.
    /// </summary>
    public static byte[] EncodePacketCSRqSocialRankInfo(PacketCSRqSocialRankInfo pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsSocialRankInfo into a freshly allocated array. Two calls on the same
    /// packet give two separate arrays, equal only if StreamEncoding writes the same bytes both
    /// times.
    /// </summary>
    public static byte[] EncodePacketCSRsSocialRankInfo(PacketCSRsSocialRankInfo pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqSocialItemRaceRank. If StreamEncoding throws partway, the partly filled
    /// stream is dropped by the using block.
    /// </summary>
    public static byte[] EncodePacketCSRqSocialItemRaceRank(PacketCSRqSocialItemRaceRank pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsSocialItemRaceRank. Integers come out little-endian: an int 1 written by
    /// StreamEncoding appears as bytes 01 00 00 00, and -1 as FF FF FF FF.
    /// </summary>
    public static byte[] EncodePacketCSRsSocialItemRaceRank(PacketCSRsSocialItemRaceRank pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqSocialSpeedRaceRank. The result's length equals the total bytes written,
    /// because ToArray copies the stream's Length and not its capacity.
    /// </summary>
    public static byte[] EncodePacketCSRqSocialSpeedRaceRank(PacketCSRqSocialSpeedRaceRank pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsSocialSpeedRaceRank. A string written with BinaryWriter.Write(string)
    /// costs its UTF-8 byte count plus a length prefix, so "abc" becomes 1 + 3 = 4 bytes.
    /// </summary>
    public static byte[] EncodePacketCSRsSocialSpeedRaceRank(PacketCSRsSocialSpeedRaceRank pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSNtChangeFriendSocialItemRank. The string length prefix counts bytes, not
    /// characters: a one-character Hangul string takes 3 UTF-8 bytes, giving 1 + 3 = 4 bytes.
    /// </summary>
    public static byte[] EncodePacketCSNtChangeFriendSocialItemRank(PacketCSNtChangeFriendSocialItemRank pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSNtChangeFriendSocialSpeedRank. Each call allocates its own MemoryStream, so
    /// calls on different packets never share a buffer.
    /// </summary>
    public static byte[] EncodePacketCSNtChangeFriendSocialSpeedRank(PacketCSNtChangeFriendSocialSpeedRank pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqCheckPaymentFixedCharge. The bytes go back exactly as StreamEncoding
    /// produced them, with no transformation applied here.
    /// </summary>
    public static byte[] EncodePacketCSRqCheckPaymentFixedCharge(PacketCSRqCheckPaymentFixedCharge pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketSCRsCheckPaymentFixedCharge through the same steps, despite the different
    /// prefix in its type name.
    /// </summary>
    public static byte[] EncodePacketSCRsCheckPaymentFixedCharge(PacketSCRsCheckPaymentFixedCharge pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketNtUpdateFixedChargeData. A string of 200 ASCII characters needs a two-byte
    /// length prefix, C8 01, because 200 exceeds 127, so it takes 202 bytes.
    /// </summary>
    public static byte[] EncodePacketNtUpdateFixedChargeData(PacketNtUpdateFixedChargeData pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketNtGuerrillaEventInfo. A string of up to 127 UTF-8 bytes needs only a one-byte
    /// prefix, and one of 128 bytes needs two.
    /// </summary>
    public static byte[] EncodePacketNtGuerrillaEventInfo(PacketNtGuerrillaEventInfo pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketNtUpdateGuerrillaUserData. A byte array passed to BinaryWriter.Write(byte[])
    /// is copied raw with no length prefix, so any count must come from StreamEncoding itself.
    /// </summary>
    public static byte[] EncodePacketNtUpdateGuerrillaUserData(PacketNtUpdateGuerrillaUserData pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketNtGuerrillaEventEnd. If StreamEncoding writes no fields, the caller receives
    /// an empty array and isCrypt false.
    /// </summary>
    public static byte[] EncodePacketNtGuerrillaEventEnd(PacketNtGuerrillaEventEnd pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqCertVerify. Like every method here it sets isCrypt to false, so no
    /// encryption step is signalled for these bytes.
    /// </summary>
    public static byte[] EncodePacketCSRqCertVerify(PacketCSRqCertVerify pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsCertVerify. A bool written by StreamEncoding occupies one byte, 01 for
    /// true and 00 for false.
    /// </summary>
    public static byte[] EncodePacketCSRsCertVerify(PacketCSRsCertVerify pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSGnGmCommand. Only the object passed in is serialized; nothing else is read.
    /// </summary>
    public static byte[] EncodePacketCSGnGmCommand(PacketCSGnGmCommand pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSCnGmCommand with the same sequence. Flush comes before ToArray, so the copy
    /// includes every written byte.
    /// </summary>
    public static byte[] EncodePacketCSCnGmCommand(PacketCSCnGmCommand pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSNtAchievementSuccess. A float field costs 4 bytes and a double 8, both in
    /// little-endian IEEE 754 form.
    /// </summary>
    public static byte[] EncodePacketCSNtAchievementSuccess(PacketCSNtAchievementSuccess pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqStarFriendShip. The stream starts empty and grows as StreamEncoding
    /// writes, so there is no fixed size limit in this method.
    /// </summary>
    public static byte[] EncodePacketCSRqStarFriendShip(PacketCSRqStarFriendShip pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsStarFriendShip. An exception thrown by StreamEncoding is not caught here
    /// and reaches the caller unchanged.
    /// </summary>
    public static byte[] EncodePacketCSRsStarFriendShip(PacketCSRsStarFriendShip pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqAPKCertToken. Its string fields, if written with Write(string), are UTF-8
    /// with a length prefix and no terminator byte.
    /// </summary>
    public static byte[] EncodePacketCSRqAPKCertToken(PacketCSRqAPKCertToken pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsAPKCertToken. The array returned is independent of the disposed stream, so
    /// later use of it does not touch ms.
    /// </summary>
    public static byte[] EncodePacketCSRsAPKCertToken(PacketCSRsAPKCertToken pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqAPKCertVerify. A short is 2 bytes: the value 258 is written as 02 01.
    /// </summary>
    public static byte[] EncodePacketCSRqAPKCertVerify(PacketCSRqAPKCertVerify pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsAPKCertVerify. The order of bytes in the result follows the order of
    /// writes inside StreamEncoding exactly.
    /// </summary>
    public static byte[] EncodePacketCSRsAPKCertVerify(PacketCSRsAPKCertVerify pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSNtAnnouncement. A long announcement string grows the length prefix: 300
    /// UTF-8 bytes need the two-byte prefix AC 02, for 302 bytes in total.
    /// </summary>
    public static byte[] EncodePacketCSNtAnnouncement(PacketCSNtAnnouncement pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqChatting. Non-ASCII text costs more than one byte per character, for
    /// example 2 bytes for an accented Latin letter.
    /// </summary>
    public static byte[] EncodePacketCSRqChatting(PacketCSRqChatting pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsChatting. As elsewhere, the result holds the packet body only, with no
    /// packet identifier added by this method.
    /// </summary>
    public static byte[] EncodePacketCSRsChatting(PacketCSRsChatting pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqRoomChat with a fresh stream. Nothing from an earlier encode call can leak
    /// into this array.
    /// </summary>
    public static byte[] EncodePacketCSRqRoomChat(PacketCSRqRoomChat pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsRoomChat. A decimal written through BinaryWriter takes 16 bytes.
    /// </summary>
    public static byte[] EncodePacketCSRsRoomChat(PacketCSRsRoomChat pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqRoomChatMessage. A null string passed to BinaryWriter.Write(string) inside
    /// StreamEncoding throws ArgumentNullException, which propagates from here.
    /// </summary>
    public static byte[] EncodePacketCSRqRoomChatMessage(PacketCSRqRoomChatMessage pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsRoomChatMessage. The one-byte prefix for a 5-byte message is 05, giving 6
    /// bytes in total.
    /// </summary>
    public static byte[] EncodePacketCSRsRoomChatMessage(PacketCSRsRoomChatMessage pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqRoomBan. A single byte field adds exactly one byte to the result.
    /// </summary>
    public static byte[] EncodePacketCSRqRoomBan(PacketCSRqRoomBan pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsRoomBan. ToArray's copy is taken before the using block ends and the
    /// stream is disposed.
    /// </summary>
    public static byte[] EncodePacketCSRsRoomBan(PacketCSRsRoomBan pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSNtRoomBanned. If StreamEncoding wrote two ints, the array would be 8 bytes
    /// long.
    /// </summary>
    public static byte[] EncodePacketCSNtRoomBanned(PacketCSNtRoomBanned pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSNtPause. A packet with no fields still produces a valid, empty array rather
    /// than an exception.
    /// </summary>
    public static byte[] EncodePacketCSNtPause(PacketCSNtPause pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSNtResume. isCrypt is always false here, matching the other methods in this
    /// file.
    /// </summary>
    public static byte[] EncodePacketCSNtResume(PacketCSNtResume pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqLoginGameServerInfo. The encoding itself does not validate any field
    /// values; whatever StreamEncoding writes is returned.
    /// </summary>
    public static byte[] EncodePacketCSRqLoginGameServerInfo(PacketCSRqLoginGameServerInfo pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsLoginGameServerInfo. A ulong or long field takes 8 bytes, lowest byte
    /// first.
    /// </summary>
    public static byte[] EncodePacketCSRsLoginGameServerInfo(PacketCSRsLoginGameServerInfo pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqRoomBroadcastPing. Allocating a new stream and array per call means
    /// repeated calls each cost a fresh allocation.
    /// </summary>
    public static byte[] EncodePacketCSRqRoomBroadcastPing(PacketCSRqRoomBroadcastPing pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsRoomBroadcastPing. The result length is the sum of all write sizes in
    /// StreamEncoding, for instance 4 + 8 = 12 for an int and a long.
    /// </summary>
    public static byte[] EncodePacketCSRsRoomBroadcastPing(PacketCSRsRoomBroadcastPing pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqSchoolCompetitionInfo with the same stream, flush and copy sequence, and
    /// no encryption flag.
    /// </summary>
    public static byte[] EncodePacketCSRqSchoolCompetitionInfo(PacketCSRqSchoolCompetitionInfo pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsSchoolCompetitionInfo. A char written through BinaryWriter is UTF-8, so
    /// 'A' takes one byte.
    /// </summary>
    public static byte[] EncodePacketCSRsSchoolCompetitionInfo(PacketCSRsSchoolCompetitionInfo pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqSchoolAdmission. Any exception from the writer, such as on a surrogate
    /// problem in a string, surfaces to the caller.
    /// </summary>
    public static byte[] EncodePacketCSRqSchoolAdmission(PacketCSRqSchoolAdmission pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsSchoolAdmission. The writer's position after StreamEncoding does not
    /// matter, because ToArray copies from the start of the stream.
    /// </summary>
    public static byte[] EncodePacketCSRsSchoolAdmission(PacketCSRsSchoolAdmission pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqSchoolTransfer. Its result, like all others here, is plain bytes, with
    /// isCrypt false.
    /// </summary>
    public static byte[] EncodePacketCSRqSchoolTransfer(PacketCSRqSchoolTransfer pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsSchoolTransfer. An empty string written with Write(string) costs just its
    /// one-byte prefix, 00.
    /// </summary>
    public static byte[] EncodePacketCSRsSchoolTransfer(PacketCSRsSchoolTransfer pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqRequestInfo. A uint of 65536 is written as 00 00 01 00.
    /// </summary>
    public static byte[] EncodePacketCSRqRequestInfo(PacketCSRqRequestInfo pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsRequestInfo. The array's length, not a separate count, tells the caller
    /// how many bytes were produced.
    /// </summary>
    public static byte[] EncodePacketCSRsRequestInfo(PacketCSRsRequestInfo pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketNtRewardNotify. If StreamEncoding wrote an int and a 3-byte ASCII string, the
    /// result would be 4 + 1 + 3 = 8 bytes.
    /// </summary>
    public static byte[] EncodePacketNtRewardNotify(PacketNtRewardNotify pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqRequestSchoolTransfer. A fresh writer is created per call, so no buffered
    /// data carries over between packets.
    /// </summary>
    public static byte[] EncodePacketCSRqRequestSchoolTransfer(PacketCSRqRequestSchoolTransfer pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsRequestSchoolTransfer. The out flag is written only on the success path,
    /// after the bytes are copied.
    /// </summary>
    public static byte[] EncodePacketCSRsRequestSchoolTransfer(PacketCSRsRequestSchoolTransfer pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqSchoolRewardComplete. An sbyte or byte field adds one byte, and a ushort
    /// adds two.
    /// </summary>
    public static byte[] EncodePacketCSRqSchoolRewardComplete(PacketCSRqSchoolRewardComplete pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsSchoolRewardComplete. The returned array may be modified by the caller
    /// without affecting anything here.
    /// </summary>
    public static byte[] EncodePacketCSRsSchoolRewardComplete(PacketCSRsSchoolRewardComplete pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqBuyRecommandItem. Writing three ints in a row gives 12 bytes in the order
    /// StreamEncoding wrote them.
    /// </summary>
    public static byte[] EncodePacketCSRqBuyRecommandItem(PacketCSRqBuyRecommandItem pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsBuyRecommandItem. A negative short such as -2 appears as FE FF.
    /// </summary>
    public static byte[] EncodePacketCSRsBuyRecommandItem(PacketCSRsBuyRecommandItem pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSNotiShopEvent. The stream grows on demand, so large packets only cost more
    /// copying, not a failure in this method.
    /// </summary>
    public static byte[] EncodePacketCSNotiShopEvent(PacketCSNotiShopEvent pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSNotiRoomEvent. Like the others, it returns body bytes only, with isCrypt
    /// false.
    /// </summary>
    public static byte[] EncodePacketCSNotiRoomEvent(PacketCSNotiRoomEvent pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSNtFirstBuyCheckForAndroid. A bool followed by an int yields 1 + 4 = 5 bytes,
    /// with no padding added between fields.
    /// </summary>
    public static byte[] EncodePacketCSNtFirstBuyCheckForAndroid(PacketCSNtFirstBuyCheckForAndroid pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSNtReturnUserReward. BinaryWriter never aligns fields, so every field begins
    /// right after the previous one.
    /// </summary>
    public static byte[] EncodePacketCSNtReturnUserReward(PacketCSNtReturnUserReward pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSNtRavenVerify. A 16-byte array written raw adds exactly 16 bytes with no
    /// prefix.
    /// </summary>
    public static byte[] EncodePacketCSNtRavenVerify(PacketCSNtRavenVerify pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRqGameRewardEvent. If StreamEncoding throws, the caller gets no partial
    /// array.
    /// </summary>
    public static byte[] EncodePacketCSRqGameRewardEvent(PacketCSRqGameRewardEvent pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketCSRsGameRewardEvent. A double of 1.0 is written as 00 00 00 00 00 00 F0 3F.
    /// </summary>
    public static byte[] EncodePacketCSRsGameRewardEvent(PacketCSRsGameRewardEvent pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }

    /// <summary>
    /// Encodes PacketSCNtEventGameRewardPolicy with the same steps as every method above. Its bytes
    /// are whatever StreamEncoding writes, and isCrypt is false.
    /// </summary>
    public static byte[] EncodePacketSCNtEventGameRewardPolicy(PacketSCNtEventGameRewardPolicy pktBody, out bool isCrypt)
    {
        byte[] retBuff;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);

            bw.Flush();
            retBuff = ms.ToArray();
        }
        isCrypt = false; // No Crypt;

        return retBuff;
    }
}
