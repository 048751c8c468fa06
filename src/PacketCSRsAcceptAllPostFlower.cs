/*
 * Holds an int result code and an array of post goods items. The code goes out as 4 bytes, then a
 * 4-byte count, then each item's own encoding. The constructors deep-copy items through the item
 * copy constructor, whereas Clone is shallow and shares the array.
 */
using System.IO;

public class PacketCSRsAcceptAllPostFlower
{
public int retCode;
public AldaRo.KMUserPostGoods[] postGoods;


#region conststructor
public PacketCSRsAcceptAllPostFlower() {}

public PacketCSRsAcceptAllPostFlower( int p_retCode, AldaRo.KMUserPostGoods[] p_postGoods)
{
retCode = p_retCode;
// Each element becomes a new item built from the source element, so the packet owns independent
// copies.
postGoods = new AldaRo.KMUserPostGoods[p_postGoods.Length];
for(int i=0; i<p_postGoods.Length; ++i)
{
postGoods[i] = new AldaRo.KMUserPostGoods(p_postGoods[i]);
}
}
#endregion

#region CopyConstructor
public PacketCSRsAcceptAllPostFlower(PacketCSRsAcceptAllPostFlower p_PacketCSRsAcceptAllPostFlower)
{
retCode = p_PacketCSRsAcceptAllPostFlower.retCode;
postGoods = new AldaRo.KMUserPostGoods[p_PacketCSRsAcceptAllPostFlower.postGoods.Length];
for(int i=0; i<p_PacketCSRsAcceptAllPostFlower.postGoods.Length; ++i)
{
postGoods[i] = new AldaRo.KMUserPostGoods(p_PacketCSRsAcceptAllPostFlower.postGoods[i]);
}
}
#endregion

public object Clone()
{
PacketCSRsAcceptAllPostFlower PacketCSRsAcceptAllPostFlower = (PacketCSRsAcceptAllPostFlower)this.MemberwiseClone();
return PacketCSRsAcceptAllPostFlower;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(retCode);
output.Write(postGoods.Length);
for(int i=0; i<postGoods.Length; ++i)
{
// A null slot is filled in place with a default item, so the number of items encoded equals the
// count already written. The array keeps that default item afterwards.
if(postGoods[i] == null)
{
postGoods[i] = new AldaRo.KMUserPostGoods();
}
postGoods[i].StreamEncoding(output);
}
}

public void StreamDecoding(BinaryReader src)
{
retCode = src.ReadInt32();
int PACKET_ARRAY_SIZE = src.ReadInt32();
// Compares the count with raw remaining bytes, not bytes per item. A negative count, or one
// exceeding the remaining bytes on a seekable stream, throws before allocation.
if(PACKET_ARRAY_SIZE < 0 || (src.BaseStream.CanSeek && PACKET_ARRAY_SIZE > src.BaseStream.Length - src.BaseStream.Position))
{
throw new EndOfStreamException();
}
postGoods = new AldaRo.KMUserPostGoods[PACKET_ARRAY_SIZE];
for(int i=0; i<postGoods.Length; ++i)
{
postGoods[i] = new AldaRo.KMUserPostGoods();
// Each slot gets a fresh default instance that then fills itself from the stream in array order.
postGoods[i].StreamDecoding(src);
}
}

}
