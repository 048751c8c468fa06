/*
 * Defines request (Rq) and response (Rs) message classes for in-app purchase verification,
 * gifting, item info, billing confirmation, TwIw purchases, product making and a package purchase
 * count, each holding its data in public fields. Every class follows one pattern: an empty
 * constructor used before decoding, a field-wise constructor, a copy constructor, a shallow Clone,
 * and a StreamEncoding/StreamDecoding pair over BinaryWriter/BinaryReader. Encoding writes the
 * fields in the order they are declared. Strings go out as an Int32 byte count followed by UTF-8
 * bytes, and arrays as an Int32 element count followed by each element's own encoding. Decoding
 * reads the same sequence back, so the two methods of a class must always change together.
 * Decoding throws EndOfStreamException on a negative length, and on a seekable stream also on a
 * length larger than the bytes left.
 */
#region USING
using System;
using System.IO;
using UnityEngine;
using System.Text;
#endregion

/// <summary>
/// Request with two single-byte codes, two strings and an array of purchase records. On the wire it
/// takes 1 + 1 + (4 + phone bytes) + (4 + id bytes) + 4 bytes, plus whatever each record writes.
/// </summary>
public class PacketCSRqInAppPurchaseVerify
{
    #region PROPERTIES
    public byte buyType;
    public byte storeType;
    public String phoneNumber;
    public String applicationId;
    /// <summary>
    /// Must be non-null when it is encoded or copied, because each of those paths reads its Length.
    /// Null elements are allowed only up to encoding, which replaces them.
    /// </summary>
    public AldaRo.BillingPurchaseData[] billingData;
    #endregion


    public PacketCSRqInAppPurchaseVerify()
    {
    }

    /// <summary>
    /// Copies the incoming array deeply: each record goes through the BillingPurchaseData copy
    /// constructor, so later edits to the caller's records do not show here. p_billingData must be
    /// non-null, or reading its Length throws NullReferenceException. Strings are assigned by
    /// reference, which is enough since .NET strings are immutable.
    /// </summary>
    public PacketCSRqInAppPurchaseVerify(byte p_buyType, byte p_storeType, String p_phoneNumber, String p_applicationId, AldaRo.BillingPurchaseData[] p_billingData)
    {
        #region INIT
        this.buyType = p_buyType;
        this.storeType = p_storeType;
        this.phoneNumber = p_phoneNumber;
        this.applicationId = p_applicationId;
        this.billingData = new AldaRo.BillingPurchaseData[ p_billingData.Length ];
        for( int i = 0;i< p_billingData.Length;++i )
        {
            this.billingData[i] = new AldaRo.BillingPurchaseData( p_billingData[i] );
        }
        #endregion
    }

    /// <summary>
    /// Uses the same deep-copy rule as the field-wise constructor but takes its values from another
    /// instance. The source's billingData must be non-null.
    /// </summary>
    public PacketCSRqInAppPurchaseVerify(PacketCSRqInAppPurchaseVerify p_PacketCSRqInAppPurchaseVerify)
    {
        #region COPY
        this.buyType = p_PacketCSRqInAppPurchaseVerify.buyType;
        this.storeType = p_PacketCSRqInAppPurchaseVerify.storeType;
        this.phoneNumber = p_PacketCSRqInAppPurchaseVerify.phoneNumber;
        this.applicationId = p_PacketCSRqInAppPurchaseVerify.applicationId;
        this.billingData = new AldaRo.BillingPurchaseData[ p_PacketCSRqInAppPurchaseVerify.billingData.Length ];
        for( int i = 0;i< p_PacketCSRqInAppPurchaseVerify.billingData.Length;++i )
        {
            this.billingData[i] = new AldaRo.BillingPurchaseData( p_PacketCSRqInAppPurchaseVerify.billingData[i] );
        }
        #endregion
    }
    /// <summary>
    /// MemberwiseClone makes a shallow copy, so the clone shares the billingData array and its
    /// records with this instance. A change to a record through either object shows in both; the
    /// copy constructor gives an independent array.
    /// </summary>
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    /// <summary>
    /// Encoding changes this object as a side effect: null strings become string.Empty and null
    /// array slots get default instances. The packet therefore holds no nulls in those places after
    /// it has been sent once.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( buyType );
        output.Write( storeType );
        // A null string is encoded exactly like an empty one, as a zero length with no bytes. The
        // receiver cannot tell the two apart and decodes an empty string.
        if( phoneNumber == null ) phoneNumber = string.Empty;
        byte[] __phoneNumber = System.Text.Encoding.UTF8.GetBytes( phoneNumber );
        // The prefix counts UTF-8 bytes, not characters: "é" is one char but two bytes, so its
        // prefix is 2. BinaryWriter writes the Int32 little-endian, so a 3-byte string begins 03
        // 00 00 00.
        output.Write( (Int32)(__phoneNumber.Length) );
        // Write(byte[]) emits only the raw bytes with no length of its own, which is why the
        // prefix above is needed to mark where the string ends.
        output.Write( __phoneNumber );
        if( applicationId == null ) applicationId = string.Empty;
        byte[] __applicationId = System.Text.Encoding.UTF8.GetBytes( applicationId );
        output.Write( (Int32)(__applicationId.Length) );
        output.Write( __applicationId );
        // This is an element count, not a byte size. Each record then writes itself, so the reader
        // depends on BillingPurchaseData's decoding reading back exactly what its encoding wrote.
        output.Write( (Int32)billingData.Length );
        for(int i=0;i< billingData.Length; ++i )
        {
            // Filling a null slot keeps the count written above equal to the number of records
            // that follow. Skipping the slot would shift every later byte for the reader.
            if( billingData[i] == null ) billingData[i] = new AldaRo.BillingPurchaseData();
            billingData[i].StreamEncoding( output );
        }
        #endregion
    }

    /// <summary>
    /// Overwrites every field from the stream, in the same order StreamEncoding writes them, and
    /// replaces billingData with a new array rather than merging into it. A stream that ends early
    /// makes ReadByte or ReadInt32 throw EndOfStreamException.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        buyType = src.ReadByte();
        storeType = src.ReadByte();
        Int32 __phoneNumberLength = src.ReadInt32();
        // Rejects a negative length, and also, when the stream can seek, a length larger than the
        // bytes left. For example, with Length 20 and Position 10, a prefix of 11 throws while 10
        // passes. On a non-seekable stream only the sign is checked.
        if( __phoneNumberLength < 0 || ( src.BaseStream.CanSeek && __phoneNumberLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __phoneNumber = new byte[__phoneNumberLength];
        src.Read( __phoneNumber, 0, __phoneNumberLength );
        // A zero prefix yields an empty buffer, and GetString then returns an empty string, so a
        // null phoneNumber at the sender arrives as "".
        phoneNumber = System.Text.Encoding.UTF8.GetString( __phoneNumber );
        Int32 __applicationIdLength = src.ReadInt32();
        if( __applicationIdLength < 0 || ( src.BaseStream.CanSeek && __applicationIdLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __applicationId = new byte[__applicationIdLength];
        src.Read( __applicationId, 0, __applicationIdLength );
        applicationId = System.Text.Encoding.UTF8.GetString( __applicationId );
        Int32 billingDataLength = src.ReadInt32();
        // Bounds the element count by the number of bytes left before the array is allocated. For
        // example, a count of 1000 with 50 bytes remaining throws.
        if( billingDataLength < 0 || ( src.BaseStream.CanSeek && billingDataLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        billingData = new AldaRo.BillingPurchaseData[billingDataLength];
        for(int billingDataIndex=0;billingDataIndex< billingDataLength; ++billingDataIndex )
        {
            // The new array starts out filled with nulls, so each slot needs a fresh instance
            // before decoding into it.
            billingData[billingDataIndex] = new AldaRo.BillingPurchaseData();
            billingData[billingDataIndex].StreamDecoding( src );
        }
        #endregion
    }


};

/// <summary>
/// Response holding a buyType byte and an array of KMBillingData records. It is encoded as 1 byte,
/// an Int32 count, and then each record in turn.
/// </summary>
public class PacketCSRsInAppPurchaseVerify
{
    #region PROPERTIES
    public byte buyType;
    public AldaRo.KMBillingData[] transactionID;
    #endregion


    public PacketCSRsInAppPurchaseVerify()
    {
    }

    /// <summary>
    /// Deep-copies p_transactionID through the KMBillingData copy constructor. The array must be
    /// non-null, because its Length is read.
    /// </summary>
    public PacketCSRsInAppPurchaseVerify(byte p_buyType, AldaRo.KMBillingData[] p_transactionID)
    {
        #region INIT
        this.buyType = p_buyType;
        this.transactionID = new AldaRo.KMBillingData[ p_transactionID.Length ];
        for( int i = 0;i< p_transactionID.Length;++i )
        {
            this.transactionID[i] = new AldaRo.KMBillingData( p_transactionID[i] );
        }
        #endregion
    }

    /// <summary>
    /// Copies another response deeply, so the two objects never share records. The source's
    /// transactionID must be non-null.
    /// </summary>
    public PacketCSRsInAppPurchaseVerify(PacketCSRsInAppPurchaseVerify p_PacketCSRsInAppPurchaseVerify)
    {
        #region COPY
        this.buyType = p_PacketCSRsInAppPurchaseVerify.buyType;
        this.transactionID = new AldaRo.KMBillingData[ p_PacketCSRsInAppPurchaseVerify.transactionID.Length ];
        for( int i = 0;i< p_PacketCSRsInAppPurchaseVerify.transactionID.Length;++i )
        {
            this.transactionID[i] = new AldaRo.KMBillingData( p_PacketCSRsInAppPurchaseVerify.transactionID[i] );
        }
        #endregion
    }
    /// <summary>
    /// Makes a shallow copy: the clone and this instance share the same transactionID array and
    /// records.
    /// </summary>
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    /// <summary>
    /// transactionID itself must be non-null. Null entries are replaced with default instances on
    /// this object before writing, so the count matches the records that follow.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( buyType );
        output.Write( (Int32)transactionID.Length );
        for(int i=0;i< transactionID.Length; ++i )
        {
            if( transactionID[i] == null ) transactionID[i] = new AldaRo.KMBillingData();
            transactionID[i].StreamEncoding( output );
        }
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        buyType = src.ReadByte();
        Int32 transactionIDLength = src.ReadInt32();
        // Same bound as for strings: a negative count, or one larger than the bytes left on a
        // seekable stream, throws before allocation.
        if( transactionIDLength < 0 || ( src.BaseStream.CanSeek && transactionIDLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        transactionID = new AldaRo.KMBillingData[transactionIDLength];
        for(int transactionIDIndex=0;transactionIDIndex< transactionIDLength; ++transactionIDIndex )
        {
            // Creates each record before decoding into it, because a new array's slots are null.
            transactionID[transactionIDIndex] = new AldaRo.KMBillingData();
            transactionID[transactionIDIndex].StreamDecoding( src );
        }
        #endregion
    }


};

/// <summary>
/// Apart from the phone string, the layout is fixed: 4-byte saleId, 1-byte storeType, 4-byte
/// prefix, phone bytes, then an 8-byte toUserUid. With phoneNumber "0123" the packet is 4 + 1 + 4 +
/// 4 + 8 = 21 bytes.
/// </summary>
public class PacketCSRqInAppGiftTransactionID
{
    #region PROPERTIES
    public Int32 saleId;
    public byte storeType;
    public String phoneNumber;
    public Int64 toUserUid;
    #endregion


    public PacketCSRqInAppGiftTransactionID()
    {
    }

    public PacketCSRqInAppGiftTransactionID(Int32 p_saleId, byte p_storeType, String p_phoneNumber, Int64 p_toUserUid)
    {
        #region INIT
        this.saleId = p_saleId;
        this.storeType = p_storeType;
        this.phoneNumber = p_phoneNumber;
        this.toUserUid = p_toUserUid;
        #endregion
    }

    /// <summary>
    /// Every field is either a value type or an immutable string, so this constructor and Clone
    /// give equivalent, independent objects.
    /// </summary>
    public PacketCSRqInAppGiftTransactionID(PacketCSRqInAppGiftTransactionID p_PacketCSRqInAppGiftTransactionID)
    {
        #region COPY
        this.saleId = p_PacketCSRqInAppGiftTransactionID.saleId;
        this.storeType = p_PacketCSRqInAppGiftTransactionID.storeType;
        this.phoneNumber = p_PacketCSRqInAppGiftTransactionID.phoneNumber;
        this.toUserUid = p_PacketCSRqInAppGiftTransactionID.toUserUid;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    /// <summary>
    /// toUserUid follows the variable-length string, so its offset depends on the phone byte count.
    /// A wrong prefix would make the reader take the wrong 8 bytes.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( saleId );
        output.Write( storeType );
        // Assigning "" here changes the field on this object, not just what is written.
        if( phoneNumber == null ) phoneNumber = string.Empty;
        byte[] __phoneNumber = System.Text.Encoding.UTF8.GetBytes( phoneNumber );
        output.Write( (Int32)(__phoneNumber.Length) );
        output.Write( __phoneNumber );
        output.Write( toUserUid );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        saleId = src.ReadInt32();
        storeType = src.ReadByte();
        Int32 __phoneNumberLength = src.ReadInt32();
        // Rejects a negative length, and on a seekable stream a length beyond the remaining bytes,
        // before the buffer is allocated.
        if( __phoneNumberLength < 0 || ( src.BaseStream.CanSeek && __phoneNumberLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __phoneNumber = new byte[__phoneNumberLength];
        src.Read( __phoneNumber, 0, __phoneNumberLength );
        phoneNumber = System.Text.Encoding.UTF8.GetString( __phoneNumber );
        // This read can succeed only after the string has been consumed in full, because the two
        // fields sit back to back on the wire.
        toUserUid = src.ReadInt64();
        #endregion
    }


};

/// <summary>
/// Response with a 2-byte retCode, a 4-byte saleId, and then two length-prefixed UTF-8 strings.
/// Each string follows the same rule as the request strings, where null is sent as empty.
/// </summary>
public class PacketCSRsInAppGiftTransactionID
{
    #region PROPERTIES
    /// <summary>
    /// Declared short, so it is written as 2 bytes. The decoder must use ReadInt16 to stay aligned.
    /// </summary>
    public short retCode;
    public Int32 saleId;
    public String transactionId;
    public String applicationId;
    #endregion


    public PacketCSRsInAppGiftTransactionID()
    {
    }

    public PacketCSRsInAppGiftTransactionID(short p_retCode, Int32 p_saleId, String p_transactionId, String p_applicationId)
    {
        #region INIT
        this.retCode = p_retCode;
        this.saleId = p_saleId;
        this.transactionId = p_transactionId;
        this.applicationId = p_applicationId;
        #endregion
    }

    public PacketCSRsInAppGiftTransactionID(PacketCSRsInAppGiftTransactionID p_PacketCSRsInAppGiftTransactionID)
    {
        #region COPY
        this.retCode = p_PacketCSRsInAppGiftTransactionID.retCode;
        this.saleId = p_PacketCSRsInAppGiftTransactionID.saleId;
        this.transactionId = p_PacketCSRsInAppGiftTransactionID.transactionId;
        this.applicationId = p_PacketCSRsInAppGiftTransactionID.applicationId;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    /// <summary>
    /// Both strings are normalised from null to "" on this object before they are written, in the
    /// order transactionId then applicationId.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( retCode );
        output.Write( saleId );
        if( transactionId == null ) transactionId = string.Empty;
        byte[] __transactionId = System.Text.Encoding.UTF8.GetBytes( transactionId );
        output.Write( (Int32)(__transactionId.Length) );
        output.Write( __transactionId );
        if( applicationId == null ) applicationId = string.Empty;
        byte[] __applicationId = System.Text.Encoding.UTF8.GetBytes( applicationId );
        output.Write( (Int32)(__applicationId.Length) );
        output.Write( __applicationId );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        retCode = src.ReadInt16();
        saleId = src.ReadInt32();
        Int32 __transactionIdLength = src.ReadInt32();
        // Checked against the bytes left after retCode and saleId have been read (6 bytes in).
        // With Length 30 the largest accepted prefix is 30 - 10 = 20.
        if( __transactionIdLength < 0 || ( src.BaseStream.CanSeek && __transactionIdLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __transactionId = new byte[__transactionIdLength];
        src.Read( __transactionId, 0, __transactionIdLength );
        transactionId = System.Text.Encoding.UTF8.GetString( __transactionId );
        Int32 __applicationIdLength = src.ReadInt32();
        // Position has already moved past the first string, so this bound is measured only against
        // what remains after it.
        if( __applicationIdLength < 0 || ( src.BaseStream.CanSeek && __applicationIdLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __applicationId = new byte[__applicationIdLength];
        src.Read( __applicationId, 0, __applicationIdLength );
        applicationId = System.Text.Encoding.UTF8.GetString( __applicationId );
        #endregion
    }


};

/// <summary>
/// Uses the purchase-verify layout with saleId in front and toUserUid after the billing records.
/// toUserUid can therefore be read only once every record has been decoded.
/// </summary>
public class PacketCSRqInAppGiftVerify
{
    #region PROPERTIES
    public Int32 saleId;
    public byte storeType;
    public String phoneNumber;
    public String applicationId;
    public AldaRo.BillingPurchaseData[] billingData;
    public Int64 toUserUid;
    #endregion


    public PacketCSRqInAppGiftVerify()
    {
    }

    /// <summary>
    /// Deep-copies the billing records, and p_billingData must be non-null. toUserUid is a plain
    /// value copy, so its position after the loop makes no difference.
    /// </summary>
    public PacketCSRqInAppGiftVerify(Int32 p_saleId, byte p_storeType, String p_phoneNumber, String p_applicationId, AldaRo.BillingPurchaseData[] p_billingData, Int64 p_toUserUid)
    {
        #region INIT
        this.saleId = p_saleId;
        this.storeType = p_storeType;
        this.phoneNumber = p_phoneNumber;
        this.applicationId = p_applicationId;
        this.billingData = new AldaRo.BillingPurchaseData[ p_billingData.Length ];
        for( int i = 0;i< p_billingData.Length;++i )
        {
            this.billingData[i] = new AldaRo.BillingPurchaseData( p_billingData[i] );
        }
        this.toUserUid = p_toUserUid;
        #endregion
    }

    /// <summary>
    /// Takes an independent copy of another request's records. The source's billingData must be
    /// non-null.
    /// </summary>
    public PacketCSRqInAppGiftVerify(PacketCSRqInAppGiftVerify p_PacketCSRqInAppGiftVerify)
    {
        #region COPY
        this.saleId = p_PacketCSRqInAppGiftVerify.saleId;
        this.storeType = p_PacketCSRqInAppGiftVerify.storeType;
        this.phoneNumber = p_PacketCSRqInAppGiftVerify.phoneNumber;
        this.applicationId = p_PacketCSRqInAppGiftVerify.applicationId;
        this.billingData = new AldaRo.BillingPurchaseData[ p_PacketCSRqInAppGiftVerify.billingData.Length ];
        for( int i = 0;i< p_PacketCSRqInAppGiftVerify.billingData.Length;++i )
        {
            this.billingData[i] = new AldaRo.BillingPurchaseData( p_PacketCSRqInAppGiftVerify.billingData[i] );
        }
        this.toUserUid = p_PacketCSRqInAppGiftVerify.toUserUid;
        #endregion
    }
    /// <summary>
    /// Makes a shallow copy: the clone shares billingData and its records with this instance.
    /// </summary>
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    /// <summary>
    /// Same side effects as the other encoders: null strings become "" and null records become
    /// default instances on this object.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( saleId );
        output.Write( storeType );
        if( phoneNumber == null ) phoneNumber = string.Empty;
        byte[] __phoneNumber = System.Text.Encoding.UTF8.GetBytes( phoneNumber );
        output.Write( (Int32)(__phoneNumber.Length) );
        output.Write( __phoneNumber );
        if( applicationId == null ) applicationId = string.Empty;
        byte[] __applicationId = System.Text.Encoding.UTF8.GetBytes( applicationId );
        output.Write( (Int32)(__applicationId.Length) );
        output.Write( __applicationId );
        // Writes the record count before any records, so the reader can size its array up front.
        output.Write( (Int32)billingData.Length );
        for(int i=0;i< billingData.Length; ++i )
        {
            // Fills null slots so that the number of records written matches the count just sent.
            if( billingData[i] == null ) billingData[i] = new AldaRo.BillingPurchaseData();
            billingData[i].StreamEncoding( output );
        }
        // Written after the variable-length records, so its offset depends on the encoded size of
        // every record.
        output.Write( toUserUid );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        saleId = src.ReadInt32();
        storeType = src.ReadByte();
        Int32 __phoneNumberLength = src.ReadInt32();
        if( __phoneNumberLength < 0 || ( src.BaseStream.CanSeek && __phoneNumberLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __phoneNumber = new byte[__phoneNumberLength];
        src.Read( __phoneNumber, 0, __phoneNumberLength );
        phoneNumber = System.Text.Encoding.UTF8.GetString( __phoneNumber );
        Int32 __applicationIdLength = src.ReadInt32();
        if( __applicationIdLength < 0 || ( src.BaseStream.CanSeek && __applicationIdLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __applicationId = new byte[__applicationIdLength];
        src.Read( __applicationId, 0, __applicationIdLength );
        applicationId = System.Text.Encoding.UTF8.GetString( __applicationId );
        Int32 billingDataLength = src.ReadInt32();
        // Bounds the record count by the remaining bytes, so a corrupt count fails here rather
        // than allocating a huge array.
        if( billingDataLength < 0 || ( src.BaseStream.CanSeek && billingDataLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        billingData = new AldaRo.BillingPurchaseData[billingDataLength];
        for(int billingDataIndex=0;billingDataIndex< billingDataLength; ++billingDataIndex )
        {
            // Each slot is created before decoding, because the array starts out full of nulls.
            billingData[billingDataIndex] = new AldaRo.BillingPurchaseData();
            billingData[billingDataIndex].StreamDecoding( src );
        }
        // Read last, matching the encoder, which writes it after the records.
        toUserUid = src.ReadInt64();
        #endregion
    }


};

/// <summary>
/// Response whose only content is a 2-byte retCode, so the whole packet is two bytes.
/// </summary>
public class PacketCSRsInAppGiftVerify
{
    #region PROPERTIES
    public short retCode;
    #endregion


    public PacketCSRsInAppGiftVerify()
    {
    }

    public PacketCSRsInAppGiftVerify(short p_retCode)
    {
        #region INIT
        this.retCode = p_retCode;
        #endregion
    }

    public PacketCSRsInAppGiftVerify(PacketCSRsInAppGiftVerify p_PacketCSRsInAppGiftVerify)
    {
        #region COPY
        this.retCode = p_PacketCSRsInAppGiftVerify.retCode;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( retCode );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        retCode = src.ReadInt16();
        #endregion
    }


};

/// <summary>
/// Carries a single 4-byte saleID, written little-endian: saleID 258 encodes as 02 01 00 00.
/// </summary>
public class PacketCSRqInAppItemInfo
{
    #region PROPERTIES
    public Int32 saleID;
    #endregion


    public PacketCSRqInAppItemInfo()
    {
    }

    public PacketCSRqInAppItemInfo(Int32 p_saleID)
    {
        #region INIT
        this.saleID = p_saleID;
        #endregion
    }

    public PacketCSRqInAppItemInfo(PacketCSRqInAppItemInfo p_PacketCSRqInAppItemInfo)
    {
        #region COPY
        this.saleID = p_PacketCSRqInAppItemInfo.saleID;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( saleID );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        saleID = src.ReadInt32();
        #endregion
    }


};

/// <summary>
/// Response with three fixed-width numbers (2 + 4 + 4 bytes) followed by three length-prefixed
/// UTF-8 strings in the order OrderNum, ProductName, ProductDesc.
/// </summary>
public class PacketCSRsInAppItemInfo
{
    #region PROPERTIES
    public short retCode;
    public Int32 saleID;
    public Int32 Price;
    public String OrderNum;
    public String ProductName;
    public String ProductDesc;
    #endregion


    public PacketCSRsInAppItemInfo()
    {
    }

    public PacketCSRsInAppItemInfo(short p_retCode, Int32 p_saleID, Int32 p_Price, String p_OrderNum, String p_ProductName, String p_ProductDesc)
    {
        #region INIT
        this.retCode = p_retCode;
        this.saleID = p_saleID;
        this.Price = p_Price;
        this.OrderNum = p_OrderNum;
        this.ProductName = p_ProductName;
        this.ProductDesc = p_ProductDesc;
        #endregion
    }

    public PacketCSRsInAppItemInfo(PacketCSRsInAppItemInfo p_PacketCSRsInAppItemInfo)
    {
        #region COPY
        this.retCode = p_PacketCSRsInAppItemInfo.retCode;
        this.saleID = p_PacketCSRsInAppItemInfo.saleID;
        this.Price = p_PacketCSRsInAppItemInfo.Price;
        this.OrderNum = p_PacketCSRsInAppItemInfo.OrderNum;
        this.ProductName = p_PacketCSRsInAppItemInfo.ProductName;
        this.ProductDesc = p_PacketCSRsInAppItemInfo.ProductDesc;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    /// <summary>
    /// Each string is written as a prefix followed by its bytes, so with all three strings empty
    /// the packet is 10 + 3 × 4 = 22 bytes.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( retCode );
        output.Write( saleID );
        output.Write( Price );
        // Null becomes "" on this object as well as on the wire; the same holds for the next two
        // strings.
        if( OrderNum == null ) OrderNum = string.Empty;
        byte[] __OrderNum = System.Text.Encoding.UTF8.GetBytes( OrderNum );
        output.Write( (Int32)(__OrderNum.Length) );
        output.Write( __OrderNum );
        if( ProductName == null ) ProductName = string.Empty;
        byte[] __ProductName = System.Text.Encoding.UTF8.GetBytes( ProductName );
        output.Write( (Int32)(__ProductName.Length) );
        output.Write( __ProductName );
        if( ProductDesc == null ) ProductDesc = string.Empty;
        byte[] __ProductDesc = System.Text.Encoding.UTF8.GetBytes( ProductDesc );
        output.Write( (Int32)(__ProductDesc.Length) );
        output.Write( __ProductDesc );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        retCode = src.ReadInt16();
        saleID = src.ReadInt32();
        Price = src.ReadInt32();
        Int32 __OrderNumLength = src.ReadInt32();
        // Each of the three string lengths is checked on its own against whatever is left when it
        // is read, so a later string can fail even when an earlier one passed.
        if( __OrderNumLength < 0 || ( src.BaseStream.CanSeek && __OrderNumLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __OrderNum = new byte[__OrderNumLength];
        src.Read( __OrderNum, 0, __OrderNumLength );
        OrderNum = System.Text.Encoding.UTF8.GetString( __OrderNum );
        Int32 __ProductNameLength = src.ReadInt32();
        if( __ProductNameLength < 0 || ( src.BaseStream.CanSeek && __ProductNameLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __ProductName = new byte[__ProductNameLength];
        src.Read( __ProductName, 0, __ProductNameLength );
        ProductName = System.Text.Encoding.UTF8.GetString( __ProductName );
        Int32 __ProductDescLength = src.ReadInt32();
        if( __ProductDescLength < 0 || ( src.BaseStream.CanSeek && __ProductDescLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __ProductDesc = new byte[__ProductDescLength];
        src.Read( __ProductDesc, 0, __ProductDescLength );
        // The last field, so a correct decode ends with the reader positioned just past this
        // packet's bytes.
        ProductDesc = System.Text.Encoding.UTF8.GetString( __ProductDesc );
        #endregion
    }


};

/// <summary>
/// This request opens with a string rather than a number, so its first four bytes are the OrderNum
/// byte count, and saleID follows the string bytes.
/// </summary>
public class PacketCSRqConfirmBilling
{
    #region PROPERTIES
    public String OrderNum;
    public Int32 saleID;
    #endregion


    public PacketCSRqConfirmBilling()
    {
    }

    public PacketCSRqConfirmBilling(String p_OrderNum, Int32 p_saleID)
    {
        #region INIT
        this.OrderNum = p_OrderNum;
        this.saleID = p_saleID;
        #endregion
    }

    public PacketCSRqConfirmBilling(PacketCSRqConfirmBilling p_PacketCSRqConfirmBilling)
    {
        #region COPY
        this.OrderNum = p_PacketCSRqConfirmBilling.OrderNum;
        this.saleID = p_PacketCSRqConfirmBilling.saleID;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    /// <summary>
    /// A null OrderNum is written as a zero length and also stored back as "" on this object.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        if( OrderNum == null ) OrderNum = string.Empty;
        byte[] __OrderNum = System.Text.Encoding.UTF8.GetBytes( OrderNum );
        output.Write( (Int32)(__OrderNum.Length) );
        output.Write( __OrderNum );
        output.Write( saleID );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        Int32 __OrderNumLength = src.ReadInt32();
        // Rejects a negative prefix, or on a seekable stream one longer than the bytes left,
        // before allocating the buffer.
        if( __OrderNumLength < 0 || ( src.BaseStream.CanSeek && __OrderNumLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __OrderNum = new byte[__OrderNumLength];
        src.Read( __OrderNum, 0, __OrderNumLength );
        OrderNum = System.Text.Encoding.UTF8.GetString( __OrderNum );
        saleID = src.ReadInt32();
        #endregion
    }


};

/// <summary>
/// Response with retCode (2 bytes), the OrderNum string, and then saleID and remainGold as Int32.
/// The two trailing ints sit at an offset set by the string length.
/// </summary>
public class PacketCSRsConfirmBilling
{
    #region PROPERTIES
    public short retCode;
    public String OrderNum;
    public Int32 saleID;
    public Int32 remainGold;
    #endregion


    public PacketCSRsConfirmBilling()
    {
    }

    public PacketCSRsConfirmBilling(short p_retCode, String p_OrderNum, Int32 p_saleID, Int32 p_remainGold)
    {
        #region INIT
        this.retCode = p_retCode;
        this.OrderNum = p_OrderNum;
        this.saleID = p_saleID;
        this.remainGold = p_remainGold;
        #endregion
    }

    public PacketCSRsConfirmBilling(PacketCSRsConfirmBilling p_PacketCSRsConfirmBilling)
    {
        #region COPY
        this.retCode = p_PacketCSRsConfirmBilling.retCode;
        this.OrderNum = p_PacketCSRsConfirmBilling.OrderNum;
        this.saleID = p_PacketCSRsConfirmBilling.saleID;
        this.remainGold = p_PacketCSRsConfirmBilling.remainGold;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( retCode );
        // OrderNum is normalised from null to "" on this object before writing.
        if( OrderNum == null ) OrderNum = string.Empty;
        byte[] __OrderNum = System.Text.Encoding.UTF8.GetBytes( OrderNum );
        output.Write( (Int32)(__OrderNum.Length) );
        output.Write( __OrderNum );
        output.Write( saleID );
        output.Write( remainGold );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        retCode = src.ReadInt16();
        Int32 __OrderNumLength = src.ReadInt32();
        // Bounded by the bytes left after the 2-byte retCode.
        if( __OrderNumLength < 0 || ( src.BaseStream.CanSeek && __OrderNumLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __OrderNum = new byte[__OrderNumLength];
        src.Read( __OrderNum, 0, __OrderNumLength );
        OrderNum = System.Text.Encoding.UTF8.GetString( __OrderNum );
        saleID = src.ReadInt32();
        // Read last, matching its position in StreamEncoding.
        remainGold = src.ReadInt32();
        #endregion
    }


};

/// <summary>
/// Fixed 12-byte layout: an 8-byte lPlayerID followed by a 4-byte nSaleID.
/// </summary>
public class PacketCSRqTwIwInAppItemInfo
{
    #region PROPERTIES
    public Int64 lPlayerID;
    public Int32 nSaleID;
    #endregion


    public PacketCSRqTwIwInAppItemInfo()
    {
    }

    public PacketCSRqTwIwInAppItemInfo(Int64 p_lPlayerID, Int32 p_nSaleID)
    {
        #region INIT
        this.lPlayerID = p_lPlayerID;
        this.nSaleID = p_nSaleID;
        #endregion
    }

    public PacketCSRqTwIwInAppItemInfo(PacketCSRqTwIwInAppItemInfo p_PacketCSRqTwIwInAppItemInfo)
    {
        #region COPY
        this.lPlayerID = p_PacketCSRqTwIwInAppItemInfo.lPlayerID;
        this.nSaleID = p_PacketCSRqTwIwInAppItemInfo.nSaleID;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( lPlayerID );
        output.Write( nSaleID );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        lPlayerID = src.ReadInt64();
        nSaleID = src.ReadInt32();
        #endregion
    }


};

/// <summary>
/// Response with retCode, nSaleID and lOrderID (2 + 4 + 8 bytes), then strProductID as prefixed
/// UTF-8, then nPrice. nPrice is the only field after the string.
/// </summary>
public class PacketCSRsTwIwInAppItemInfo
{
    #region PROPERTIES
    public short retCode;
    public Int32 nSaleID;
    public Int64 lOrderID;
    public String strProductID;
    public Int32 nPrice;
    #endregion


    public PacketCSRsTwIwInAppItemInfo()
    {
    }

    public PacketCSRsTwIwInAppItemInfo(short p_retCode, Int32 p_nSaleID, Int64 p_lOrderID, String p_strProductID, Int32 p_nPrice)
    {
        #region INIT
        this.retCode = p_retCode;
        this.nSaleID = p_nSaleID;
        this.lOrderID = p_lOrderID;
        this.strProductID = p_strProductID;
        this.nPrice = p_nPrice;
        #endregion
    }

    public PacketCSRsTwIwInAppItemInfo(PacketCSRsTwIwInAppItemInfo p_PacketCSRsTwIwInAppItemInfo)
    {
        #region COPY
        this.retCode = p_PacketCSRsTwIwInAppItemInfo.retCode;
        this.nSaleID = p_PacketCSRsTwIwInAppItemInfo.nSaleID;
        this.lOrderID = p_PacketCSRsTwIwInAppItemInfo.lOrderID;
        this.strProductID = p_PacketCSRsTwIwInAppItemInfo.strProductID;
        this.nPrice = p_PacketCSRsTwIwInAppItemInfo.nPrice;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( retCode );
        output.Write( nSaleID );
        output.Write( lOrderID );
        // A null strProductID is stored back as "" and sent as a zero length.
        if( strProductID == null ) strProductID = string.Empty;
        byte[] __strProductID = System.Text.Encoding.UTF8.GetBytes( strProductID );
        output.Write( (Int32)(__strProductID.Length) );
        output.Write( __strProductID );
        output.Write( nPrice );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        retCode = src.ReadInt16();
        nSaleID = src.ReadInt32();
        lOrderID = src.ReadInt64();
        Int32 __strProductIDLength = src.ReadInt32();
        // Rejects a negative length, and on a seekable stream one longer than the bytes left,
        // before the buffer is allocated.
        if( __strProductIDLength < 0 || ( src.BaseStream.CanSeek && __strProductIDLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        byte[] __strProductID = new byte[__strProductIDLength];
        src.Read( __strProductID, 0, __strProductIDLength );
        strProductID = System.Text.Encoding.UTF8.GetString( __strProductID );
        // nPrice is read only after the full string, so a wrong string prefix would misplace it.
        nPrice = src.ReadInt32();
        #endregion
    }


};

/// <summary>
/// Fixed 12 bytes with lOrderID first. The Int64 and Int32 are the same widths as in the item-info
/// request but in the opposite order.
/// </summary>
public class PacketCSRqTwIwConfirmPurchase
{
    #region PROPERTIES
    public Int64 lOrderID;
    public Int32 nSaleID;
    #endregion


    public PacketCSRqTwIwConfirmPurchase()
    {
    }

    public PacketCSRqTwIwConfirmPurchase(Int64 p_lOrderID, Int32 p_nSaleID)
    {
        #region INIT
        this.lOrderID = p_lOrderID;
        this.nSaleID = p_nSaleID;
        #endregion
    }

    public PacketCSRqTwIwConfirmPurchase(PacketCSRqTwIwConfirmPurchase p_PacketCSRqTwIwConfirmPurchase)
    {
        #region COPY
        this.lOrderID = p_PacketCSRqTwIwConfirmPurchase.lOrderID;
        this.nSaleID = p_PacketCSRqTwIwConfirmPurchase.nSaleID;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( lOrderID );
        output.Write( nSaleID );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        // Reading these two in the other order would misread both values, because the widths
        // differ.
        lOrderID = src.ReadInt64();
        nSaleID = src.ReadInt32();
        #endregion
    }


};

/// <summary>
/// Fixed 14 bytes: a 2-byte retCode, an 8-byte lOrderID and a 4-byte nRecentCash.
/// </summary>
public class PacketCSRsTwIwConfirmPurchase
{
    #region PROPERTIES
    public short retCode;
    public Int64 lOrderID;
    public Int32 nRecentCash;
    #endregion


    public PacketCSRsTwIwConfirmPurchase()
    {
    }

    public PacketCSRsTwIwConfirmPurchase(short p_retCode, Int64 p_lOrderID, Int32 p_nRecentCash)
    {
        #region INIT
        this.retCode = p_retCode;
        this.lOrderID = p_lOrderID;
        this.nRecentCash = p_nRecentCash;
        #endregion
    }

    public PacketCSRsTwIwConfirmPurchase(PacketCSRsTwIwConfirmPurchase p_PacketCSRsTwIwConfirmPurchase)
    {
        #region COPY
        this.retCode = p_PacketCSRsTwIwConfirmPurchase.retCode;
        this.lOrderID = p_PacketCSRsTwIwConfirmPurchase.lOrderID;
        this.nRecentCash = p_PacketCSRsTwIwConfirmPurchase.nRecentCash;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( retCode );
        output.Write( lOrderID );
        output.Write( nRecentCash );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        retCode = src.ReadInt16();
        lOrderID = src.ReadInt64();
        nRecentCash = src.ReadInt32();
        #endregion
    }


};

/// <summary>
/// Request carrying a single 8-byte nItemUID.
/// </summary>
public class PacketCSRqMakeProduct
{
    #region PROPERTIES
    public Int64 nItemUID;
    #endregion


    public PacketCSRqMakeProduct()
    {
    }

    public PacketCSRqMakeProduct(Int64 p_nItemUID)
    {
        #region INIT
        this.nItemUID = p_nItemUID;
        #endregion
    }

    public PacketCSRqMakeProduct(PacketCSRqMakeProduct p_PacketCSRqMakeProduct)
    {
        #region COPY
        this.nItemUID = p_PacketCSRqMakeProduct.nItemUID;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( nItemUID );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        nItemUID = src.ReadInt64();
        #endregion
    }


};

/// <summary>
/// Response with retCode, a counted array of KMProductItem records, and then a single KMUserItem
/// that has no count or presence flag before it.
/// </summary>
public class PacketCSRsMakeProduct
{
    #region PROPERTIES
    public short retCode;
    public AldaRo.KMProductItem[] consumedItems;
    public AldaRo.KMUserItem producedItem;
    #endregion


    public PacketCSRsMakeProduct()
    {
    }

    /// <summary>
    /// Deep-copies both consumedItems and producedItem through their copy constructors.
    /// p_consumedItems must be non-null, because its Length is read.
    /// </summary>
    public PacketCSRsMakeProduct(short p_retCode, AldaRo.KMProductItem[] p_consumedItems, AldaRo.KMUserItem p_producedItem)
    {
        #region INIT
        this.retCode = p_retCode;
        this.consumedItems = new AldaRo.KMProductItem[ p_consumedItems.Length ];
        for( int i = 0;i< p_consumedItems.Length;++i )
        {
            this.consumedItems[i] = new AldaRo.KMProductItem( p_consumedItems[i] );
        }
        this.producedItem = new AldaRo.KMUserItem( p_producedItem );
        #endregion
    }

    /// <summary>
    /// Copies another response deeply, so neither object shares records with the other. The
    /// source's consumedItems must be non-null.
    /// </summary>
    public PacketCSRsMakeProduct(PacketCSRsMakeProduct p_PacketCSRsMakeProduct)
    {
        #region COPY
        this.retCode = p_PacketCSRsMakeProduct.retCode;
        this.consumedItems = new AldaRo.KMProductItem[ p_PacketCSRsMakeProduct.consumedItems.Length ];
        for( int i = 0;i< p_PacketCSRsMakeProduct.consumedItems.Length;++i )
        {
            this.consumedItems[i] = new AldaRo.KMProductItem( p_PacketCSRsMakeProduct.consumedItems[i] );
        }
        this.producedItem = new AldaRo.KMUserItem( p_PacketCSRsMakeProduct.producedItem );
        #endregion
    }
    /// <summary>
    /// Makes a shallow copy: the consumedItems array and the producedItem instance are shared with
    /// the clone.
    /// </summary>
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( retCode );
        output.Write( (Int32)consumedItems.Length );
        for(int i=0;i< consumedItems.Length; ++i )
        {
            // Fills null slots so that the record count written above stays accurate.
            if( consumedItems[i] == null ) consumedItems[i] = new AldaRo.KMProductItem();
            consumedItems[i].StreamEncoding( output );
        }
        // producedItem has no presence marker, so a null one is sent as a default instance. The
        // receiver always gets a KMUserItem and cannot tell that it was null.
        if( producedItem == null ) producedItem = new AldaRo.KMUserItem();
        producedItem.StreamEncoding( output );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        retCode = src.ReadInt16();
        Int32 consumedItemsLength = src.ReadInt32();
        // Bounds the record count by the remaining bytes on a seekable stream and rejects
        // negatives, before the array is built.
        if( consumedItemsLength < 0 || ( src.BaseStream.CanSeek && consumedItemsLength > src.BaseStream.Length - src.BaseStream.Position ) ) throw new EndOfStreamException();
        consumedItems = new AldaRo.KMProductItem[consumedItemsLength];
        for(int consumedItemsIndex=0;consumedItemsIndex< consumedItemsLength; ++consumedItemsIndex )
        {
            consumedItems[consumedItemsIndex] = new AldaRo.KMProductItem();
            consumedItems[consumedItemsIndex].StreamDecoding( src );
        }
        // Always created and decoded, matching the encoder, which always writes one.
        producedItem = new AldaRo.KMUserItem();
        producedItem.StreamDecoding( src );
        #endregion
    }


};

/// <summary>
/// Request carrying a single 4-byte SaleID.
/// </summary>
public class PacketCSRqEventCharacterPackagePurchaseCount
{
    #region PROPERTIES
    public Int32 SaleID;
    #endregion


    public PacketCSRqEventCharacterPackagePurchaseCount()
    {
    }

    public PacketCSRqEventCharacterPackagePurchaseCount(Int32 p_SaleID)
    {
        #region INIT
        this.SaleID = p_SaleID;
        #endregion
    }

    public PacketCSRqEventCharacterPackagePurchaseCount(PacketCSRqEventCharacterPackagePurchaseCount p_PacketCSRqEventCharacterPackagePurchaseCount)
    {
        #region COPY
        this.SaleID = p_PacketCSRqEventCharacterPackagePurchaseCount.SaleID;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( SaleID );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        SaleID = src.ReadInt32();
        #endregion
    }


};

/// <summary>
/// Unlike the other responses, retCode here is an Int32 read with ReadInt32, which makes the packet
/// 8 bytes long.
/// </summary>
public class PacketCSRsEventCharacterPackagePurchaseCount
{
    #region PROPERTIES
    /// <summary>
    /// Four bytes wide, not two. A shared reader that assumed a 2-byte retCode would misalign
    /// PurchaseCount.
    /// </summary>
    public Int32 retCode;
    public Int32 PurchaseCount;
    #endregion


    public PacketCSRsEventCharacterPackagePurchaseCount()
    {
    }

    public PacketCSRsEventCharacterPackagePurchaseCount(Int32 p_retCode, Int32 p_PurchaseCount)
    {
        #region INIT
        this.retCode = p_retCode;
        this.PurchaseCount = p_PurchaseCount;
        #endregion
    }

    public PacketCSRsEventCharacterPackagePurchaseCount(PacketCSRsEventCharacterPackagePurchaseCount p_PacketCSRsEventCharacterPackagePurchaseCount)
    {
        #region COPY
        this.retCode = p_PacketCSRsEventCharacterPackagePurchaseCount.retCode;
        this.PurchaseCount = p_PacketCSRsEventCharacterPackagePurchaseCount.PurchaseCount;
        #endregion
    }
    public object Clone()
    {
        #region MEMCOPY
        return this.MemberwiseClone();
        #endregion
    }

    public void StreamEncoding(BinaryWriter output)
    {
        #region PROCESS
        output.Write( retCode );
        output.Write( PurchaseCount );
        #endregion
    }

    public void StreamDecoding(BinaryReader src)
    {
        #region PROCESS
        retCode = src.ReadInt32();
        PurchaseCount = src.ReadInt32();
        #endregion
    }


};
