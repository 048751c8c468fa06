using System.IO;
using System.Text;

public class PacketCSRsLoginZipi
{
	/// <summary>
	/// Platform (ID and password) sign-in response, laid out as the password and Kakao ones:
	/// retCode 2 bytes, authTicket 8, length-prefixed UTF-8 blockTypeCd, blockExpireTicks 8,
	/// isCreate 1.
	/// </summary>
	public short retCode;                  // result code, as the other login replies (0: success)

	public long authTicket;                // ticket the client shows the game server

	public string blockTypeCd;             // account block code

	public long blockExpireTicks;          // account block end

	public bool isCreate;                  // true on the first login of a new account
	
	public PacketCSRsLoginZipi()
	{
	}

	public PacketCSRsLoginZipi( short p_retCode, long p_authTicket, string p_blockTypeCd, long p_blockExpireTicks, bool p_isCreate)
	{
		retCode = p_retCode;
		authTicket = p_authTicket;
		blockTypeCd = p_blockTypeCd;
		blockExpireTicks = p_blockExpireTicks;
		isCreate = p_isCreate;
	}
	
	public PacketCSRsLoginZipi( PacketCSRsLoginZipi p_PacketCSRsLoginZipi)
	{
		retCode = p_PacketCSRsLoginZipi.retCode;
		authTicket = p_PacketCSRsLoginZipi.authTicket;
		blockTypeCd = p_PacketCSRsLoginZipi.blockTypeCd;
		blockExpireTicks = p_PacketCSRsLoginZipi.blockExpireTicks;
		isCreate = p_PacketCSRsLoginZipi.isCreate;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	private static int ReadLength(BinaryReader src)
	{
		int len = src.ReadInt32();
		Stream stream = src.BaseStream;
		if(len < 0 || (stream.CanSeek && len > stream.Length - stream.Position))
		{
			throw new InvalidDataException("Invalid length: " + len);
		}
		return len;
	}

	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(retCode);
		output.Write(authTicket);
		
		if(blockTypeCd == null) { blockTypeCd = string.Empty; }
		byte[] blockTypeCd_string = Encoding.UTF8.GetBytes(blockTypeCd);			
		output.Write(blockTypeCd_string.Length);
		output.Write(blockTypeCd_string);
		
		output.Write(blockExpireTicks);
		output.Write(isCreate);
	}

	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt16();
		authTicket = src.ReadInt64();
		
		int blockTypeCd_len = ReadLength(src);
		byte[] blockTypeCd_stringBuf = new byte[ blockTypeCd_len ];				
		src.Read(blockTypeCd_stringBuf, 0, blockTypeCd_len);
		blockTypeCd = Encoding.UTF8.GetString(blockTypeCd_stringBuf);
		
		blockExpireTicks = src.ReadInt64();
		isCreate = src.ReadBoolean();
	}
}
