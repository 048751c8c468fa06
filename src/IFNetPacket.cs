/**
 @file IFNetPacket.cs
 @brief 패킷 클래스
*/

using System;
using System.IO;

  public class PacketCSNtAttacheUserSocialInfo  
  {
     /// <summary>
     /// Holds the nested record that makes up the whole payload. The packet writes no count or
     /// prefix of its own, so its bytes are exactly what KMSocialPlayerData writes.
     /// </summary>
     public AldaRo.KMSocialPlayerData playerInfo;


   /// <summary>
   /// Leaves playerInfo null. StreamEncoding replaces that null with a default instance, so an
   /// empty packet can still be sent.
   /// </summary>
   public PacketCSNtAttacheUserSocialInfo()
   {   
   } 

   public PacketCSNtAttacheUserSocialInfo(AldaRo.KMSocialPlayerData p_playerInfo)
   { 
     // Stores a new instance built by KMSocialPlayerData's copy constructor rather than the
     // caller's reference.
     this.playerInfo            = new AldaRo.KMSocialPlayerData(p_playerInfo);
   } 

   public PacketCSNtAttacheUserSocialInfo(PacketCSNtAttacheUserSocialInfo p_PacketCSNtAttacheUserSocialInfo)
   { 
     this.playerInfo            = new AldaRo.KMSocialPlayerData(p_PacketCSNtAttacheUserSocialInfo.playerInfo);
   } 

   public Object Clone()
   {
     // MemberwiseClone makes a shallow copy, so reference fields such as arrays and nested
     // AldaRo objects are shared with the original. Use the copy constructor when the copy
     // must own its members.
     return this.MemberwiseClone ();
   }

   /// <summary>
   /// The null check writes a default KMSocialPlayerData back into the field. Encoding therefore
   /// changes the packet, and afterwards playerInfo reads as that default instead of null.
   /// </summary>
   public void StreamEncoding(BinaryWriter output)
   { 
     if(playerInfo == null)
     {
       playerInfo           = new AldaRo.KMSocialPlayerData();
     }
     playerInfo.StreamEncoding(output);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     // Decoding always allocates a fresh instance and drops any earlier value. It consumes exactly
     // the bytes that KMSocialPlayerData.StreamDecoding reads, so that method must read what its
     // StreamEncoding wrote or every later field in the stream misaligns.
     playerInfo           = new AldaRo.KMSocialPlayerData();
     playerInfo.StreamDecoding(src);
   }
  } 

  /// <summary>
  /// Request carrying a user id and a platform string. The wire layout is an 8-byte userUID, then a
  /// 4-byte UTF-8 byte count, then the UTF-8 bytes themselves.
  /// </summary>
  public class PacketCSRqWithdrawalAccount  
  {
     public long userUID;
     public string platformID;


   public PacketCSRqWithdrawalAccount()
   {   
   } 

   /// <summary>
   /// Stores platformID as given, including null. A null is turned into an empty string only when
   /// the packet is encoded.
   /// </summary>
   public PacketCSRqWithdrawalAccount(long p_userUID, string p_platformID)
   { 
     this.userUID               = p_userUID;
     this.platformID            = p_platformID;
   } 

   /// <summary>
   /// Copying the string reference is equivalent to copying the text, because .NET strings are
   /// immutable.
   /// </summary>
   public PacketCSRqWithdrawalAccount(PacketCSRqWithdrawalAccount p_PacketCSRqWithdrawalAccount)
   { 
     this.userUID               = p_PacketCSRqWithdrawalAccount.userUID;
     this.platformID            = p_PacketCSRqWithdrawalAccount.platformID;
   } 

   /// <summary>
   /// Both fields are a long and an immutable string, so for this packet the shallow copy behaves
   /// like an independent copy.
   /// </summary>
   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     // Written first as 8 little-endian bytes; StreamDecoding reads the fields back in the same
     // order.
     output.Write(userUID);
     // A null platformID is stored back as string.Empty, which encodes as a count of 0 followed by
     // no bytes.
     if(platformID == null)
     {
       platformID           = string.Empty;
     }
     // The prefix is a UTF-8 byte count, not a character count. "abc" gives 3, and a single Hangul
     // syllable also gives 3. With userUID 5 and platformID "abc" the packet is 8 + 4 + 3 = 15
     // bytes. The Int32 prefix differs from BinaryWriter.Write(string)'s variable-length prefix,
     // so the reader must use ReadInt32 and not ReadString.
     byte[] bufferplatformID = System.Text.Encoding.UTF8.GetBytes(platformID);
     output.Write(bufferplatformID.Length);
     output.Write(bufferplatformID);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     userUID           = src.ReadInt64();
     int sizeplatformID           = src.ReadInt32();
     // Rejects negative lengths. On a seekable stream it also rejects lengths larger than the
     // bytes left. For example, with Length 20, Position 12 and size 10, 10 exceeds the remaining
     // 8 and an InvalidDataException is thrown. A non-seekable stream gets only the negative
     // check.
     if(sizeplatformID < 0 || (src.BaseStream.CanSeek && sizeplatformID > src.BaseStream.Length - src.BaseStream.Position))
     {
       throw new InvalidDataException("Invalid platformID length: " + sizeplatformID);
     }
     // A length of 0 yields an empty array and so an empty string.
     byte[] binaryplatformID           = new byte[sizeplatformID];
     src.Read(binaryplatformID, 0, sizeplatformID);
     platformID           = System.Text.Encoding.UTF8.GetString(binaryplatformID);
   }
  } 

  /// <summary>
  /// Response holding only a short result code, sent as 2 little-endian bytes. The meaning of the
  /// values is not defined in these classes.
  /// </summary>
  public class PacketCSRsWithdrawalAccount  
  {
     public short retCode;


   public PacketCSRsWithdrawalAccount()
   {   
   } 

   public PacketCSRsWithdrawalAccount(short p_retCode)
   { 
     this.retCode               = p_retCode;
   } 

   public PacketCSRsWithdrawalAccount(PacketCSRsWithdrawalAccount p_PacketCSRsWithdrawalAccount)
   { 
     this.retCode               = p_PacketCSRsWithdrawalAccount.retCode;
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(retCode);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     retCode           = src.ReadInt16();
   }
  } 

  /// <summary>
  /// Request with no fields. Both stream methods are empty, so the payload is zero bytes, and the
  /// copy constructor and Clone have no state to copy.
  /// </summary>
  public class PacketCSRqEnterGameServer  
  {

   public PacketCSRqEnterGameServer()
   {   
   } 

   public PacketCSRqEnterGameServer(PacketCSRqEnterGameServer p_PacketCSRqEnterGameServer)
   { 
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   /// <summary>
   /// Writes nothing; the matching StreamDecoding reads nothing.
   /// </summary>
   public void StreamEncoding(BinaryWriter output)
   { 
   }

   public void StreamDecoding(BinaryReader src)
   { 
   }
  } 

  /// <summary>
  /// Response with only a 2-byte retCode, encoded like the withdrawal response.
  /// </summary>
  public class PacketCSRsEnterGameServer  
  {
     public short retCode;


   public PacketCSRsEnterGameServer()
   {   
   } 

   public PacketCSRsEnterGameServer(short p_retCode)
   { 
     this.retCode               = p_retCode;
   } 

   public PacketCSRsEnterGameServer(PacketCSRsEnterGameServer p_PacketCSRsEnterGameServer)
   { 
     this.retCode               = p_PacketCSRsEnterGameServer.retCode;
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(retCode);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     retCode           = src.ReadInt16();
   }
  } 

  /// <summary>
  /// Request with no payload; encoding and decoding touch no bytes.
  /// </summary>
  public class PacketCSRqUserInfo  
  {

   public PacketCSRqUserInfo()
   {   
   } 

   public PacketCSRqUserInfo(PacketCSRqUserInfo p_PacketCSRqUserInfo)
   { 
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
   }

   public void StreamDecoding(BinaryReader src)
   { 
   }
  } 

  /// <summary>
  /// Response with a retCode and four nested parts. Wire order is retCode, userInfo, an Int32 count
  /// followed by that many KMTutorialInfo records, then ItemMode and SpeedMode. StreamDecoding
  /// reads these in the same order.
  /// </summary>
  public class PacketCSRsUserInfo  
  {
     public short retCode;
     public AldaRo.KMUserInfo userInfo;
     public AldaRo.KMTutorialInfo[] TutorialInfo;
     public AldaRo.KMLeagueInfo ItemMode;
     public AldaRo.KMLeagueInfo SpeedMode;


   public PacketCSRsUserInfo()
   {   
   } 

   /// <summary>
   /// p_TutorialInfo must not be null, since its Length is read without a check. Each element is
   /// passed to KMTutorialInfo's copy constructor into a new array, so the caller's array is not
   /// kept.
   /// </summary>
   public PacketCSRsUserInfo(short p_retCode, AldaRo.KMUserInfo p_userInfo, AldaRo.KMTutorialInfo[] p_TutorialInfo, AldaRo.KMLeagueInfo p_ItemMode, AldaRo.KMLeagueInfo p_SpeedMode)
   { 
     this.retCode               = p_retCode;
     this.userInfo              = new AldaRo.KMUserInfo(p_userInfo);
     this.TutorialInfo          = new AldaRo.KMTutorialInfo[p_TutorialInfo.Length];
     for(int i = 0; i < p_TutorialInfo.Length; ++i)
     {
       this.TutorialInfo[i]       = new AldaRo.KMTutorialInfo(p_TutorialInfo[i]);
     }
     this.ItemMode              = new AldaRo.KMLeagueInfo(p_ItemMode);
     this.SpeedMode             = new AldaRo.KMLeagueInfo(p_SpeedMode);
   } 

   /// <summary>
   /// The source packet's TutorialInfo must be non-null. The loop rebuilds the array element by
   /// element instead of sharing it.
   /// </summary>
   public PacketCSRsUserInfo(PacketCSRsUserInfo p_PacketCSRsUserInfo)
   { 
     this.retCode               = p_PacketCSRsUserInfo.retCode;
     this.userInfo              = new AldaRo.KMUserInfo(p_PacketCSRsUserInfo.userInfo);
     this.TutorialInfo          = new AldaRo.KMTutorialInfo[p_PacketCSRsUserInfo.TutorialInfo.Length];
     for(int i = 0; i < p_PacketCSRsUserInfo.TutorialInfo.Length; ++i)
     {
       this.TutorialInfo[i]       = new AldaRo.KMTutorialInfo(p_PacketCSRsUserInfo.TutorialInfo[i]);
     }
     this.ItemMode              = new AldaRo.KMLeagueInfo(p_PacketCSRsUserInfo.ItemMode);
     this.SpeedMode             = new AldaRo.KMLeagueInfo(p_PacketCSRsUserInfo.SpeedMode);
   } 

   /// <summary>
   /// Here the shallow copy shares the TutorialInfo array, so assigning TutorialInfo[i] on the
   /// clone also changes the original packet.
   /// </summary>
   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     // retCode takes the first 2 bytes, ahead of the nested userInfo record.
     output.Write(retCode);

     if(userInfo == null)
     {
       userInfo           = new AldaRo.KMUserInfo();
     }
     userInfo.StreamEncoding(output);
     // Unlike the single nested fields, TutorialInfo gets no null substitution, so it must be
     // assigned (an empty array works) before encoding. An empty array writes just a 4-byte count
     // of 0.
     output.Write(TutorialInfo.Length);
     for(int i = 0; i < TutorialInfo.Length; ++i)
     {
       // Null slots are filled in place with default records, so the number of records written
       // always equals the count just written.
       if(TutorialInfo[i] == null)
       {
         TutorialInfo[i]           = new AldaRo.KMTutorialInfo();
       }
       TutorialInfo[i].StreamEncoding(output);
     }
     // ItemMode and SpeedMode have the same type and are read back purely by position. Swapping
     // their order on one side would silently exchange the two values instead of failing.
     if(ItemMode == null)
     {
       ItemMode           = new AldaRo.KMLeagueInfo();
     }
     ItemMode.StreamEncoding(output);
     if(SpeedMode == null)
     {
       SpeedMode           = new AldaRo.KMLeagueInfo();
     }
     SpeedMode.StreamEncoding(output);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     retCode           = src.ReadInt16();

     userInfo           = new AldaRo.KMUserInfo();
     userInfo.StreamDecoding(src);
     // The seekable-stream check compares an element count with remaining bytes, in effect
     // allowing at most one element per remaining byte. This bounds the array allocated on the
     // next step.
     int sizeTutorialInfo           = src.ReadInt32();
     if(sizeTutorialInfo < 0 || (src.BaseStream.CanSeek && sizeTutorialInfo > src.BaseStream.Length - src.BaseStream.Position))
     {
       throw new InvalidDataException("Invalid TutorialInfo count: " + sizeTutorialInfo);
     }
     // Each slot gets a fresh default instance that then decodes itself, so no element of the
     // previous array survives.
     TutorialInfo           = new AldaRo.KMTutorialInfo[sizeTutorialInfo];
     for(int i = 0; i < TutorialInfo.Length; ++i)
     {
       TutorialInfo[i]           = new AldaRo.KMTutorialInfo();
       TutorialInfo[i].StreamDecoding(src);
     }
     // Must come after the tutorial loop to mirror the encoder. ItemMode is read before SpeedMode.
     ItemMode           = new AldaRo.KMLeagueInfo();
     ItemMode.StreamDecoding(src);
     SpeedMode           = new AldaRo.KMLeagueInfo();
     SpeedMode.StreamDecoding(src);
   }
  } 

  /// <summary>
  /// Request with no payload.
  /// </summary>
  public class PacketCSRqUserInventory  
  {

   public PacketCSRqUserInventory()
   {   
   } 

   public PacketCSRqUserInventory(PacketCSRqUserInventory p_PacketCSRqUserInventory)
   { 
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
   }

   public void StreamDecoding(BinaryReader src)
   { 
   }
  } 

  /// <summary>
  /// Response with only a 2-byte retCode.
  /// </summary>
  public class PacketCSRsUserInventory  
  {
     public short retCode;


   public PacketCSRsUserInventory()
   {   
   } 

   public PacketCSRsUserInventory(short p_retCode)
   { 
     this.retCode               = p_retCode;
   } 

   public PacketCSRsUserInventory(PacketCSRsUserInventory p_PacketCSRsUserInventory)
   { 
     this.retCode               = p_PacketCSRsUserInventory.retCode;
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(retCode);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     retCode           = src.ReadInt16();
   }
  } 

  /// <summary>
  /// Notification carrying an array of product items, encoded as an Int32 count followed by each
  /// KMProductItem record in index order.
  /// </summary>
  public class PacketCSNtUserProductItem  
  {
     public AldaRo.KMProductItem[] productItems;


   public PacketCSNtUserProductItem()
   {   
   } 

   /// <summary>
   /// p_productItems must be non-null. Each element is copied through KMProductItem's copy
   /// constructor into a new array.
   /// </summary>
   public PacketCSNtUserProductItem(AldaRo.KMProductItem[] p_productItems)
   { 
     this.productItems          = new AldaRo.KMProductItem[p_productItems.Length];
     for(int i = 0; i < p_productItems.Length; ++i)
     {
       this.productItems[i]       = new AldaRo.KMProductItem(p_productItems[i]);
     }
   } 

   public PacketCSNtUserProductItem(PacketCSNtUserProductItem p_PacketCSNtUserProductItem)
   { 
     this.productItems          = new AldaRo.KMProductItem[p_PacketCSNtUserProductItem.productItems.Length];
     for(int i = 0; i < p_PacketCSNtUserProductItem.productItems.Length; ++i)
     {
       this.productItems[i]       = new AldaRo.KMProductItem(p_PacketCSNtUserProductItem.productItems[i]);
     }
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   /// <summary>
   /// productItems must be assigned before encoding; only null elements, not a null array, are
   /// replaced. Replacement happens in place, so after encoding the array holds default records
   /// where nulls were.
   /// </summary>
   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(productItems.Length);
     for(int i = 0; i < productItems.Length; ++i)
     {
       if(productItems[i] == null)
       {
         productItems[i]           = new AldaRo.KMProductItem();
       }
       productItems[i].StreamEncoding(output);
     }
   }

   public void StreamDecoding(BinaryReader src)
   { 
     int sizeproductItems           = src.ReadInt32();
     // Rejects a negative count, and on a seekable stream a count larger than the bytes remaining.
     if(sizeproductItems < 0 || (src.BaseStream.CanSeek && sizeproductItems > src.BaseStream.Length - src.BaseStream.Position))
     {
       throw new InvalidDataException("Invalid productItems count: " + sizeproductItems);
     }
     productItems           = new AldaRo.KMProductItem[sizeproductItems];
     for(int i = 0; i < productItems.Length; ++i)
     {
       productItems[i]           = new AldaRo.KMProductItem();
       productItems[i].StreamDecoding(src);
     }
   }
  } 

  /// <summary>
  /// Notification with a coupon array, using the same Int32 count plus records layout as the
  /// product item notification.
  /// </summary>
  public class PacketCSNtUserCouponItem  
  {
     public AldaRo.KMCouponItem[] couponItems;


   public PacketCSNtUserCouponItem()
   {   
   } 

   /// <summary>
   /// p_couponItems must be non-null; every element is rebuilt with KMCouponItem's copy
   /// constructor.
   /// </summary>
   public PacketCSNtUserCouponItem(AldaRo.KMCouponItem[] p_couponItems)
   { 
     this.couponItems           = new AldaRo.KMCouponItem[p_couponItems.Length];
     for(int i = 0; i < p_couponItems.Length; ++i)
     {
       this.couponItems[i]        = new AldaRo.KMCouponItem(p_couponItems[i]);
     }
   } 

   public PacketCSNtUserCouponItem(PacketCSNtUserCouponItem p_PacketCSNtUserCouponItem)
   { 
     this.couponItems           = new AldaRo.KMCouponItem[p_PacketCSNtUserCouponItem.couponItems.Length];
     for(int i = 0; i < p_PacketCSNtUserCouponItem.couponItems.Length; ++i)
     {
       this.couponItems[i]        = new AldaRo.KMCouponItem(p_PacketCSNtUserCouponItem.couponItems[i]);
     }
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   /// <summary>
   /// couponItems must not be null. Null elements are swapped for default records before they are
   /// written.
   /// </summary>
   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(couponItems.Length);
     for(int i = 0; i < couponItems.Length; ++i)
     {
       if(couponItems[i] == null)
       {
         couponItems[i]           = new AldaRo.KMCouponItem();
       }
       couponItems[i].StreamEncoding(output);
     }
   }

   public void StreamDecoding(BinaryReader src)
   { 
     int sizecouponItems           = src.ReadInt32();
     // Same count check as the other arrays; non-seekable streams reject only negative counts.
     if(sizecouponItems < 0 || (src.BaseStream.CanSeek && sizecouponItems > src.BaseStream.Length - src.BaseStream.Position))
     {
       throw new InvalidDataException("Invalid couponItems count: " + sizecouponItems);
     }
     couponItems           = new AldaRo.KMCouponItem[sizecouponItems];
     for(int i = 0; i < couponItems.Length; ++i)
     {
       couponItems[i]           = new AldaRo.KMCouponItem();
       couponItems[i].StreamDecoding(src);
     }
   }
  } 

  /// <summary>
  /// Array of user items followed by a boolean. The layout is an Int32 count, the records, then one
  /// byte for IsEnd.
  /// </summary>
  public class PacketCSNtUserGeneralItem  
  {
     public AldaRo.KMUserItem[] items;
     public bool IsEnd;


   public PacketCSNtUserGeneralItem()
   {   
   } 

   public PacketCSNtUserGeneralItem(AldaRo.KMUserItem[] p_items, bool p_IsEnd)
   { 
     this.items                 = new AldaRo.KMUserItem[p_items.Length];
     for(int i = 0; i < p_items.Length; ++i)
     {
       this.items[i]              = new AldaRo.KMUserItem(p_items[i]);
     }
     this.IsEnd                 = p_IsEnd;
   } 

   public PacketCSNtUserGeneralItem(PacketCSNtUserGeneralItem p_PacketCSNtUserGeneralItem)
   { 
     this.items                 = new AldaRo.KMUserItem[p_PacketCSNtUserGeneralItem.items.Length];
     for(int i = 0; i < p_PacketCSNtUserGeneralItem.items.Length; ++i)
     {
       this.items[i]              = new AldaRo.KMUserItem(p_PacketCSNtUserGeneralItem.items[i]);
     }
     this.IsEnd                 = p_PacketCSNtUserGeneralItem.IsEnd;
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(items.Length);
     for(int i = 0; i < items.Length; ++i)
     {
       if(items[i] == null)
       {
         items[i]           = new AldaRo.KMUserItem();
       }
       items[i].StreamEncoding(output);
     }
     // BinaryWriter stores the bool as a single byte, 1 or 0, placed after every item. If any item
     // record decodes to a different size than it encoded, this byte is read from the wrong
     // position.
     output.Write(IsEnd);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     int sizeitems           = src.ReadInt32();
     if(sizeitems < 0 || (src.BaseStream.CanSeek && sizeitems > src.BaseStream.Length - src.BaseStream.Position))
     {
       throw new InvalidDataException("Invalid items count: " + sizeitems);
     }
     items           = new AldaRo.KMUserItem[sizeitems];
     for(int i = 0; i < items.Length; ++i)
     {
       items[i]           = new AldaRo.KMUserItem();
       items[i].StreamDecoding(src);
     }
     // Read only after all items are consumed, matching the encoder's order.
     IsEnd           = src.ReadBoolean();
   }
  } 

  /// <summary>
  /// Request with a device record followed by a string. ProfileURL uses the same Int32 UTF-8
  /// byte-count format as platformID.
  /// </summary>
  public class PacketCSRqUserSocialInfo  
  {
     public AldaRo.KMDeviceInfo deviceInfo;
     public string ProfileURL;


   public PacketCSRqUserSocialInfo()
   {   
   } 

   /// <summary>
   /// Copies deviceInfo through KMDeviceInfo's copy constructor; ProfileURL is stored as given and
   /// may be null.
   /// </summary>
   public PacketCSRqUserSocialInfo(AldaRo.KMDeviceInfo p_deviceInfo, string p_ProfileURL)
   { 
     this.deviceInfo            = new AldaRo.KMDeviceInfo(p_deviceInfo);
     this.ProfileURL            = p_ProfileURL;
   } 

   public PacketCSRqUserSocialInfo(PacketCSRqUserSocialInfo p_PacketCSRqUserSocialInfo)
   { 
     this.deviceInfo            = new AldaRo.KMDeviceInfo(p_PacketCSRqUserSocialInfo.deviceInfo);
     this.ProfileURL            = p_PacketCSRqUserSocialInfo.ProfileURL;
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     if(deviceInfo == null)
     {
       deviceInfo           = new AldaRo.KMDeviceInfo();
     }
     deviceInfo.StreamEncoding(output);
     // A null ProfileURL is written back as empty and encoded as a 0 count with no bytes.
     if(ProfileURL == null)
     {
       ProfileURL           = string.Empty;
     }
     // The count is in UTF-8 bytes. For example, "a/b" writes 3 followed by 3 bytes, for 7 bytes
     // in total after the device record.
     byte[] bufferProfileURL = System.Text.Encoding.UTF8.GetBytes(ProfileURL);
     output.Write(bufferProfileURL.Length);
     output.Write(bufferProfileURL);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     deviceInfo           = new AldaRo.KMDeviceInfo();
     deviceInfo.StreamDecoding(src);
     int sizeProfileURL           = src.ReadInt32();
     // Checks the length before allocating. On a seekable stream, a length over the bytes
     // remaining throws InvalidDataException.
     if(sizeProfileURL < 0 || (src.BaseStream.CanSeek && sizeProfileURL > src.BaseStream.Length - src.BaseStream.Position))
     {
       throw new InvalidDataException("Invalid ProfileURL length: " + sizeProfileURL);
     }
     byte[] binaryProfileURL           = new byte[sizeProfileURL];
     src.Read(binaryProfileURL, 0, sizeProfileURL);
     ProfileURL           = System.Text.Encoding.UTF8.GetString(binaryProfileURL);
   }
  } 

  /// <summary>
  /// Response with a 2-byte retCode followed by a KMSocialInfo record.
  /// </summary>
  public class PacketCSRsUserSocialInfo  
  {
     public short retCode;
     public AldaRo.KMSocialInfo socialInfo;


   public PacketCSRsUserSocialInfo()
   {   
   } 

   public PacketCSRsUserSocialInfo(short p_retCode, AldaRo.KMSocialInfo p_socialInfo)
   { 
     this.retCode               = p_retCode;
     this.socialInfo            = new AldaRo.KMSocialInfo(p_socialInfo);
   } 

   public PacketCSRsUserSocialInfo(PacketCSRsUserSocialInfo p_PacketCSRsUserSocialInfo)
   { 
     this.retCode               = p_PacketCSRsUserSocialInfo.retCode;
     this.socialInfo            = new AldaRo.KMSocialInfo(p_PacketCSRsUserSocialInfo.socialInfo);
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(retCode);

     if(socialInfo == null)
     {
       socialInfo           = new AldaRo.KMSocialInfo();
     }
     // A null socialInfo is replaced in the field with a default record before writing.
     socialInfo.StreamEncoding(output);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     retCode           = src.ReadInt16();

     socialInfo           = new AldaRo.KMSocialInfo();
     socialInfo.StreamDecoding(src);
   }
  } 

  /// <summary>
  /// Fixed 12-byte payload: a 4-byte flower value then an 8-byte remainTick, both little-endian,
  /// with no length prefix.
  /// </summary>
  public class PacketCSSnUserFlower  
  {
     public int flower;
     public long remainTick;


   public PacketCSSnUserFlower()
   {   
   } 

   public PacketCSSnUserFlower(int p_flower, long p_remainTick)
   { 
     this.flower                = p_flower;
     this.remainTick            = p_remainTick;
   } 

   public PacketCSSnUserFlower(PacketCSSnUserFlower p_PacketCSSnUserFlower)
   { 
     this.flower                = p_PacketCSSnUserFlower.flower;
     this.remainTick            = p_PacketCSSnUserFlower.remainTick;
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(flower);
     output.Write(remainTick);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     // Read order must match the write order. Reading remainTick first would mix the bytes of the
     // two fields.
     flower           = src.ReadInt32();
     remainTick           = src.ReadInt64();
   }
  } 

  /// <summary>
  /// Fixed 4-byte payload holding one Int32.
  /// </summary>
  public class PacketCSSnUserGold  
  {
     public int gold;


   public PacketCSSnUserGold()
   {   
   } 

   public PacketCSSnUserGold(int p_gold)
   { 
     this.gold                  = p_gold;
   } 

   public PacketCSSnUserGold(PacketCSSnUserGold p_PacketCSSnUserGold)
   { 
     this.gold                  = p_PacketCSSnUserGold.gold;
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(gold);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     gold           = src.ReadInt32();
   }
  } 

  /// <summary>
  /// Fixed 4-byte payload holding one Int32.
  /// </summary>
  public class PacketCSSnUserStar  
  {
     public int star;


   public PacketCSSnUserStar()
   {   
   } 

   public PacketCSSnUserStar(int p_star)
   { 
     this.star                  = p_star;
   } 

   public PacketCSSnUserStar(PacketCSSnUserStar p_PacketCSSnUserStar)
   { 
     this.star                  = p_PacketCSSnUserStar.star;
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(star);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     star           = src.ReadInt32();
   }
  } 

  /// <summary>
  /// Fixed 4-byte payload holding one Int32.
  /// </summary>
  public class PacketCSSnUserMagicPoint  
  {
     public int magicPoint;


   public PacketCSSnUserMagicPoint()
   {   
   } 

   public PacketCSSnUserMagicPoint(int p_magicPoint)
   { 
     this.magicPoint            = p_magicPoint;
   } 

   public PacketCSSnUserMagicPoint(PacketCSSnUserMagicPoint p_PacketCSSnUserMagicPoint)
   { 
     this.magicPoint            = p_PacketCSSnUserMagicPoint.magicPoint;
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(magicPoint);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     magicPoint           = src.ReadInt32();
   }
  } 

  /// <summary>
  /// Two single-byte fields, so each value is limited to 0–255. The payload is exactly 2 bytes:
  /// type then step.
  /// </summary>
  public class PacketCSRqCompleteTutorial  
  {
     public byte TutorialType;
     public byte TutorialStep;


   public PacketCSRqCompleteTutorial()
   {   
   } 

   public PacketCSRqCompleteTutorial(byte p_TutorialType, byte p_TutorialStep)
   { 
     this.TutorialType          = p_TutorialType;
     this.TutorialStep          = p_TutorialStep;
   } 

   public PacketCSRqCompleteTutorial(PacketCSRqCompleteTutorial p_PacketCSRqCompleteTutorial)
   { 
     this.TutorialType          = p_PacketCSRqCompleteTutorial.TutorialType;
     this.TutorialStep          = p_PacketCSRqCompleteTutorial.TutorialStep;
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(TutorialType);
     output.Write(TutorialStep);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     TutorialType           = src.ReadByte();
     TutorialStep           = src.ReadByte();
   }
  } 

  /// <summary>
  /// 3-byte payload: a 2-byte retCode followed by a 1-byte TutorialType.
  /// </summary>
  public class PacketCSRsCompleteTutorial  
  {
     public short retCode;
     public byte TutorialType;


   public PacketCSRsCompleteTutorial()
   {   
   } 

   public PacketCSRsCompleteTutorial(short p_retCode, byte p_TutorialType)
   { 
     this.retCode               = p_retCode;
     this.TutorialType          = p_TutorialType;
   } 

   public PacketCSRsCompleteTutorial(PacketCSRsCompleteTutorial p_PacketCSRsCompleteTutorial)
   { 
     this.retCode               = p_PacketCSRsCompleteTutorial.retCode;
     this.TutorialType          = p_PacketCSRsCompleteTutorial.TutorialType;
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(retCode);
     output.Write(TutorialType);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     retCode           = src.ReadInt16();
     TutorialType           = src.ReadByte();
   }
  } 

  /// <summary>
  /// Request with no payload.
  /// </summary>
  public class PacketCSRqCompleteGachaTutorial  
  {

   public PacketCSRqCompleteGachaTutorial()
   {   
   } 

   public PacketCSRqCompleteGachaTutorial(PacketCSRqCompleteGachaTutorial p_PacketCSRqCompleteGachaTutorial)
   { 
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
   }

   public void StreamDecoding(BinaryReader src)
   { 
   }
  } 

  /// <summary>
  /// Response of a 2-byte retCode followed by a KMBuyItemInfo record.
  /// </summary>
  public class PacketCSRsCompleteGachaTutorial  
  {
     public short retCode;
     public AldaRo.KMBuyItemInfo GachaItem;


   public PacketCSRsCompleteGachaTutorial()
   {   
   } 

   public PacketCSRsCompleteGachaTutorial(short p_retCode, AldaRo.KMBuyItemInfo p_GachaItem)
   { 
     this.retCode               = p_retCode;
     this.GachaItem             = new AldaRo.KMBuyItemInfo(p_GachaItem);
   } 

   public PacketCSRsCompleteGachaTutorial(PacketCSRsCompleteGachaTutorial p_PacketCSRsCompleteGachaTutorial)
   { 
     this.retCode               = p_PacketCSRsCompleteGachaTutorial.retCode;
     this.GachaItem             = new AldaRo.KMBuyItemInfo(p_PacketCSRsCompleteGachaTutorial.GachaItem);
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(retCode);

     // A null GachaItem is replaced in place with a default record, so the encoder always writes a
     // record.
     if(GachaItem == null)
     {
       GachaItem           = new AldaRo.KMBuyItemInfo();
     }
     GachaItem.StreamEncoding(output);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     retCode           = src.ReadInt16();

     GachaItem           = new AldaRo.KMBuyItemInfo();
     GachaItem.StreamDecoding(src);
   }
  } 

  /// <summary>
  /// Array of user items with the same count plus records layout as the general item notification,
  /// but with no trailing flag.
  /// </summary>
  public class PacketCSSnUserItem  
  {
     public AldaRo.KMUserItem[] itemArr;


   public PacketCSSnUserItem()
   {   
   } 

   /// <summary>
   /// p_itemArr must be non-null; each element is copied through KMUserItem's copy constructor.
   /// </summary>
   public PacketCSSnUserItem(AldaRo.KMUserItem[] p_itemArr)
   { 
     this.itemArr               = new AldaRo.KMUserItem[p_itemArr.Length];
     for(int i = 0; i < p_itemArr.Length; ++i)
     {
       this.itemArr[i]            = new AldaRo.KMUserItem(p_itemArr[i]);
     }
   } 

   public PacketCSSnUserItem(PacketCSSnUserItem p_PacketCSSnUserItem)
   { 
     this.itemArr               = new AldaRo.KMUserItem[p_PacketCSSnUserItem.itemArr.Length];
     for(int i = 0; i < p_PacketCSSnUserItem.itemArr.Length; ++i)
     {
       this.itemArr[i]            = new AldaRo.KMUserItem(p_PacketCSSnUserItem.itemArr[i]);
     }
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   /// <summary>
   /// itemArr itself must be assigned; only its null elements are replaced.
   /// </summary>
   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(itemArr.Length);
     for(int i = 0; i < itemArr.Length; ++i)
     {
       if(itemArr[i] == null)
       {
         itemArr[i]           = new AldaRo.KMUserItem();
       }
       itemArr[i].StreamEncoding(output);
     }
   }

   public void StreamDecoding(BinaryReader src)
   { 
     int sizeitemArr           = src.ReadInt32();
     // Rejects negative counts, and on seekable streams counts beyond the remaining bytes.
     if(sizeitemArr < 0 || (src.BaseStream.CanSeek && sizeitemArr > src.BaseStream.Length - src.BaseStream.Position))
     {
       throw new InvalidDataException("Invalid itemArr count: " + sizeitemArr);
     }
     itemArr           = new AldaRo.KMUserItem[sizeitemArr];
     for(int i = 0; i < itemArr.Length; ++i)
     {
       itemArr[i]           = new AldaRo.KMUserItem();
       itemArr[i].StreamDecoding(src);
     }
   }
  } 

  /// <summary>
  /// Array of product items encoded as an Int32 count followed by each KMProductItem record.
  /// </summary>
  public class PacketCSSnUserProductItem  
  {
     public AldaRo.KMProductItem[] productItemArr;


   public PacketCSSnUserProductItem()
   {   
   } 

   public PacketCSSnUserProductItem(AldaRo.KMProductItem[] p_productItemArr)
   { 
     this.productItemArr        = new AldaRo.KMProductItem[p_productItemArr.Length];
     for(int i = 0; i < p_productItemArr.Length; ++i)
     {
       this.productItemArr[i]     = new AldaRo.KMProductItem(p_productItemArr[i]);
     }
   } 

   public PacketCSSnUserProductItem(PacketCSSnUserProductItem p_PacketCSSnUserProductItem)
   { 
     this.productItemArr        = new AldaRo.KMProductItem[p_PacketCSSnUserProductItem.productItemArr.Length];
     for(int i = 0; i < p_PacketCSSnUserProductItem.productItemArr.Length; ++i)
     {
       this.productItemArr[i]     = new AldaRo.KMProductItem(p_PacketCSSnUserProductItem.productItemArr[i]);
     }
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   /// <summary>
   /// productItemArr must be non-null before encoding; null slots become default records in place.
   /// </summary>
   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(productItemArr.Length);
     for(int i = 0; i < productItemArr.Length; ++i)
     {
       if(productItemArr[i] == null)
       {
         productItemArr[i]           = new AldaRo.KMProductItem();
       }
       productItemArr[i].StreamEncoding(output);
     }
   }

   public void StreamDecoding(BinaryReader src)
   { 
     int sizeproductItemArr           = src.ReadInt32();
     // The same count bound as the other arrays guards the allocation that follows.
     if(sizeproductItemArr < 0 || (src.BaseStream.CanSeek && sizeproductItemArr > src.BaseStream.Length - src.BaseStream.Position))
     {
       throw new InvalidDataException("Invalid productItemArr count: " + sizeproductItemArr);
     }
     productItemArr           = new AldaRo.KMProductItem[sizeproductItemArr];
     for(int i = 0; i < productItemArr.Length; ++i)
     {
       productItemArr[i]           = new AldaRo.KMProductItem();
       productItemArr[i].StreamDecoding(src);
     }
   }
  } 

  /// <summary>
  /// Notification with no payload.
  /// </summary>
  public class PacketCSNtOverlappedLogin  
  {

   public PacketCSNtOverlappedLogin()
   {   
   } 

   public PacketCSNtOverlappedLogin(PacketCSNtOverlappedLogin p_PacketCSNtOverlappedLogin)
   { 
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
   }

   public void StreamDecoding(BinaryReader src)
   { 
   }
  } 

  /// <summary>
  /// Request with an 8-byte ItemUID followed by a nested KMProductItem record.
  /// </summary>
  public class PacketCSRqCompleteUpgradeTutorial  
  {
     public long ItemUID;
     public AldaRo.KMProductItem ProductItem;


   public PacketCSRqCompleteUpgradeTutorial()
   {   
   } 

   public PacketCSRqCompleteUpgradeTutorial(long p_ItemUID, AldaRo.KMProductItem p_ProductItem)
   { 
     this.ItemUID               = p_ItemUID;
     // Stores a new KMProductItem made by its copy constructor, not the caller's object.
     this.ProductItem           = new AldaRo.KMProductItem(p_ProductItem);
   } 

   public PacketCSRqCompleteUpgradeTutorial(PacketCSRqCompleteUpgradeTutorial p_PacketCSRqCompleteUpgradeTutorial)
   { 
     this.ItemUID               = p_PacketCSRqCompleteUpgradeTutorial.ItemUID;
     this.ProductItem           = new AldaRo.KMProductItem(p_PacketCSRqCompleteUpgradeTutorial.ProductItem);
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(ItemUID);

     // A null ProductItem is replaced in the field with a default record before it is written
     // after ItemUID.
     if(ProductItem == null)
     {
       ProductItem           = new AldaRo.KMProductItem();
     }
     ProductItem.StreamEncoding(output);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     ItemUID           = src.ReadInt64();

     ProductItem           = new AldaRo.KMProductItem();
     ProductItem.StreamDecoding(src);
   }
  } 

  /// <summary>
  /// Request with no payload.
  /// </summary>
  public class PacketCSRqCompletePaintTutorial  
  {

   public PacketCSRqCompletePaintTutorial()
   {   
   } 

   public PacketCSRqCompletePaintTutorial(PacketCSRqCompletePaintTutorial p_PacketCSRqCompletePaintTutorial)
   { 
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
   }

   public void StreamDecoding(BinaryReader src)
   { 
   }
  } 

  /// <summary>
  /// Unlike the other responses, retCode here is an int and takes 4 bytes, not 2. The payload is 4
  /// + 8 + 4 = 16 bytes: retCode, bodyItemUID, acquirePaintItemID.
  /// </summary>
  public class PacketCSRsCompletePaintTutorial  
  {
     public int retCode;
     public long bodyItemUID;
     public int acquirePaintItemID;


   public PacketCSRsCompletePaintTutorial()
   {   
   } 

   public PacketCSRsCompletePaintTutorial(int p_retCode, long p_bodyItemUID, int p_acquirePaintItemID)
   { 
     this.retCode               = p_retCode;
     this.bodyItemUID           = p_bodyItemUID;
     this.acquirePaintItemID    = p_acquirePaintItemID;
   } 

   public PacketCSRsCompletePaintTutorial(PacketCSRsCompletePaintTutorial p_PacketCSRsCompletePaintTutorial)
   { 
     this.retCode               = p_PacketCSRsCompletePaintTutorial.retCode;
     this.bodyItemUID           = p_PacketCSRsCompletePaintTutorial.bodyItemUID;
     this.acquirePaintItemID    = p_PacketCSRsCompletePaintTutorial.acquirePaintItemID;
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
     output.Write(retCode);
     output.Write(bodyItemUID);
     output.Write(acquirePaintItemID);
   }

   public void StreamDecoding(BinaryReader src)
   { 
     // Must use ReadInt32 to match the 4-byte retCode. ReadInt16 would leave 2 bytes unread and
     // shift bodyItemUID and acquirePaintItemID.
     retCode           = src.ReadInt32();
     bodyItemUID           = src.ReadInt64();
     acquirePaintItemID           = src.ReadInt32();
   }
  } 

  /// <summary>
  /// Request with no payload; both stream methods leave the stream untouched.
  /// </summary>
  public class PacketCSRqCompleteDecomposeTutorial  
  {

   public PacketCSRqCompleteDecomposeTutorial()
   {   
   } 

   public PacketCSRqCompleteDecomposeTutorial(PacketCSRqCompleteDecomposeTutorial p_PacketCSRqCompleteDecomposeTutorial)
   { 
   } 

   public Object Clone()
   {
     return this.MemberwiseClone ();
   }

   public void StreamEncoding(BinaryWriter output)
   { 
   }

   public void StreamDecoding(BinaryReader src)
   { 
   }
  } 
