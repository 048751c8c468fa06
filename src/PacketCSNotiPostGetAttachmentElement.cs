/*
 * Holds a short result code, a post UID and an array of product items. On the wire they appear as
 * 2 + 8 bytes, then a 4-byte count, then each item's own encoding. The constructors copy every
 * item through its copy constructor, while Clone returns a shallow copy whose array is the same
 * object as the original's.
 */
using System.IO;

public class PacketCSNotiPostGetAttachmentElement
{
public short retCode;
public long postUid;
public AldaRo.KMProductItem[] elementItem;


#region conststructor
public PacketCSNotiPostGetAttachmentElement() {}

public PacketCSNotiPostGetAttachmentElement( short p_retCode, long p_postUid, AldaRo.KMProductItem[] p_elementItem)
{
retCode = p_retCode;
postUid = p_postUid;
// The array is sized from the source, and each element is a fresh copy, so the packet owns its
// items.
elementItem = new AldaRo.KMProductItem[p_elementItem.Length];
for(int i=0; i<p_elementItem.Length; ++i)
{
elementItem[i] = new AldaRo.KMProductItem(p_elementItem[i]);
}
}
#endregion

#region CopyConstructor
public PacketCSNotiPostGetAttachmentElement(PacketCSNotiPostGetAttachmentElement p_PacketCSNotiPostGetAttachmentElement)
{
retCode = p_PacketCSNotiPostGetAttachmentElement.retCode;
postUid = p_PacketCSNotiPostGetAttachmentElement.postUid;
elementItem = new AldaRo.KMProductItem[p_PacketCSNotiPostGetAttachmentElement.elementItem.Length];
for(int i=0; i<p_PacketCSNotiPostGetAttachmentElement.elementItem.Length; ++i)
{
elementItem[i] = new AldaRo.KMProductItem(p_PacketCSNotiPostGetAttachmentElement.elementItem[i]);
}
}
#endregion

public object Clone()
{
PacketCSNotiPostGetAttachmentElement PacketCSNotiPostGetAttachmentElement = (PacketCSNotiPostGetAttachmentElement)this.MemberwiseClone();
return PacketCSNotiPostGetAttachmentElement;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(retCode);
output.Write(postUid);
output.Write(elementItem.Length);
for(int i=0; i<elementItem.Length; ++i)
{
// A null element is replaced in place by a default item, so the encoded count and the items
// written still match. The replacement stays in the array afterwards.
if(elementItem[i] == null)
{
elementItem[i] = new AldaRo.KMProductItem();
}
elementItem[i].StreamEncoding(output);
}
}

public void StreamDecoding(BinaryReader src)
{
retCode = src.ReadInt16();
postUid = src.ReadInt64();
int PACKET_ARRAY_SIZE = src.ReadInt32();
// Guards allocation: a negative count, or on a seekable stream a count larger than the bytes left,
// throws EndOfStreamException before any item is read.
if(PACKET_ARRAY_SIZE < 0 || (src.BaseStream.CanSeek && PACKET_ARRAY_SIZE > src.BaseStream.Length - src.BaseStream.Position))
{
throw new EndOfStreamException();
}
elementItem = new AldaRo.KMProductItem[PACKET_ARRAY_SIZE];
for(int i=0; i<elementItem.Length; ++i)
{
elementItem[i] = new AldaRo.KMProductItem();
elementItem[i].StreamDecoding(src);
}
}

}
