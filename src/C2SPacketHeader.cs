using System.IO;

/// <summary>
/// Header in front of every client-server TCP packet: code, option bits (PacketConstant), CRC of
/// the body as sent, and body size. Always LENGTH (14) bytes, little-endian, in that order.
/// </summary>
public class C2SPacketHeader
{
	public const int LENGTH = (int)PacketVariables.C2S_PKT_HDR_SIZE;

	public int		mCode;
	public ushort	mOption;
	public uint		mCRC;
	public int		mBodySize;

	public C2SPacketHeader()
	{
	}

	public C2SPacketHeader(int p_mCode, ushort p_mOption, uint p_mCRC, int p_mBodySize)
	{
		mCode = p_mCode;
		mOption = p_mOption;
		mCRC = p_mCRC;
		mBodySize = p_mBodySize;
	}

	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(mCode);
		output.Write(mOption);
		output.Write(mCRC);
		output.Write(mBodySize);
	}

	public void StreamDecoding(BinaryReader src)
	{
		mCode		= src.ReadInt32();
		mOption		= src.ReadUInt16();
		mCRC		= src.ReadUInt32();
		mBodySize	= src.ReadInt32();
	}
}
