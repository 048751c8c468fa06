/*
 * Holds a platform ID string plus a byte type, an item ID and a quantity. The string goes out as a
 * 4-byte UTF-8 byte length followed by the raw bytes, then 1 + 4 + 4 bytes follow for the numbers,
 * and decoding reverses exactly this order.
 */
using System.IO;
using System.Text;

public class PacketCSRqGiftPost
{
public string platformId;
public byte type;
public int itemID;
public int quantity;


#region conststructor
public PacketCSRqGiftPost() {}

public PacketCSRqGiftPost( string p_platformId,  byte p_type,  int p_itemID,  int p_quantity)
{
platformId = p_platformId;
type = p_type;
itemID = p_itemID;
quantity = p_quantity;
}
#endregion

#region CopyConstructor
public PacketCSRqGiftPost(PacketCSRqGiftPost p_PacketCSRqGiftPost)
{
platformId = p_PacketCSRqGiftPost.platformId;
type = p_PacketCSRqGiftPost.type;
itemID = p_PacketCSRqGiftPost.itemID;
quantity = p_PacketCSRqGiftPost.quantity;
}
#endregion

public object Clone()
{
PacketCSRqGiftPost PacketCSRqGiftPost = (PacketCSRqGiftPost)this.MemberwiseClone();
return PacketCSRqGiftPost;
}

public void StreamEncoding(BinaryWriter output)
{
// A null ID is stored back as an empty string before encoding, so it is sent with length 0.
if(platformId == null) { platformId = string.Empty;};
byte[] platformId_string_bytes = System.Text.Encoding.UTF8.GetBytes(platformId);
// The prefix is the UTF-8 byte count, not the character count: "é" is one char but 2 bytes.
// Write(byte[]) adds no prefix of its own, so this count is the only length marker.
output.Write(platformId_string_bytes.Length);
output.Write(platformId_string_bytes);
output.Write(type);
output.Write(itemID);
output.Write(quantity);
}

public void StreamDecoding(BinaryReader src)
{
int platformId_length = src.ReadInt32();
// A negative length, or on seekable streams one larger than the bytes left, throws
// EndOfStreamException before the buffer is allocated.
if(platformId_length < 0 || (src.BaseStream.CanSeek && platformId_length > src.BaseStream.Length - src.BaseStream.Position))
{
throw new EndOfStreamException();
}
byte[] platformId_bytes = new byte[platformId_length];
src.Read(platformId_bytes, 0, platformId_length);
platformId = System.Text.Encoding.UTF8.GetString(platformId_bytes);;
type = src.ReadByte();
itemID = src.ReadInt32();
quantity = src.ReadInt32();
}

}
