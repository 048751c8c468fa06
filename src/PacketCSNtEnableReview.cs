/*
 * Has no fields: encoding writes nothing and decoding reads nothing, so only the message type
 * itself carries meaning.
 */
using System.IO;

public class PacketCSNtEnableReview
{	
	public PacketCSNtEnableReview() {}
	public PacketCSNtEnableReview(PacketCSNtEnableReview p_PacketCSNtEnableReview)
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
