/*
 * Carries a 2-byte result code and three 4-byte integers for the two gacha results and the
 * remaining gold, 14 bytes in all. They are written and read in the same fixed order.
 */
using System;
using System.IO;

public class PacketCSRsBuyConsumableGacha
{	
	public short retCode;
	public Int32 firstGacha;
	public Int32 secondGacha;
	public Int32 remainGold;

	public PacketCSRsBuyConsumableGacha() {}
	public PacketCSRsBuyConsumableGacha(short p_retCode, Int32 p_firstGacha, Int32 p_secondGacha, Int32 p_remainGold)
	{
		retCode = p_retCode;
		firstGacha = p_firstGacha;
		secondGacha = p_secondGacha;
		remainGold = p_remainGold;
	}

	public PacketCSRsBuyConsumableGacha(PacketCSRsBuyConsumableGacha p_PacketCSRsBuyConsumableGacha)
	{
		retCode = p_PacketCSRsBuyConsumableGacha.retCode;
		firstGacha = p_PacketCSRsBuyConsumableGacha.firstGacha;
		secondGacha = p_PacketCSRsBuyConsumableGacha.secondGacha;
		remainGold = p_PacketCSRsBuyConsumableGacha.remainGold;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(retCode);
		output.Write(firstGacha);
		output.Write(secondGacha);
		output.Write(remainGold);
	}
	public void StreamDecoding(BinaryReader src)
	{
		// ReadInt16 matches the short written for retCode; reading it as Int32 would shift every
		// later field by two bytes.
		retCode = src.ReadInt16();
		firstGacha = src.ReadInt32();
		secondGacha = src.ReadInt32();
		remainGold = src.ReadInt32();
	}
}
