/*
 * Carries one boolean flag. BinaryWriter stores it as a single byte, 1 for true and 0 for false,
 * and ReadBoolean treats any nonzero byte as true.
 */
using System.IO;

public class PacketCSNtGameReview
{	
	public bool isReview;

	public PacketCSNtGameReview() {}
	public PacketCSNtGameReview(bool p_isReview)
	{
		isReview = p_isReview;
	}

	public PacketCSNtGameReview(PacketCSNtGameReview p_PacketCSNtGameReview)
	{
		isReview = p_PacketCSNtGameReview.isReview;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(isReview);
	}
	public void StreamDecoding(BinaryReader src)
	{
		isReview = src.ReadBoolean();
	}
}
