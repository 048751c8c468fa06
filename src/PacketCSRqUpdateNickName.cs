/*
 * Nickname change request: NickName as an Int32 UTF-8 byte count plus bytes, then IsUseCoupon as
 * one byte. Changing to "abc" with a coupon gives 4+3+1 = 8 bytes.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 477

public class PacketCSRqUpdateNickName
{
	public string NickName;                // 변경할 닉네임

	public bool IsUseCoupon;               // 쿠폰사용여부
	
	public PacketCSRqUpdateNickName()
	{
	}

	public PacketCSRqUpdateNickName( string p_NickName, bool p_IsUseCoupon)
	{
		NickName = p_NickName;
		IsUseCoupon = p_IsUseCoupon;
	}
	
	public PacketCSRqUpdateNickName( PacketCSRqUpdateNickName p_PacketCSRqUpdateNickName)
	{
		NickName = p_PacketCSRqUpdateNickName.NickName;
		IsUseCoupon = p_PacketCSRqUpdateNickName.IsUseCoupon;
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
		if(NickName == null) { NickName = string.Empty; }
		byte[] NickName_string = Encoding.UTF8.GetBytes(NickName);			
		output.Write(NickName_string.Length);
		output.Write(NickName_string);
		
		// The coupon flag sits after the variable-length string, so its position depends on the
		// encoded byte count of NickName.
		output.Write(IsUseCoupon);
	}

	public void StreamDecoding(BinaryReader src)
	{
		int NickName_len = ReadLength(src);
		byte[] NickName_stringBuf = new byte[ NickName_len ];				
		src.Read(NickName_stringBuf, 0, NickName_len);
		NickName = Encoding.UTF8.GetString(NickName_stringBuf);
		
		// Only reached after ReadLength accepts the nickname length; a rejected length throws
		// before this flag is read.
		IsUseCoupon = src.ReadBoolean();
	}
}
