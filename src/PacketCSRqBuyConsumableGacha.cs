/*
 * Fieldless message. Encoding and decoding touch no bytes, and Clone returns an equivalent empty
 * instance.
 */
using System.IO;

public class PacketCSRqBuyConsumableGacha
{	
	public PacketCSRqBuyConsumableGacha() {}
	public PacketCSRqBuyConsumableGacha(PacketCSRqBuyConsumableGacha p_PacketCSRqBuyConsumableGacha)
	{
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
	}
	public void StreamDecoding(BinaryReader src)
	{
	}
}
