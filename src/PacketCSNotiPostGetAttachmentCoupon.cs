/*
 * Holds a short result code, a post UID and an array of coupon items. On the wire they appear as 2
 * + 8 bytes, then a 4-byte item count, then each item's own encoding in array order. Both
 * constructors deep-copy the items, but Clone is shallow and shares the array.
 */
using System.IO;

public class PacketCSNotiPostGetAttachmentCoupon
{
public short retCode;
public long postUid;
public AldaRo.KMCouponItem[] couponItem;


#region conststructor
public PacketCSNotiPostGetAttachmentCoupon() {}

public PacketCSNotiPostGetAttachmentCoupon( short p_retCode, long p_postUid, AldaRo.KMCouponItem[] p_couponItem)
{
retCode = p_retCode;
postUid = p_postUid;
// Each item goes through its copy constructor, so later edits to the caller's items do not reach
// this packet. A null source array throws when Length is read.
couponItem = new AldaRo.KMCouponItem[p_couponItem.Length];
for(int i=0; i<p_couponItem.Length; ++i)
{
couponItem[i] = new AldaRo.KMCouponItem(p_couponItem[i]);
}
}
#endregion

#region CopyConstructor
public PacketCSNotiPostGetAttachmentCoupon(PacketCSNotiPostGetAttachmentCoupon p_PacketCSNotiPostGetAttachmentCoupon)
{
retCode = p_PacketCSNotiPostGetAttachmentCoupon.retCode;
postUid = p_PacketCSNotiPostGetAttachmentCoupon.postUid;
couponItem = new AldaRo.KMCouponItem[p_PacketCSNotiPostGetAttachmentCoupon.couponItem.Length];
for(int i=0; i<p_PacketCSNotiPostGetAttachmentCoupon.couponItem.Length; ++i)
{
couponItem[i] = new AldaRo.KMCouponItem(p_PacketCSNotiPostGetAttachmentCoupon.couponItem[i]);
}
}
#endregion

public object Clone()
{
PacketCSNotiPostGetAttachmentCoupon PacketCSNotiPostGetAttachmentCoupon = (PacketCSNotiPostGetAttachmentCoupon)this.MemberwiseClone();
return PacketCSNotiPostGetAttachmentCoupon;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(retCode);
output.Write(postUid);
output.Write(couponItem.Length);
for(int i=0; i<couponItem.Length; ++i)
{
// A null slot is replaced in place with a default item before encoding. This keeps the count
// written above equal to the number of items encoded, but it leaves the packet's array changed.
if(couponItem[i] == null)
{
couponItem[i] = new AldaRo.KMCouponItem();
}
couponItem[i].StreamEncoding(output);
}
}

public void StreamDecoding(BinaryReader src)
{
retCode = src.ReadInt16();
postUid = src.ReadInt64();
int PACKET_ARRAY_SIZE = src.ReadInt32();
// Rejects a negative count before allocating. On seekable streams it also rejects a count above
// the remaining byte count, so with 10 bytes left a count of 50 throws EndOfStreamException.
if(PACKET_ARRAY_SIZE < 0 || (src.BaseStream.CanSeek && PACKET_ARRAY_SIZE > src.BaseStream.Length - src.BaseStream.Position))
{
throw new EndOfStreamException();
}
couponItem = new AldaRo.KMCouponItem[PACKET_ARRAY_SIZE];
for(int i=0; i<couponItem.Length; ++i)
{
couponItem[i] = new AldaRo.KMCouponItem();
couponItem[i].StreamDecoding(src);
}
}

}
