/*
 * Serializes shop, purchase, in-app billing, crafting and upgrade packet bodies into byte arrays,
 * with one static method per packet type and no fields, so no call can see another call's state or
 * stream. A caller hands over a body and gets back a fresh array together with a flag, which it
 * reads to decide whether to encrypt before sending. The flag is true only for the in-app purchase
 * transaction ID, purchase verify, gift transaction ID and item info pairs, both TwIw item info
 * types, both MakeProduct types and the gift verify request. Every other type here returns false,
 * including the billing and TwIw purchase confirmations.
 */
using UnityEngine;

using System.IO;

/// <summary>
/// Each method serializes one packet body through that body's own StreamEncoding and reports
/// through isCrypt whether the caller must encrypt the bytes before sending. The byte layout
/// belongs entirely to the packet type. This class only fixes how the bytes are collected and which
/// fixed crypt flag goes with each type.
/// </summary>
public sealed partial class C2SPacketEncoder
{

    /// <summary>
    /// Every method here follows the same order: write the body, flush, copy the bytes out, then
    /// set the flag. If StreamEncoding throws, the exception leaves the method, the using block
    /// still disposes the stream, and the caller gets neither bytes nor a flag.
    /// </summary>
    public static byte[] EncodePacketCSRsItemEvolution(PacketCSRsItemEvolution pktBody, out bool isCrypt)
    {
        // packetBytes is declared outside the using block so that it outlives the stream. The
        // compiler accepts reading it at the return because the block either assigns it or leaves
        // by an exception.
        byte[] packetBytes;

        // The stream grows as the body is written, so no size has to be known in advance. A body
        // with no fields yields an empty array, not null.
        using (MemoryStream ms = new MemoryStream())
        {
            // Only the MemoryStream is disposed. Disposing a BinaryWriter also closes the stream
            // under it, so putting the writer in its own using block around ToArray would add
            // nothing.
            BinaryWriter bw = new BinaryWriter(ms);
            // Field order and widths come from the packet type and must match the server's reader.
            // BinaryWriter writes multi-byte numbers little-endian and strings with a length
            // prefix, so an int followed by a short takes 6 bytes.
            pktBody.StreamEncoding(bw);
            // Flush must come before ToArray so that anything the writer still holds reaches the
            // stream. Skipping it would risk returning a packet that is cut short.
            bw.Flush();
            // ToArray returns a new array sized to the stream's Length, not its capacity. For
            // example, 6 bytes written into a 256-byte buffer gives a 6-byte array. The copy stays
            // valid after the using block disposes the stream.
            packetBytes = ms.ToArray();
        }

        // isCrypt is an out parameter, so it must be assigned before the method returns. It is a
        // fixed value for each packet type and never depends on the body's contents. The returned
        // bytes are the same either way, because encryption happens in the caller.
        isCrypt = false;

        // The caller receives the only reference to this array. No field, stream or writer here
        // keeps it, so the caller may change or encrypt it in place without affecting later calls.
        return packetBytes;
    }

    public static byte[] EncodePacketC2SReqExchangeItem(PacketC2SReqExchangeItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        // A new MemoryStream starts with no buffer. The first write reserves at least 256 bytes,
        // and each later overflow at least doubles the buffer. A 300-byte body written a few bytes
        // at a time therefore grows the buffer from 256 to 512, and ToArray still returns exactly
        // 300 bytes.
        using (MemoryStream ms = new MemoryStream())
        {
            // Built without an encoding argument, the writer uses UTF-8 for strings and chars, and
            // a string's length prefix is itself variable in size. A 5-byte UTF-8 string gets a
            // 1-byte prefix and a 200-byte one gets a 2-byte prefix, because each prefix byte
            // carries only 7 bits of the length.
            BinaryWriter bw = new BinaryWriter(ms);
            // pktBody is never checked here. Passing null throws NullReferenceException at this
            // call, before Flush or the flag assignment, and the stream is still disposed on the
            // way out.
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // Neither the exchange request nor the exchange response below is flagged. The value comes
        // from this literal alone and never from anything in pktBody.
        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// Encodes a server-to-client body with the very same steps as the client request types.
    /// Nothing in the method depends on which direction the type's name says it travels.
    /// </summary>
    public static byte[] EncodePacketS2CResExchangeItem(PacketS2CResExchangeItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            // As a worked case, a body that writes a bool and then a long produces 1 + 8 = 9
            // bytes. A long value of 1 appears after the bool byte as 01 followed by seven 00
            // bytes, low byte first.
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // isCrypt is assigned on every path that returns normally. A caller can therefore declare
        // it inline at the call and read it without initialising it first.
        isCrypt = false;

        return packetBytes;
    }

    // 아이템 판매/구매 기능 - CS
    public static byte[] EncodePacketCSRqSellItems(PacketCSRqSellItems pktBody, out bool isCrypt)
    {
        // The sell request returns what StreamEncoding writes and nothing more. No length, type ID
        // or header is added before or after it, so the array's first byte is the first byte the
        // body writes.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // The flag is a constant, so no value inside the sell request can make it true. Only
        // editing this literal changes it.
        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// The sell response is encoded with the same steps and the same false flag as its request. The
    /// two methods differ only in the body type they accept, so each type resolves to exactly one
    /// encoder at compile time.
    /// </summary>
    public static byte[] EncodePacketCSRsSellItems(PacketCSRsSellItems pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// The Silver and Gold purchase types, requests and responses alike, all return false. Which
    /// purchase type is used never changes whether the packet is flagged.
    /// </summary>
    public static byte[] EncodePacketCSRqBuyItemSilver(PacketCSRqBuyItemSilver pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            // If a silver purchase body wrote three ints and a byte, the result would be 3 × 4 + 1
            // = 13 bytes, with each int written low byte first.
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsBuyItemSilver(PacketCSRsBuyItemSilver pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRqBuyItemGold(PacketCSRqBuyItemGold pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            // A float written by a body takes 4 bytes in IEEE 754 single format and a double takes
            // 8. A field written as a double therefore adds 8 bytes where an int would add 4.
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsBuyItemGold(PacketCSRsBuyItemGold pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// Although the type name contains InApp, this pair is not flagged. The flag is fixed per exact
    /// type, and the in-app transaction ID, verify and item info types further down are the ones
    /// set to true.
    /// </summary>
    public static byte[] EncodePacketCSRqBuyInAppItem(PacketCSRqBuyInAppItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsBuyInAppItem(PacketCSRsBuyInAppItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// The package request and response return false, the same as the single-item purchase types
    /// above.
    /// </summary>
    public static byte[] EncodePacketCSRqBuyPackageItem(PacketCSRqBuyPackageItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsBuyPackageItem(PacketCSRsBuyPackageItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    // 소지금 갱신 CS
    public static byte[] EncodePacketCSRqUpdateUserGold(PacketCSRqUpdateUserGold pktBody, out bool isCrypt)
    {
        // The gold and star update requests both return false. Each writes into its own stream, so
        // encoding one never affects the other's bytes.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRqUpdateUserStar(PacketCSRqUpdateUserStar pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// The special, period and period-update types all end with a false flag. Apart from the body
    /// type, these methods match the purchase encoders above step for step.
    /// </summary>
    public static byte[] EncodePacketCSRqBuySpecialItem(PacketCSRqBuySpecialItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsBuySpecialItem(PacketCSRsBuySpecialItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRqBuyPeriodItem(PacketCSRqBuyPeriodItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsBuyPeriodItem(PacketCSRsBuyPeriodItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// The period update response returns false like the period purchase types.
    /// </summary>
    public static byte[] EncodePacketCSRsUpdatePeriodItem(PacketCSRsUpdatePeriodItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    // 인앱결제 - CS
    public static byte[] EncodePacketCSRqInAppPurchaseTransactionID(PacketCSRqInAppPurchaseTransactionID pktBody, out bool isCrypt)
    {
        // The in-app group starts here, and most of its types set the flag to true. A caller that
        // ignores isCrypt for these would send bytes that are flagged for encryption without
        // encrypting them.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // In-app purchase transaction ID packets are flagged for encryption for both the Rq and
        // the Rs type.
        isCrypt = true;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsInAppPurchaseTransactionID(PacketCSRsInAppPurchaseTransactionID pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // Both transaction ID types return the same true flag. A caller that follows the flag
        // treats requests and responses of this kind alike.
        isCrypt = true;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRqInAppPurchaseVerify(PacketCSRqInAppPurchaseVerify pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // Purchase verification is flagged for encryption for both the Rq and the Rs type,
        // matching the transaction ID packets above.
        isCrypt = true;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsInAppPurchaseVerify(PacketCSRsInAppPurchaseVerify pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // Both purchase verify types share the value true. Only the gift verify pair further down
        // gives its request and response different flags.
        isCrypt = true;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRqInAppGiftTransactionID(PacketCSRqInAppGiftTransactionID pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // Gift transaction ID packets are flagged for encryption for both the Rq and the Rs type,
        // like the purchase transaction ID pair.
        isCrypt = true;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsInAppGiftTransactionID(PacketCSRsInAppGiftTransactionID pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = true;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRqInAppGiftVerify(PacketCSRqInAppGiftVerify pktBody, out bool isCrypt)
    {
        // The gift verify request is encoded like the purchase verify request. Its flag is the
        // only difference between it and its response below.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // The gift verification request is flagged for encryption.
        isCrypt = true;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsInAppGiftVerify(PacketCSRsInAppGiftVerify pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // The gift verify response is set to false, unlike the request above and every other
        // in-app pair in this file. Of this pair, only the request comes back flagged.
        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRqInAppItemInfo(PacketCSRqInAppItemInfo pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // In-app item info is flagged for encryption for both the Rq and the Rs type.
        isCrypt = true;

        return packetBytes;
    }
    public static byte[] EncodePacketCSRsInAppItemInfo(PacketCSRsInAppItemInfo pktBody, out bool isCrypt)
    {
        // The item info response matches its request with true, as do both TwIw item info types
        // further down.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = true;

        return packetBytes;
    }
    public static byte[] EncodePacketCSRqConfirmBilling(PacketCSRqConfirmBilling pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // Billing confirmation returns false for both its types even though it sits among the
        // flagged in-app methods. Position in the file has no effect; only this literal decides
        // the flag.
        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsConfirmBilling(PacketCSRsConfirmBilling pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    // 타이완 인앱결제
    public static byte[] EncodePacketCSRqTwIwInAppItemInfo(PacketCSRqTwIwInAppItemInfo pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // The TwIw item info pair is flagged for encryption like the other item info pair. The
        // TwIw purchase confirmation pair below is not flagged.
        isCrypt = true;

        return packetBytes;
    }
    public static byte[] EncodePacketCSRsTwIwInAppItemInfo(PacketCSRsTwIwInAppItemInfo pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = true;

        return packetBytes;
    }
    public static byte[] EncodePacketCSRqTwIwConfirmPurchase(PacketCSRqTwIwConfirmPurchase pktBody, out bool isCrypt)
    {
        // Like the billing confirmation pair, this confirmation request is unflagged. Every
        // confirmation type in the in-app group therefore goes out without the encryption flag.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }
    public static byte[] EncodePacketCSRsTwIwConfirmPurchase(PacketCSRsTwIwConfirmPurchase pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// 아이템 조합 - Client -> Server - 암호화 플래그 true
    /// </summary>
    public static byte[] EncodePacketCSRqMakeProduct(PacketCSRqMakeProduct pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // MakeProduct is the only pair outside the in-app methods whose flag is true. Every shop,
        // count and upgrade type around it returns false.
        isCrypt = true;

        return packetBytes;
    }
    /// <summary>
    /// 아이템 조합 - Server -> Client - 암호화 플래그 true
    /// </summary>
    public static byte[] EncodePacketCSRsMakeProduct(PacketCSRsMakeProduct pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = true;

        return packetBytes;
    }

    /// <summary>
    /// The event package purchase count packets go unencrypted, like the other shop and count
    /// packets outside the in-app purchase and crafting group.
    /// </summary>
    public static byte[] EncodePacketCSRqEventCharacterPackagePurchaseCount(PacketCSRqEventCharacterPackagePurchaseCount pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsEventCharacterPackagePurchaseCount(PacketCSRsEventCharacterPackagePurchaseCount pktBody, out bool isCrypt)
    {
        // The event package response returns false like its request, so this count pair is
        // unflagged in both directions.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// This type is named Nt rather than Rq or Rs, yet it is encoded with the same steps and a
    /// false flag. The method treats every kind of body the same way.
    /// </summary>
    public static byte[] EncodePacketCSNtMonthlyPackagePurchaseCount(PacketCSNtMonthlyPackagePurchaseCount pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    #region 아이템 각성 시스템
    // 아이템각성 3 - 업그레이드 - CS
    public static byte[] EncodePacketCSRqUpgradeItem(PacketCSRqUpgradeItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        // Every upgrade type from here to the end of the file returns false, for items,
        // characters, item classes and parts skills alike. None in this group is flagged.
        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsUpgradeItem(PacketCSRsUpgradeItem pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// The character upgrade request and response are encoded exactly like the item upgrade pair;
    /// only the body type differs.
    /// </summary>
    public static byte[] EncodePacketCSRqUpgradeCharacter(PacketCSRqUpgradeCharacter pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsUpgradeCharacter(PacketCSRsUpgradeCharacter pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    // 아이템각성 4-분류별 각성 목록 - CS
    public static byte[] EncodePacketCSRqUpgradeItemClass(PacketCSRqUpgradeItemClass pktBody, out bool isCrypt)
    {
        // Both item class types return false. If a body wrote an int count followed by that many
        // ints, the array would hold 4 + 4n bytes, which is 20 for n = 4.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsUpgradeItemClass(PacketCSRsUpgradeItemClass pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    // 아이템각성 5-5-1 - Gold 사용 업그레이드 - CS
    public static byte[] EncodePacketCSRqUpgradeItemByGold(PacketCSRqUpgradeItemByGold pktBody, out bool isCrypt)
    {
        // The ByGold and BySilver upgrade pairs share the false flag, mirroring the Silver and
        // Gold purchase types.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsUpgradeItemByGold(PacketCSRsUpgradeItemByGold pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    // 아이템각성 5-5-2 - 은화  사용 업그레이드 - CS
    public static byte[] EncodePacketCSRqUpgradeItemBySilver(PacketCSRqUpgradeItemBySilver pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsUpgradeItemBySilver(PacketCSRsUpgradeItemBySilver pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    // 아이템각성 5-6 - 무료 각성 - CS
    public static byte[] EncodePacketCSRqUpgradeItemImmediately(PacketCSRqUpgradeItemImmediately pktBody, out bool isCrypt)
    {
        // The Immediately pair returns false too. Like every method here it reads nothing but
        // pktBody, so the result depends only on the body's fields.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsUpgradeItemImmediately(PacketCSRsUpgradeItemImmediately pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    // 아이템각성 5-3 - 각성 시간 종료 - CS
    public static byte[] EncodePacketCSRqUpgradeConfirm(PacketCSRqUpgradeConfirm pktBody, out bool isCrypt)
    {
        // Both confirm types return false. Each call builds its own stream, so encoding a request
        // and its response back to back gives two unrelated arrays.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsUpgradeConfirm(PacketCSRsUpgradeConfirm pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    // 보조스킬 개방 - CS
    public static byte[] EncodePacketCSRqOpenHiddenSkill(PacketCSRqOpenHiddenSkill pktBody, out bool isCrypt)
    {
        // OpenHiddenSkill returns false for both its types. The stream is private to each call, so
        // two encodes running at once share no buffer.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsOpenHiddenSkill(PacketCSRsOpenHiddenSkill pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    // 보조스킬 각성 - CS
    public static byte[] EncodePacketCSRqUpgradePartsSkillByGold(PacketCSRqUpgradePartsSkillByGold pktBody, out bool isCrypt)
    {
        // The parts skill types form four pairs, in the order gold, star, immediate and confirm,
        // and all of them return false.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsUpgradePartsSkillByGold(PacketCSRsUpgradePartsSkillByGold pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// The ByStar pair differs from the ByGold pair only in its body type, and both return false.
    /// </summary>
    public static byte[] EncodePacketCSRqUpgradePartsSkillByStar(PacketCSRqUpgradePartsSkillByStar pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsUpgradePartsSkillByStar(PacketCSRsUpgradePartsSkillByStar pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRqUpgradePartsSkillImmediately(PacketCSRqUpgradePartsSkillImmediately pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsUpgradePartsSkillImmediately(PacketCSRsUpgradePartsSkillImmediately pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// The parts skill confirm pair returns false like the item upgrade confirm pair.
    /// </summary>
    public static byte[] EncodePacketCSRqUpgradePartsSkillConfirm(PacketCSRqUpgradePartsSkillConfirm pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    public static byte[] EncodePacketCSRsUpgradePartsSkillConfirm(PacketCSRsUpgradePartsSkillConfirm pktBody, out bool isCrypt)
    {
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    /// <summary>
    /// 화공방 입장 - CS
    /// </summary>
    public static byte[] EncodePacketCSRqEnterPaintShop(PacketCSRqEnterPaintShop pktBody, out bool isCrypt)
    {
        // The paint shop entry request is the last encoder here and returns false. Its writer is
        // never used after the block, so nothing written for it carries into the next call.
        byte[] packetBytes;

        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            pktBody.StreamEncoding(bw);
            bw.Flush();
            packetBytes = ms.ToArray();
        }

        isCrypt = false;

        return packetBytes;
    }

    #endregion
}
